/*
 * Loops animation clips while a marker is tracked and interrupts the loop for a touch animation.
 * onMarkerFound copies clip names into _animationsList, then starts loopAnimations for two or more
 * clips or crossfades a single clip. onMarkerLost stops both coroutines and resets the touch block
 * and start index. playAnimationOnTouch blocks touches, pauses the loop and runs
 * playTouchAnimation, which restarts the loop near the clip's end. Coroutines are started and
 * stopped by string name, so those strings must match the method names.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Animation))]
public class AnimationLoopBuilder : MonoBehaviour {

	public AnimationClip[] gobjAnimations;

	private string[] _animationsList = null;
	/// <summary>
	/// Stays -1 until the loop plays a clip, so a touch before that resumes the loop at index 0.
	/// </summary>
	private int _currentAnimationIndex = -1;
	private int startIndex = 0;

	private bool blockUserTouch = false;

	private SoundsManager soundsManager;

	// Use this for initialization
	void Start () {
		if (soundsManager == null) {
			soundsManager = GameObject.Find ("SoundsManager").GetComponent<SoundsManager>();
		}

		// playAnimationOnTouch calls this parent component when playSound is true.
		if (gameObject.GetComponentInParent<TattooManager> () == null) {
			Debug.LogError ("Parent of <" + name + "> has not TattoSoundManager script");
		}
	}

	public bool isUserTouchBlocked(){
		return blockUserTouch;
	}

	public void onMarkerFound(){
		start ();
	}

	public void onMarkerLost(){
		stop ();
	}

	void start(){
		buildAnimationsList ();
		StartLoopAnimations ();
	}

	void stop(){
		StopCoroutine ("loopAnimations");
		StopCoroutine ("playTouchAnimation");
		blockUserTouch = false;
		startIndex = 0;
	}

	private void StartLoopAnimations(){
		// Needs buildAnimationsList to have run first, which start() ensures.
		if (_animationsList.Length > 1) {
			StartCoroutine ("loopAnimations");
		} else if (_animationsList.Length == 1) {
			string animName = _animationsList[0]; 
			if(gameObject.GetComponent<Animation>().GetClip(animName) != null){
				GetComponent<Animation>().CrossFade(animName);
			}
		}
	}

	private void buildAnimationsList(){
		_animationsList = new string[gobjAnimations.Length];
		int index = 0;

		foreach(AnimationClip clip in gobjAnimations){
			_animationsList[index] = clip.name;
			index++; 
		}
	}

	IEnumerator loopAnimations(){

		if(_animationsList.Length <= 1){
			StopCoroutine ("loopAnimations");
		} else {
			int i;

			while(true){
				// Stops before the last entry, so with three clips only indices 0 and 1 are
				// crossfaded, one second apart; later passes begin at 0.
				for(i=startIndex; i<_animationsList.Length-1; i++){

					_currentAnimationIndex = i;
					string animationName = _animationsList[i];
					if(animationName == null || animationName.Equals(string.Empty))
						continue;
					
					GetComponent<Animation>().CrossFade(animationName);

					yield return new WaitForSeconds(1f);
						
				} //end for
				
				startIndex = 0;
			} //end while
		} //end if
	}

	public void playAnimationOnTouch(string animName, bool playSound){

		if (!blockUserTouch) {
			blockUserTouch = true; 
			StopCoroutine ("loopAnimations");

			// Resume after the interrupted clip: with four clips and index 1 current, startIndex
			// becomes 2, while index 2 gives 3, which equals Length-1 and wraps to 0.
			startIndex = _currentAnimationIndex+1;
			if(startIndex == (_animationsList.Length-1)){
				startIndex = 0;
			}

			 
			if(playSound){
				gameObject.GetComponentInParent<TattooManager>().PlayTouchSound ();
			}
			StartCoroutine ("playTouchAnimation", animName);
		}
	}

	IEnumerator playTouchAnimation(string animName){
		if (gameObject.GetComponent<Animation> ().GetClip (animName) != null) {
			gameObject.GetComponent<Animation> ().CrossFade (animName);
			AnimationClip touchAnimation = GetComponent<Animation> ().GetClip (animName);
			float clipLength = touchAnimation.length;

			//
			//	wait the lenght of the animation - 0.3 seconds (minimum time to review the animation on touch)
			//
			yield return new WaitForSeconds (clipLength - 0.3f); 

			StartLoopAnimations ();

			//
			//	wait
			//
			yield return new WaitForSeconds (1f);	

			// Touches stay blocked for one more second after the loop resumes.
			blockUserTouch = false;


			StopCoroutine ("playTouchAnimation");
		} else {
			// The clip is not on this object, so wait for the length of a child's clip of that name,
			// or 0 if there is none.
			float length = lengthAnimationWithName(animName);
			yield return new WaitForSeconds (length); 

			blockUserTouch = false;
			startIndex = 0;

			StopCoroutine ("playTouchAnimation");
		}
	}


	/// <summary>
	/// The first state named animName found, in child order, decides the length.
	/// </summary>
	private float lengthAnimationWithName(string animName){
		Animation[] animations = GetComponentsInChildren<Animation>();
		
		if(animations != null){
			foreach(Animation childAnimation in animations){
				
				if (childAnimation.GetClipCount () > 0) {
					foreach (AnimationState state in childAnimation) {
						if(state.name == animName){
							return state.clip.length;
						}
					}
				}
			}
		}
		
		return 0f;
	}
}
