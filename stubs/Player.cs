// Plain stand-in for the Unity player (frame loop, time, scenes, input, screen, console): written from
// what src/ calls, plus the calls with which the start drives it. Every effect that a user would see
// or hear is printed as one line with the player time. It is not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using Vuforia;

namespace UnityEngine {

	/// <summary>
	/// Unlike Unity, the player runs frames only when Frame or Run is called, and player time steps
	/// by exactly deltaTime per frame, so printed times are exact multiples of 0.02. Each frame
	/// runs in a fixed order: a pending scene load, then Start for new scripts, then Update, due
	/// Invokes and coroutines, then animation and audio ticks, LateUpdate, OnGUI, end-of-frame
	/// coroutines, and screenshots. Input is cleared at the end of each frame, so a tap lasts
	/// exactly one frame.
	/// </summary>
	public static class Player {
		public const float deltaTime = 0.02f;
		internal static double now;
		internal static int frame;
		internal static int pendingLevel = -1;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static readonly List<string> screenshots = new List<string>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal const double epsilon = 1e-6;

		/// <summary>Every line printed since the last Reset.</summary>
		public static readonly List<string> lines = new List<string>();

		internal class Invocation {
			public MonoBehaviour owner;
			public string name;
			public double at;
			public float rate;
		}

		public static void Print(string text) {
			string line = string.Format(CultureInfo.InvariantCulture, "[{0,6:0.00}] {1}", now, text);
			lines.Add(line);
			Console.WriteLine(line);
		}

		/// <summary>Registers a scene under the next build index; build makes its objects.</summary>
		public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		/// <summary>Forgets every scene, object, timer and printed line, as at a new start of the app.</summary>
		public static void Reset() {
			objects.Clear(); behaviours.Clear(); routines.Clear(); invokes.Clear(); scenes.Clear();
			screenshots.Clear(); lines.Clear(); AndroidJavaObject.calls.Clear();
			now = 0; frame = 0; pendingLevel = -1;
			Application.loadedLevel = -1; Application.loadedLevelName = null;
			Input.Clear(); GUI.shown = "";
			CameraDevice.Instance.acceptedModes = (CameraDevice.FocusMode[])Enum.GetValues(typeof(CameraDevice.FocusMode));
		}

		/// <summary>Runs frames for the given player time.</summary>
		public static void Run(float seconds) {
			for (int i = (int)Math.Round(seconds / deltaTime); i > 0; i--)
				Frame();
		}

		public static void Frame() {
			if (pendingLevel >= 0) loadLevel();
			behaviours.RemoveAll(b => !b);
			startNew();
			callAll("Update");
			foreach (Invocation i in invokes.ToArray()) {
				if (!invokes.Contains(i) || now < i.at - epsilon) continue;
				if (i.rate >= 0) i.at += i.rate; else invokes.Remove(i);
				Call(i.owner, i.name, null);
			}
			foreach (Coroutine c in routines.ToArray())
				if (!c.stopped && !c.atEndOfFrame && c.frame < frame && now >= c.resumeAt - epsilon) step(c);
			foreach (Animation a in Object.FindObjectsOfType<Animation>()) a.Tick();
			foreach (AudioSource s in Object.FindObjectsOfType<AudioSource>()) s.Tick();
			callAll("LateUpdate");
			GUI.drawn.Clear();
			callAll("OnGUI");
			GUI.EndFrame();
			foreach (Coroutine c in routines.ToArray())
				if (!c.stopped && c.atEndOfFrame) step(c);
			foreach (string path in screenshots) {
				Directory.CreateDirectory(Path.GetDirectoryName(path));
				writeBlankPng(path, Screen.width, Screen.height);
				Print("screenshot saved: " + path);
			}
			screenshots.Clear();
			Input.Clear();
			routines.RemoveAll(c => c.stopped);
			frame++;
			now = frame * (double)deltaTime;
		}

		/// <summary>Tells every script that the app was paused or resumed.</summary>
		public static void Pause(bool paused) {
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b) Call(b, "OnApplicationPause", paused, false);
		}

		static void loadLevel() {
			foreach (GameObject g in objects.ToArray())
				if (g && g.transform.parent == null) Object.Destroy(g);
			Application.loadedLevel = pendingLevel;
			Application.loadedLevelName = scenes[pendingLevel].Key;
			pendingLevel = -1;
			scenes[Application.loadedLevel].Value();
			Print("scene loaded: " + Application.loadedLevelName);
		}

		// Start runs once, before a script's first Update; an IEnumerator Start runs as a coroutine.
		static void startNew() {
			List<MonoBehaviour> fresh;
			while ((fresh = behaviours.Where(b => b && !b.started).ToList()).Count > 0) {
				foreach (MonoBehaviour b in fresh) {
					b.started = true;
					IEnumerator routine = Call(b, "Start", null, false) as IEnumerator;
					if (routine != null) StartRoutine(b, null, routine);
				}
			}
		}

		static void callAll(string methodName) {
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b && b.started) Call(b, methodName, null, false);
		}

		// The most derived method of that name, private and inherited ones included.
		internal static MethodInfo FindMethod(Type type, string methodName) {
			(Type, string) key = (type, methodName);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
			return methods[key] = found;
		}

		internal static object Call(MonoBehaviour target, string methodName, object value, bool required = true) {
			MethodInfo method = FindMethod(target.GetType(), methodName);
			if (method != null)
				return Call(target, method, method.GetParameters().Length == 0 ? null : new[] { value });
			if (required) Debug.LogError("Method '" + methodName + "' not found on " + target.GetType().Name);
			return null;
		}

		/// <summary>Calls a script's method; what it throws is printed, as Unity's console shows it, and play goes on.</summary>
		public static object Call(Component target, MethodInfo method, object[] args) {
			try {
				return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, CultureInfo.InvariantCulture);
			}
			catch (Exception e) {
				report(e, target.GetType().Name + "." + method.Name);
				return null;
			}
		}

		static void report(Exception e, string where) {
			Print("exception in " + where + ": " + e.GetType().Name + ": " + e.Message);
		}

		internal static bool Send(IEnumerable<GameObject> receivers, string methodName, object value) {
			bool received = false;
			foreach (GameObject g in receivers.ToArray())
				foreach (MonoBehaviour b in g.GetComponents<MonoBehaviour>()) {
					if (FindMethod(b.GetType(), methodName) == null) continue;
					received = true;
					Call(b, methodName, value);
				}
			return received;
		}

		// Runs the coroutine at once up to its first yield.
		internal static Coroutine StartRoutine(MonoBehaviour owner, string name, IEnumerator routine) {
			Coroutine c = new Coroutine { owner = owner, name = name, routine = routine };
			routines.Add(c);
			step(c);
			return c;
		}

		static void step(Coroutine c) {
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { report(e, c.owner.GetType().Name + " coroutine " + c.name); more = false; }
			if (!more || c.stopped) {
				c.stopped = true;
				return;
			}
			object yielded = c.routine.Current;
			WaitForSeconds wait = yielded as WaitForSeconds;
			c.atEndOfFrame = yielded is WaitForEndOfFrame;
			c.resumeAt = now + (wait == null ? 0 : wait.seconds);
			c.frame = frame;
		}

		// The renderer's stand-in: a black PNG of the screen's size.
		static void writeBlankPng(string path, int width, int height) {
			MemoryStream pixels = new MemoryStream();
			using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Optimal, true)) {
				byte[] row = new byte[1 + width * 3];
				for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
			}
			byte[] header = bigEndian(width).Concat(bigEndian(height)).Concat(new byte[] { 8, 2, 0, 0, 0 }).ToArray();
			using (FileStream file = File.Create(path)) {
				file.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
				writeChunk(file, "IHDR", header);
				writeChunk(file, "IDAT", pixels.ToArray());
				writeChunk(file, "IEND", new byte[0]);
			}
		}

		static void writeChunk(Stream file, string type, byte[] data) {
			byte[] typed = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			uint crc = 0xffffffff;
			foreach (byte b in typed) {
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
			}
			file.Write(bigEndian(data.Length), 0, 4);
			file.Write(typed, 0, typed.Length);
			file.Write(bigEndian((int)~crc), 0, 4);
		}

		static byte[] bigEndian(int value) { return new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value }; }
	}

	public static class Time {
		/// <summary>
		/// This is always 0.02 in this stub, unlike Unity, where it is the measured length of the
		/// last frame.
		/// </summary>
		public static float deltaTime { get { return Player.deltaTime; } }
	}

	public static class Application {
		/// <summary>
		/// This is always false in this stub, unlike Unity, where it is true when running inside
		/// the editor.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static bool runInBackground { get; set; }
		/// <summary>Set by the start to a folder of this machine.</summary>
		public static string persistentDataPath { get; set; }
		public static string loadedLevelName { get; internal set; }
		public static int loadedLevel { get; internal set; } = -1;

		// As in Unity, the scene loads at the start of the next frame.
		public static void LoadLevel(string name) {
			LoadLevel(Player.scenes.FindIndex(s => s.Key == name), name);
		}

		public static void LoadLevel(int index) { LoadLevel(index, "#" + index); }

		static void LoadLevel(int index, string name) {
			if (index < 0 || index >= Player.scenes.Count)
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			else
				Player.pendingLevel = index;
		}

		public static void CaptureScreenshot(string filename) {
			Player.screenshots.Add(Path.Combine(persistentDataPath, filename));
		}
	}

	public static class Debug {
		public static void Log(object message) { Player.Print("log: " + message); }
		public static void LogWarning(object message) { Player.Print("warning: " + message); }
		public static void LogError(object message) { Player.Print("error: " + message); }
	}

	public static class Screen {
		/// <summary>
		/// These can be set here, unlike Unity's read-only Screen.width and Screen.height; they
		/// stay 1080 by 1920 until set, and ScreenPointToRay and saved screenshots use them.
		/// </summary>
		public static int width { get; set; } = 1080;
		public static int height { get; set; } = 1920;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input {
		static Touch[] current = new Touch[0];
		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static int touchCount { get { return current.Length; } }
		public static Touch GetTouch(int index) { return current[index]; }
		public static Vector3 mousePosition { get; private set; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && current.Length > 0 && current[0].phase == TouchPhase.Began; }

		/// <summary>A finger touches the screen at that pixel (from the bottom left) for the next frame; a later phase holds it.</summary>
		public static void Tap(float x, float y, TouchPhase phase = TouchPhase.Began) {
			current = new[] { new Touch { phase = phase, position = new Vector2(x, y) } };
			mousePosition = new Vector2(x, y);
		}

		internal static void Clear() { current = new Touch[0]; }
	}
}
