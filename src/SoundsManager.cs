/*
 * Keeps a table of tattoos and the audio clips each one uses, loads those clips on demand, and
 * plays or stops them. Start creates two child objects, one for looping background AudioSources
 * and one for the rest, then fills the table. preloadSoundsForTattoo adds a silent AudioSource for
 * each clip not yet in loadedSounds, then drops every source the tattoo does not use. As a result,
 * the play methods, which look clips up by file name, find only clips of the tattoo last
 * preloaded. isInShareView, set by shareViewOpened, makes every public play method do nothing
 * until shareViewClosed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Xml.Serialization;

public class SoundsManager : MonoBehaviour {

	/// <summary>
	/// Lookups turn a member into its name with ToString, so Marins_Whale finds the entry added
	/// under "Marins_Whale". An entry is found only while its key string equals the member's name.
	/// The Mironins members get no entry in initAudioConfigurationDefault, so their lookups log
	/// "not found".
	/// </summary>
	public enum TATTOO {
		Drac_Joan,
		Drac_Selfie,
		Drac_SdaFamilia,
		Drac_Guitar,
		Drac_Football,
		Mironins_Xon,
		Mironins_Ubu,
		Mironins_Ro,
		Mironins_Nabiu,
		Mironins_Low,
		Mironins_Grin,
		Mironins_Blow,
		Bitxos_Scorpion,
		Bitxos_Beetle,
		Bitxos_SpiderSkn,
		Bitxos_SpiderFat,
		Marins_ClownFish,
		Marins_Turtle,
		Marins_Octopus,
		Marins_Whale,
		Animals_Camaleon,
		Animals_Panda,
		Animals_Owl,
		Animals_Gorilla
	};
	
	//SOUND NAMES FOR DRACS AND FIRE
	public static string TATTOO_DRAC_JOAN = "Drac_Joan";
	public static string TATTOO_DRAC_SELFIE = "Drac_Selfie";
	public static string TATTOO_DRAC_SDAFAMILIA = "Drac_SdaFamilia";
	public static string TATTOO_DRAC_GUITAR = "Drac_Guitar";
	public static string TATTOO_DRAC_FOOTBALL = "Drac_Football";
	public static string TATTOO_MIRONINS_XON = "Mironins_Xon";
	public static string TATTOO_MIRONINS_UBU = "Mironins_Ubu";
	public static string TATTOO_MIRONINS_RO = "Mironins_Ro";
	public static string TATTOO_MIRONINS_NABIU = "Mironins_Nabiu";
	public static string TATTOO_MIRONINS_LOW = "Mironins_Low";
	public static string TATTOO_MIRONINS_GRIN = "Mironins_Grin";
	public static string TATTOO_MIRONINS_BLOW = "Lighthouse";
	public static string TATTOO_BITXOS_SCORPION = "Bitxos_Scorpion";
	public static string TATTOO_BITXOS_BEETLE = "Bitxos_Beetle";
	public static string TATTOO_BITXOS_SPIDERSKN = "Bitxos_SpiderSkn";
	public static string TATTOO_BITXOS_SPIDERFAT = "Bitxos_SpiderFat";
	public static string TATTOO_MARINS_CLOWNFISH = "Marins_ClownFish";
	public static string TATTOO_MARINS_TURTLE = "Marins_Turtle";
	public static string TATTOO_MARINS_OCTOPUS = "Marins_Octopus";
	public static string TATTOO_MARINS_WHALE = "Marins_Whale";
	public static string TATTOO_ANIMALS_CAMALEON = "Animals_Camaleon";
	public static string TATTOO_ANIMALS_PANDA = "Animals_Panda";
	public static string TATTOO_ANIMALS_OWL = "Animals_Owl";
	public static string TATTOO_ANIMALS_GORILLA = "Animals_Gorilla";
	
	/// <summary>
	/// This is the same text that TattooManager passes to GameObject.Find to reach this component.
	/// </summary>
	public const string SOUNDS_MANAGER_GAMEOBJECT_NAME = "SoundsManager";
	public const string AUDIO_PATH = "Audio/";
	/// <summary>
	/// Background clips load from here, so sea_ambient becomes the Resources path
	/// "Audio/BG/sea_ambient". Other clips use the Tattoo's _soundPath as their prefix instead.
	/// </summary>
	public const string BACKGROUND_FOLDER_PATH = "Audio/BG/";

	//FILENAME SOUNDS
	public static string SOUND_BG_JUNGLE = "jungle_ambient";
	public static string SOUND_BG_SUSPENS = "suspense_ambient";
	public static string SOUND_BG_PANDA = "panda_ambient";
	public static string SOUND_BG_SEA = "sea_ambient";

	public static string SOUND_DRAC_JOAN_INTERACTION = "drac_fire";
	public static string SOUND_DRAC_SELFIE_IDLE = "drac_iphone";
	public static string SOUND_DRAC_SDAFAMILIA_IDLE = "drac_king kong";
	public static string SOUND_DRAC_GUITAR_IDLE = "drac gaudi_rumba";
	public static string SOUND_DRAC_FOOTBALL_IDLE = "drac_ronaldinho";

	/// <summary>
	/// An empty name never loads anything, because PreloadSound requires a length above zero.
	/// </summary>
	public static string SOUND_MIRONINS_XON_INTERACTION = string.Empty;
	public static string SOUND_MIRONINS_UBU_INTERACTION = string.Empty;
	public static string SOUND_MIRONINS_RO_INTERACTION = string.Empty;
	public static string SOUND_MIRONINS_NABIU_INTERACTION = string.Empty;
	public static string SOUND_MIRONINS_LOW_INTERACTION = string.Empty;
	public static string SOUND_MIRONINS_GRIN_INTERACTION = string.Empty;
	public static string SOUND_MIRONINS_BLOW_INTERACTION = string.Empty;
	public static string SOUND_BITXOS_SCORPION_INTERACTION = "scorpion_attack";
	public static string SOUND_BITXOS_BEETLE_INTERACTION = "escarabat";
	public static string SOUND_BITXOS_SPIDERSKN_INTERACTION = "spider_attack";
	public static string SOUND_BITXOS_SPIDERFAT_INTERACTION = "viuda negra_attack";
	public static string SOUND_MARINS_CLOWNFISH_INTERACTION = "peix";
	public static string SOUND_MARINS_TURTLE_INTERACTION = "tortuga";
	public static string SOUND_MARINS_OCTOPUS_INTERACTION = "pop";
	public static string SOUND_MARINS_WHALE_INTERACTION = "balena";
	public static string SOUND_ANIMALS_CAMALEON_INTERACTION = "camaleon_llengua";
	public static string SOUND_ANIMALS_PANDA_INTERACTION = "viuda negra_attack";
	public static string SOUND_ANIMALS_OWL_INTERACTION = "mussol_owl";
	public static string SOUND_ANIMALS_GORILLA_INTERACTION = "gorilla_attack";

	//COMPONENTS
	private GameObject gobjAudio;
	/// <summary>
	/// Parent for background AudioSources. stopBackgroundSound and RemoveSoundsNotUsedBy treat
	/// every source on it as a background clip, while gobjAudio holds the interaction and extra
	/// clips.
	/// </summary>
	private GameObject gobjAudioBG;
	/// <summary>
	/// Set while the share view is open. Closing the view does not restart the sounds that
	/// shareViewOpened stopped.
	/// </summary>
	private bool isInShareView;
	/// <summary>
	/// Maps a clip file name to its AudioSource. A key here means the clip is already loaded, which
	/// is how PreloadSound avoids creating a second source for the same name.
	/// </summary>
	Hashtable loadedSounds = new Hashtable ();
	/// <summary>
	/// Maps a key string to its Tattoo entry and is filled once in Start. A repeated key would make
	/// Hashtable.Add throw.
	/// </summary>
	Hashtable tattoos = new Hashtable();
	string language = "es";


	// Use this for initialization
	void Start () {
		// Both holder objects must exist before any preload, since PreloadSound adds components to
		// them.
		initGameObjectAudioBackground ();
		initGameObjectAudios ();
		initAudioConfigurationDefault ();
	}

	private void initGameObjectAudios(){
		gobjAudio = new GameObject ();
		gobjAudio.name = "Audios";
		gobjAudio.transform.parent = transform;
	}

	private void initGameObjectAudioBackground(){
		gobjAudioBG = new GameObject ();
		gobjAudioBG.name = "AudioBackground";
		gobjAudioBG.transform.parent = transform;
	}

	private void initAudioConfigurationDefault(){
		// A null name in a clip slot means the tattoo has no such clip, and preloading skips it.
		Tattoo tattooDracJoan = new Tattoo (TATTOO_DRAC_JOAN, null, SOUND_DRAC_JOAN_INTERACTION, null);
		Tattoo tattooDracSelfie = new Tattoo (TATTOO_DRAC_SELFIE, null, null, new string[]{SOUND_DRAC_SELFIE_IDLE});
		Tattoo tattooDracSdaFamilia = new Tattoo (TATTOO_DRAC_SDAFAMILIA, SOUND_DRAC_SDAFAMILIA_IDLE, null, null);
		Tattoo tattooDracGuitar = new Tattoo (TATTOO_DRAC_GUITAR, null, null, new string[]{SOUND_DRAC_GUITAR_IDLE});
		Tattoo tattooDracFootball = new Tattoo (TATTOO_DRAC_FOOTBALL, null, null, new string[]{SOUND_DRAC_FOOTBALL_IDLE});
		Tattoo tattooBitxosScorpion = new Tattoo (TATTOO_BITXOS_SCORPION, null, SOUND_BITXOS_SCORPION_INTERACTION, new string[]{SOUND_BG_SUSPENS});
		Tattoo tattooBitxosBeetle = new Tattoo (TATTOO_BITXOS_BEETLE, null, SOUND_BITXOS_BEETLE_INTERACTION, new string[]{SOUND_BG_SUSPENS});
		Tattoo tattooBitxosSpiderSkn = new Tattoo (TATTOO_BITXOS_SPIDERSKN, null, SOUND_BITXOS_SPIDERSKN_INTERACTION, new string[]{SOUND_BG_SUSPENS});
		Tattoo tattooBitxosSpiderFat = new Tattoo (TATTOO_BITXOS_SPIDERFAT, null, SOUND_BITXOS_SPIDERFAT_INTERACTION, new string[]{SOUND_BG_SUSPENS});
		Tattoo tattooMarinsClownfish = new Tattoo (TATTOO_MARINS_CLOWNFISH, SOUND_BG_SEA, SOUND_MARINS_CLOWNFISH_INTERACTION, null);
		Tattoo tattooMarinsTurtle = new Tattoo (TATTOO_MARINS_TURTLE, SOUND_BG_SEA, SOUND_MARINS_TURTLE_INTERACTION, null);
		Tattoo tattooMarinsOctopus = new Tattoo (TATTOO_MARINS_OCTOPUS, SOUND_BG_SEA, SOUND_MARINS_OCTOPUS_INTERACTION, null);
		Tattoo tattooMarinsWhale = new Tattoo (TATTOO_MARINS_WHALE, SOUND_BG_SEA, SOUND_MARINS_WHALE_INTERACTION, null);
		Tattoo tattooAnimalsCamaleon = new Tattoo (TATTOO_ANIMALS_CAMALEON, SOUND_BG_JUNGLE, SOUND_ANIMALS_CAMALEON_INTERACTION, null);
		Tattoo tattooAnimalsPanda = new Tattoo (TATTOO_ANIMALS_PANDA, SOUND_BG_PANDA, null, null);
		Tattoo tattooAnimalsOwl = new Tattoo (TATTOO_ANIMALS_OWL, SOUND_BG_JUNGLE, SOUND_ANIMALS_OWL_INTERACTION, null);
		Tattoo tattooAnimalsGorilla = new Tattoo (TATTOO_ANIMALS_GORILLA, SOUND_BG_JUNGLE, SOUND_ANIMALS_GORILLA_INTERACTION, null);
		tattoos.Add (TATTOO_DRAC_JOAN, tattooDracJoan);
		tattoos.Add (TATTOO_DRAC_SELFIE, tattooDracSelfie);
		tattoos.Add (TATTOO_DRAC_SDAFAMILIA, tattooDracSdaFamilia);
		tattoos.Add (TATTOO_DRAC_GUITAR, tattooDracGuitar);
		tattoos.Add (TATTOO_DRAC_FOOTBALL, tattooDracFootball);
		tattoos.Add (TATTOO_BITXOS_SCORPION, tattooBitxosScorpion);
		tattoos.Add (TATTOO_BITXOS_BEETLE, tattooBitxosBeetle);
		tattoos.Add (TATTOO_BITXOS_SPIDERSKN, tattooBitxosSpiderSkn);
		tattoos.Add (TATTOO_BITXOS_SPIDERFAT, tattooBitxosSpiderFat);
		tattoos.Add (TATTOO_MARINS_CLOWNFISH, tattooMarinsClownfish);
		tattoos.Add (TATTOO_MARINS_TURTLE, tattooMarinsTurtle);
		tattoos.Add (TATTOO_MARINS_OCTOPUS, tattooMarinsOctopus);
		tattoos.Add (TATTOO_MARINS_WHALE, tattooMarinsWhale);
		tattoos.Add (TATTOO_ANIMALS_CAMALEON, tattooAnimalsCamaleon);
		tattoos.Add (TATTOO_ANIMALS_PANDA, tattooAnimalsPanda);
		tattoos.Add (TATTOO_ANIMALS_OWL, tattooAnimalsOwl);
		tattoos.Add (TATTOO_ANIMALS_GORILLA, tattooAnimalsGorilla);
	}

	/// <summary>
	/// Keeps only the clips of the given tattoo, so memory holds one tattoo's sounds at a time.
	/// </summary>
	public void RemoveSoundsNotUsedBy(Tattoo tattoo){		
		// Matching is by clip name, so a clip the new tattoo also uses, such as a shared
		// background, keeps its source and goes on playing. Destroy takes effect later in the
		// frame, but loadedSounds drops the name at once, so a later preload of that name adds a
		// fresh source.
		AudioSource[] audiosBG = gobjAudioBG.GetComponents<AudioSource> ();
		AudioSource[] audios = gobjAudio.GetComponents<AudioSource> ();

		foreach (AudioSource audio in audiosBG) {
			if(audio.clip.name != tattoo._nameBackgroundSound){
				Destroy (audio);
				loadedSounds.Remove(audio.clip.name);
			}
		}
		
		foreach (AudioSource audio in audios) {
			// An interaction-side clip survives if it is the tattoo's interaction sound or one of
			// its extra sounds, since extras are also added to gobjAudio.
			if(audio.clip.name != tattoo._nameInteractionSound && !tattoo.HasExtraSoundWithName(audio.clip.name)){
				Destroy (audio);
				loadedSounds.Remove(audio.clip.name);
			}
		}
	}

	public void preloadSoundsForTattoo(TATTOO tattooName){
		string key = tattooName.ToString();
		if(tattoos.ContainsKey(key)){
			Tattoo tattooPreload = tattoos[key] as Tattoo;
			// No null check is needed here, because PreloadSound ignores null or empty names
			// itself.
			PreloadSound(tattooPreload._nameBackgroundSound, null, true);
			if(tattooPreload._nameInteractionSound != null)
				PreloadSound(tattooPreload._nameInteractionSound, tattooPreload._soundPath, false);
			if(tattooPreload._nameExtraSounds != null){
				for(int i=0; i < tattooPreload._nameExtraSounds.Length; i++){
					// Extras load from the same _soundPath as the interaction clip and, like it,
					// as non-looping sources.
					PreloadSound(tattooPreload._nameExtraSounds[i], tattooPreload._soundPath, false);
				}
			}
			// Pruning runs after loading, so clips shared with the previous tattoo are found in
			// loadedSounds and reused instead of being destroyed and loaded again. For example,
			// switching from Marins_Turtle to Marins_Whale, when both entries use sea_ambient as
			// background, keeps that source, adds Whale's own clips and drops Turtle's.
			RemoveSoundsNotUsedBy (tattooPreload);
		}
		else
			Debug.LogError("TATTOO <" + key + "> not found");
	}

	private void PreloadSound(string fileName, string soundPath, bool isBGSound){
		// Skips null, empty and already-loaded names, so preloading the same tattoo twice adds
		// nothing.
		if (fileName != null && fileName.Length > 0 && !isPreloaded(fileName)) {
			AudioSource audioSrc;
			string path;
			if(isBGSound){
				audioSrc = gobjAudioBG.AddComponent<AudioSource>();
				path = BACKGROUND_FOLDER_PATH + fileName;
			}
			else{
				audioSrc = gobjAudio.AddComponent<AudioSource>();
				path = soundPath + fileName;
			}
			AudioClip audio = (AudioClip) Resources.Load(path);
			audioSrc.clip = audio;
			// The source stays silent until PlayLoadedSound or playSoundDelayed sets a volume. The
			// loop flag set here is overwritten at play time.
			audioSrc.volume = 0;
			audioSrc.loop = isBGSound;
			// Keyed by the requested file name, which is the name the play methods look up.
			loadedSounds[fileName] = audioSrc;
		}
	}

	private bool isPreloaded(string fileName){
		bool result = false;
		// A Hashtable throws on a null key, so null is answered false without a lookup.
		if (fileName != null)
			result = loadedSounds.ContainsKey (fileName);
		return result;
	}

	public void playTouchSound(TATTOO tattooName){
		string key = tattooName.ToString();
		if(tattoos.ContainsKey(key)){
			Tattoo tattooPlay = tattoos[key] as Tattoo;
			// Plays the interaction clip once at full volume. A tattoo whose interaction name is
			// null ends in PlayLoadedSound's not-loaded error.
			playSound(tattooPlay._nameInteractionSound, false);
		}
		else
			Debug.LogError("TATTOO <" + key + "> not found");
	}

	public void playTouchSoundDelayed(TATTOO tattooName, float delay){
		string key = tattooName.ToString();
		if(tattoos.ContainsKey(key)){
			Tattoo tattooPlay = tattoos[key] as Tattoo;
			// Uses volume 1 and no loop. The delay is in seconds and goes straight to
			// AudioSource.PlayDelayed.
			playSoundDelayed(tattooPlay._nameInteractionSound, 1, false, delay);
		}
		else
			Debug.LogError("TATTOO <" + key + "> not found");
	}

	public void playBackgroundSound(TATTOO tattooName){
		string key = tattooName.ToString();
		if(tattoos.ContainsKey(key)){
			Tattoo tattooPlay = tattoos[key] as Tattoo;
			// The true isBGSound argument becomes the loop flag, so the background repeats until
			// stopBackgroundSound.
			playSound(tattooPlay._nameBackgroundSound, true);
		}
		else
			Debug.LogError("TATTOO <" + tattooName + "> not found");
	}

	public void playSound(string fileName, bool isBGSound){
		if(!isInShareView)
			PlayLoadedSound (fileName, 1, isBGSound);
	}

	/// <summary>
	/// Shared by playSound and playSoundWithVolume. Their isBGSound argument arrives here as loop,
	/// and volume replaces the 0 set at preload.
	/// </summary>
	void PlayLoadedSound(string filename, float volume, bool loop){
		if (isPreloaded(filename)) {
			AudioSource source = (AudioSource)loadedSounds[filename];			
			source.volume = volume;
			source.loop = loop;
			source.Play ();
		}
		else
			Debug.LogError("Filename <"+filename+"> not loaded");
	}

	public void playSoundWithVolume(string fileName, bool isBGSound, float soundVolume){
		if(!isInShareView)
			PlayLoadedSound (fileName, soundVolume, isBGSound);
	}

	public void playSoundDelayed(string fileName, float volume, bool isBGSound, float time){
		if(!isInShareView){
			if(gobjAudio == null)
				gobjAudio = new GameObject();
			// Checked because the Hashtable indexer throws on a null key.
			if(fileName != null){
				// The indexer gives null for a missing name, so an unloaded clip is skipped
				// silently here, unlike PlayLoadedSound, which logs an error.
				AudioSource source = (AudioSource)loadedSounds[fileName];
				if(source != null){
					source.volume = volume;
					source.loop = isBGSound;
					source.PlayDelayed(time);
				}
			}
		}
	}

	/// <summary>
	/// Stops the sources but keeps them, so a later play reuses them without reloading.
	/// </summary>
	public void stopBackgroundSound(){
		if (gobjAudioBG) {
			AudioSource[] arAudios = gobjAudioBG.GetComponents<AudioSource> ();
			foreach (AudioSource audioSource in arAudios) {
				audioSource.Stop ();
			}
		}
	}

	public void stopSound(string name){		
		if (gobjAudio) {			
			AudioSource[] arAudios = gobjAudio.GetComponents<AudioSource> ();

			foreach (AudioSource audioSource in arAudios) {
				// Only gobjAudio sources are searched, so a background clip with this name keeps
				// playing.
				if (audioSource.clip.name.Equals (name)) {
					audioSource.Stop ();
				}
			}
		}	
	}

	public void stopNormalSounds(){
		if (gobjAudio) {
			AudioSource[] arAudios = gobjAudio.GetComponents<AudioSource> ();
			foreach (AudioSource audioSource in arAudios) {
				audioSource.Stop ();
			}			
		}
	}

	public void shareViewOpened(){
		isInShareView = true;
		stopSounds ();
	}

	public void shareViewClosed(){
		isInShareView = false;
	}

	public void stopSounds(){
		stopNormalSounds ();
		stopBackgroundSound ();
	}

	private string getLanguage(){
		AndroidJavaClass jc = new AndroidJavaClass(AndroidBundleID.getPackageName());
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		return jo.Call<string>("getLanguage");
	}
}
