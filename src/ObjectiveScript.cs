using UnityEngine;

/// <summary>
/// An objective of a card page: the touchables that make it up.
/// </summary>
public class ObjectiveScript : MonoBehaviour {

	private ElementObjective objective;

	public void hideClue() {
	}

	public ElementObjective Objective {
		get {
			return this.objective;
		}
		set {
			objective = value;
		}
	}
}
