using UnityEngine;

/// <summary>
/// Class to impor all scripts required to implement by default
/// When you drag it, it will automatically link all required scripts
/// </summary>
[RequireComponent(typeof(TouchDetection))]
[RequireComponent(typeof(TattooManager))]
[RequireComponent(typeof(MarkersDetection))]
public class ImportRequiredScripts: MonoBehaviour {
	
}
