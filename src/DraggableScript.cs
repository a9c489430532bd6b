using UnityEngine;

/// <summary>
/// A draggable element of a card page.
/// </summary>
public class DraggableScript : MonoBehaviour {

	private ElementDraggable draggable;
	private GameObject mainController;
	private GameObject placeHolderPrefab;

	public void showDraggable() {
	}

	public void showDraggableAtPosition(Vector3 position) {
	}

	public void showLabel() {
	}

	public ElementDraggable Draggable {
		get {
			return this.draggable;
		}
		set {
			draggable = value;
		}
	}

	public GameObject MainController {
		get {
			return this.mainController;
		}
		set {
			mainController = value;
		}
	}

	public GameObject PlaceHolderPrefab {
		get {
			return this.placeHolderPrefab;
		}
		set {
			placeHolderPrefab = value;
		}
	}
}
