using UnityEngine;

/// <summary>
/// The painting toolbox: colours, tips and snapshot, chosen from the picker buttons
/// (PaintToolDetail).
/// </summary>
public class ControllerPaintMenu : MonoBehaviour {

	public void selectColor(Color c) {
	}

	public void selectWaxColor(Color c) {
	}

	public void selectPencilColor(Color c) {
	}

	public void selectBigTip() {
	}

	public void selectSmallTip() {
	}

	public void selectBigTipWax() {
	}

	public void selectSmallTipWax() {
	}

	public void selectBigTipPen() {
	}

	public void selectSmallTipPen() {
	}

	public void takeSnapShot() {
	}
}
