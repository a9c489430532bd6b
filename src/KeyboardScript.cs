/*
 * Drives an on-screen keyboard. A layer slides up or down a fixed 877 units with iTween. Key taps
 * become letters broadcast through the static onKeyPressed event. Taps arrive in keyPressed, and
 * each key's Keyboard_Key_Script supplies its letter and a pressed flag that blocks repeats until
 * its click animation ends. A caps flag toggled by blockMayusc and a pending accent or diaeresis
 * kept in prevSign shape the letter sent. The moving flag is set when a slide starts and cleared
 * in the iTween completion callbacks, so show, hide and layerClick ignore calls mid-slide.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class KeyboardScript : MonoBehaviour {
	
	public delegate void Keyboard_key_Pressed (string letter);
	public delegate void Keyboard_onShow ();
	public delegate void Keyboard_onHide ();
	public delegate void Keyboard_onCompleteShow ();
	public delegate void Keyboard_onCompleteHide ();
	
	/// <summary>
	/// The static events are shared by every keyboard instance and are called synchronously. Each
	/// raise checks for null, so an event with no listeners is skipped.
	/// </summary>
	public static event Keyboard_key_Pressed onKeyPressed;
	public static event Keyboard_onShow onShow;
	public static event Keyboard_onHide onHide;
	public static event Keyboard_onCompleteShow onCompleteShow;
	public static event Keyboard_onCompleteHide onCompleteHide;
	
	public GameObject layer;
	
	public GameObject shiftBtn;
	
	public List<GameObject> listKeys = new List<GameObject>();
	public List<tk2dTextMesh> letrasArray = new List<tk2dTextMesh>();
	
	public bool showing;
	
	private bool moving;
	
	public AudioSource audioSourceKeyboard;
	
	public AudioClip clipKeyPressed;
	
	/// <summary>
	/// True means capitals: output is upper-cased and the labels are shown in upper case. It starts
	/// true.
	/// </summary>
	private bool mayuscBlock = true;
	
	private bool typing;
	
	private Keyboard_Key_Script keyController;
	
	/// <summary>
	/// This is the vertical distance of each slide. show moves the layer up by it and hide moves it
	/// back down, so a show followed by a hide returns the layer to its start.
	/// </summary>
	private float offset = 877f;
	
	/// <summary>
	/// Holds empty, "acento" or "dieresis". It is set by the two mark buttons and cleared after the
	/// next letter is sent.
	/// </summary>
	private string prevSign;
	
	public GameObject acentoBtn;
	public GameObject dieresisBtn;
	
	void Start () {
		prevSign = string.Empty;
		foreach (GameObject key in listKeys) {
			// Sizes each key's collider to its sprite's bounds so the tap area matches the drawn
			// key, then switches the collider off and on.
			key.GetComponent<BoxCollider>().size = new Vector3(key.GetComponent<tk2dSprite>().GetBounds().size.x,key.GetComponent<tk2dSprite>().GetBounds().size.y,key.GetComponent<tk2dSprite>().GetBounds().size.z);
			key.GetComponent<BoxCollider>().enabled = false;
			key.GetComponent<BoxCollider>().enabled = true;
		}
	}
	
	void Update () {
	}
	
	public void show(){
		if (moving) {
			return;
		}
		
		// Moves the layer up by offset over 0.2 s. iTween then sends completedShow to this object,
		// which clears moving and sets showing. onShow fires now, at the start, and onCompleteShow
		// fires only when the slide ends.
		iTween.MoveBy(layer, iTween.Hash("x",0f,"y",offset,"z",0f,"easetype",iTween.EaseType.easeInSine,"time",0.2f,"oncompletetarget",gameObject,"oncomplete","completedShow"));
		moving = true;
		
		if (onShow != null) {
			onShow();
		}
	}
	
	public void hide(){
		if (moving) {
			return;
		}
		
		iTween.MoveBy(layer, iTween.Hash("x",0f,"y",offset*-1,"z",0f,"easetype",iTween.EaseType.easeInSine,"time",0.2f,"oncompletetarget",gameObject,"oncomplete","completedHide"));
		moving = true;
		
		if (onHide != null) {
			onHide();
		}
	}
	
	void completedShow () {
		showing = true;
		moving = false;
		if (onCompleteShow != null) {
			onCompleteShow();
		}
	}
	
	void completedHide () {
		showing = false;
		moving = false;
		if (onCompleteHide != null) {
			onCompleteHide();
		}
	}
	
	
	public void blockMayusc (){
		if (mayuscBlock) {
			shiftBtn.GetComponent<tk2dSprite>().SetSprite("tecla_shift");
			foreach (tk2dTextMesh letra in letrasArray) {
				letra.text = letra.text.ToLower();
			}
		}else{
			shiftBtn.GetComponent<tk2dSprite>().SetSprite("tecla_shift_act");
			foreach (tk2dTextMesh letra in letrasArray) {
				letra.text = letra.text.ToUpper();
			}
		}
		
		// The flag flips after the labels change, so a call made with the flag true leaves
		// lowercase labels and the flag false.
		mayuscBlock = !mayuscBlock;
	}
	
	public void keyPressed(tk2dUIItem item){		
		// Mark keys only record the pending mark and light their own button. They skip the sound,
		// the pressed check and the event, and pressing the other mark replaces the first.
		if (item.transform.GetComponent<Keyboard_Key_Script>().getLetter().Equals("´")) {
			prevSign = "acento";
			
			acentoBtn.GetComponent<tk2dSprite>().SetSprite("tecla_act");
			dieresisBtn.GetComponent<tk2dSprite>().SetSprite("tecla");
			return;
		}
		
		if (item.transform.GetComponent<Keyboard_Key_Script>().getLetter().Equals("¨")) {
			prevSign = "dieresis";
			
			acentoBtn.GetComponent<tk2dSprite>().SetSprite("tecla");
			dieresisBtn.GetComponent<tk2dSprite>().SetSprite("tecla_act");
			return;
		}
		
		// A key still in its click animation is ignored until Keyboard_Key_Script clears its
		// pressed flag.
		if(item.transform.GetComponent<Keyboard_Key_Script>().blocked || item.transform.GetComponent<Keyboard_Key_Script>().pressed){
			return;
		}		
		
		playAudioKey();
		
		keyController = item.GetComponent<Keyboard_Key_Script>();
		keyController.pressed = true;
		keyController.efectoClick();
		
		// With no subscribers nothing is sent, and prevSign and the lit mark button stay as they
		// were.
		if (onKeyPressed != null) {
			
			acentoBtn.GetComponent<tk2dSprite>().SetSprite("tecla");
			dieresisBtn.GetComponent<tk2dSprite>().SetSprite("tecla");
			
			Debug.Log("prevSign: " + prevSign);
			
			string letter = keyController.getLetter();
			
			if (prevSign.Equals(string.Empty)) {
				if (mayuscBlock) {
					onKeyPressed(letter.ToUpper());
				}else{
					onKeyPressed(letter.ToLower());
				}
			}else{
				
				// Only u takes a diaeresis. Any other letter goes out unchanged, and the pending
				// mark is still cleared.
				if (prevSign.Equals("dieresis")) {
					if (keyController.getLetter().Equals("u") || keyController.getLetter().Equals("U")) {
						if (mayuscBlock) {
							letter = "Ü";
						}else{
							letter = "ü";
						}
					}
				}
				
				if (prevSign.Equals("acento")) {
					
					if (keyController.getLetter().Equals("a") || keyController.getLetter().Equals("e") || keyController.getLetter().Equals("i") || keyController.getLetter().Equals("o") || keyController.getLetter().Equals("u") || keyController.getLetter().Equals("A") || keyController.getLetter().Equals("E") || keyController.getLetter().Equals("I") || keyController.getLetter().Equals("O") || keyController.getLetter().Equals("U")) {
						
						Debug.Log("letter: " + letter);
						
						letter = keyController.getLetter();
						// Appends a combining acute accent. Normalize uses form C, which merges
						// the pair into one precomposed character: "e" becomes "é", then "É" when
						// caps is on.
						letter = letter + "́";
						letter = letter.Normalize();
						
						Debug.Log("letter: " + letter);
					}
				}

				if (mayuscBlock) {
					onKeyPressed(letter.ToUpper());
				}else{
					onKeyPressed(letter.ToLower());
				}

				prevSign = string.Empty;
			}
		}
	}
	
	public void backgroundClick (){
		typing = true;
	}
	
	/// <summary>
	/// A backgroundClick since the last layerClick swallows this call and resets the flag.
	/// Otherwise the layer shows or hides depending on showing.
	/// </summary>
	public void layerClick(){
		
		if (moving) {
			return;
		}
		
		if (typing) {
			typing = false;
			return;
		}
		
		if (showing) {
			hide();
		}else{
			show();
		}
	}
	
	void playAudioKey(){
		audioSourceKeyboard.clip = clipKeyPressed;
        audioSourceKeyboard.Play();
	}
	
	public bool isMoving(){
		return moving;
	}
}
