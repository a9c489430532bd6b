using UnityEngine;

/// <summary>
/// One letter cell of a crossword word. The marker (the cell being typed into) shows the selected
/// background instead of the unselected one.
/// </summary>
public class CeldaCrucigrama : MonoBehaviour {

	public tk2dSprite sprBackgroundSelected;
	public tk2dSprite sprBackgroundUnSelected;
	public tk2dTextMesh txtLetter;

	public string letterGoal;
	public bool isHint;
	public GameObject touchablePrefab;

	public void showMarcador() {
		sprBackgroundSelected.gameObject.SetActive(true);
		sprBackgroundUnSelected.gameObject.SetActive(false);
	}

	public void hideMarcador() {
		sprBackgroundSelected.gameObject.SetActive(false);
		sprBackgroundUnSelected.gameObject.SetActive(true);
	}

	/// <summary>
	/// The typed letter is the goal, as the keyboard sends it (its case included).
	/// </summary>
	public bool isLetterCorrect() {
		return txtLetter.text.Equals(letterGoal);
	}
}
