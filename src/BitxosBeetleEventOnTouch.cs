using UnityEngine;
using Vuforia;


/**
 * Script on the robot that defines the behaviour of it when the user touches his shoe
 */
public class BitxosBeetleEventOnTouch : TattooEventHandler {


	// Use this for initialization
	void Start () {
		//Check there is a parent of it with SoundsManager script
		if (gameObject.GetComponentInParent<TattooManager>() == null) {
			// Only logs; PlayTouchSoundDelayed in onObjectTouched will still throw if no
			// TattooManager is found in the parents.
			Debug.LogError ("Parent of <" + name +"> has not TattoSoundManager script");
		}
	}

	/// <summary>
	/// Touch sound starts 0.3 s late, the same margin added to the touch lock.
	/// </summary>
	public void onObjectTouched() {
		if (blockUserTouch == false) {
			blockUserTouch = true; // blocks to lock animation
			// wait to launch next animation
			StartCoroutine("BlockUserTouch", animationOnTouch.length+0.3f); // time at least of animationOnTouch 
			//playing sound
			gameObject.GetComponentInParent<TattooManager>().PlayTouchSoundDelayed(0.3f);
			//animation
			StartCoroutine("playTouchAnimation", animationOnTouch.name);

		}
	}

	//when marker is detected, the object is detected. Object know model is detected
	protected void onMarkerFound(){
		// The looping background sound starts here and is stopped in onMarkerLost, so each
		// found/lost pair balances.
		base.onMarkerFound();

		// sound when he's here
		SoundsManager soundsManager = GameObject.Find("SoundsManager").GetComponent<SoundsManager>();
		// true makes the suspense background loop until stopSound is called.
		soundsManager.playSound(SoundsManager.SOUND_BG_SUSPENS, true);
	}

	//when marker is lost, the object is not detected anymore. Objects knows model is lost
	protected void onMarkerLost(){
		// Stops clips and the touch coroutine, then the looping sound started in onMarkerFound.
		base.onMarkerLost();
		//stop idle animation
		GetComponent<Animation>().Stop(); // stop all animations
		//stop coroutine
		StopCoroutine("playTouchAnimation");

		// sound when he's here
		SoundsManager soundsManager = GameObject.Find("SoundsManager").GetComponent<SoundsManager>();
		// Without this the looping sound would keep playing with no tattoo on screen.
		soundsManager.stopSound(SoundsManager.SOUND_BG_SUSPENS);

	}
}
