using UnityEngine;
using System.Collections;

/// <summary>
/// A button element of a card page: a picture at its position that bounces and plays its sound,
/// in the user's language, when tapped.
/// </summary>
public class ButtonScript : MonoBehaviour {

	private ElementStatic button;
	private GameObject mainController;

	public void showButton() {
		transform.localPosition = new Vector3(button.PosInitialX, button.PosInitialY, (float)button.PosInitialZ);
		gameObject.SetActive(true);
		string sound = button.getSoundForLanguage(GameState.Instance.ActiveUserLanguaje);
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
	/// The tap (tk2dUIItem's click), unless the game is paused.
	/// </summary>
	public void click(tk2dUIItem item) {
		if (GameState.Instance.getGamePaused()) {
			return;
		}
		effectScale(gameObject, false);
		GetComponent<AudioSource>().Play();
	}

	/// <summary>
	/// Grows the object to 1.2; it stays grown when value is true, else it shrinks back to 1.
	/// </summary>
	public void effectScale(GameObject prefab, bool value) {
		iTween.ScaleTo(prefab, iTween.Hash("x", 1.2f, "y", 1.2f, "z", prefab.transform.localScale.z, "easetype", iTween.EaseType.easeOutElastic, "time", 0.2f));
		if (!value) {
			iTween.ScaleTo(prefab, iTween.Hash("x", 1f, "y", 1f, "z", prefab.transform.localScale.z, "easetype", iTween.EaseType.linear, "time", 0.2f, "delay", 0.2f));
		}
	}

	public ElementStatic Button {
		get {
			return this.button;
		}
		set {
			button = value;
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
