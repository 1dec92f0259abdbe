/*
 * Links one marker's found and lost events to the SoundsManager for its tattooName. On found it
 * preloads that tattoo's clips and, if playBKSoundsOnMarkerFound is set, starts the looping
 * background. On lost it stops background and normal sounds, each only if its own flag is set. The
 * touch methods forward tattooName unchanged.
 */
using UnityEngine;

public class TattooManager : MonoBehaviour {

	public SoundsManager.TATTOO tattooName;
	public bool playBKSoundsOnMarkerFound = true;
	public bool stopBKSoundsOnMarkerLost = true;
	public bool stopNormalSoundsOnMarkerLost = true;
	SoundsManager soundsManager;

	void Start () {
		// Looked up by the same name as SoundsManager.SOUNDS_MANAGER_GAMEOBJECT_NAME.
		soundsManager = GameObject.Find ("SoundsManager").GetComponent<SoundsManager>();
	}
	
	// Update is called once per frame
	void Update () {	
	}

	public void onMarkerFound(){
		if (soundsManager != null) {
			soundsManager.preloadSoundsForTattoo(tattooName);
			if(playBKSoundsOnMarkerFound)
				soundsManager.playBackgroundSound(tattooName);
		}
	}

	public void onMarkerLost(){
		if (soundsManager != null) {
			if(stopBKSoundsOnMarkerLost)
				soundsManager.stopBackgroundSound();
			if(stopNormalSoundsOnMarkerLost)
				soundsManager.stopNormalSounds();
		}
	}

	public void PlayTouchSound(){
		soundsManager.playTouchSound(tattooName);
	}

	public void PlayTouchSoundDelayed(float delay){
		soundsManager.playTouchSoundDelayed(tattooName, delay);
	}
}
