/*
 * Places one cell of a matrix page and plays scale effects on it. showMatrixCell copies the
 * position and strokes from eMatrixCell. Each effect tweens the cell to a given scale and then,
 * through a completion message sent to the Prefab object, back to 1. The up-down effect finally
 * lowers the Prefab sprite's sorting order by one on Memory cards.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MatrixCellScript : MonoBehaviour {
	
	private Card card;
	private GameObject prefab;
	private GameObject mainController;
	public ElementMatrixCell eMatrixCell;
	
	private Dictionary<object, object> strokes;
	
	void Start () {
	
	}
	
	public void onDown() {

	}

	void OnGUI() {

	}

	public void onRelease() {

	}
	
	/// <summary>
	/// Puts the cell at its position on the page and keeps its groups of strokes.
	/// </summary>
	public void showMatrixCell() {
		transform.localPosition = new Vector3(eMatrixCell.PosInitialX, eMatrixCell.PosInitialY, eMatrixCell.PosInitialZ);
		strokes = eMatrixCell.Strokes;
	}
	
	public void effectScaleDownUp(float scaleDown, float time){
		// The completion message goes to prefab, not this object. The return to scale 1 runs only
		// if Prefab is set to an object carrying this script.
		iTween.ScaleTo(gameObject, iTween.Hash("x", scaleDown, "y", scaleDown, "time", time, "easeType", iTween.EaseType.easeOutElastic, "oncompletetarget", prefab, "oncomplete", "onCompleteEffectScaleDownUp"));
	}

	void onCompleteEffectScaleDownUp() {
		iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.2, "delay", 0.2f));
	}
	
	public void effectScaleUpDown(float scaleUp, float time){
		iTween.ScaleTo(gameObject, iTween.Hash("x", scaleUp, "y", scaleUp, "time", time, "easeType", iTween.EaseType.easeOutElastic, "oncompletetarget", prefab, "oncomplete", "onCompleteEffectScaleUpDown"));
	}

	void onCompleteEffectScaleUpDown() {
		iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.2, "delay", 0.2f, "oncompletetarget",prefab, "oncomplete","onCompleteRestoreSortingOrder"));
	}
	
	void onCompleteRestoreSortingOrder () {
		// Needs MainController set to an object with a ViewerController. Other card types keep
		// their sorting order.
		if (mainController.GetComponent<ViewerController>().Card.Type.Equals("Memory")) {
			prefab.GetComponent<tk2dSprite>().SortingOrder--;
		}
	}
	
	public ElementMatrixCell MatrixCell {
		get {
			return eMatrixCell;
		}
		set {
			eMatrixCell = value;
		}
	}
	
	public GameObject Prefab {
		set {
			prefab = value;
		}
		get {
			return prefab;
		}
	}
	
	public GameObject MainController {
		set {
			mainController = value;
		}
		get {
			return mainController;
		}
	}
	
	public Card Card {
		get {
			return card;
		}
		set {
			card = value;
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
}
