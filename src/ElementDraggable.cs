/*
 * Holds one draggable's data for DraggableScript, which both reads and writes it. The initial
 * position is where the piece is shown and where it returns after a wrong drop, and
 * showDraggableAtPosition overwrites it. The generic collections hold the per-language label and
 * the ids of the accepted containers.
 */
using System.Collections.Generic;

/// <summary>
/// A draggable element of a card page, with the ids of the containers it belongs in.
/// </summary>
public class ElementDraggable {

	private string imageName;
	/// <summary>
	/// Keyed by language. DraggableScript.showLabel indexes it with GameState's ActiveUserLanguaje
	/// and casts the value to string, so that key must be present.
	/// </summary>
	private Dictionary<object,object> label;
	/// <summary>
	/// A drop scores only when the container's Id is in this list, matched as an exact string.
	/// </summary>
	private List<string> listContainersIds;
	private float posInitialX;
	private float posInitialY;
	/// <summary>
	/// Z is an int, so showDraggableAtPosition truncates a position's z (2.7 becomes 2), and
	/// DraggableScript casts it back to float.
	/// </summary>
	private int posInitialZ;
	/// <summary>
	/// A final position of (0,0,0) means there is none: DraggableScript then snaps the piece onto
	/// the container's own position instead.
	/// </summary>
	private float posFinalX;
	private float posFinalY;
	private int posFinalZ;

	public string ImageName {
		get {
			return this.imageName;
		}
		set {
			imageName = value;
		}
	}

	public Dictionary<object,object> Label {
		get {
			return this.label;
		}
		set {
			label = value;
		}
	}

	public List<string> ListContainersIds {
		get {
			return this.listContainersIds;
		}
		set {
			listContainersIds = value;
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

	public float PosFinalX {
		get {
			return this.posFinalX;
		}
		set {
			posFinalX = value;
		}
	}

	public float PosFinalY {
		get {
			return this.posFinalY;
		}
		set {
			posFinalY = value;
		}
	}

	public int PosFinalZ {
		get {
			return this.posFinalZ;
		}
		set {
			posFinalZ = value;
		}
	}

}
