/*
 * Keeps the process-wide state in one lazily created instance: the active user, the notebook,
 * sheet, card and page being viewed, the metronome tempo, the open activity's data, and the paused
 * and game-over flags. Every member is a plain get or set with no checks. The flags are polled:
 * CounterScript and DraggableScript return early while getGamePaused is true, and the counter
 * calls setGameOver(true) when a countdown reaches 0. gameOver stays true until some caller passes
 * false.
 */
using System.Collections;

/// <summary>
/// The state shared by every scene: the active user and the current selections. One instance,
/// reached through Instance, lives as long as the program.
/// </summary>
public class GameState {

	/// <summary>
	/// Created on the first read of Instance. Until then no state exists, and afterwards each field
	/// starts at its default (null, 0, false), except currentBPM.
	/// </summary>
	private static GameState instance;

	private string activeUserID;
	/// <summary>
	/// DraggableScript.showLabel uses it as the key into draggable labels. It starts null, so it
	/// must be set before any label is shown.
	/// </summary>
	private string activeUserLanguaje;
	/// <summary>
	/// Picks the number of listening-game answers in IndexesScript: 8 from age 5, 6 from age 3,
	/// otherwise 5, so the default 0 gives 5.
	/// </summary>
	private int activeUserAge;
	/// <summary>
	/// IndexesScript clamps it to 0–8 to pick the tab colours, and its getUnitForPage sets it, with
	/// 0 for a page before the first unit.
	/// </summary>
	private int activeUserUnit;
	private int activeUserLesson;
	private bool hasInternet;
	private bool saveStars;
	private bool showStars;

	private string currentNotebookCode;
	private string currentSheetCode;
	private Card currenCard;
	private int currentPageBookSelected;
	/// <summary>
	/// -1 while the metronome is off.
	/// </summary>
	private int currentBPM = -1;
	private IDictionary gameData;

	/// <summary>
	/// Both start false and change only through their setters.
	/// </summary>
	private bool gamePaused;
	private bool gameOver;

	public static GameState Instance {
		get {
			if (instance == null) {
				instance = new GameState();
			}
			return instance;
		}
	}

	public string ActiveUserID {
		get {
			return this.activeUserID;
		}
		set {
			activeUserID = value;
		}
	}

	public string ActiveUserLanguaje {
		get {
			return this.activeUserLanguaje;
		}
		set {
			activeUserLanguaje = value;
		}
	}

	public int ActiveUserAge {
		get {
			return this.activeUserAge;
		}
		set {
			activeUserAge = value;
		}
	}

	public int ActiveUserUnit {
		get {
			return this.activeUserUnit;
		}
		set {
			activeUserUnit = value;
		}
	}

	public int ActiveUserLesson {
		get {
			return this.activeUserLesson;
		}
		set {
			activeUserLesson = value;
		}
	}

	public bool HasInternet {
		get {
			return this.hasInternet;
		}
		set {
			hasInternet = value;
		}
	}

	public bool SaveStars {
		get {
			return this.saveStars;
		}
		set {
			saveStars = value;
		}
	}

	public bool ShowStars {
		get {
			return this.showStars;
		}
		set {
			showStars = value;
		}
	}

	public string CurrentNotebookCode {
		get {
			return this.currentNotebookCode;
		}
		set {
			currentNotebookCode = value;
		}
	}

	public string CurrentSheetCode {
		get {
			return this.currentSheetCode;
		}
		set {
			currentSheetCode = value;
		}
	}

	public Card CurrenCard {
		get {
			return this.currenCard;
		}
		set {
			currenCard = value;
		}
	}

	public int CurrentPageBookSelected {
		get {
			return this.currentPageBookSelected;
		}
		set {
			currentPageBookSelected = value;
		}
	}

	public int CurrentBPM {
		get {
			return this.currentBPM;
		}
		set {
			currentBPM = value;
		}
	}

	/// <summary>
	/// The data of the activity being opened (one entry of the book's song list).
	/// </summary>
	public IDictionary GameData {
		get {
			return this.gameData;
		}
		set {
			gameData = value;
		}
	}

	public bool getGamePaused() {
		return gamePaused;
	}

	public void setGamePaused(bool paused) {
		gamePaused = paused;
	}

	public bool getGameOver() {
		return gameOver;
	}

	public void setGameOver(bool over) {
		gameOver = over;
	}
}
