using UnityEngine;

/// <summary>
/// The objective selection viewer, as the scrolling background sees it: the objective being
/// sought and whether the background is being scrolled.
/// </summary>
public class SeleccionObjetivosScript : MonoBehaviour {

	public GameObject objetivoPrefab;

	private bool backgroundScrolling;

	public GameObject getObjetivoPrefab() {
		return objetivoPrefab;
	}

	public void setBackgroundScrolling(bool value) {
		backgroundScrolling = value;
	}
}
