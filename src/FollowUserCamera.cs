using UnityEngine;

public class FollowUserCamera : MonoBehaviour {

	public GameObject gobjToFollow;

	// Use this for initialization
	void Start () {
	
	}
	
	// Continue to look until terminated
	void Update () {
		Vector3 targetDir = gobjToFollow.transform.position - transform.position;
		// Zeroing y keeps the turn horizontal, so the figure never tilts.
		targetDir.y = 0;
		var rot = Quaternion.LookRotation(targetDir);
		// Moves only part of the way each frame, so the turn eases in.
		transform.rotation = Quaternion.Slerp(transform.rotation, rot, Time.deltaTime * 4);
	}
	
	
}
