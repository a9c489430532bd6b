using UnityEngine;

/// <summary>
/// A button element of a card page.
/// </summary>
public class ButtonScript : MonoBehaviour {

	private GameObject mainController;

	public void showButton() {
	}

	public void effectScale(GameObject prefab, bool value) {
	}

	public GameObject MainController {
		get {
			return this.mainController;
		}
		set {
			mainController = value;
		}
	}
}
