/*
 * Reads the host's commands and plays them into the running app: Start prepares a temporary data
 * folder, registers the scenes and loads the named one, and Run splits each later line into words
 * for run to dispatch. Commands that change the scene are followed by one Player.Frame; wait,
 * focusmodes, show, unknown commands and failed sends return before it.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Vuforia;

/// <summary>
/// Does the host's part: Unity's player starts the scenes, Vuforia's tracker finds and loses targets,
/// the touch screen taps, and the Android activity sends messages. One command a line.
/// </summary>
public static class Host {

	public static void Start(string sceneName) {
		Player.Reset();
		// Points persistent data at a tattoos folder under the temp path; CreateDirectory leaves
		// an existing folder as it is, so files from an earlier run are still there.
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "tattoos");
		Directory.CreateDirectory(Application.persistentDataPath);
		Scenes.Register();
		Application.LoadLevel(sceneName);
		Player.Frame();
	}

	public static void Run(string line) {
		// A quoted run is one word without its quotes: send Tattoos "a b" 2 gives the words send,
		// Tattoos, a b and 2.
		string[] words = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray();
		if (words.Length == 0 || words[0].StartsWith("#")) return;
		try {
			run(words[0], words.Skip(1).ToArray());
		}
		catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException) {
			Player.Print("error: cannot read \"" + line + "\": " + e.Message);
		}
	}

	static void run(string command, string[] args) {
		switch (command) {
		case "found":
		case "lost":
			TrackableBehaviour target = UnityEngine.Object.FindObjectsOfType<TrackableBehaviour>().FirstOrDefault(t => t.TrackableName == args[0]);
			if (target == null) {
				Player.Print("error: no image target " + args[0]);
				return;
			}
			// found reports TRACKED and lost NOT_FOUND, which MarkerTrackableEventHandler treats
			// as found and not found.
			target.OnTrackerUpdate(command == "found" ? TrackableBehaviour.Status.TRACKED : TrackableBehaviour.Status.NOT_FOUND);
			break;
		case "tap":
			Input.Tap(number(args[0]), number(args[1]));
			break;
		case "wait":
			Player.Run(number(args[0]));
			return;
		case "send":
			// A missing object or method makes send false, and the command then ends without a
			// frame.
			if (!send(args[0], args[1], args.Skip(2).ToArray())) return;
			break;
		case "pause":
		case "resume":
			Player.Pause(command == "pause");
			break;
		case "focusmodes":
			// Enum.Parse is case-sensitive here; one bad name throws before acceptedModes changes,
			// and Run prints it.
			CameraDevice.Instance.acceptedModes = args.Select(a => (CameraDevice.FocusMode)Enum.Parse(typeof(CameraDevice.FocusMode), a)).ToArray();
			return;
		case "show":
			show(args[0]);
			return;
		default:
			Player.Print("error: unknown command " + command + " (found, lost, tap, wait, send, pause, resume, focusmodes, show)");
			return;
		}
		Player.Frame();
	}

	// The activity's UnitySendMessage; with several arguments, the public method of that name is called
	// with them converted to its parameter types.
	static bool send(string objectName, string methodName, string[] args) {
		GameObject gameObject = find(objectName);
		if (gameObject == null) return false;
		// With no argument or one, SendMessage gets null or that single string, and true is
		// returned whether or not a receiver exists.
		if (args.Length <= 1) {
			gameObject.SendMessage(methodName, args.FirstOrDefault());
			return true;
		}
		foreach (MonoBehaviour script in gameObject.GetComponents<MonoBehaviour>()) {
			// Scripts are tried in component order, taking the first public method with the right
			// name and parameter count; overloads with the same count are not told apart by type.
			MethodInfo method = script.GetType().GetMethods().FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
			if (method != null) {
				Player.Call(script, method, method.GetParameters().Select((p, i) => convert(args[i], p.ParameterType)).ToArray());
				return true;
			}
		}
		Player.Print("error: " + objectName + " has no public " + methodName + " with " + args.Length + " parameters");
		return false;
	}

	static object convert(string value, Type type) {
		// Textures take a path under Resources, enums a member name, and everything else
		// Convert.ChangeType with the invariant culture, so "0.5" gives 0.5 on any machine.
		if (typeof(Texture).IsAssignableFrom(type))
			return Resources.Load(value);
		if (type.IsEnum)
			return Enum.Parse(type, value);
		return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
	}

	static void show(string objectName) {
		GameObject gameObject = find(objectName);
		if (gameObject == null) return;
		Animation animation = gameObject.GetComponent<Animation>();
		Player.Print(objectName + ": position " + gameObject.transform.position + ", rotation " + gameObject.transform.rotation
			+ ", facing " + gameObject.transform.rotation * Vector3.forward
			+ (animation == null ? "" : ", clip " + (animation.playing ?? "none")));
	}

	static GameObject find(string objectName) {
		GameObject gameObject = GameObject.Find(objectName);
		if (gameObject == null) Player.Print("error: no object " + objectName);
		return gameObject;
	}

	/// <summary>
	/// The dot is the decimal point whatever the machine's culture; a word that is not a number
	/// throws FormatException, which Run reports.
	/// </summary>
	static float number(string value) { return float.Parse(value, CultureInfo.InvariantCulture); }
}
