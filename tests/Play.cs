using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

// The player is one for the whole process, so the tests run one after the other.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the example's scenes the way the start does, and reads what they print.</summary>
static class Play {

	/// <summary>Starts the scene as the start does, then runs the commands; returns all lines printed.</summary>
	public static List<string> Start(string scene, params string[] commands) {
		ContinuousAutofocus.isFocusActive = false;
		Host.Start(scene);
		return Run(commands);
	}

	public static List<string> Run(params string[] commands) {
		foreach (string command in commands)
			Host.Run(command);
		return Player.lines.ToList();
	}

	/// <summary>The times at which the line was printed, in order.</summary>
	public static double[] At(this List<string> lines, string text) {
		return lines.Where(l => l.Substring(9) == text).Select(l => double.Parse(l.Substring(1, 6), CultureInfo.InvariantCulture)).ToArray();
	}

	public static T Get<T>(string objectName) { return GameObject.Find(objectName).GetComponent<T>(); }

	/// <summary>The clips that SoundsManager holds loaded for interaction and extra sounds.</summary>
	public static string[] Loaded() { return GameObject.Find("Audios").GetComponents<AudioSource>().Select(s => s.clip.name).ToArray(); }
}
