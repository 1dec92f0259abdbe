using UnityEngine;

/// <summary>
/// Manage special animations (mainly to launch default animations with a trigger in editor).
/// 18/10/2016
/// </summary>
/// 
public class AnimationManager : MonoBehaviour {

	/// <summary>
	/// Clip played by name; it must also be added to this object's Animation component.
	/// </summary>
	public AnimationClip defaultClip;

	// Use this for initialization
	void Start () {
		if (defaultClip == null) {
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// CrossFade blends from whatever clip is playing instead of cutting to it.
	/// </summary>
	public void PlayDefaultAnimation() {
		gameObject.GetComponent<UnityEngine.Animation>().CrossFade(defaultClip.name);

	}

	/// <summary>
	/// Stops the clip and samples frame 0 so the object shows its start pose, not the pose where it
	/// stopped.
	/// </summary>
	public void StopDefaultAnimation() {
		gameObject.GetComponent<UnityEngine.Animation>().Stop(defaultClip.name);
		//restart animation
		defaultClip.SampleAnimation(gameObject, 0);
	}
}
