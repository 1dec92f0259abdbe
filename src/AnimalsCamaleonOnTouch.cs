using UnityEngine;
using Vuforia;


/**
 * Script on the robot that defines the behaviour of it when the user touches his shoe
 */
public class AnimalsCamaleonOnTouch : TattooEventHandler {


	// Use this for initialization
	void Start () {
		//Check there is a parent of it with SoundsManager script
		if (gameObject.GetComponentInParent<TattooManager>() == null) {
			// Only logs; PlayTouchSound in onObjectTouched will still throw if no TattooManager is
			// found in the parents.
			Debug.LogError ("Parent of <" + name +"> has not TattoSoundManager script");
		}
	}

	/// <summary>
	/// Reached via BroadcastMessage from ScreenTouched; blockUserTouch stops a new touch restarting
	/// the animation mid-play.
	/// </summary>
	public void onObjectTouched() {
		if (blockUserTouch == false) {
			blockUserTouch = true; // blocks to lock animation
			// wait to launch next animation
			StartCoroutine("BlockUserTouch", animationOnTouch.length+0.3f); // time at least of animationOnTouch 
			//playing sound
			gameObject.GetComponentInParent<TattooManager>().PlayTouchSound();
			//animation
			StartCoroutine("playTouchAnimation", animationOnTouch.name);
			
		}
	}

	//when marker is detected, the object is detected. Object know model is detected
	protected void onMarkerFound(){
		// Base handling runs first, before any subclass-specific setup.
		base.onMarkerFound();
	}

	//when marker is lost, the object is not detected anymore. Objects knows model is lost
	protected void onMarkerLost(){
		// Base runs first; the stops below reset this object so the next detection starts clean.
		base.onMarkerLost();
		//stop idle animation
		GetComponent<Animation>().Stop(); // stop all animations
		//stop coroutine
		StopCoroutine("playTouchAnimation");

	}
}
