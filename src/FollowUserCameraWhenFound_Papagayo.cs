using UnityEngine;

/// <summary>
/// Turns this object to face directly away from gobjToFollow, on the horizontal plane only, each
/// time the marker is found.
/// </summary>
public class FollowUserCameraWhenFound_Papagayo : MonoBehaviour {

	public GameObject gobjToFollow;

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Runs once per detection, not every frame, so the facing is fixed until the next detection.
	/// </summary>
	void onMarkerFound(){
		//calcular el vector entre el robot y la cerdita
		Vector3 vectorRobotObjeto;

		// Points from the target to this object, so the resulting rotation faces away from the
		// target.
		vectorRobotObjeto = transform.position - gobjToFollow.transform.position;

		//poner a 0 la componente Y
		vectorRobotObjeto.y = 0;
		//calcular el quaternion de ese vector
		Quaternion lookRotation = Quaternion.LookRotation(vectorRobotObjeto);
		//asignarle a la cerdita ese quaternion
		transform.rotation = lookRotation;
	}
}
