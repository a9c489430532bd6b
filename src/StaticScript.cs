using UnityEngine;
using System.Collections;

/// <summary>
/// A static element of a card page: a picture at its position that plays its sound, in the
/// user's language, when tapped.
/// </summary>
public class StaticScript : MonoBehaviour {

	private ElementStatic eStatic;
	private GameObject mainController;

	public void showStatics() {
		showStaticAtPosition(new Vector3(eStatic.PosInitialX, eStatic.PosInitialY, (float)eStatic.PosInitialZ));
	}

	public void showStaticAtPosition(Vector3 position) {
		transform.localPosition = position;
		gameObject.SetActive(true);
		string sound = eStatic.getSoundForLanguage(GameState.Instance.ActiveUserLanguaje);
		if (sound.Length > 0 && GetComponent<AudioSource>().clip == null) {
			StartCoroutine(loadSound(mainController.GetComponent<ViewerController>().Card.FolderLocation + "/" + sound));
		}
	}

	IEnumerator loadSound(string path) {
		WWW www = new WWW("file://" + path);
		yield return www;
		GetComponent<AudioSource>().clip = www.GetAudioClip(false);
	}

	/// <summary>
	/// The tap (tk2dUIItem's click): plays the static's sound, unless the game is paused.
	/// </summary>
	public void click(tk2dUIItem item) {
		if (GameState.Instance.getGamePaused()) {
			return;
		}
		GetComponent<AudioSource>().Play();
	}

	public ElementStatic Static {
		get {
			return this.eStatic;
		}
		set {
			eStatic = value;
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
}
