using UnityEngine;

/// <summary>
/// The objective selection viewer, as the scrolling background sees it.
/// </summary>
public class SeleccionObjetivosScript : MonoBehaviour {

	public GameObject getObjetivoPrefab() {
		return null;
	}

	public void setBackgroundScrolling(bool value) {
	}
}
