using UnityEngine;
using System.Collections;

/// <summary>
/// The success splash of a card viewer: it grows in and shows one star per star won.
/// </summary>
public class ExitoScript : MonoBehaviour {

	private const int kMaxStars = 3;

	public int stars;

	/// <summary>
	/// Its children "Estrella1" to "Estrella3" are the stars.
	/// </summary>
	public IEnumerator showExito() {
		for (int i = 1; i <= kMaxStars; i++) {
			transform.Find("Estrella" + i).gameObject.SetActive(i <= stars);
		}
		transform.localScale = new Vector3(0f, 0f, 1f);
		iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "z", 1f, "easetype", iTween.EaseType.easeOutElastic, "time", 0.5f));
		GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(0.5f);
	}
}
