/*
 * Shows the localized staff title in upper case, and atras loads the scene named
 * PrinvipalViewerScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using System;
 
public class PentagramaScript : MonoBehaviour{

	public Text titulo;

	void Start () {
		
		titulo.text = UtilitiesViewers.getLocalizedMessage("pentagramaTxt").ToUpper();
		
	}//END Start
	
	public void atras(){
		SceneManager.LoadScene ("PrinvipalViewerScene");
	}//END atras
}//END PentagramaScript
