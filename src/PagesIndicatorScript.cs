using UnityEngine;

/// <summary>
/// The indicator of a card's pages.
/// </summary>
public class PagesIndicatorScript : MonoBehaviour {

	public void addIndicators(int count) {
	}
}
