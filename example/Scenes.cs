/*
 * Builds each tattoo scene in code when it is loaded: Register adds a builder for every name, and
 * build makes the camera, the sound and scene managers and a Tattoos root, then one image target
 * per TATTOO member whose name starts with the collection and an underscore. Each target's model
 * gets its scripts from a handler class found by name in the assembly, filled with blank clips of
 * set lengths, or else from addMironinsParts. MarkerTrackableEventHandler is then added to the
 * target.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Vuforia;

/// <summary>
/// The app's scenes, built in code as Unity would load them: one per tattoo collection, named by the
/// prefix of its tattoos, in build order. Each image target lies on a grid 3 units apart, which the
/// ARCamera (100 pixels a unit) shows at pixel (240 + 300 * column, 1560 - 300 * row).
/// </summary>
public static class Scenes {

	/// <summary>
	/// Program loads names[0] when no scene is named, so Drac is the default.
	/// </summary>
	public static readonly string[] names = { "Drac", "Mironins", "Bitxos", "Marins", "Animals" };
	// Their onObjectTouched does nothing, so they get no touch clip and show no touch-me indicator.
	static readonly string[] noTouchClip = { "Drac_Selfie", "Drac_SdaFamilia", "Drac_Guitar", "Drac_Football" };

	public static void Register() {
		// Each foreach pass has its own sceneName variable, so every builder captures its own name
		// rather than the last one.
		foreach (string sceneName in names)
			Player.AddScene(sceneName, () => build(sceneName));
	}

	static void build(string collection) {
		GameObject arCamera = new GameObject("ARCamera");
		arCamera.transform.position = new Vector3(0, 0, -10);
		// orthographicSize is half the visible height in units, so height / 200 gives 100 pixels a
		// unit: a 1920-pixel-high screen gets 9.6 and shows 19.2 units.
		arCamera.AddComponent<Camera>().orthographicSize = Screen.height / 200f;
		arCamera.AddComponent<ContinuousAutofocus>();
		arCamera.AddComponent<ScreenshotWithPicture>();
		arCamera.AddComponent<AndroidSplashEndNotificator>();
		new GameObject(SoundsManager.SOUNDS_MANAGER_GAMEOBJECT_NAME).AddComponent<SoundsManager>();
		new GameObject("SceneManager").AddComponent<SceneManager>();
		GameObject root = new GameObject("Tattoos");
		root.AddComponent<ScreenTouched>();

		string[] tattoos = Enum.GetNames(typeof(SoundsManager.TATTOO)).Where(t => t.StartsWith(collection + "_")).ToArray();
		for (int i = 0; i < tattoos.Length; i++) {
			GameObject target = child(root, "Target " + tattoos[i]);
			// Three targets a row, left to right, then downward: i = 4 is column 1, row 1, so it
			// sits at (0, 3, 0).
			target.transform.position = new Vector3(-3 + 3 * (i % 3), 6 - 3 * (i / 3), 0);
			target.AddComponent<ImageTargetBehaviour>().TrackableName = tattoos[i];

			GameObject model = child(target, tattoos[i]);
			model.AddComponent<ImportRequiredScripts>();
			// GetComponent must find a TattooManager here, brought in with ImportRequiredScripts;
			// otherwise this assignment throws.
			model.GetComponent<TattooManager>().tattooName = (SoundsManager.TATTOO)Enum.Parse(typeof(SoundsManager.TATTOO), tattoos[i]);
			Animation animation = model.AddComponent<Animation>();
			// The handler class is the tattoo name without underscores plus EventOnTouch, or
			// failing that plus OnTouch, so Drac_Joan tries DracJoanEventOnTouch first; a tattoo
			// with neither goes to addMironinsParts.
			Type handlerType = typeof(TattooEventHandler).Assembly.GetType(tattoos[i].Replace("_", "") + "EventOnTouch")
				?? typeof(TattooEventHandler).Assembly.GetType(tattoos[i].Replace("_", "") + "OnTouch");
			if (handlerType != null)
				addHandler(model, animation, handlerType, arCamera);
			else
				addMironinsParts(model, animation, arCamera);
			target.AddComponent<MarkerTrackableEventHandler>();
		}
	}

	static void addHandler(GameObject model, Animation animation, Type handlerType, GameObject arCamera) {
		TattooEventHandler handler = (TattooEventHandler)model.AddComponent(handlerType);
		handler.arCamera = arCamera;
		// Clip lengths are seconds and decide how long a clip plays before a clip queued after it
		// starts.
		handler.idleAnimation = clip(animation, "idle", 4);
		if (!noTouchClip.Contains(model.name))
			handler.animationOnTouch = clip(animation, "touch", 2);
		// Read by reflection because only some handler classes have a public firstAnimation field;
		// null means this one has none.
		FieldInfo firstAnimation = handlerType.GetField("firstAnimation");
		if (firstAnimation != null)
			firstAnimation.SetValue(handler, clip(animation, "first", 3));
		if (handler is DracJoanEventOnTouch) {
			GameObject flame = child(model, "Flame");
			child(flame, "Flame Left").AddComponent<EllipsoidParticleEmitter>();
			child(flame, "Flame Right").AddComponent<EllipsoidParticleEmitter>();
			((DracJoanEventOnTouch)handler).flame = flame;
		}
		if (handler is BitxosSpiderSknEventOnTouch)
			((BitxosSpiderSknEventOnTouch)handler).shadowFade = child(model, "Shadow").AddComponent<Animator>();
	}

	// The Mironins have no handler class: their targets carry the other parts of src/.
	static void addMironinsParts(GameObject model, Animation animation, GameObject arCamera) {
		switch (model.name) {
		case "Mironins_Xon":
			model.AddComponent<AnimationLoopBuilder>().gobjAnimations = new[] {
				clip(animation, "walk", 1), clip(animation, "jump", 1), clip(animation, "wave", 1), clip(animation, "dance", 2) };
			break;
		case "Mironins_Ubu":
			model.AddComponent<PlayAnimationOnMarkerFound>().mainAnimation = clip(animation, "main", 2);
			model.AddComponent<ParticleSystem>();
			model.AddComponent<ParticleSystemTrigger>();
			break;
		case "Mironins_Ro":
			model.AddComponent<PlayOnTouch>().animationToPlay = clip(animation, "jump", 1);
			break;
		case "Mironins_Nabiu":
			model.AddComponent<AnimationManager>().defaultClip = clip(animation, "default", 2);
			model.AddComponent<FollowUserCamera_Shark>().gobjToFollow = arCamera;
			break;
		case "Mironins_Low":
			model.AddComponent<FollowUserCamera>().gobjToFollow = arCamera;
			break;
		case "Mironins_Grin":
			model.AddComponent<FollowUserCameraWhenFound>().gobjToFollow = arCamera;
			break;
		case "Mironins_Blow":
			model.AddComponent<FollowUserCameraWhenFound_Papagayo>().gobjToFollow = arCamera;
			break;
		}
	}

	static GameObject child(GameObject parent, string name) {
		GameObject gameObject = new GameObject(name);
		gameObject.transform.parent = parent.transform;
		// Setting parent keeps the world pose, so the new object would stay at the origin; zeroing
		// localPosition afterwards puts it on its parent, so a model under the target at (0, 3, 0)
		// also sits at (0, 3, 0).
		gameObject.transform.localPosition = Vector3.zero;
		return gameObject;
	}

	static AnimationClip clip(Animation animation, string name, float length) {
		AnimationClip animationClip = new AnimationClip { name = name, length = length };
		// Each clip is added under its own name so that Play("idle") finds it; the first one added
		// also becomes the Animation's default clip.
		animation.AddClip(animationClip, name);
		return animationClip;
	}
}
