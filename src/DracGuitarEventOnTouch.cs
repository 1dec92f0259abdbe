using UnityEngine;
using System.Collections;
using Vuforia;
using System;

/**
 * Script on the robot that defines the behaviour of it when the user touches his shoe
 */
public class DracGuitarEventOnTouch : TattooEventHandler {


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
	/// Replays the guitar idle sound once per idle clip length, in step with the animation.
	/// </summary>
	private IEnumerator loopIdleSound(){
		// Runs until StopCoroutine("loopIdleSound") in onMarkerLost.
		while (true) {
			
			SoundsManager soundsManager = GameObject.Find("SoundsManager").GetComponent<SoundsManager>();
			//maybe i don't need to stop the previous sound
			soundsManager.playSoundDelayed(SoundsManager.SOUND_DRAC_GUITAR_IDLE, 1, false, 0);
			
			// A zero-length idle clip would replay the sound every frame.
			yield return new WaitForSeconds(idleAnimation.length);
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
		soundsManager.stopSound(SoundsManager.SOUND_DRAC_GUITAR_IDLE);

	}
}
