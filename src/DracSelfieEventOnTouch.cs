using UnityEngine;
using System.Collections;
using Vuforia;
using System;

/**
 * Script on the robot that defines the behaviour of it when the user touches his shoe
 */
public class DracSelfieEventOnTouch : TattooEventHandler {


	// Use this for initialization
	void Start () {
		//Check there is a parent of it with SoundsManager script
		if (gameObject.GetComponentInParent<TattooManager>() == null) {
			// Only logs an error; nothing else in this class needs the TattooManager.
			Debug.LogError ("Parent of <" + name +"> has not TattoSoundManager script");
		}
	}

	/// <summary>
	/// Touch has no effect for this tattoo.
	/// </summary>
	public void onObjectTouched() {
		
	}

	//when marker is detected, the object is detected. Object know model is detected
	protected void onMarkerFound(){
		// Base handling runs first; the sound loop starts after it.
		base.onMarkerFound();
		
		//start loop
		StartCoroutine("loopIdleSound");
	}

	/// <summary>
	/// Replays the selfie idle sound twice per idle clip cycle while the tattoo is visible.
	/// </summary>
	private IEnumerator loopIdleSound(){
		// Runs until StopCoroutine("loopIdleSound") in onMarkerLost.
		while (true) {
			
			SoundsManager soundsManager = GameObject.Find("SoundsManager").GetComponent<SoundsManager>();
			//maybe i don't need to stop the previous sound
			soundsManager.playSoundDelayed(SoundsManager.SOUND_DRAC_SELFIE_IDLE, 1, false, 0);
			
			//I cannot find a good section to inicate this loop (we have a dring from frame 0 to the end and several crappy sounds in the middle)
			//Due to a lack of time i call it in a random way. Careful with the loop control in der future
			yield return new WaitForSeconds(idleAnimation.length/2);
		}
	}

	//when marker is lost, the object is not detected anymore. Objects knows model is lost
	protected void onMarkerLost(){
		// The loop is stopped before the sound so it cannot start it again.
		base.onMarkerLost();
		//stop idle animation
		GetComponent<Animation>().Stop(); // stop all animations
		//stop coroutine
		StopCoroutine("playTouchAnimation");
		// Must match the name string used in StartCoroutine.
		StopCoroutine("loopIdleSound");
		//stop music
		SoundsManager soundsManager = GameObject.Find("SoundsManager").GetComponent<SoundsManager>();
		// Cuts off the current play of the idle sound.
		soundsManager.stopSound(SoundsManager.SOUND_DRAC_SELFIE_IDLE);

	}
}
