using UnityEngine;
using Vuforia;

/**
 * Script on the robot that defines the behaviour of it when the user touches his shoe
 */
public class DracJoanEventOnTouch : TattooEventHandler {
	/// <summary>
	/// Parent of the particle emitters; all emitters in its children are switched together.
	/// </summary>
	public GameObject flame; // set form unity the flame that whe shoot

	// Use this for initialization
	void Start () {
		//Check there is a parent of it with SoundsManager script
		if (gameObject.GetComponentInParent<TattooManager>() == null) {
			// Only logs; PlayTouchSound in onObjectTouched will still throw if no TattooManager is
			// found in the parents.
			Debug.LogError ("Parent of <" + name +"> has not TattoSoundManager script");
		}
		// Flames start off, so they show only after a touch.
		disableFlames();
	}

	/// <summary>
	/// Touch plays the animation and shoots flames for the touch clip length.
	/// </summary>
	public void onObjectTouched() {
		if (blockUserTouch == false) {
			// Touch locks for clip length plus 0.3 s, so flames are off before the next touch can
			// start them again.
			blockUserTouch = true; // blocks to lock animation
			// wait to launch next animation
			StartCoroutine("BlockUserTouch", animationOnTouch.length+0.3f); // time at least of animationOnTouch 
			//playing sound
			gameObject.GetComponentInParent<TattooManager>().PlayTouchSound();
			//animation
			StartCoroutine("playTouchAnimation", animationOnTouch.name);

			// Flames turn on now and off after the touch clip length, e.g. 2 s.
			enableFlames();
			//calling it with invoke to avoid popping up sync issues
			Invoke("disableFlames", animationOnTouch.length);

			PlaySoundCrab();
			
		}
	}

	// because invoke only accepts nameExtraAnimation -> no arguments, I crate one function for state
	public void enableFlames() {
		// Parameterless wrapper so the method can be called by name.
		activateFlames(true);
	}

	// because invoke only accepts nameExtraAnimation -> no arguments, I crate one function for state
	public void disableFlames() {
		// Parameterless wrapper so Invoke can call it by name.
		activateFlames(false);
	}

	/**
	 * Activates the flames.
	 * @param state true - emit, false - stop emitting
	 */
	private void activateFlames(bool state) {
		// Collects emitters from the whole flame hierarchy, including the flame object itself.
		EllipsoidParticleEmitter[] emitters = flame.GetComponentsInChildren<EllipsoidParticleEmitter>();
		foreach (var particle in emitters){
			Debug.Log("Particle: " + particle.gameObject.name);
			// Toggles emission only; particles already emitted finish their own lifetime.
			particle.emit = state;
			
		}
	}

	protected void onMarkerFound(){
		// Base handling runs first, before any subclass-specific setup.
		base.onMarkerFound();
	}

	private void PlaySoundCrab(){
	}

	//when marker is lost, the object is not detected anymore. Objects knows model is lost
	protected void onMarkerLost(){
		// Stops clips and the touch coroutine; the pending flame Invoke still runs and switches
		// the flames off.
		base.onMarkerLost();
		//stop idle animation
		GetComponent<Animation>().Stop(); // stop all animations
		//stop coroutine
		StopCoroutine("playTouchAnimation");

	}
}
