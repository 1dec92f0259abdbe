using UnityEngine;
using System.Collections;

public class AndroidSplashEndNotificator : MonoBehaviour {

	/// <summary>
	/// One second after start, calls notifyUnitySplashEnd on the current Android activity, but only
	/// if there is one.
	/// </summary>
	IEnumerator Start () {
		yield return new WaitForSeconds(1f);
		Application.runInBackground = true; // use this if you want your app to run behind or in parallel with other apps

		AndroidJavaClass javaUnityPlayer = new AndroidJavaClass (AndroidBundleID.getPackageName());
		AndroidJavaObject currentActivity = javaUnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
		if(currentActivity != null){
			currentActivity.Call("notifyUnitySplashEnd");
			currentActivity.Dispose();
		}
		javaUnityPlayer.Dispose();
	}
}
