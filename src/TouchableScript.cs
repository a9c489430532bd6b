using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A touchable element of a card page: a crossword clue with its cells, a blank of the text viewer
/// or a point of the differences viewer.
/// </summary>
public class TouchableScript : MonoBehaviour {

	public tk2dTextMesh txtLabel;

	public string solutionText;
	public int indexLetter;
	public List<GameObject> listCeldasCrucigrama = new List<GameObject>();
	public ViewerController viewerController;

	private ElementTouchable touchable;
	private GameObject mainController;
	private bool enabledTouchable;
	private bool correctOne;

	public void showTouchable() {
		showTouchableAtPosition(new Vector3(touchable.PosInitialX, touchable.PosInitialY, touchable.PosInitialZ));
	}

	/// <summary>
	/// Shows it at the position with its label in the user's language, and enables it. A blank of
	/// the text viewer has its label as its solution and shows one "_" a letter, typed from the
	/// first.
	/// </summary>
	public void showTouchableAtPosition(Vector3 position) {
		transform.localPosition = position;
		txtLabel.text = touchable.getLabelForLanguage(GameState.Instance.ActiveUserLanguaje);
		if (mainController != null && mainController.GetComponent<TextoScript>() != null) {
			solutionText = txtLabel.text;
			txtLabel.text = new string('_', solutionText.Length);
			indexLetter = 0;
		}
		enabledTouchable = true;
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Writes the letter at indexLetter of the label and moves on to the next one. The text
	/// viewer's delete steps back before and after writing "_", so on the first letter it stays
	/// there.
	/// </summary>
	public void setText(string text) {
		if (indexLetter < 0) {
			indexLetter = 0;
		}
		char[] letters = txtLabel.text.ToCharArray();
		if (indexLetter >= 0 && indexLetter < letters.Length) {
			letters[indexLetter] = text[0];
			txtLabel.text = new string(letters);
		}
		indexLetter++;
	}

	public void showCheck() {
		GameObject check = Instantiate(Resources.Load("Prefabs/Viewer/CheckPrefab", typeof(GameObject))) as GameObject;
		check.transform.SetParent(transform, false);
		check.transform.localPosition = Vector3.zero;
	}

	/// <summary>
	/// The differences viewer gives its success sound; other viewers' touchables play their own.
	/// </summary>
	public void playAudioSuccess() {
		DifferencesScript differences = viewerController as DifferencesScript;
		if (differences != null) {
			GetComponent<AudioSource>().clip = differences.audioClipSuccess;
		}
		GetComponent<AudioSource>().Play();
	}

	/// <summary>
	/// The word's cells: the marker on the first one.
	/// </summary>
	public IEnumerator selectCeldasCrucigrama() {
		foreach (GameObject celda in listCeldasCrucigrama) {
			celda.GetComponent<CeldaCrucigrama>().hideMarcador();
		}
		listCeldasCrucigrama[0].GetComponent<CeldaCrucigrama>().showMarcador();
		yield break;
	}

	public IEnumerator unselectCeldasCrucigrama() {
		foreach (GameObject celda in listCeldasCrucigrama) {
			celda.GetComponent<CeldaCrucigrama>().hideMarcador();
		}
		yield break;
	}

	/// <summary>
	/// The tap (tk2dUIItem's click). It reaches a touchable only while its collider is on, it is
	/// enabled and the game is not paused. In the differences viewer a right point is scored; in
	/// the free viewer a right one scores on the page, shows its check and is disabled, a wrong one
	/// sounds the fail; the crossword and text viewers select it.
	/// </summary>
	public void click(tk2dUIItem item) {
		if (!GetComponent<BoxCollider>().enabled || !enabledTouchable || GameState.Instance.getGamePaused()) {
			return;
		}

		DifferencesScript differences = viewerController as DifferencesScript;
		if (differences != null) {
			if (correctOne) {
				differences.StartCoroutine(differences.selectedIsCorrect(touchable.Id));
			}
			return;
		}

		if (mainController.GetComponent<LibreScript>() != null) {
			if (correctOne) {
				enabledTouchable = false;
				mainController.GetComponent<LibreScript>().getCurrentPage().SuccessCounter++;
				showCheck();
				mainController.GetComponent<LibreScript>().playAudioSuccess();
			} else {
				mainController.GetComponent<LibreScript>().playAudioFail();
			}
			return;
		}

		mainController.SendMessage("onReleaseTouchableCrucigrama", gameObject);
	}

	public ElementTouchable Touchable {
		get {
			return this.touchable;
		}
		set {
			touchable = value;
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

	public bool Enabled {
		get {
			return this.enabledTouchable;
		}
		set {
			enabledTouchable = value;
		}
	}

	public bool CorrectOne {
		get {
			return this.correctOne;
		}
		set {
			correctOne = value;
		}
	}
}
