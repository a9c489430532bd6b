/// <summary>
/// A container element of a card page (ContainerScript.Container).
/// </summary>
public class ElementContainer {

	private string id;

	public string Id {
		get {
			return this.id;
		}
		set {
			id = value;
		}
	}

}
