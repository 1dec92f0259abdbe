/*
 * Relays tracking events of the image target this object sits under to the host Android activity.
 * The marker name comes from the parent's ImageTargetBehaviour TrackableName, read in Start or
 * lazily by getMarkerName, and setMarkerName can replace it. onMarkerFound and onMarkerLost pass
 * that name to setCurrentMarkerDetected and markerLost on UnityPlayer's currentActivity.
 */
using System;
using UnityEngine;
using Vuforia;

public class MarkersDetection : MonoBehaviour {

	private string markerName;

	public string getMarkerName(){
		// Reads the parent target again when the name is null or empty, which covers a call made
		// before Start runs or after setMarkerName stored an empty value.
		if(markerName == null || string.IsNullOrEmpty(markerName)){
			ImageTargetBehaviour target = transform.parent.gameObject.GetComponent<ImageTargetBehaviour>();
			markerName = target.TrackableName;
		}
		return markerName;
	}

	public void setMarkerName(String newMarkerName){
		markerName = newMarkerName;
	}

	public void Start () {
		ImageTargetBehaviour target = transform.parent.gameObject.GetComponent<ImageTargetBehaviour>();
		markerName = target.TrackableName;
	}

	public void onMarkerFound(){
		setCurrentMarkerDetected(getMarkerName());
	}

	public void onMarkerLost(){
		eventMarkerLost(getMarkerName());
	}

	public void sendRestartRhinoEnterAnimationEvent(){
		this.BroadcastMessage("restartRhinoEnterAnimation", null, SendMessageOptions.DontRequireReceiver);
	}

	private void setCurrentMarkerDetected(string markerName){
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("setCurrentMarkerDetected", markerName);
	}

	private void eventMarkerLost(string markerName){
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("markerLost", markerName);
	}
}
