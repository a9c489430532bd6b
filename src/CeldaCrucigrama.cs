using UnityEngine;

/// <summary>
/// One letter cell of a crossword word.
/// </summary>
public class CeldaCrucigrama : MonoBehaviour {

	public tk2dSprite sprBackgroundSelected;
	public tk2dSprite sprBackgroundUnSelected;
	public tk2dTextMesh txtLetter;

	public string letterGoal;
	public bool isHint;
	public GameObject touchablePrefab;

	public void showMarcador() {
	}

	public void hideMarcador() {
	}

	public bool isLetterCorrect() {
		return false;
	}
}
