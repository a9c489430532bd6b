/*
 * Holds a static element's picture, position, result fields and per-language sounds, as
 * FreeStaticPrefabScript carries it. getSoundForLanguage is the one member with logic: it turns a
 * missing map, a missing language or an absent key into an empty string.
 */
using System.Collections.Generic;

/// <summary>
/// A static element of a card page.
/// </summary>
public class ElementStatic {

	private string imageName;
	private float posInitialX;
	private float posInitialY;
	/// <summary>
	/// Z is an int here, unlike the float Z of the touchable, container and cell elements.
	/// </summary>
	private int posInitialZ;
	private int result;
	private string resultPosition;
	private Dictionary<object,object> sounds;

	public string ImageName {
		get {
			return this.imageName;
		}
		set {
			imageName = value;
		}
	}

	public float PosInitialX {
		get {
			return this.posInitialX;
		}
		set {
			posInitialX = value;
		}
	}

	public float PosInitialY {
		get {
			return this.posInitialY;
		}
		set {
			posInitialY = value;
		}
	}

	public int PosInitialZ {
		get {
			return this.posInitialZ;
		}
		set {
			posInitialZ = value;
		}
	}

	public int Result {
		get {
			return this.result;
		}
		set {
			result = value;
		}
	}

	public string ResultPosition {
		get {
			return this.resultPosition;
		}
		set {
			resultPosition = value;
		}
	}

	public Dictionary<object,object> Sounds {
		get {
			return this.sounds;
		}
		set {
			sounds = value;
		}
	}

	/// <summary>
	/// The sound file for the language, or "" when it has none.
	/// </summary>
	public string getSoundForLanguage(string lang) {
		// The checks run in this order, so the map is never indexed when it or the key is null.
		// For example, lang "en" with sounds holding only "es" returns "".
		if (sounds == null || lang == null || !sounds.ContainsKey(lang)) {
			return string.Empty;
		}
		return (string)sounds[lang];
	}

}
