/*
 * Holds one card page's state as plain properties with no logic of their own.
 * ViewerController.initCard fills it from one "Paginas" entry, creating each element under
 * PageContainer and counting SuccessGoals. Its Update then compares SuccessCounter with
 * SuccessGoals to move on to the next page, switching Showing and the container's active state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One page of a card: its prefabs by kind, its container and its score.
/// </summary>
public class Page {

	/// <summary>
	/// Index of the page in the plist's "Paginas" array, from 0, matching its container's name
	/// "Pagina" + number.
	/// </summary>
	private int numPage;
	/// <summary>
	/// Parent of all the page's element objects, active while the page is current.
	/// selectRandomPages destroys it when the page is left out.
	/// </summary>
	private GameObject pageContainer;
	private bool showing;
	private int successCounter;
	/// <summary>
	/// Each correct touchable and each draggable with at least one container adds one, so two such
	/// touchables and one such draggable give 3. At 0, successes never complete the page.
	/// </summary>
	private int successGoals;
	private int fails;
	/// <summary>
	/// Stays null unless the page's plist entry has "CeldaDefecto".
	/// </summary>
	private ElementCellDefault elementCellDefault;
	private List<GameObject> listButtonsPrefabs;
	private List<GameObject> listContainersPrefabs;
	private List<GameObject> listDraggablesPrefabs;
	/// <summary>
	/// An untyped ArrayList of GameObjects, so its items must be cast when read.
	/// </summary>
	private ArrayList listMatrixCellPrefabs;
	private List<GameObject> listObjectivesPrefabs;
	private List<GameObject> listPositionsPrefabs;
	private List<GameObject> listStaticsPrefabs;
	private List<GameObject> listTouchablesPrefabs;

	public int NumPage {
		get {
			return this.numPage;
		}
		set {
			numPage = value;
		}
	}

	public GameObject PageContainer {
		get {
			return this.pageContainer;
		}
		set {
			pageContainer = value;
		}
	}

	public bool Showing {
		get {
			return this.showing;
		}
		set {
			showing = value;
		}
	}

	public int SuccessCounter {
		get {
			return this.successCounter;
		}
		set {
			successCounter = value;
		}
	}

	public int SuccessGoals {
		get {
			return this.successGoals;
		}
		set {
			successGoals = value;
		}
	}

	public int Fails {
		get {
			return this.fails;
		}
		set {
			fails = value;
		}
	}

	public ElementCellDefault ElementCellDefault {
		get {
			return this.elementCellDefault;
		}
		set {
			elementCellDefault = value;
		}
	}

	public List<GameObject> ListButtonsPrefabs {
		get {
			return this.listButtonsPrefabs;
		}
		set {
			listButtonsPrefabs = value;
		}
	}

	public List<GameObject> ListContainersPrefabs {
		get {
			return this.listContainersPrefabs;
		}
		set {
			listContainersPrefabs = value;
		}
	}

	public List<GameObject> ListDraggablesPrefabs {
		get {
			return this.listDraggablesPrefabs;
		}
		set {
			listDraggablesPrefabs = value;
		}
	}

	public ArrayList ListMatrixCellPrefabs {
		get {
			return this.listMatrixCellPrefabs;
		}
		set {
			listMatrixCellPrefabs = value;
		}
	}

	public List<GameObject> ListObjectivesPrefabs {
		get {
			return this.listObjectivesPrefabs;
		}
		set {
			listObjectivesPrefabs = value;
		}
	}

	public List<GameObject> ListPositionsPrefabs {
		get {
			return this.listPositionsPrefabs;
		}
		set {
			listPositionsPrefabs = value;
		}
	}

	public List<GameObject> ListStaticsPrefabs {
		get {
			return this.listStaticsPrefabs;
		}
		set {
			listStaticsPrefabs = value;
		}
	}

	public List<GameObject> ListTouchablesPrefabs {
		get {
			return this.listTouchablesPrefabs;
		}
		set {
			listTouchablesPrefabs = value;
		}
	}

}
