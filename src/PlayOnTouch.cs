using UnityEngine;

public class PlayOnTouch : MonoBehaviour {

	public AnimationClip animationToPlay;

	// Use this for initialization
	void Start () {
		if(animationToPlay == null)
			Debug.LogError("<animationToPlay> not assigned");	
	}
	
	// Update is called once per frame
	void Update () {	
	}

	/// <summary>
	/// Throws if animationToPlay was not assigned or the object has no Animation.
	/// </summary>
	public void onObjectTouched(){	
		GetComponent<Animation>().Play(animationToPlay.name);
	}
}
