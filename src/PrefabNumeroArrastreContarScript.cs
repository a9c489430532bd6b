using UnityEngine;
using System.Collections;

/// <summary>
/// A digit of the counting viewer. The palette's digits (with a collider) are dragged out: a touch
/// on one takes a copy of it that follows the finger and, when let go, is handed to
/// ContarScript.releaseNumber. The copies (without a collider) are only moved.
/// </summary>
public class PrefabNumeroArrastreContarScript : MonoBehaviour {

	public int numero;
	public ContarScript contarController;

	private GameObject numeroMovil;
	private bool vamosAMover;

	/// <summary>
	/// Shows the digit's sprite (named after the digit) at the world position.
	/// </summary>
	public void showWithNumberAndPosition(int number, Vector3 position) {
		numero = number;
		GetComponent<tk2dSprite>().SetSprite(number.ToString());
		transform.position = position;
		gameObject.SetActive(true);
	}

	/// <summary>
	/// As ResultadoPrefabScript: the first touch, else the mouse under fixed id 10.
	/// </summary>
	void Update() {
		if (GetComponent<BoxCollider>() == null) {
			return;
		}
		if (Input.touchCount > 0) {
			HandleTouch(Camera.main.ScreenToWorldPoint(Input.touches[0].position), Input.touches[0].phase);
		} else {
			if (Input.GetMouseButtonDown(0)) {
				HandleTouch(Camera.main.ScreenToWorldPoint(Input.mousePosition), TouchPhase.Began);
			}
			if (Input.GetMouseButton(0)) {
				HandleTouch(Camera.main.ScreenToWorldPoint(Input.mousePosition), TouchPhase.Moved);
			}
			if (Input.GetMouseButtonUp(0)) {
				HandleTouch(Camera.main.ScreenToWorldPoint(Input.mousePosition), TouchPhase.Ended);
			}
		}
	}

	void HandleTouch(Vector3 touchPosition, TouchPhase touchPhase) {
		switch (touchPhase) {
			case TouchPhase.Began:
				if (GetComponent<BoxCollider>().bounds.Contains(touchPosition)) {
					contarController.playAudioDown();
					numeroMovil = Instantiate(Resources.Load("Prefabs/Viewer/PrefabNumeroArrastreContar", typeof(GameObject))) as GameObject;
					numeroMovil.GetComponent<PrefabNumeroArrastreContarScript>().showWithNumberAndPosition(numero, transform.position);
					vamosAMover = true;
				}
				break;
			case TouchPhase.Moved:
				if (!vamosAMover)
					return;
				numeroMovil.transform.position = new Vector2(touchPosition.x, touchPosition.y);
				break;
			case TouchPhase.Ended:
				if (!vamosAMover)
					return;
				vamosAMover = false;
				StartCoroutine(contarController.releaseNumber(numeroMovil));
				break;
		}
	}
}
