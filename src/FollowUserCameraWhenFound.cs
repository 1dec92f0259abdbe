/*
 * When the marker is found, turns this object to face gobjToFollow; zeroing the height difference
 * keeps the rotation level.
 */
using UnityEngine;

public class FollowUserCameraWhenFound : MonoBehaviour {

	public GameObject gobjToFollow;

	// Use this for initialization
	void Start () {
		
	}
	
	public void onMarkerFound(){
		Debug.LogWarning ("FOLLOW MARKER FOUND!");

		Vector3 targetDir = gobjToFollow.transform.position - transform.position;
		targetDir.y = 0;
		var rot = Quaternion.LookRotation(targetDir);
		transform.rotation = rot;
	}
}
