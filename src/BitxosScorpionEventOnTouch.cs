using UnityEngine;
using Vuforia;


/**
 * Script on the robot that defines the behaviour of it when the user touches his shoe
 */
public class BitxosScorpionEventOnTouch : TattooEventHandler {
	/// <summary>
	/// Clip played once on detection before idle; it must also be in the Animation component.
	/// </summary>
	public AnimationClip firstAnimation; // scorpions have an animation that comes from hidin to stay in idle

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
	/// Touch locks for clip length plus 0.3 s, so touches during the animation are ignored.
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
		// Base handling runs first, then the entrance sequence below.
		base.onMarkerFound();

		// Touches are locked during the entrance clip, e.g. a 3 s entrance blocks touches for 3.3
		// s.
		blockUserTouch = true;
		StartCoroutine("BlockUserTouch", firstAnimation.length+0.3f); // time at least of animationOnTouch 
		// Play then CrossFadeQueued: the entrance runs in full and idle fades in only once it
		// ends.
		gameObject.GetComponent<Animation>().Play(firstAnimation.name);
		gameObject.GetComponent<Animation>().CrossFadeQueued(idleAnimation.name);
		
		//start music
		SoundsManager soundsManager = GameObject.Find("SoundsManager").GetComponent<SoundsManager>();
		// Looping suspense sound, stopped again in onMarkerLost.
		soundsManager.playSound(SoundsManager.SOUND_BG_SUSPENS, true);
	}

	//when marker is lost, the object is not detected anymore. Objects knows model is lost
	protected void onMarkerLost(){
		// Stop() also clears the queued idle if the tattoo is lost mid-entrance.
		base.onMarkerLost();
		//stop idle animation
		GetComponent<Animation>().Stop(); // stop all animations
		//stop coroutine
		StopCoroutine("playTouchAnimation");
		//stop music
		SoundsManager soundsManager = GameObject.Find("SoundsManager").GetComponent<SoundsManager>();
		soundsManager.stopSound(SoundsManager.SOUND_BG_SUSPENS);
	}
}
