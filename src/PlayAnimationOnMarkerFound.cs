using UnityEngine;

/// <summary>
/// This script start playing an animation when the marker is found.
/// </summary>
public class PlayAnimationOnMarkerFound : MonoBehaviour
{
	/// <summary>
	/// Optional clip; when unset, detection plays nothing.
	/// </summary>
	public AnimationClip mainAnimation;

	/// <summary>
	/// The clip must also be in this object's Animation component to play by name.
	/// </summary>
	void onMarkerFound(){
		//we need check because we dont know the animation is set.
		if (mainAnimation) {
			// Play stops other clips on the same layer.
			GetComponent<Animation>().Play(mainAnimation.name);
		}
	}

	/// <summary>
	/// Stops every clip, not only mainAnimation.
	/// </summary>
	void onMarkerLost(){
		//Stopping the default animation
		GetComponent<Animation>().Stop();
	}
}
