/*
 * Checks the rules and error paths under the features. It uses Play as FeatureTests does, and it
 * also drives the code directly: raw tracker statuses through OnTrackerUpdate, activity calls read
 * from AndroidJavaObject.calls, and Tattoo objects built by hand.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Vuforia;
using Xunit;

/// <summary>The rules, branches and error paths that the features rest on.</summary>
public class RuleTests {

	[Fact]
	public void TouchIsLockedForTheTouchClipPlusMargin() {
		// The touch at 0.04 locks further touches. The tap at 1.06 is ignored, and the tap at 2.38
		// touches again. So the lock ends between 1.02 s and 2.34 s after the touch.
		var lines = Play.Start("Animals", "found Animals_Gorilla", "tap 1000 100", "wait 1", "tap 1000 100", "wait 1.3", "tap 1000 100");
		Assert.Equal(new[] { 0.04, 2.38 }, lines.At("Animals_Gorilla: animation cross-fade touch"));
		Assert.Equal(new[] { 0.04, 2.38 }, lines.At("sound play gorilla_attack (volume 1, loop false)"));
	}

	[Fact]
	public void MarkerEventsComeOnlyWhenTrackingStartsOrEnds() {
		Play.Start("Drac");
		TrackableBehaviour target = Object.FindObjectsOfType<TrackableBehaviour>().First(t => t.TrackableName == "Drac_Joan");
		// The six updates must yield just one found pair and one lost pair. Moves between tracking
		// states, and from lost to UNKNOWN, call nothing. The isSceneLoaded calls from loading the
		// scene are filtered out.
		foreach (TrackableBehaviour.Status status in new[] { TrackableBehaviour.Status.NOT_FOUND, TrackableBehaviour.Status.DETECTED,
			TrackableBehaviour.Status.TRACKED, TrackableBehaviour.Status.EXTENDED_TRACKED, TrackableBehaviour.Status.NOT_FOUND, TrackableBehaviour.Status.UNKNOWN })
			target.OnTrackerUpdate(status);
		Assert.Equal(new[] { "setCurrentMarkerDetected(Drac_Joan)", "showTouchMeIndicator()", "markerLost(Drac_Joan)", "hideTouchMeIndicator()" },
			AndroidJavaObject.calls.Where(c => !c.StartsWith("isSceneLoaded")));
	}

	[Fact]
	public void SoundsManagerKeepsOneTattoosSoundsAndStopsOnlyTheNamedOne() {
		Play.Start("Bitxos", "found Bitxos_Scorpion");
		AudioSource suspense = GameObject.Find("Audios").GetComponents<AudioSource>().First(s => s.clip.name == "suspense_ambient");
		Assert.Equal(new[] { "scorpion_attack", "suspense_ambient" }, Play.Loaded());
		// The beetle's find at 0.04 replaces the scorpion's sounds but keeps the same suspense
		// source, still playing, as the first one. The stop at 0.48 ends only escarabat.
		var lines = Play.Run("found Bitxos_Beetle", "tap 540 1560", "wait 0.4", "send SoundsManager stopSound escarabat");
		Assert.Equal(new[] { "suspense_ambient", "escarabat" }, Play.Loaded());
		Assert.Same(suspense, GameObject.Find("Audios").GetComponents<AudioSource>()[0]);
		Assert.Equal(new[] { 0.48 }, lines.At("sound stop escarabat"));
		Assert.True(suspense.isPlaying);

		// Mironins_Ubu is not a known tattoo. Its find prints the error twice and loads nothing.
		lines = Play.Start("Mironins", "found Mironins_Ubu");
		Assert.Equal(new[] { 0.02, 0.02 }, lines.At("error: TATTOO <Mironins_Ubu> not found"));
		Assert.Empty(Play.Loaded());
	}

	[Fact]
	public void AnimationLoopWrapsToTheFirstClipAfterTheLastLoopedOneAndLocksTouches() {
		// The loop cross-fades walk at 0.02, jump at 1.02 and wave at 2.02, and the send at 2.54
		// plays dance. The send at 3.56 falls within that clip and is ignored.
		var lines = Play.Start("Mironins", "found Mironins_Xon", "wait 2.5", "send Mironins_Xon playAnimationOnTouch dance false",
			"wait 1", "send Mironins_Xon playAnimationOnTouch dance false", "wait 1");
		string[] clips = lines.Where(l => l.Contains("Mironins_Xon: animation cross-fade")).Select(l => l.Split(' ').Last()).ToArray();
		Assert.Equal(new[] { "walk", "jump", "wave", "dance", "walk" }, clips);
		// Dance at 2.54 plus 1.7 s gives 4.24. Wave was the last looped clip, so the loop wraps to
		// walk.
		Assert.Equal(new[] { 4.24 }, lines.At("Mironins_Xon: animation cross-fade walk").Skip(1));
	}

	[Fact]
	public void FocusFallsBackToTheFirstModeTheCameraAccepts() {
		var lines = Play.Start("Drac", "focusmodes FOCUS_MODE_NORMAL FOCUS_MODE_INFINITY", "pause", "resume");
		// Skip(1) drops the start's continuous-focus line. Three refusals follow before NORMAL is
		// accepted at 0.04.
		string[] modes = lines.Where(l => l.Contains("camera: focus mode")).Skip(1).Select(l => l.Split(' ').Last()).ToArray();
		Assert.Equal(new[] { "refused", "refused", "refused", "set" }, modes);
		Assert.Equal(new[] { 0.04 }, lines.At("camera: focus mode FOCUS_MODE_NORMAL set"));

		// With no mode allowed, the resume at 0.06 fails on INFINITY and logs it, and no trigger
		// starts in the following 4 s.
		lines = Play.Run("focusmodes", "resume", "wait 4");
		Assert.Equal(new[] { 0.06 }, lines.At("camera: focus mode FOCUS_MODE_INFINITY refused"));
		Assert.Equal(new[] { 0.06 }, lines.At("log: Failed to set FOCUS_MODE_INFINITY mode (unsupported mode)."));
		Assert.Empty(lines.At("log: startFocusTrigger"));
	}

	[Fact]
	public void ScreenshotWaitsUntilItsFileExists() {
		Play.Start("Drac");
		string path = Path.Combine(Application.persistentDataPath, "wait.png");
		Play.Run("send ARCamera takeScreenshotWithName wait.png");
		// The file is deleted right after the save, so no report comes during the 2 s wait.
		File.Delete(path);
		var lines = Play.Run("wait 2");
		Assert.Empty(lines.At("activity: didFinishSavingScreenshot(" + path + ")"));
		// An empty file is enough. The report follows at 3.02, within the 1.2 s wait.
		File.WriteAllBytes(path, new byte[0]);
		lines = Play.Run("wait 1.2");
		Assert.Equal(new[] { 3.02 }, lines.At("activity: didFinishSavingScreenshot(" + path + ")"));
	}

	[Fact]
	public void BitxosShareOneSoundFolderAndExtraSoundsMatchExactly() {
		// Every Bitxos_ name shares one folder, while other names use the full name as the folder.
		Assert.Equal("Audio/Bitxos/", new Tattoo("Bitxos_SpiderFat", null, null, null)._soundPath);
		Assert.Equal("Audio/Marins_Whale/", new Tattoo("Marins_Whale", null, null, null)._soundPath);
		Tattoo selfie = new Tattoo("Drac_Selfie", null, null, new[] { "drac_iphone" });
		Assert.True(selfie.HasExtraSoundWithName("drac_iphone"));
		// The lookup is case-sensitive. The third argument, here drac_fire, does not count as an
		// extra sound.
		Assert.False(selfie.HasExtraSoundWithName("Drac_iphone"));
		Assert.False(new Tattoo("Drac_Joan", null, "drac_fire", null).HasExtraSoundWithName("drac_fire"));
	}
}
