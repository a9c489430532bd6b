/*
 * Gives a keyboard key its letter and a short press animation. efectoClick grows the key to 1.1
 * over 0.05 s, then shrinks it back after a 0.05 s delay. Only the second tween's completion
 * clears pressed, which KeyboardScript checks to ignore repeat taps during those 0.1 s.
 */
using UnityEngine;

public class Keyboard_Key_Script : MonoBehaviour {

	public tk2dTextMesh txtLetter;
	
	public KeyboardScript keyboardController;
	
	public string letter;
	
	[HideInInspector]
	public bool blocked;
	[HideInInspector]
	public bool pressed;

	private float timePressed = 0.05f;
	private float timeReleased = 0.05f;

	void Start () {
	
	}
	
	void Update () {
	
	}

	public void efectoClick () {
		iTween.ScaleTo (gameObject, iTween.Hash ("x", 1.1f, "y", 1.1f, "z", 1f, "easetype", iTween.EaseType.easeInSine, "time", timePressed));
		iTween.ScaleTo (gameObject, iTween.Hash ("x", 1f, "y", 1f, "z", 1f, "easetype", iTween.EaseType.easeInSine, "time", timeReleased,"delay",timePressed, "oncompletetarget", gameObject, "oncomplete", "onCompleteEfectoClick"));

	}
	
	void onCompleteEfectoClick(){
		pressed = false;
	}
	
	public string getLetter(){
		return letter;
	}
}
