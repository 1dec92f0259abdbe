using UnityEngine;
using System.Collections;
using Vuforia;
using System;

/**
 * Script on the robot that defines the behaviour of it when the user touches his shoe
 */
public class DracFootballEventOnTouch : TattooEventHandler {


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
		//start loop
		StartCoroutine("loopIdleSound");
		// we need to put it after StartCorutine, because it could be that an stopCorutine is called and get started immediatly again.
		base.onMarkerFound();
	}

	/// <summary>
	/// Replays the idle sound once per idle clip length, so sound and animation cycles stay in step
	/// while the tattoo is visible.
	/// </summary>
	private IEnumerator loopIdleSound(){
		// Runs until StopCoroutine("loopIdleSound") in onMarkerLost; nothing else ends it.
		while (true) {
			
			SoundsManager soundsManager = GameObject.Find("SoundsManager").GetComponent<SoundsManager>();
			// false: one-shot play; looping comes from this coroutine instead.
			soundsManager.playSound(SoundsManager.SOUND_DRAC_FOOTBALL_IDLE, false);
			
			// A zero-length idle clip would replay the sound every frame.
			yield return new WaitForSeconds(idleAnimation.length);
		}
	}

	//when marker is lost, the object is not detected anymore. Objects knows model is lost
	protected void onMarkerLost(){
		// Stops the loop coroutine before stopping the sound, so it cannot start it again.
		base.onMarkerLost();
		//stop idle animation
		GetComponent<Animation>().Stop(); // stop all animations
		//stop coroutine
		StopCoroutine("playTouchAnimation");
		// Must match the name string used in StartCoroutine.
		StopCoroutine("loopIdleSound");
		//stop music
		SoundsManager soundsManager = GameObject.Find("SoundsManager").GetComponent<SoundsManager>();
		// Cuts off the current play of the idle sound, which may be mid-way.
		soundsManager.stopSound(SoundsManager.SOUND_DRAC_FOOTBALL_IDLE);

	}
}
