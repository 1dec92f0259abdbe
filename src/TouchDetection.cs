using System;
using UnityEngine;

/// <summary>
/// Broadcasts onObjectTouched when a tap's ray hits a collider whose object name equals this
/// object's name.
/// </summary>
[RequireComponent (typeof (BoxCollider))]
public class TouchDetection : MonoBehaviour {

	RaycastHit hit;
	float RAY_DEPTH = 10000;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		detectUserTouchOnGameObject();
	}
	
	bool detectUserTouchOnGameObject(){
		Ray ray = sendRay();
		return detectHit(ray);
	}
	
	Ray sendRay(){
		// With no new press the default ray still gets raycast each frame.
		Ray ray = new Ray();
		if (Application.isEditor) {
			if (Input.GetMouseButtonDown(0)) {
				ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			}
		}
		else {
			if (Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Began) {
				Camera cam = Camera.main;
				// Only the first touch counts, and only on press, not on every frame the finger is
				// down.
				Touch touch = Input.GetTouch (0);
				ray = cam.ScreenPointToRay(touch.position);
			}
		}
		return ray;
	}
	
	bool detectHit(Ray ray){
		if (Physics.Raycast(ray, out hit, RAY_DEPTH)) {
			// Matches by name, so same-named objects also react to each other's hits.
			if(this.gameObject.name.Equals(hit.collider.transform.name)){
				this.BroadcastMessage("onObjectTouched", null, SendMessageOptions.DontRequireReceiver);
			}
			return true;
		}
		return false;
	}
}
