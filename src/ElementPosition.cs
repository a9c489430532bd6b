/// <summary>
/// A position element of a card page (PositionScript.Position).
/// </summary>
public class ElementPosition {

	private float posInitialX;
	private float posInitialY;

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

}
