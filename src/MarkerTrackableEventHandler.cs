using UnityEngine;
using Vuforia;

/// <summary>
/// Sits on each image target and turns Vuforia's tracking changes into onMarkerFound and
/// onMarkerLost, broadcast to the target and the model under it. The colliders under an unseen target
/// are switched off, so that taps don't reach its hidden model.
/// </summary>
public class MarkerTrackableEventHandler : MonoBehaviour, ITrackableEventHandler {

	private TrackableBehaviour mTrackableBehaviour;

	void Start () {
		mTrackableBehaviour = GetComponent<TrackableBehaviour>();
		if (mTrackableBehaviour)
			mTrackableBehaviour.RegisterTrackableEventHandler(this);
		setCollidersEnabled(false);
	}

	public void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus) {
		if (isFound(newStatus) && !isFound(previousStatus)) {
			setCollidersEnabled(true);
			BroadcastMessage("onMarkerFound", SendMessageOptions.DontRequireReceiver);
		}
		else if (!isFound(newStatus) && isFound(previousStatus)) {
			setCollidersEnabled(false);
			BroadcastMessage("onMarkerLost", SendMessageOptions.DontRequireReceiver);
		}
	}

	private void setCollidersEnabled(bool enabled) {
		foreach (Collider component in GetComponentsInChildren<Collider>())
			component.enabled = enabled;
	}

	private bool isFound(TrackableBehaviour.Status status) {
		return status == TrackableBehaviour.Status.DETECTED || status == TrackableBehaviour.Status.TRACKED || status == TrackableBehaviour.Status.EXTENDED_TRACKED;
	}
}
