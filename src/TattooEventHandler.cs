/*
 * Base behaviour for an animated tattoo on a tracked marker. onMarkerFound crossfades to the idle
 * clip, sets markerIsFound, notifies the arCamera's ContinuousAutofocus and shows the native
 * touch-me indicator when animationOnTouch is set. onMarkerLost clears the flag, sends the lost
 * notice and hides the indicator. The touch coroutines crossfade to a clip and wait out its
 * length. This class only ever clears blockUserTouch, in playTouchAnimation or BlockUserTouch
 * after their wait.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof (Animation))]
public class TattooEventHandler : MonoBehaviour {
	
	public GameObject arCamera;
	ContinuousAutofocus focus;
	public AnimationClip animationOnTouch;
	public AnimationClip idleAnimation;
	protected bool blockUserTouch;
	public bool markerIsFound;

	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {	
	}

	protected IEnumerator playTouchAnimation(string animName) {
		gameObject.GetComponent<Animation> ().CrossFade (animName);
		if (idleAnimation != null)
			gameObject.GetComponent<Animation> ().CrossFadeQueued (idleAnimation.name);
		AnimationClip clip = GetComponent<Animation> ().GetClip(animName);
		// Waits the touch clip's own length, e.g. 2.5 s, before accepting touches again. The
		// queued idle does not extend this wait.
		yield return new WaitForSeconds(clip.length);
		blockUserTouch = false;
		StopCoroutine ("playTouchAnimation");
	}

	protected IEnumerator playTouchAnimationNoRepeat(string animName) {
		gameObject.GetComponent<Animation> ().CrossFade (animName);
		AnimationClip clip = GetComponent<Animation> ().GetClip(animName);
		yield return new WaitForSeconds(clip.length);
		StopCoroutine ("playTouchAnimation");
	}

	private IEnumerator BlockUserTouch(float time) {
		yield return new WaitForSeconds(time);
		blockUserTouch = false;
		StopCoroutine ("BlockUserTouch");
	}

	protected void onMarkerFound(){
		if (idleAnimation != null)
			gameObject.GetComponent<Animation> ().CrossFade (idleAnimation.name);
		markerIsFound = true;
		// Fetched again on each event; the notice is skipped when arCamera has no
		// ContinuousAutofocus component.
		focus = (ContinuousAutofocus)arCamera.GetComponent("ContinuousAutofocus");
		if(focus != null)
			focus.markerFoundEvent();
		showTouchMeIfNeeded();
	}
	
	protected void onMarkerLost(){
		markerIsFound = false;
		focus = (ContinuousAutofocus)arCamera.GetComponent("ContinuousAutofocus");
		if(focus != null)
			focus.markerLostEvent();
		hideTouchMeIfNeeded();
	}

	private void showTouchMeIfNeeded(){
		if (animationOnTouch != null) {
			showTouchMeNativeUI();
		}
	}

	private void hideTouchMeIfNeeded(){
		if (animationOnTouch != null) {
			hideTouchMeNativeUI();
		}
	}

	private void showTouchMeNativeUI(){
		AndroidJavaClass jc = new AndroidJavaClass(AndroidBundleID.getPackageName());
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("showTouchMeIndicator");
	}

	private void hideTouchMeNativeUI(){
		AndroidJavaClass jc = new AndroidJavaClass(AndroidBundleID.getPackageName());
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("hideTouchMeIndicator");
	}


}
