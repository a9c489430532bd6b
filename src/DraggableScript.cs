using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

/// <summary>
/// A draggable element of a card page, with its label. Dragged by the finger, it is dropped on the
/// current page's containers: on one of its own it scores, settles there (or at its final position)
/// and can no longer be dragged; elsewhere it goes back and counts a fail.
/// </summary>
public class DraggableScript : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {

	public tk2dTextMesh txtLabel;

	private ElementDraggable draggable;
	private GameObject mainController;
	private GameObject placeHolderPrefab;
	private bool placed;

	public void showDraggable() {
		transform.localPosition = new Vector3(draggable.PosInitialX, draggable.PosInitialY, (float)draggable.PosInitialZ);
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Shows it at the position, which becomes its initial one.
	/// </summary>
	public void showDraggableAtPosition(Vector3 position) {
		draggable.PosInitialX = position.x;
		draggable.PosInitialY = position.y;
		draggable.PosInitialZ = (int)position.z;
		showDraggable();
	}

	public void showLabel() {
		txtLabel.text = (string)draggable.Label[GameState.Instance.ActiveUserLanguaje];
		txtLabel.gameObject.SetActive(true);
	}

	public void OnBeginDrag(PointerEventData eventData) {
	}

	public void OnDrag(PointerEventData eventData) {
		if (placed || GameState.Instance.getGamePaused()) {
			return;
		}
		transform.position = new Vector3(eventData.position.x, eventData.position.y, transform.position.z);
	}

	public void OnEndDrag(PointerEventData eventData) {
		if (placed || GameState.Instance.getGamePaused()) {
			return;
		}
		Page page = mainController.GetComponent<ViewerController>().getCurrentPage();
		foreach (GameObject containerPrefab in page.ListContainersPrefabs) {
			// Dropped over the container's box, whatever the depth.
			Vector3 dropPoint = new Vector3(transform.position.x, transform.position.y, containerPrefab.transform.position.z);
			if (containerPrefab.GetComponent<BoxCollider>().bounds.Contains(dropPoint) &&
			    draggable.ListContainersIds.Contains(containerPrefab.GetComponent<ContainerScript>().Container.Id)) {
				placed = true;
				if (draggable.PosFinalX != 0 || draggable.PosFinalY != 0 || draggable.PosFinalZ != 0) {
					transform.localPosition = new Vector3(draggable.PosFinalX, draggable.PosFinalY, (float)draggable.PosFinalZ);
				} else {
					transform.position = containerPrefab.transform.position;
				}
				containerPrefab.GetComponent<ContainerScript>().showSustitucionImage();
				page.SuccessCounter++;
				mainController.SendMessage("playAudioSuccess");
				return;
			}
		}
		page.Fails++;
		showDraggable();
		mainController.SendMessage("playAudioFail");
	}

	public ElementDraggable Draggable {
		get {
			return this.draggable;
		}
		set {
			draggable = value;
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

	public GameObject PlaceHolderPrefab {
		get {
			return this.placeHolderPrefab;
		}
		set {
			placeHolderPrefab = value;
		}
	}
}
