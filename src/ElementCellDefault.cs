/// <summary>
/// The default cell of a crossword page (Page.ElementCellDefault): its images and position.
/// </summary>
public class ElementCellDefault {

	/// <summary>
	/// Unset names stay null, and nothing here checks them. A reader that takes
	/// ImageSustitucionName.Length, as ContainerScript does with a container, needs it set; an
	/// empty string there means no substitution.
	/// </summary>
	private string imageName;
	private string imageSustitucionName;
	/// <summary>
	/// All three axes are floats and stay 0 until set.
	/// </summary>
	private float posInitialX;
	private float posInitialY;
	private float posInitialZ;

	public string ImageName {
		get {
			return this.imageName;
		}
		set {
			imageName = value;
		}
	}

	public string ImageSustitucionName {
		get {
			return this.imageSustitucionName;
		}
		set {
			imageSustitucionName = value;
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

}
