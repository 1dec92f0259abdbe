using UnityEngine;
using Vuforia;
using System;

/**
 * Script on the robot that defines the behaviour of it when the user touches his shoe
 */
public class DracSdaFamiliaEventOnTouch : TattooEventHandler {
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
		// Only the base handling runs on detection.
		base.onMarkerFound();

	}

	//when marker is lost, the object is not detected anymore. Objects knows model is lost
	protected void onMarkerLost(){
		// Stops all clips and the touch coroutine so the next detection starts clean.
		base.onMarkerLost();
		//stop idle animation
		GetComponent<Animation>().Stop(); // stop all animations
		//stop coroutine
		StopCoroutine("playTouchAnimation");

	}
}
