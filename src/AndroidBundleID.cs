/*
 * Supplies the fixed Java class name later passed to AndroidJavaClass.
 */
using UnityEngine;

public class AndroidBundleID : MonoBehaviour {

	public static string getPackageName(){
		return "com.unity3d.player.UnityPlayer";
	}
}
