using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// One stroke of a matrix group, built from its dictionary in the group (MatrixGroupScript).
/// Its cells are keyed by numeric strings starting at "1", each a dictionary with the cell's
/// "x" and "y"; they are kept in the order of their keys.
/// </summary>
public class MatrixStrokeScript {

	private List<ElementMatrixCell> allElements = new List<ElementMatrixCell>();

	public MatrixStrokeScript (Dictionary<object,object> strokeDic) {
		List<string> keys = new List<string>();
		foreach (string key in strokeDic.Keys) {
			keys.Add(key);
		}
		keys.Sort((a, b) => int.Parse(a).CompareTo(int.Parse(b)));

		foreach (string key in keys) {
			Dictionary<object,object> cellDic = (Dictionary<object,object>)strokeDic[key];
			ElementMatrixCell cell = new ElementMatrixCell();
			cell.PosInitialX = System.Convert.ToSingle(cellDic["x"], CultureInfo.InvariantCulture);
			cell.PosInitialY = System.Convert.ToSingle(cellDic["y"], CultureInfo.InvariantCulture);
			allElements.Add(cell);
		}
	}

	public List<ElementMatrixCell> AllElements {
		get {
			return allElements;
		}
		set {
			allElements = value;
		}
	}
}
