// Plain stand-in for the Android activity that hosts the Unity player: the static currentActivity of
// com.unity3d.player.UnityPlayer records and prints each call made to it. It is not Android.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class AndroidJavaObject : IDisposable {
		/// <summary>Each call made to the activity, as name(arguments), since the last Reset.</summary>
		public static readonly List<string> calls = new List<string>();
		static readonly AndroidJavaObject currentActivity = new AndroidJavaObject("android.app.Activity");
		readonly string className;

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		public T GetStatic<T>(string fieldName) {
			if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
				return (T)(object)currentActivity;
			return default(T);
		}

		public void Call(string methodName, params object[] args) {
			string call = methodName + "(" + string.Join(", ", args.Select(a => a == null ? "null" : a.ToString())) + ")";
			calls.Add(call);
			Player.Print("activity: " + call);
		}

		/// <summary>The stand-in activity has no answers: it returns the type's default.</summary>
		public T Call<T>(string methodName, params object[] args) {
			Call(methodName, args);
			return default(T);
		}

		/// <summary>The stand-in holds no Java reference, so there is nothing to release.</summary>
		public void Dispose() {}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) {}
	}
}
