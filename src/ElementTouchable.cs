/*
 * Holds one touchable's id, picture, position, value and per-language label. ElementObjective
 * refers to touchables by these ids in ListTouchablesIds. getLabelForLanguage reads the label with
 * the same empty-string fallback that ElementStatic uses for sounds.
 */
using System.Collections.Generic;

/// <summary>
/// A touchable element of a card page (TouchableScript.Touchable).
/// </summary>
public class ElementTouchable {

	private string id;
	private string imageName;
	private float posInitialX;
	private float posInitialY;
	private float posInitialZ;
	private float valueTag;
	private Dictionary<object,object> label;

	public string Id {
		get {
			return this.id;
		}
		set {
			id = value;
		}
	}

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

	public float PosInitialZ {
		get {
			return this.posInitialZ;
		}
		set {
			posInitialZ = value;
		}
	}

	public float ValueTag {
		get {
			return this.valueTag;
		}
		set {
			valueTag = value;
		}
	}

	public Dictionary<object,object> Label {
		get {
			return this.label;
		}
		set {
			label = value;
		}
	}

	/// <summary>
	/// The label in the language, or "" when it has none.
	/// </summary>
	public string getLabelForLanguage(string lang) {
		// A null map, a null language and an absent key all give "" instead of throwing; for
		// example, "fr" against a label holding only "es" returns "". DraggableScript, by
		// contrast, indexes a draggable's label directly.
		if (label == null || lang == null || !label.ContainsKey(lang)) {
			return string.Empty;
		}
		return (string)label[lang];
	}

}
