using UnityEngine;
using Vuforia;


/**
 * Script on the robot that defines the behaviour of it when the user touches his shoe
 */
public class AnimalsOwlOnTouch : TattooEventHandler {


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
	/// Touch locks for clip length plus 0.3 s, so a touch during the animation is ignored.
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
		// Coroutines started by name can only be stopped by the same name string, so these names
		// must match.
		base.onMarkerLost();
		//stop idle animation
		GetComponent<Animation>().Stop(); // stop all animations
		//stop coroutine
		StopCoroutine("playTouchAnimation");

	}
}
