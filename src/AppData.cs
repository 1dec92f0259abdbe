/*
 * Holds process-wide flags, both true until other code clears them.
 */
using UnityEngine;

public class AppData : MonoBehaviour {
	public static bool rhinoFirstTimePlay = true;
	public static bool eagleFirstTimePlay = true;
}
