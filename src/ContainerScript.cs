using UnityEngine;

/// <summary>
/// A container element of a card page, where draggables are dropped.
/// </summary>
public class ContainerScript : MonoBehaviour {

	private ElementContainer container;

	public void showContainer() {
		transform.localPosition = new Vector3(container.PosInitialX, container.PosInitialY, container.PosInitialZ);
		gameObject.SetActive(true);
	}

	/// <summary>
	/// A filled container shows its substitution picture, when it has one.
	/// </summary>
	public void showSustitucionImage() {
		if (container.ImageSustitucionName.Length > 0) {
			tk2dSprite sprite = GetComponent<tk2dSprite>();
			sprite.SetSprite(sprite.collection, UtilitiesViewers.stringWithoutExtension(container.ImageSustitucionName));
		}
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
