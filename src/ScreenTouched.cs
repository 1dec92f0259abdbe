using UnityEngine;

/// <summary>
/// Polls touches every frame and forwards a touch to each child handler whose marker is found.
/// </summary>
public class ScreenTouched: MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Polling in Update means at most one touch is forwarded per frame.
		checkScreenIsTouched ();
	}

	//we will use user_touch instead of this method, but for now in sample scene we use it
	private void checkScreenIsTouched ()
	{
		
		//Touches
		foreach (Touch touch in Input.touches) {
			// Only the start of a touch counts, so holding a finger does not re-trigger.
			if (touch.phase == TouchPhase.Began) {
				
				callOnObjectTouchedForMarkerFound ();
				// Several fingers landing in one frame still produce a single forward.
				break;
			}
		}
	}

	//call onObjectTouched only if the marker is found. One touch is sent you can play the animation
	private void callOnObjectTouchedForMarkerFound ()
	{

		// Takes the active handlers on this object and all its children, so several visible
		// tattoos all react to one touch.
		TattooEventHandler[] arrTattooEventHandlers = GetComponentsInChildren<TattooEventHandler> ();
		//call touch to all childs not only the first one

		for (int i = 0; i < arrTattooEventHandlers.Length; i++) {
			// Handlers whose tattoo is not tracked are skipped, so hidden models never animate.
			if (arrTattooEventHandlers [i].markerIsFound) {
				// DontRequireReceiver lets objects without onObjectTouched ignore the message
				// instead of logging an error.
				arrTattooEventHandlers [i].BroadcastMessage ("onObjectTouched", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	
}
