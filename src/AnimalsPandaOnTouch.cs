using UnityEngine;
using Vuforia;


/**
 * Script on the robot that defines the behaviour of it when the user touches his shoe
 */
public class AnimalsPandaOnTouch : TattooEventHandler {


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
	/// Touch locks for clip length plus 0.3 s, e.g. a 1.5 s clip blocks touches for 1.8 s.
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

			PlaySoundCrab();
			
		}
	}

	//when marker is detected, the object is detected. Object know model is detected
	protected void onMarkerFound(){
		// Base handling runs first, before any subclass-specific setup.
		base.onMarkerFound();
	}

	private void PlaySoundCrab(){
	}

	//when marker is lost, the object is not detected anymore. Objects knows model is lost
	protected void onMarkerLost(){
		// Stops all clips, including idle, and the touch coroutine, so a re-detection starts from
		// a clean state.
		base.onMarkerLost();
		//stop idle animation
		GetComponent<Animation>().Stop(); // stop all animations
		//stop coroutine
		StopCoroutine("playTouchAnimation");

	}
}
