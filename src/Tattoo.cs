using System;

/// <summary>
/// This class stores a generic Tattoo and acts as a data class.
/// Its used as a struct to store graphic and sound settings for each tattoo.
/// </summary>
public class Tattoo
{
	/// <summary>
	/// Name also decides the audio folder, e.g. "Panda" gives "Audio/Panda/".
	/// </summary>
	public string _name;
	public string _soundPath;
	public string _nameBackgroundSound;
	public string _nameInteractionSound;
	/// <summary>
	/// May be null; HasExtraSoundWithName treats null as no extra sounds.
	/// </summary>
	public string[] _nameExtraSounds;

	//constructor
	public Tattoo (string name, string nameBackgroundSound, string nameInteractionSound, string[] nameExtraSounds)
	{
		_name = name;

		// name must not be null, or StartsWith below throws.
		_soundPath = "Audio/" + name + "/";
		//For bitxos they share the same sound path
		if (name.StartsWith ("Bitxos")) {
			// Every name starting "Bitxos" shares one folder, e.g. "BitxosSpider" uses
			// "Audio/Bitxos/".
			_soundPath = "Audio/Bitxos/";
		}

		_nameBackgroundSound = nameBackgroundSound;
		_nameInteractionSound = nameInteractionSound;
		_nameExtraSounds = nameExtraSounds;
	}

	/// <summary>
	/// Used to see if this tattoo has a sound whit the desired name. Its used when we call TattooManager.PlaySpecialSound()
	/// </summary>
	/// <returns><c>true</c>, if extra sound with name was hased, <c>false</c> otherwise.</returns>
	/// <param name="name">Name.</param>
	public bool HasExtraSoundWithName (string name)
	{
		// Null array returns false instead of throwing.
		if (_nameExtraSounds != null) {
			for (int i = 0; i < _nameExtraSounds.Length; i++) {
				// Exact, case-sensitive match; the first hit returns true, so duplicates make no
				// difference.
				if (_nameExtraSounds [i] == name) {
					return true;
				}
			}
		}
		return false;
	}
}
