using UnityEngine;
using Vuforia;


/**
 * Script on the robot that defines the behaviour of it when the user touches his shoe
 */
public class BitxosSpiderFatEventOnTouch : TattooEventHandler {
	/// <summary>
	/// Clip played once on detection before idle; it must also be in the Animation component.
	/// </summary>
	public AnimationClip firstAnimation; // spider have an animation that comes from hidin to stay in idle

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


		// Touches are locked for the entrance clip length plus 0.3 s.
		blockUserTouch = true;
		StartCoroutine("BlockUserTouch", firstAnimation.length+0.3f); // time at least of animationOnTouch 
		// Idle is queued to cross-fade in only after the entrance clip finishes.
		gameObject.GetComponent<Animation>().Play(firstAnimation.name);
		gameObject.GetComponent<Animation>().CrossFadeQueued(idleAnimation.name);
		
		//start music
		SoundsManager soundsManager = GameObject.Find("SoundsManager").GetComponent<SoundsManager>();
		// Looping suspense sound starts 1.2 s after detection so it lines up with the entrance
		// clip.
		soundsManager.playSoundDelayed(SoundsManager.SOUND_BG_SUSPENS, 1, true, 1.2f);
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
		// Also stops the loop while its 1.2 s delay is still pending.
		soundsManager.stopSound(SoundsManager.SOUND_BG_SUSPENS);
	}
}
