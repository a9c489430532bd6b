using UnityEngine;

/// <summary>
/// A container element of a card page, where draggables are dropped.
/// </summary>
public class ContainerScript : MonoBehaviour {

	private ElementContainer container;

	public void showContainer() {
	}

	public void showSustitucionImage() {
	}

	public ElementContainer Container {
		get {
			return this.container;
		}
		set {
			container = value;
		}
	}
}
