using UnityEngine;

/// <summary>
/// A position element of a card page.
/// </summary>
public class PositionScript : MonoBehaviour {

	private ElementPosition position;

	public ElementPosition Position {
		get {
			return this.position;
		}
		set {
			position = value;
		}
	}
}
