using System.Collections.Generic;

/// <summary>
/// One cell of a matrix: a matrix cell of a card page (MatrixCellScript.MatrixCell), with its
/// picture, position and groups of strokes, or one cell of a stroke (MatrixStrokeScript), with
/// its position only.
/// </summary>
public class ElementMatrixCell {

	private string imageName;
	private float posInitialX;
	private float posInitialY;
	private float posInitialZ;
	private Dictionary<object,object> strokes;

	public string ImageName {
		get {
			return this.imageName;
		}
		set {
			imageName = value;
		}
	}

	public float PosInitialX {
		get {
			return this.posInitialX;
		}
		set {
			posInitialX = value;
		}
	}

	public float PosInitialY {
		get {
			return this.posInitialY;
		}
		set {
			posInitialY = value;
		}
	}

	public float PosInitialZ {
		get {
			return this.posInitialZ;
		}
		set {
			posInitialZ = value;
		}
	}

	/// <summary>
	/// The groups of strokes of a page's matrix cell, as MatrixScript reads them.
	/// </summary>
	public Dictionary<object,object> Strokes {
		get {
			return this.strokes;
		}
		set {
			strokes = value;
		}
	}

	public override string ToString() {
		return "(" + posInitialX + "," + posInitialY + ")";
	}
}
