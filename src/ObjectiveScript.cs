using UnityEngine;

/// <summary>
/// An objective of a card page: the touchables that make it up, and the clue that points at it.
/// </summary>
public class ObjectiveScript : MonoBehaviour {

	public GameObject clue;

	private ElementObjective objective;

	public void hideClue() {
		if (clue != null) {
			clue.SetActive(false);
		}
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
