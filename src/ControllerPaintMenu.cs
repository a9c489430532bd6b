using UnityEngine;
using System.IO;

/// <summary>
/// The painting toolbox: colours, tips and snapshot, chosen from the picker buttons
/// (PaintToolDetail). Each tool (brush, wax, pencil) keeps its own colour and tip; choosing either
/// makes it the painter's brushColor and brushSize.
/// </summary>
public class ControllerPaintMenu : MonoBehaviour {

	public PaintToolController painter;

	public int smallTip = 4;
	public int bigTip = 12;
	public int smallTipWax = 8;
	public int bigTipWax = 20;
	public int smallTipPen = 3;
	public int bigTipPen = 6;

	private Color color = Color.green;
	private Color waxColor = Color.green;
	private Color pencilColor = Color.green;
	private int tip = 4;
	private int tipWax = 8;
	private int tipPen = 3;

	void usePaint(Color c, int size) {
		painter.brushColor = c;
		painter.brushSize = size;
	}

	public void selectColor(Color c) {
		color = c;
		usePaint(color, tip);
	}

	public void selectWaxColor(Color c) {
		waxColor = c;
		usePaint(waxColor, tipWax);
	}

	public void selectPencilColor(Color c) {
		pencilColor = c;
		usePaint(pencilColor, tipPen);
	}

	public void selectBigTip() {
		tip = bigTip;
		usePaint(color, tip);
	}

	public void selectSmallTip() {
		tip = smallTip;
		usePaint(color, tip);
	}

	public void selectBigTipWax() {
		tipWax = bigTipWax;
		usePaint(waxColor, tipWax);
	}

	public void selectSmallTipWax() {
		tipWax = smallTipWax;
		usePaint(waxColor, tipWax);
	}

	public void selectBigTipPen() {
		tipPen = bigTipPen;
		usePaint(pencilColor, tipPen);
	}

	public void selectSmallTipPen() {
		tipPen = smallTipPen;
		usePaint(pencilColor, tipPen);
	}

	/// <summary>
	/// Saves the canvas as a PNG in the data folder, named after the date and time.
	/// </summary>
	public void takeSnapShot() {
		Texture2D texLienzo = painter.Lienzo.GetComponent<Renderer>().material.mainTexture as Texture2D;
		string path = Path.Combine(Application.persistentDataPath, "snapshot_" + System.DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".png");
		File.WriteAllBytes(path, texLienzo.EncodeToPNG());
		Debug.Log("Snapshot: " + path);
	}
}
