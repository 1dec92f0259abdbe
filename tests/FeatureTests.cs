/*
 * Checks each feature of the app from start to finish. Play.Start runs a scene afresh and feeds it
 * text commands: found, lost, tap x y, wait seconds, send object method args, focusmodes, pause
 * and resume. Play.At then picks printed lines by their text and returns the times they were
 * printed. In the expected times, most commands land 0.02 after the one before, and a wait adds
 * its own seconds. Times begin again near zero at each Start, while Play.Run carries on the same
 * run and returns the earlier lines as well.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a feature of the app, run through the example's scenes as the start runs them.</summary>
public class FeatureTests {

	/// <summary>
	/// Finding Drac_Joan at 0.02 loads only its touch sound and sets markerIsFound. The activity
	/// calls, the idle clip and the log line are all printed in that same step.
	/// </summary>
	[Fact]
	public void FoundPreloadsAndTellsTheActivity_LostStopsSoundsAndClips() {
		var lines = Play.Start("Drac", "found Drac_Joan");
		// Play.Loaded lists the clip names of the AudioSources on the Audios object, so the find
		// loaded exactly one clip.
		Assert.Equal(new[] { "drac_fire" }, Play.Loaded());
		Assert.True(Play.Get<DracJoanEventOnTouch>("Drac_Joan").markerIsFound);
		Assert.Equal(new[] { 0.02 }, lines.At("activity: setCurrentMarkerDetected(Drac_Joan)"));
		Assert.Equal(new[] { 0.02 }, lines.At("Drac_Joan: animation cross-fade idle"));
		Assert.Equal(new[] { 0.02 }, lines.At("log: markerFoundEvent -> cancel"));
		Assert.Equal(new[] { 0.02 }, lines.At("activity: showTouchMeIndicator()"));

		// This Run continues the same run. The tap falls at 0.04 and the loss at 0.06, and the
		// loss stops the sound, tells the activity, hides the indicator and stops the clip in one
		// step.
		lines = Play.Run("tap 1000 100", "lost Drac_Joan");
		Assert.Equal(new[] { 0.06 }, lines.At("sound stop drac_fire"));
		Assert.Equal(new[] { 0.06 }, lines.At("activity: markerLost(Drac_Joan)"));
		Assert.Equal(new[] { 0.06 }, lines.At("activity: hideTouchMeIndicator()"));
		Assert.Equal(new[] { 0.06 }, lines.At("Drac_Joan: animation stop"));
		Assert.False(Play.Get<DracJoanEventOnTouch>("Drac_Joan").markerIsFound);
	}

	/// <summary>
	/// The tap is the third command, so it lands at 0.06. Both found models take the touch clip
	/// then, and both return to idle about 2 s later, within the 2.1 s wait.
	/// </summary>
	[Fact]
	public void ScreenTouchReachesEveryFoundModelAndNoOther() {
		var lines = Play.Start("Animals", "found Animals_Camaleon", "found Animals_Owl", "tap 1000 100", "wait 2.1");
		foreach (string tattoo in new[] { "Animals_Camaleon", "Animals_Owl" }) {
			Assert.Equal(new[] { 0.06 }, lines.At(tattoo + ": animation cross-fade touch"));
			// Only the last idle cross-fade is compared, to two decimals. The earlier ones come
			// from the finds.
			Assert.Equal(2.06, lines.At(tattoo + ": animation cross-fade idle").Last(), 2);
		}
		// Only the last found tattoo's sounds stay loaded.
		Assert.Equal(new[] { 0.06 }, lines.At("sound play mussol_owl (volume 1, loop false)"));
		// Animals_Gorilla was never found, so the tap must not touch it.
		Assert.Empty(lines.At("Animals_Gorilla: animation cross-fade touch"));

		// A model with no idle clip still plays its touch clip.
		Play.Start("Animals");
		// idleAnimation is cleared after the scene starts but before any find. In this Run the
		// find lands at 0.02 and the tap at 0.04.
		Play.Get<AnimalsOwlOnTouch>("Animals_Owl").idleAnimation = null;
		lines = Play.Run("found Animals_Owl", "tap 1000 100");
		Assert.Equal(new[] { 0.04 }, lines.At("Animals_Owl: animation cross-fade touch"));
	}

	/// <summary>
	/// The first tap lands at 0.02, before Mironins_Ro is found, and is ignored. Only the tap at
	/// 0.06, after the find at 0.04, makes it jump.
	/// </summary>
	[Fact]
	public void TapOnAFoundModelsBoxTouchesItAndATapBesideOrOnAnUnseenOneDoesNot() {
		Play.Start("Mironins", "tap 840 1560", "found Mironins_Ro", "tap 840 1560");
		// A finger held on the box touches it once, when it lands.
		Input.Tap(840, 1560, TouchPhase.Stationary);
		// Player.Frame runs one frame with the held touch, outside the command list.
		Player.Frame();
		// Taps 55 pixels either side of x 840 miss the box, and the tap after the loss is ignored.
		// So no jump follows the one at 0.06.
		var lines = Play.Run("tap 895 1560", "tap 785 1560", "lost Mironins_Ro", "tap 840 1560");
		Assert.Equal(new[] { 0.06 }, lines.At("Mironins_Ro: animation play jump"));
	}

	[Fact]
	public void DracJoanShootsFlamesForTheTouchClip() {
		var lines = Play.Start("Drac", "found Drac_Joan", "tap 1000 100", "wait 2.1");
		Assert.Equal(new[] { 0.04 }, lines.At("Flame Left: emitter on"));
		// The first off comes at 0.00, when the scene starts, before any command. The second comes
		// 2 s after the touch at 0.04.
		Assert.Equal(new[] { 0.00, 2.04 }, lines.At("Flame Left: emitter off"));
		Assert.Equal(new[] { 0.00, 2.04 }, lines.At("Flame Right: emitter off"));
	}

	/// <summary>
	/// Each idle sound repeats while its target is found: drac_iphone every 2 s and the other two
	/// every 4 s. Each one stops in the step where its target is lost. The final 5 s wait shows
	/// that nothing plays again after the last loss.
	/// </summary>
	[Fact]
	public void DracIdleSoundsLoopUntilLost() {
		var lines = Play.Start("Drac", "found Drac_Selfie", "wait 4.1", "lost Drac_Selfie",
			"found Drac_Guitar", "wait 4.1", "lost Drac_Guitar", "found Drac_Football", "wait 4.1", "lost Drac_Football", "wait 5");
		Assert.Equal(new[] { 0.02, 2.02, 4.02 }, lines.At("sound play drac_iphone (volume 1, loop false)"));
		Assert.Equal(new[] { 4.14 }, lines.At("sound stop drac_iphone"));
		Assert.Equal(new[] { 4.16, 8.16 }, lines.At("sound play drac gaudi_rumba (volume 1, loop false)"));
		Assert.Equal(new[] { 8.28 }, lines.At("sound stop drac gaudi_rumba"));
		Assert.Equal(new[] { 8.30, 12.30 }, lines.At("sound play drac_ronaldinho (volume 1, loop false)"));
		Assert.Equal(new[] { 12.42 }, lines.At("sound stop drac_ronaldinho"));
	}

	[Fact]
	public void SdaFamiliaPlaysItsBackgroundAndIgnoresTouch() {
		var lines = Play.Start("Drac", "found Drac_SdaFamilia");
		Assert.Equal(new[] { 0.02 }, lines.At("sound play drac_king kong (volume 1, loop true)"));
		Assert.Empty(lines.At("activity: showTouchMeIndicator()"));
		// The tap at the box position and the tap elsewhere must add no printed line at all. The
		// test compares the count of lines before and after them.
		int printed = Player.lines.Count;
		Play.Run("tap 840 1560", "tap 1000 100");
		Assert.Equal(printed, Player.lines.Count);
	}

	[Fact]
	public void BitxosEnterThenIdleWithSuspenseUntilLost() {
		// The scorpion's find at 0.02 plays first, queues idle, cross-fades idle and starts the
		// looped suspense sound. Idle is cross-faded again at 3.02. The tap at 3.14 brings no
		// touch clip; the one at 3.46 does and queues idle again. The loss at 3.48 stops the
		// suspense sound.
		var lines = Play.Start("Bitxos", "found Bitxos_Scorpion", "wait 3.1", "tap 1000 100", "wait 0.3", "tap 1000 100", "lost Bitxos_Scorpion");
		Assert.Equal(new[] { 0.02 }, lines.At("Bitxos_Scorpion: animation play first"));
		Assert.Equal(new[] { 0.02, 3.46 }, lines.At("Bitxos_Scorpion: animation queue idle"));
		Assert.Equal(new[] { 0.02, 3.02 }, lines.At("Bitxos_Scorpion: animation cross-fade idle"));
		Assert.Equal(new[] { 0.02 }, lines.At("sound play suspense_ambient (volume 1, loop true)"));
		Assert.Equal(new[] { 3.46 }, lines.At("Bitxos_Scorpion: animation cross-fade touch"));
		Assert.Equal(new[] { 3.48 }, lines.At("sound stop suspense_ambient"));

		// SpiderFat starts the suspense sound 1.2 s after its find at 0.02, and its loss at 1.34
		// stops it. SpiderSkn is found at 1.36 and plays the Shadow fade, but is lost at 1.68
		// before any suspense start of its own. Still, that loss prints a stop too.
		lines = Play.Start("Bitxos", "found Bitxos_SpiderFat", "wait 1.3", "lost Bitxos_SpiderFat", "found Bitxos_SpiderSkn", "wait 0.3", "lost Bitxos_SpiderSkn");
		Assert.Equal(new[] { 1.22 }, lines.At("sound play suspense_ambient (volume 1, loop true)"));
		Assert.Equal(new[] { 1.36 }, lines.At("Shadow: animator play ShadowFade (layer 0, time 0)"));
		Assert.Equal(new[] { 1.34, 1.68 }, lines.At("sound stop suspense_ambient"));
	}

	[Fact]
	public void BeetleSuspenseOnFoundAndTouchSoundLate() {
		var lines = Play.Start("Bitxos", "found Bitxos_Beetle", "tap 540 1560", "wait 0.4");
		Assert.Equal(new[] { 0.02 }, lines.At("sound play suspense_ambient (volume 1, loop true)"));
		Assert.Equal(new[] { 0.04 }, lines.At("Bitxos_Beetle: animation cross-fade touch"));
		// The touch sound comes 0.3 s after the touch clip at 0.04.
		Assert.Equal(new[] { 0.34 }, lines.At("sound play escarabat (volume 1, loop false)"));
	}

	[Fact]
	public void MarinsAndAnimalsPlayTheirBackgroundAndTouch() {
		// Each row holds the scene, the target, its looped background sound and its touch sound.
		// Animals_Panda has no touch sound.
		string[][] tattoos = {
			new[] { "Marins", "Marins_ClownFish", "sea_ambient", "peix" }, new[] { "Marins", "Marins_Turtle", "sea_ambient", "tortuga" },
			new[] { "Marins", "Marins_Octopus", "sea_ambient", "pop" }, new[] { "Marins", "Marins_Whale", "sea_ambient", "balena" },
			new[] { "Animals", "Animals_Camaleon", "jungle_ambient", "camaleon_llengua" }, new[] { "Animals", "Animals_Owl", "jungle_ambient", "mussol_owl" },
			new[] { "Animals", "Animals_Gorilla", "jungle_ambient", "gorilla_attack" }, new[] { "Animals", "Animals_Panda", "panda_ambient", null } };
		foreach (string[] t in tattoos) {
			var lines = Play.Start(t[0], "found " + t[1], "tap 1000 100");
			Assert.Equal(new[] { 0.02 }, lines.At("sound play " + t[2] + " (volume 1, loop true)"));
			Assert.Equal(new[] { 0.04 }, lines.At(t[1] + ": animation cross-fade touch"));
			// A row with no touch sound checks only the background sound and the clip.
			if (t[3] != null)
				Assert.Equal(new[] { 0.04 }, lines.At("sound play " + t[3] + " (volume 1, loop false)"));
		}
	}

	[Fact]
	public void AnimationLoopBuilderLoopsAndResumesAfterTheTouchedClip() {
		// Takes each cross-fade line's time from characters 1 to 6 and the clip name from its last
		// word.
		string[] clips(List<string> lines) { return lines.Where(l => l.Contains("Mironins_Xon: animation cross-fade")).Select(l => l.Substring(1, 6).Trim() + " " + l.Split(' ').Last()).ToArray(); }
		// The loop cross-fades walk at 0.02 and jump at 1.02. The send at 1.54 plays dance, and
		// with the flag true the loop goes on 1.7 s later with wave at 3.24 and walk at 4.24,
		// before the loss.
		var lines = Play.Start("Mironins", "found Mironins_Xon", "wait 1.5", "send Mironins_Xon playAnimationOnTouch dance true", "wait 3", "lost Mironins_Xon", "wait 2");
		Assert.Equal(new[] { "0.02 walk", "1.02 jump", "1.54 dance", "3.24 wave", "4.24 walk" }, clips(lines));
		// The same error line is also printed before 1 s, so only the later ones are kept. The
		// send at 1.54 prints it once.
		Assert.Equal(new[] { 1.54 }, lines.At("error: TATTOO <Mironins_Xon> not found").Where(t => t > 1));

		// Lost during the touched clip: the loop stays stopped, and touches work again once found.
		lines = Play.Start("Mironins", "found Mironins_Xon", "wait 1.5", "send Mironins_Xon playAnimationOnTouch dance false", "wait 0.5", "lost Mironins_Xon",
			"wait 2", "found Mironins_Xon", "send Mironins_Xon playAnimationOnTouch dance false");
		// Dance starts at 1.54 and the loss comes at 2.06, so no wave follows at 3.24. After the
		// find at 4.08, the loop restarts with walk and the send at 4.10 plays dance at once.
		Assert.Equal(new[] { "0.02 walk", "1.02 jump", "1.54 dance", "4.08 walk", "4.10 dance" }, clips(lines));
	}

	[Fact]
	public void MarkerFoundPlaysTheMainClipAndParticles() {
		// The find at 0.02 starts both the main clip and the particles, and the loss at 0.04 stops
		// the clip.
		var lines = Play.Start("Mironins", "found Mironins_Ubu", "lost Mironins_Ubu");
		Assert.Equal(new[] { 0.02 }, lines.At("Mironins_Ubu: animation play main"));
		Assert.Equal(new[] { 0.02 }, lines.At("Mironins_Ubu: particles play"));
		Assert.Equal(new[] { 0.04 }, lines.At("Mironins_Ubu: animation stop"));
	}

	[Fact]
	public void AnimationManagerPlaysAndStopsTheDefaultClip() {
		// The send lands at 0.02 and leaves playing set to default. The stop at 0.04 also samples
		// the clip at 0, and playing becomes null.
		var lines = Play.Start("Mironins", "send Mironins_Nabiu PlayDefaultAnimation");
		Assert.Equal("default", Play.Get<Animation>("Mironins_Nabiu").playing);
		lines = Play.Run("send Mironins_Nabiu StopDefaultAnimation");
		Assert.Equal(new[] { 0.02 }, lines.At("Mironins_Nabiu: animation cross-fade default"));
		Assert.Equal(new[] { 0.04 }, lines.At("Mironins_Nabiu: animation stop default"));
		Assert.Equal(new[] { 0.04 }, lines.At("Mironins_Nabiu: animation sample default at 0"));
		Assert.Null(Play.Get<Animation>("Mironins_Nabiu").playing);
	}

	/// <summary>
	/// The object's world forward axis, after its rotation.
	/// </summary>
	static Vector3 facing(string objectName) { return GameObject.Find(objectName).transform.rotation * Vector3.forward; }

	/// <summary>
	/// Compares to two decimals. y must be 0, so the facing stays level.
	/// </summary>
	static void assertFacing(float x, float z, Vector3 actual) {
		Assert.Equal(x, actual.x, 2);
		Assert.Equal(0, actual.y, 2);
		Assert.Equal(z, actual.z, 2);
	}

	/// <summary>
	/// Models not yet found turn too: Mironins_Low faces (0, 0, -1) only after the 3 s wait. Grin
	/// and Blow are checked right after their finds, and each facing is a unit vector in the
	/// horizontal plane. Nabiu turns only after the wait following FollowShark, and
	/// StopFollowingShark leaves it facing (0, 0, 1).
	/// </summary>
	[Fact]
	public void ModelsTurnToTheCameraHorizontally() {
		Play.Start("Mironins");
		Assert.True(facing("Mironins_Low").z > -0.9f);
		Play.Run("wait 3", "found Mironins_Grin", "found Mironins_Blow", "send Mironins_Nabiu FollowShark");
		assertFacing(0, -1, facing("Mironins_Low"));
		assertFacing(-0.29f, -0.96f, facing("Mironins_Grin"));
		assertFacing(-0.29f, 0.96f, facing("Mironins_Blow"));
		Assert.True(facing("Mironins_Nabiu").z > -0.9f);
		Play.Run("wait 3");
		assertFacing(0.29f, -0.96f, facing("Mironins_Nabiu"));
		Play.Run("send Mironins_Nabiu StopFollowingShark");
		assertFacing(0, 1, facing("Mironins_Nabiu"));
	}

	[Fact]
	public void TriggerFocusRunsUntilFoundAndRestartsWhenLost() {
		// The start sets continuous focus at 0.00. After focusmodes allows only trigger focus,
		// pause and resume set it at 0.04. The trigger starts 3 s later at 3.04 and again 2 s
		// after that at 5.04. Nothing follows between the find near 5.16 and the loss at 8.18. The
		// loss sets the mode again, and the trigger starts 3 s later at 11.18.
		var lines = Play.Start("Drac", "focusmodes FOCUS_MODE_TRIGGERAUTO", "pause", "resume", "wait 5.1", "found Drac_Joan", "wait 3", "lost Drac_Joan", "wait 3.1");
		Assert.Equal(new[] { 0.00 }, lines.At("camera: focus mode FOCUS_MODE_CONTINUOUSAUTO set"));
		Assert.Equal(new[] { 0.04, 3.04, 5.04, 8.18, 11.18 }, lines.At("camera: focus mode FOCUS_MODE_TRIGGERAUTO set"));
		Assert.Equal(new[] { 3.04, 5.04, 11.18 }, lines.At("log: startFocusTrigger"));
	}

	[Fact]
	public void SplashEndIsToldAfterOneSecond() {
		// The splash end falls at exactly 1.00 although commands step by 0.02.
		var lines = Play.Start("Drac", "wait 2");
		Assert.Equal(new[] { 1.00 }, lines.At("activity: notifyUnitySplashEnd()"));
		Assert.True(Application.runInBackground);
	}

	[Fact]
	public void SceneManagerLoadsOtherScenesAndTellsTheActivity() {
		// The start loads Drac and tells the activity at 0.00. Asking for Drac again at 0.02 tells
		// the activity again but prints no new load.
		var lines = Play.Start("Drac", "send SceneManager LoadSceneWithName Drac");
		Assert.Equal(new[] { 0.00 }, lines.At("scene loaded: Drac"));
		Assert.Equal(new[] { 0.00, 0.02 }, lines.At("activity: isSceneLoadedEvent(Drac)"));

		// Loading Bitxos at 0.04 swaps the scene, so Drac's objects are gone.
		lines = Play.Run("send SceneManager LoadSceneWithName Bitxos");
		Assert.Equal(new[] { 0.04 }, lines.At("scene loaded: Bitxos"));
		Assert.Equal(new[] { 0.04 }, lines.At("activity: isSceneLoadedEvent(Bitxos)"));
		Assert.Null(GameObject.Find("Drac_Joan"));
		Assert.NotNull(GameObject.Find("Bitxos_Beetle"));

		// The expectations map 2 to a reload of Bitxos at 0.06 and 3 to Marins at 0.08. The
		// argument three fails to parse; the FormatException is printed, and Marins stays loaded.
		lines = Play.Run("send SceneManager LoadOrReloadSceneWithName 2", "send SceneManager LoadOrReloadSceneWithName 3", "send SceneManager LoadOrReloadSceneWithName three");
		Assert.Equal(new[] { 0.04, 0.06 }, lines.At("scene loaded: Bitxos"));
		Assert.Equal(new[] { 0.08 }, lines.At("scene loaded: Marins"));
		Assert.Contains(lines, l => l.Contains("exception in SceneManager.LoadOrReloadSceneWithName: FormatException"));
		Assert.Equal("Marins", Application.loadedLevelName);
	}

	[Fact]
	public void ScreenshotIsSavedAndTheActivityToldWithThePictureShownUntilThen() {
		Play.Start("Drac");
		string path = Path.Combine(Application.persistentDataPath, "shot.png");
		File.Delete(path);
		// The send at 0.02 writes the file under persistentDataPath and prints the save at once.
		// The activity is told 1 s later, at 1.02.
		var lines = Play.Run("send ARCamera takeScreenshotWithName shot.png", "wait 1.1");
		Assert.Equal(new[] { 0.02 }, lines.At("screenshot saved: " + path));
		Assert.Equal(new[] { 1.02 }, lines.At("activity: didFinishSavingScreenshot(" + path + ")"));
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(path).Take(4));

		// The second call names no file. At 1.14 it draws the picture at x 10, y 20. At 2.14 the
		// drawing is gone and the activity is told with the same path as before.
		lines = Play.Run("send ARCamera takeScreenshotWithPicture UserInterface/capture_button_normal_XHigh 10 20", "wait 1.1");
		Assert.Equal(new[] { 1.14 }, lines.At("screen draws capture_button_normal_XHigh at (10, 20, 1, 1)"));
		Assert.Equal(new[] { 2.14 }, lines.At("screen: nothing drawn over the camera image"));
		Assert.Equal(new[] { 1.02, 2.14 }, lines.At("activity: didFinishSavingScreenshot(" + path + ")"));
	}

	[Fact]
	public void ActivityPlaysAndStopsSoundsAndTheShareViewSilencesThem() {
		// The delayed play prints its delay at 0.08 and plays at 0.58. The stop at 0.70 ends peix.
		var lines = Play.Start("Marins", "found Marins_ClownFish", "send SoundsManager playSound peix false",
			"send SoundsManager playSoundWithVolume peix false 0.5", "send SoundsManager playSoundDelayed peix 1 false 0.5", "wait 0.6", "send SoundsManager stopSound peix");
		Assert.Equal(new[] { 0.04, 0.58 }, lines.At("sound play peix (volume 1, loop false)"));
		Assert.Equal(new[] { 0.06 }, lines.At("sound play peix (volume 0.5, loop false)"));
		Assert.Equal(new[] { 0.08 }, lines.At("sound delay peix by 0.5 s"));
		Assert.Equal(new[] { 0.70 }, lines.At("sound stop peix"));

		// The play at 0.72 goes through. shareViewOpened at 0.74 stops the background and peix.
		// The three plays after it print nothing: no new play lines and no zero delay.
		lines = Play.Run("send SoundsManager playSound peix false", "send SoundsManager shareViewOpened",
			"send SoundsManager playSoundWithVolume peix false 0.5", "send SoundsManager playSound peix false", "send SoundsManager playSoundDelayed peix 1 false 0");
		Assert.Equal(new[] { 0.74 }, lines.At("sound stop sea_ambient"));
		Assert.Equal(new[] { 0.70, 0.74 }, lines.At("sound stop peix"));
		Assert.Equal(new[] { 0.06 }, lines.At("sound play peix (volume 0.5, loop false)"));
		Assert.Equal(new[] { 0.04, 0.58, 0.72 }, lines.At("sound play peix (volume 1, loop false)"));
		Assert.Empty(lines.At("sound delay peix by 0 s"));

		// After shareViewClosed, plays work again at 0.84, and stopSounds at 0.86 stops peix.
		lines = Play.Run("send SoundsManager shareViewClosed", "send SoundsManager playSoundWithVolume peix false 0.5", "send SoundsManager stopSounds");
		Assert.Equal(new[] { 0.06, 0.84 }, lines.At("sound play peix (volume 0.5, loop false)"));
		Assert.Equal(new[] { 0.70, 0.74, 0.86 }, lines.At("sound stop peix"));
	}

	[Fact]
	public void ImportRequiredScriptsBringsTheTattooScripts() {
		Play.Start("Drac");
		GameObject model = new GameObject("model");
		// Adding this one component is expected to bring the other four with it.
		model.AddComponent<ImportRequiredScripts>();
		Assert.NotNull(model.GetComponent<TouchDetection>());
		Assert.NotNull(model.GetComponent<BoxCollider>());
		Assert.NotNull(model.GetComponent<TattooManager>());
		Assert.NotNull(model.GetComponent<MarkersDetection>());
	}

	/// <summary>
	/// The private method is called by name as a message; restarts counts the calls.
	/// </summary>
	class RhinoReceiver : MonoBehaviour {
		public int restarts;
		void restartRhinoEnterAnimation() { restarts++; }
	}

	[Fact]
	public void RestartRhinoEnterAnimationIsBroadcastToTheHierarchy() {
		Play.Start("Drac");
		RhinoReceiver inside = GameObject.Find("Flame Left").AddComponent<RhinoReceiver>();
		RhinoReceiver outside = GameObject.Find("Drac_Selfie").AddComponent<RhinoReceiver>();
		// Per the test's names, Flame Left sits inside Drac_Joan's hierarchy and Drac_Selfie
		// outside it. So the broadcast reaches only the first.
		Play.Run("send Drac_Joan sendRestartRhinoEnterAnimationEvent");
		Assert.Equal(1, inside.restarts);
		Assert.Equal(0, outside.restarts);
	}

	[Fact]
	public void SampleAppUIRectScalesByTheScreenWidth() {
		// Every field is scaled by the screen width: x 0.1 gives 108, so the width is 1080. Then
		// 0.2 gives 216, 0.5 gives 540 and 0.25 gives 270, so y and height use the width too.
		Rect rect = new SampleAppUIRect(0.1f, 0.2f, 0.5f, 0.25f).rect;
		Assert.Equal(new[] { 108f, 216f, 540f, 270f }, new[] { rect.x, rect.y, rect.width, rect.height });
	}
}
