/// <summary>
/// A static element of a card page.
/// </summary>
public class ElementStatic {

	private string imageName;
	private float posInitialX;
	private float posInitialY;
	private int posInitialZ;
	private int result;
	private string resultPosition;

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

	public int PosInitialZ {
		get {
			return this.posInitialZ;
		}
		set {
			posInitialZ = value;
		}
	}

	public int Result {
		get {
			return this.result;
		}
		set {
			result = value;
		}
	}

	public string ResultPosition {
		get {
			return this.resultPosition;
		}
		set {
			resultPosition = value;
		}
	}

	public string getSoundForLanguage(string lang) {
		return string.Empty;
	}

}
