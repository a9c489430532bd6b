using UnityEngine;

/// <summary>
/// The indicator of a card's pages: one mark per page, side by side.
/// </summary>
public class PagesIndicatorScript : MonoBehaviour {

	private const float kSeparation = 20f;

	public void addIndicators(int count) {
		for (int i = 0; i < count; i++) {
			GameObject indicator = new GameObject("Indicador" + i);
			indicator.transform.SetParent(transform, false);
			indicator.transform.localPosition = new Vector3((i - (count - 1) * 0.5f) * kSeparation, 0f, 0f);
		}
	}
}
