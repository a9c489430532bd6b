/*
 * Sets up this screen's colours when it starts and closes PentagramaScene on request. The strip
 * takes its colour from IndexesScript, and the background colour is chosen by the active user's
 * age.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonController : MonoBehaviour {
	public Image colorFondo ;
	public RawImage franja;

	// Use this for initialization
	void Start () {
		franja.color = IndexesScript.getPestanyaColor ();

		// Ages 1 to 6 each pick a fixed RGBA colour with alpha 0.8. Any other age leaves
		// colorFondo unchanged.
		switch (GameState.Instance.ActiveUserAge) {
		case 1: colorFondo.color = new Color(0f, 0.49411765f, 0.4627451f, 0.8f);
			break;
		case 2:  colorFondo.color = new Color(0.6901961f, 0.4117647f, 0.47843137f, 0.8f);
			break;
		case 3:  colorFondo.color = new Color(0.02745098f, 0.5294118f, 0.5764706f, 0.8f);
			break;
		case 4: colorFondo.color = new Color(0.36078432f, 0.54509807f, 0.21176471f, 0.8f);
			break;
		case 5:  colorFondo.color = new Color(0.73333335f, 0.6313726f, 0.42352942f, 0.8f);
			break;
		case 6:  colorFondo.color = new Color(0.32941177f, 0.67058825f, 0.6901961f, 0.8f);
			break;
		}
	}
	
	public void gotoBack() {
		// Unloads the scene by name, then frees assets that nothing loaded still references.
		UnityEngine.SceneManagement.SceneManager.UnloadScene ("PentagramaScene");
		Resources.UnloadUnusedAssets();
	}
}
