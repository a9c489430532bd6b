using UnityEngine;

/// <summary>
/// A static element of a card page.
/// </summary>
public class StaticScript : MonoBehaviour {

	private ElementStatic eStatic;
	private GameObject mainController;

	public void showStatics() {
	}

	public void showStaticAtPosition(Vector3 position) {
	}

	public ElementStatic Static {
		get {
			return this.eStatic;
		}
		set {
			eStatic = value;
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
}
