using UnityEngine;
using System.Collections;

/// <summary>
/// Loads scenes on request from the host app and reports back once the requested scene shows,
/// whether it was loaded or already showing.
/// </summary>
public class SceneManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		SceneWasLoaded (Application.loadedLevelName);
	}
	
	// Update is called once per frame
	void Update () {	
	}

	public void LoadSceneWithName(string sceneName){
		// Requesting the scene already showing does not reload it; the host is told it is loaded
		// at end of frame instead.
		if(Application.loadedLevelName != sceneName)
			Application.LoadLevel (sceneName);
		else
			StartCoroutine ("isSceneLoaded");
	}

	public void LoadOrReloadSceneWithName(string sceneName){
		// The argument is a build index in text form; non-numeric input throws FormatException.
		Application.LoadLevel (int.Parse(sceneName));
	}

	private IEnumerator isSceneLoaded() {
		yield return new WaitForEndOfFrame();
		isSceneLoadedEvent ();
	}

	private void isSceneLoadedEvent(){
		AndroidJavaClass jc = new AndroidJavaClass(AndroidBundleID.getPackageName());
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("isSceneLoadedEvent", Application.loadedLevelName);
	}

	private void SceneWasLoaded(string nameScene){
		StartCoroutine ("isSceneLoaded");
	}
}
