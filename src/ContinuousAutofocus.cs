/*
 * Sets the Vuforia camera focus mode on start and on resume, trying continuous autofocus first,
 * then trigger, macro, normal and infinity until one is accepted. When trigger autofocus is the
 * mode that takes, startFocusTrigger repeats every 2 seconds after a 3 second delay. The static
 * isFocusActive flag keeps that repeat from being scheduled twice; finding a marker clears it and
 * cancels the repeat, and losing a marker reruns the sequence only while it is clear.
 */
using UnityEngine;
using Vuforia;

public class ContinuousAutofocus : MonoBehaviour
{
	/// <summary>
	/// Static, so one value is shared by every instance.
	/// </summary>
	public static bool isFocusActive = false;
	private bool focusModeTriggerAuto;
	private int count;
	
	void Start()
	{
		count = 0;
		startContinuousAutofocus ();
	}
	
	void OnApplicationPause(bool pauseStatus)
	{
		if (!pauseStatus)
		{
			startContinuousAutofocus ();
		}
	}
	
	
	private void startContinuousAutofocus(){
		Debug.Log("startContinuousAutofocus");
		// SetFocusMode returns false for an unsupported mode, which drives each fallback step.
		bool focusModeSet = CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
		if (!focusModeSet)
		{
			Debug.Log("Failed to set FOCUS_MODE_CONTINUOUSAUTO mode (unsupported mode).");

			focusModeSet = CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_TRIGGERAUTO);
			if (focusModeSet && !isFocusActive) {
				Debug.Log("startContinuousAutofocus startFocusTrigger" );
				InvokeRepeating("startFocusTrigger", 3, 2);
				isFocusActive = true;
			}

			if (!focusModeSet)
			{
				Debug.Log("Failed to set FOCUS_MODE_TRIGGERAUTO mode (unsupported mode).");
				
				focusModeSet = CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_MACRO);
				if (!focusModeSet)
				{
					Debug.Log("Failed to set FOCUS_MODE_MACRO mode (unsupported mode).");
					
					focusModeSet = CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_NORMAL);
					if (!focusModeSet)
					{
						Debug.Log("Failed to set FOCUS_MODE_NORMAL mode (unsupported mode).");
						
						focusModeSet = CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_INFINITY);
						if (!focusModeSet)
						{
							Debug.Log("Failed to set FOCUS_MODE_INFINITY mode (unsupported mode).");
						}
					}
				}
			}				
		}
	}
	
	
	private void startFocusTrigger(){
		Debug.Log("startFocusTrigger");
		CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_TRIGGERAUTO);
		isFocusActive = true;
	}
	
	public void markerLostEvent(){
		Debug.Log("markerLostEvent");
		if (!isFocusActive) {
			Debug.Log("markerLostEvent !isFocusActive -> start");
			startContinuousAutofocus();
		}
	}
	
	public void markerFoundEvent(){
		Debug.Log("markerFoundEvent -> cancel");
		isFocusActive = false;
		CancelInvoke("startFocusTrigger");
	}

}
