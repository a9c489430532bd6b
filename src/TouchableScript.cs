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
	}

	public void showTouchableAtPosition(Vector3 position) {
	}

	public void setText(string text) {
	}

	public void showCheck() {
	}

	public void playAudioSuccess() {
	}

	public IEnumerator selectCeldasCrucigrama() {
		yield break;
	}

	public IEnumerator unselectCeldasCrucigrama() {
		yield break;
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
