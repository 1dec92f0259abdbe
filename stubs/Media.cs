// Plain stand-in for the Unity engine's animation, particles, audio, resources and GUI: written from
// what src/ calls. Nothing is drawn or heard: each effect prints one line with the player time. It is
// not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public class AnimationClip : Object {
		/// <summary>Settable here, so that the start can make blank clips of set lengths.</summary>
		public float length { get; set; }

		public void SampleAnimation(GameObject go, float time) {
			Player.Print(go.name + ": animation sample " + name + " at " + time);
		}
	}

	public class AnimationState {
		public string name { get; internal set; }
		public AnimationClip clip { get; internal set; }
	}

	/// <summary>Plays one clip at a time; a queued clip starts when the one before it has run its length.</summary>
	public sealed class Animation : Behaviour, IEnumerable {
		readonly List<AnimationState> states = new List<AnimationState>();
		readonly List<string> queued = new List<string>();
		double playingSince;

		public AnimationClip clip { get; set; }
		/// <summary>The clip playing now, or null.</summary>
		public string playing { get; private set; }

		public void AddClip(AnimationClip clip, string newName) {
			states.Add(new AnimationState { name = newName, clip = clip });
			if (this.clip == null) this.clip = clip;
		}

		public AnimationClip GetClip(string name) { return states.Where(s => s.name == name).Select(s => s.clip).FirstOrDefault(); }
		public int GetClipCount() { return states.Count; }
		public IEnumerator GetEnumerator() { return states.ToList().GetEnumerator(); }

		public bool Play(string animation) { return start(animation, "play"); }
		public void CrossFade(string animation) { start(animation, "cross-fade"); }

		public AnimationState CrossFadeQueued(string animation) {
			if (playing == null) {
				start(animation, "cross-fade");
			} else {
				queued.Add(animation);
				Player.Print(name + ": animation queue " + animation);
			}
			return states.FirstOrDefault(s => s.name == animation);
		}

		bool start(string animation, string how) {
			queued.Clear();
			if (GetClip(animation) == null) {
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			playing = animation;
			playingSince = Player.now;
			Player.Print(name + ": animation " + how + " " + animation);
			return true;
		}

		public void Stop() {
			playing = null;
			queued.Clear();
			Player.Print(name + ": animation stop");
		}

		public void Stop(string name) {
			queued.Remove(name);
			if (playing == name) playing = null;
			Player.Print(this.name + ": animation stop " + name);
		}

		internal void Tick() {
			if (queued.Count > 0 && (playing == null || Player.now >= playingSince + GetClip(playing).length - Player.epsilon))
				start(queued[0], "cross-fade");
		}
	}

	public class Animator : Behaviour {
		public void Play(string stateName, int layer, float normalizedTime) {
			Player.Print(name + ": animator play " + stateName + " (layer " + layer + ", time " + normalizedTime + ")");
		}
	}

	public class ParticleSystem : Component {
		public void Play() { Player.Print(name + ": particles play"); }
	}

	public class EllipsoidParticleEmitter : Component {
		bool emitting;
		public bool emit {
			get { return emitting; }
			set { emitting = value; Player.Print(name + ": emitter " + (value ? "on" : "off")); }
		}
	}

	public class AudioClip : Object {}

	/// <summary>A source plays until it is stopped; a delayed one starts when its delay has run.</summary>
	public class AudioSource : Behaviour {
		double startAt = -1;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }

		public void Play() {
			startAt = -1;
			isPlaying = true;
			Player.Print("sound play " + clipName() + " (volume " + volume + ", loop " + loop.ToString().ToLower() + ")");
		}

		public void PlayDelayed(float delay) {
			isPlaying = false;
			startAt = Player.now + delay;
			Player.Print("sound delay " + clipName() + " by " + delay + " s");
			Tick();
		}

		public void Stop() {
			if (isPlaying || startAt >= 0) Player.Print("sound stop " + clipName());
			isPlaying = false;
			startAt = -1;
		}

		internal void Tick() {
			if (startAt >= 0 && Player.now >= startAt - Player.epsilon) Play();
		}

		string clipName() { return clip ? clip.name : "(no clip)"; }
	}

	public class Texture : Object {
		public int width { get; internal set; }
		public int height { get; internal set; }
	}

	public class Texture2D : Texture {}

	/// <summary>Loads from the Resources folder beside the program: sounds as AudioClips, PNG files as Texture2Ds.</summary>
	public static class Resources {
		public static Object Load(string path) {
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string name = Path.GetFileName(path);
			if (!Directory.Exists(folder)) return null;
			foreach (string file in Directory.GetFiles(folder).Where(f => Path.GetFileNameWithoutExtension(f) == name)) {
				switch (Path.GetExtension(file).ToLowerInvariant()) {
				case ".wav": case ".ogg": case ".mp3":
					return new AudioClip { name = name };
				case ".png":
					byte[] header = new byte[24];
					using (FileStream stream = File.OpenRead(file)) stream.ReadExactly(header, 0, 24);
					return new Texture2D { name = name, width = bigEndian(header, 16), height = bigEndian(header, 20) };
				}
			}
			return null;
		}

		static int bigEndian(byte[] bytes, int at) { return bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3]; }
	}

	/// <summary>Prints what is drawn over the camera image whenever it changes from one frame to the next.</summary>
	public static class GUI {
		internal static readonly List<string> drawn = new List<string>();
		internal static string shown = "";

		public static void DrawTexture(Rect position, Texture image) { drawn.Add(image.name + " at " + position); }

		internal static void EndFrame() {
			string now = string.Join(", ", drawn);
			if (now == shown) return;
			shown = now;
			Player.Print(now.Length == 0 ? "screen: nothing drawn over the camera image" : "screen draws " + now);
		}
	}
}
