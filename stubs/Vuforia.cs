// Plain stand-in for Vuforia: image targets whose tracking status the start sets, and the camera
// device, which accepts the focus modes the start allows (all by default). It is not Vuforia.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Vuforia {

	public interface ITrackableEventHandler {
		void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
	}

	public class TrackableBehaviour : MonoBehaviour {
		public enum Status { UNKNOWN, UNDEFINED, NOT_FOUND, DETECTED, TRACKED, EXTENDED_TRACKED }

		readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();
		public string TrackableName { get; set; }
		public Status CurrentStatus { get; private set; }

		public void RegisterTrackableEventHandler(ITrackableEventHandler trackableEventHandler) { handlers.Add(trackableEventHandler); }

		/// <summary>The tracker's new status for this target, told to every registered handler.</summary>
		public void OnTrackerUpdate(Status newStatus) {
			Status previousStatus = CurrentStatus;
			CurrentStatus = newStatus;
			foreach (ITrackableEventHandler handler in handlers.ToArray())
				handler.OnTrackableStateChanged(previousStatus, newStatus);
		}
	}

	public class ImageTargetBehaviour : TrackableBehaviour {}

	public class CameraDevice {
		public enum FocusMode { FOCUS_MODE_NORMAL, FOCUS_MODE_TRIGGERAUTO, FOCUS_MODE_CONTINUOUSAUTO, FOCUS_MODE_INFINITY, FOCUS_MODE_MACRO }

		public static CameraDevice Instance { get; } = new CameraDevice();
		/// <summary>The focus modes that the camera accepts.</summary>
		public FocusMode[] acceptedModes = (FocusMode[])System.Enum.GetValues(typeof(FocusMode));

		public bool SetFocusMode(FocusMode mode) {
			bool accepted = acceptedModes.Contains(mode);
			Player.Print("camera: focus mode " + mode + (accepted ? " set" : " refused"));
			return accepted;
		}
	}
}
