using UnityEngine;
using Vuforia;

/// <summary>
/// Sits on each image target and turns Vuforia's tracking changes into onMarkerFound and
/// onMarkerLost, broadcast to the target and the model under it.
/// </summary>
public class MarkerTrackableEventHandler : MonoBehaviour, ITrackableEventHandler {

	private TrackableBehaviour mTrackableBehaviour;

	void Start () {
		mTrackableBehaviour = GetComponent<TrackableBehaviour>();
		if (mTrackableBehaviour)
			mTrackableBehaviour.RegisterTrackableEventHandler(this);
	}

	public void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus) {
		if (isFound(newStatus) && !isFound(previousStatus))
			BroadcastMessage("onMarkerFound", SendMessageOptions.DontRequireReceiver);
		else if (!isFound(newStatus) && isFound(previousStatus))
			BroadcastMessage("onMarkerLost", SendMessageOptions.DontRequireReceiver);
	}

	private bool isFound(TrackableBehaviour.Status status) {
		return status == TrackableBehaviour.Status.DETECTED || status == TrackableBehaviour.Status.TRACKED || status == TrackableBehaviour.Status.EXTENDED_TRACKED;
	}
}
