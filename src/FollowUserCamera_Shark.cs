using UnityEngine;

/// <summary>
/// Make object follows camera.
/// 22/9/2016
/// </summary>
/// 
public class FollowUserCamera_Shark : MonoBehaviour {

	/// <summary>
	/// Target to turn towards; must be assigned while mustLookToMe is true, or Update dereferences
	/// null.
	/// </summary>
	public GameObject gobjToFollow;
	/// <summary>
	/// Defaults to false, so the object does not turn until FollowShark is called.
	/// </summary>
	private bool mustLookToMe;
	private Vector3 initialPosition;
	private Quaternion initialRotation;
	// Use this for initialization
	void Start () {
		// we save initial position
		initialPosition = transform.localPosition;
		// Local values are stored so a reset puts the object back relative to its tracked parent.
		initialRotation = transform.localRotation;
	}
	
	// Update is called once per frame
	void Update () {
		// Eases towards the target each frame while following is on.
		if (mustLookToMe == true) {
			//get the vector from this object to the target
			Vector3 targetDir;
			// Zeroing Y below keeps the turn around the vertical axis only, so the object never
			// tilts.
			targetDir = gobjToFollow.transform.position - transform.position;
			//set the Y component calue to 0
			targetDir.y = 0;
			//get the quaternion of that vector
			Quaternion lookRotation = Quaternion.LookRotation(targetDir);
			//turn this object towards that quaternion
			transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime*4);
			
		}

	}

	/// <summary>
	/// Starts turning towards gobjToFollow on the next Update.
	/// </summary>
	public void FollowShark() {
		mustLookToMe = true;
	}

	/// <summary>
	/// Stops turning and snaps back to the pose saved in Start.
	/// </summary>
	public void StopFollowingShark() {
		mustLookToMe = false;
		// Without this the object would keep the rotation reached while following.
		restoreOriginalPosition ();
	}

	/// <summary>
	/// Restores to the original position.
	/// </summary>
	public void restoreOriginalPosition() {
		// restore to original position
		transform.localPosition = initialPosition;
		transform.localRotation = initialRotation;
	}
}
