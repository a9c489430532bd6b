/*
 * Holds one worksheet's settings as separate properties, each a plain getter and setter over its
 * own private field. No setter validates, converts or derives anything, so each property returns
 * exactly what was last assigned. Unset fields keep the C# defaults (false, 0 or null), except
 * ImageBackGround, which starts as the empty string. The viewer scenes' SelectCard stores the
 * first card that UtilitiesViewers.AgileGetCardsForWorkBook returns for the current notebook in
 * GameState.Instance.CurrenCard, and only does so when that list is non-empty.
 */
using System.Collections.Generic;

/// <summary>
/// Plain data for one worksheet (card), filled by NotebooksController from the sheet's plist.
/// </summary>
public class Card {

	/// <summary>
	/// Defaults to false, so a card reads as not available until something sets Available to true.
	/// </summary>
	private bool available;
	private string folderName;
	private string folderLocation;
	private string type;
	private string image;
	private string imageLocation;
	/// <summary>
	/// The only field with a non-default start value, so an unset background reads as "" rather
	/// than null, while the other string fields read null until assigned.
	/// </summary>
	private string imageBackGround = "";
	private string imageBackgroundLocation;
	private string backgroundSound;
	private int numPages;
	/// <summary>
	/// Keys and values are typed object, so code that reads Title, Description or Narration has to
	/// cast what it takes out.
	/// </summary>
	private Dictionary<object,object> title;
	private Dictionary<object,object> description;
	private Dictionary<object,object> narration;
	private string labelAlign;
	private string labelFontName;
	private int labelFontSize;
	private string labelPosition;
	private bool hasOrder;
	private bool solutionBySound;
	private bool isCrosswords;
	private int cellSize;
	private int paddingX;
	private int paddingY;
	private int rowSize;
	private bool alPulsarSobreObjetivoGoNext;
	private bool allObjetivosVisibles;
	private bool markAllObjectives;
	private bool touchablesRandom;
	private bool keepCheck;
	/// <summary>
	/// Typed float, unlike the boolean flags around it, and it reads 0 until set.
	/// </summary>
	private float createPlaceholderDraggableElements;
	private bool disapearDraggableElement;
	private bool draggablesConsumibles;
	private bool draggablesCarousel;
	private bool containerConsumibles;
	private bool errorEnabled;
	private bool hideLabel;
	private bool returnDraggable;
	private bool draggableRandom;
	private bool isSeleccionObjetivos;
	private bool free;

	public bool Available {
		get {
			return this.available;
		}
		set {
			available = value;
		}
	}

	public string FolderName {
		get {
			return this.folderName;
		}
		set {
			folderName = value;
		}
	}

	public string FolderLocation {
		get {
			return this.folderLocation;
		}
		set {
			folderLocation = value;
		}
	}

	public string Type {
		get {
			return this.type;
		}
		set {
			type = value;
		}
	}

	public string Image {
		get {
			return this.image;
		}
		set {
			image = value;
		}
	}

	public string ImageLocation {
		get {
			return this.imageLocation;
		}
		set {
			imageLocation = value;
		}
	}

	public string ImageBackGround {
		get {
			return this.imageBackGround;
		}
		set {
			imageBackGround = value;
		}
	}

	public string ImageBackgroundLocation {
		get {
			return this.imageBackgroundLocation;
		}
		set {
			imageBackgroundLocation = value;
		}
	}

	public string BackgroundSound {
		get {
			return this.backgroundSound;
		}
		set {
			backgroundSound = value;
		}
	}

	public int NumPages {
		get {
			return this.numPages;
		}
		set {
			numPages = value;
		}
	}

	/// <summary>
	/// Hands out the stored dictionary itself and the setter keeps the reference it is given, so
	/// entries changed through either side change this card.
	/// </summary>
	public Dictionary<object,object> Title {
		get {
			return this.title;
		}
		set {
			title = value;
		}
	}

	public Dictionary<object,object> Description {
		get {
			return this.description;
		}
		set {
			description = value;
		}
	}

	public Dictionary<object,object> Narration {
		get {
			return this.narration;
		}
		set {
			narration = value;
		}
	}

	public string LabelAlign {
		get {
			return this.labelAlign;
		}
		set {
			labelAlign = value;
		}
	}

	public string LabelFontName {
		get {
			return this.labelFontName;
		}
		set {
			labelFontName = value;
		}
	}

	public int LabelFontSize {
		get {
			return this.labelFontSize;
		}
		set {
			labelFontSize = value;
		}
	}

	public string LabelPosition {
		get {
			return this.labelPosition;
		}
		set {
			labelPosition = value;
		}
	}

	public bool HasOrder {
		get {
			return this.hasOrder;
		}
		set {
			hasOrder = value;
		}
	}

	public bool SolutionBySound {
		get {
			return this.solutionBySound;
		}
		set {
			solutionBySound = value;
		}
	}

	public bool IsCrosswords {
		get {
			return this.isCrosswords;
		}
		set {
			isCrosswords = value;
		}
	}

	public int CellSize {
		get {
			return this.cellSize;
		}
		set {
			cellSize = value;
		}
	}

	public int PaddingX {
		get {
			return this.paddingX;
		}
		set {
			paddingX = value;
		}
	}

	public int PaddingY {
		get {
			return this.paddingY;
		}
		set {
			paddingY = value;
		}
	}

	public int RowSize {
		get {
			return this.rowSize;
		}
		set {
			rowSize = value;
		}
	}

	public bool AlPulsarSobreObjetivoGoNext {
		get {
			return this.alPulsarSobreObjetivoGoNext;
		}
		set {
			alPulsarSobreObjetivoGoNext = value;
		}
	}

	public bool AllObjetivosVisibles {
		get {
			return this.allObjetivosVisibles;
		}
		set {
			allObjetivosVisibles = value;
		}
	}

	public bool MarkAllObjectives {
		get {
			return this.markAllObjectives;
		}
		set {
			markAllObjectives = value;
		}
	}

	public bool TouchablesRandom {
		get {
			return this.touchablesRandom;
		}
		set {
			touchablesRandom = value;
		}
	}

	public bool KeepCheck {
		get {
			return this.keepCheck;
		}
		set {
			keepCheck = value;
		}
	}

	public float CreatePlaceholderDraggableElements {
		get {
			return this.createPlaceholderDraggableElements;
		}
		set {
			createPlaceholderDraggableElements = value;
		}
	}

	public bool DisapearDraggableElement {
		get {
			return this.disapearDraggableElement;
		}
		set {
			disapearDraggableElement = value;
		}
	}

	public bool DraggablesConsumibles {
		get {
			return this.draggablesConsumibles;
		}
		set {
			draggablesConsumibles = value;
		}
	}

	public bool DraggablesCarousel {
		get {
			return this.draggablesCarousel;
		}
		set {
			draggablesCarousel = value;
		}
	}

	public bool ContainerConsumibles {
		get {
			return this.containerConsumibles;
		}
		set {
			containerConsumibles = value;
		}
	}

	public bool ErrorEnabled {
		get {
			return this.errorEnabled;
		}
		set {
			errorEnabled = value;
		}
	}

	public bool HideLabel {
		get {
			return this.hideLabel;
		}
		set {
			hideLabel = value;
		}
	}

	public bool ReturnDraggable {
		get {
			return this.returnDraggable;
		}
		set {
			returnDraggable = value;
		}
	}

	public bool DraggableRandom {
		get {
			return this.draggableRandom;
		}
		set {
			draggableRandom = value;
		}
	}

	public bool IsSeleccionObjetivos {
		get {
			return this.isSeleccionObjetivos;
		}
		set {
			isSeleccionObjetivos = value;
		}
	}

	/// <summary>
	/// Backed by the field free; unlike the other properties its name starts lower-case, so callers
	/// write card.isFree.
	/// </summary>
	public bool isFree {
		get {
			return this.free;
		}
		set {
			free = value;
		}
	}

}
