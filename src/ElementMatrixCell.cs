/// <summary>
/// One cell of a matrix stroke (MatrixStrokeScript, MatrixGroupScript, MatrixCellScript).
/// </summary>
public class ElementMatrixCell {
}
