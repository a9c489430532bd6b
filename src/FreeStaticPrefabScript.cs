using UnityEngine;

/// <summary>
/// A static element of a free card page, with the card it belongs to.
/// </summary>
public class FreeStaticPrefabScript : MonoBehaviour {

	private Card card;
	private ElementStatic eStatic;

	public Card Card {
		get {
			return this.card;
		}
		set {
			card = value;
		}
	}

	public ElementStatic Static {
		get {
			return this.eStatic;
		}
		set {
			eStatic = value;
		}
	}
}
