/// <summary>
/// A container element of a card page (ContainerScript.Container): its id, its pictures (the
/// substitution one shows once it is filled) and its position.
/// </summary>
public class ElementContainer {

	private string id;
	private string imageName;
	private string imageSustitucionName;
	private float posInitialX;
	private float posInitialY;
	private float posInitialZ;

	public string Id {
		get {
			return this.id;
		}
		set {
			id = value;
		}
	}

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
