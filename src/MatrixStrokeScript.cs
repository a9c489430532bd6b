using System.Collections.Generic;

/// <summary>
/// One stroke of a matrix group, built from its dictionary in the group (MatrixGroupScript).
/// </summary>
public class MatrixStrokeScript {

	private List<ElementMatrixCell> allElements = new List<ElementMatrixCell>();

	public MatrixStrokeScript (Dictionary<object,object> strokeDic) {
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
