using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Base of the card viewers (crossword, text, puzzle, differences, maze, free): the card and its
/// pages, the info box, the counter and the success splash.
/// </summary>
public class ViewerController : MonoBehaviour {

	public const string kPagesContainerName = "PagesContainer";

	// Seconds the counter gains for each success (the crossword's words).
	private const float kCounterTimeToAddWhenSuccess = 10f;

	public GameObject controller;
	public GameObject counterPrefab;
	public GameObject infoBoxPrefab;
	public GameObject pagesIndicator;

	public AudioSource audioSourceSuccess;
	public AudioSource audioSourceFail;
	public AudioSource audioSourceBounce;

	protected Card card;
	protected List<Page> listPages = new List<Page>();
	protected Page currentPage;
	protected tk2dSpriteCollectionData spriteCollectionData;
	protected GameObject exitoSplashPrefab;
	protected int stars;
	protected bool successSplashShowing;
	// The prefab of the pages' draggables (the puzzle's pieces have one of their own).
	protected string draggablePrefabPath = "Prefabs/Viewer/DraggablePrefab";

	private bool hasScroll;
	private bool hasObjetivoUnico;

	/// <summary>
	/// Once the game is over the success splash is shown. Otherwise a page whose successes reach
	/// its goals gives way to the next one, whose elements are shown; after the last page the game
	/// is over.
	/// </summary>
	public virtual void Update() {

		if (successSplashShowing) {
			return;
		}

		if (GameState.Instance.getGameOver()) {
			showExitoSplash();
			return;
		}

		if (GameState.Instance.getGamePaused() || currentPage == null) {
			return;
		}

		// A page with no goals is never completed by its successes.
		if (currentPage.SuccessGoals > 0 && currentPage.SuccessCounter >= currentPage.SuccessGoals) {
			int index = listPages.IndexOf(currentPage);
			if (index + 1 >= listPages.Count) {
				GameState.Instance.setGameOver(true);
				return;
			}

			currentPage.Showing = false;
			currentPage.PageContainer.SetActive(false);
			currentPage = listPages[index + 1];
			currentPage.Showing = true;
			currentPage.PageContainer.SetActive(true);
			showElements();
		}
	}

	/// <summary>
	/// Reads the card of GameState (its atlas "FolderName" .png/.bytes and its plist in its folder)
	/// and builds its pages, every element an inactive object under "Pagina" + page number of the
	/// pages container.
	///
	/// Worksheet plist (FolderLocation/FolderName.plist), besides the "Cabecera", "Etiquetas" and
	/// rules that NotebooksController reads, at its top level:
	///   "scroll" (bool): the background is wider than the screen and scrolls (HasScroll)
	///   "objetivoUnico" (bool): the card has a single objective (HasObjetivoUnico)
	///   "Paginas" (array): one dictionary per page, each with any of these arrays of dictionaries:
	///     "Estaticos"     statics:    "imagen", "x", "y", "z", "sonido" {LANG: file},
	///                                 "resultado" (int), "posicionResultado" (string)
	///     "Botones"       buttons:    "imagen", "x", "y", "z", "sonido" {LANG: file}
	///     "Tocables"      touchables: "id", "imagen", "x", "y", "z", "valueTag" (real),
	///                                 "etiqueta" {LANG: text}, "correcto" (bool)
	///     "Arrastrables"  draggables: "imagen", "x", "y", "z", "xFinal", "yFinal", "zFinal",
	///                                 "etiqueta" {LANG: text}, "contenedores" (array of ids)
	///     "Contenedores"  containers: "id", "imagen", "imagenSustitucion", "x", "y", "z"
	///     "Objetivos"     objectives: "tocables" (array of touchable ids)
	///     "Posiciones"    positions:  "x", "y"
	///     "CeldasMatriz"  matrix cells: "imagen", "x", "y", "z", "trazos" (dictionary of groups
	///                     "1", "2"..., each a dictionary of strokes "1", "2"..., each a
	///                     dictionary of cells "1", "2"...: "x", "y")
	///   and "CeldaDefecto" (dictionary): the crossword's cell, "imagen", "imagenSustitucion", "x",
	///   "y", "z". Positions are local to the page; numbers may be integers or reals.
	/// A page's goals are its correct touchables and its draggables that have containers; the
	/// viewers that count otherwise set them when they show the page.
	/// </summary>
	protected void initCard() {

		GameState.Instance.setGameOver(false);
		GameState.Instance.setGamePaused(false);

		card = GameState.Instance.CurrenCard;
		spriteCollectionData = UtilitiesViewers.getAtlasFromPersistentPathFichas(card.FolderName, card.FolderLocation);

		PList list = new PList(card.FolderLocation + "/" + card.FolderName + ".plist");
		hasScroll = list["scroll"] != null && (bool)list["scroll"];
		hasObjetivoUnico = list["objetivoUnico"] != null && (bool)list["objetivoUnico"];

		GameObject pagesContainer = GameObject.Find(kPagesContainerName);
		if (pagesContainer == null) {
			pagesContainer = new GameObject(kPagesContainerName);
		}

		listPages = new List<Page>();
		List<object> listPagesDic = list["Paginas"] != null ? (List<object>)list["Paginas"] : new List<object>();
		for (int i = 0; i < listPagesDic.Count; i++) {
			Dictionary<object,object> pageDic = (Dictionary<object,object>)listPagesDic[i];

			Page page = new Page();
			page.NumPage = i;
			Transform pageTransform = pagesContainer.transform.Find("Pagina" + i);
			page.PageContainer = pageTransform != null ? pageTransform.gameObject : new GameObject("Pagina" + i);
			page.PageContainer.transform.SetParent(pagesContainer.transform, false);

			page.ListStaticsPrefabs = new List<GameObject>();
			foreach (Dictionary<object,object> dic in getList(pageDic, "Estaticos")) {
				ElementStatic eStatic = new ElementStatic();
				readStatic(eStatic, dic);
				GameObject prefab = createElement("Prefabs/Viewer/StaticPrefab", "Static" + page.ListStaticsPrefabs.Count, eStatic.ImageName, page);
				prefab.GetComponent<StaticScript>().Static = eStatic;
				prefab.GetComponent<FreeStaticPrefabScript>().Static = eStatic;
				prefab.GetComponent<FreeStaticPrefabScript>().Card = card;
				page.ListStaticsPrefabs.Add(prefab);
			}

			page.ListButtonsPrefabs = new List<GameObject>();
			foreach (Dictionary<object,object> dic in getList(pageDic, "Botones")) {
				ElementStatic eButton = new ElementStatic();
				readStatic(eButton, dic);
				GameObject prefab = createElement("Prefabs/Viewer/ButtonPrefab", "Button" + page.ListButtonsPrefabs.Count, eButton.ImageName, page);
				prefab.GetComponent<ButtonScript>().Button = eButton;
				page.ListButtonsPrefabs.Add(prefab);
			}

			page.ListTouchablesPrefabs = new List<GameObject>();
			foreach (Dictionary<object,object> dic in getList(pageDic, "Tocables")) {
				ElementTouchable touchable = new ElementTouchable();
				touchable.Id = getString(dic, "id");
				touchable.ImageName = getString(dic, "imagen");
				touchable.PosInitialX = getFloat(dic, "x");
				touchable.PosInitialY = getFloat(dic, "y");
				touchable.PosInitialZ = getFloat(dic, "z");
				touchable.ValueTag = getFloat(dic, "valueTag");
				touchable.Label = dic.ContainsKey("etiqueta") ? (Dictionary<object,object>)dic["etiqueta"] : null;
				GameObject prefab = createElement("Prefabs/Viewer/TouchablePrefab", "Touchable" + touchable.Id, touchable.ImageName, page);
				prefab.GetComponent<TouchableScript>().Touchable = touchable;
				prefab.GetComponent<TouchableScript>().CorrectOne = dic.ContainsKey("correcto") && (bool)dic["correcto"];
				if (prefab.GetComponent<TouchableScript>().CorrectOne) {
					page.SuccessGoals++;
				}
				page.ListTouchablesPrefabs.Add(prefab);
			}

			page.ListDraggablesPrefabs = new List<GameObject>();
			foreach (Dictionary<object,object> dic in getList(pageDic, "Arrastrables")) {
				ElementDraggable draggable = new ElementDraggable();
				draggable.ImageName = getString(dic, "imagen");
				draggable.PosInitialX = getFloat(dic, "x");
				draggable.PosInitialY = getFloat(dic, "y");
				draggable.PosInitialZ = (int)getFloat(dic, "z");
				draggable.PosFinalX = getFloat(dic, "xFinal");
				draggable.PosFinalY = getFloat(dic, "yFinal");
				draggable.PosFinalZ = (int)getFloat(dic, "zFinal");
				draggable.Label = dic.ContainsKey("etiqueta") ? (Dictionary<object,object>)dic["etiqueta"] : null;
				draggable.ListContainersIds = new List<string>();
				foreach (object id in getList(dic, "contenedores")) {
					draggable.ListContainersIds.Add(id.ToString());
				}
				if (draggable.ListContainersIds.Count > 0) {
					page.SuccessGoals++;
				}
				GameObject prefab = createElement(draggablePrefabPath, "Draggable" + page.ListDraggablesPrefabs.Count, draggable.ImageName, page);
				prefab.GetComponent<DraggableScript>().Draggable = draggable;
				if (prefab.GetComponent<PuzzleDraggableScript>() != null) {
					prefab.GetComponent<PuzzleDraggableScript>().Prefab = prefab;
					prefab.GetComponent<PuzzleDraggableScript>().Draggable = draggable;
					prefab.GetComponent<PuzzleDraggableScript>().MainController = controller;
				}
				page.ListDraggablesPrefabs.Add(prefab);
			}

			page.ListContainersPrefabs = new List<GameObject>();
			foreach (Dictionary<object,object> dic in getList(pageDic, "Contenedores")) {
				ElementContainer container = new ElementContainer();
				container.Id = getString(dic, "id");
				container.ImageName = getString(dic, "imagen");
				container.ImageSustitucionName = getString(dic, "imagenSustitucion");
				container.PosInitialX = getFloat(dic, "x");
				container.PosInitialY = getFloat(dic, "y");
				container.PosInitialZ = getFloat(dic, "z");
				GameObject prefab = createElement("Prefabs/Viewer/ContainerPrefab", "Container" + container.Id, container.ImageName, page);
				// In place before it is shown: the free viewer never shows its containers.
				prefab.transform.localPosition = new Vector3(container.PosInitialX, container.PosInitialY, container.PosInitialZ);
				prefab.GetComponent<ContainerScript>().Container = container;
				page.ListContainersPrefabs.Add(prefab);
			}

			page.ListObjectivesPrefabs = new List<GameObject>();
			foreach (Dictionary<object,object> dic in getList(pageDic, "Objetivos")) {
				ElementObjective objective = new ElementObjective();
				objective.ListTouchablesIds = new List<string>();
				foreach (object id in getList(dic, "tocables")) {
					objective.ListTouchablesIds.Add(id.ToString());
				}
				GameObject prefab = createElement("Prefabs/Viewer/ObjectivePrefab", "Objective" + page.ListObjectivesPrefabs.Count, string.Empty, page);
				prefab.GetComponent<ObjectiveScript>().Objective = objective;
				page.ListObjectivesPrefabs.Add(prefab);
			}

			page.ListPositionsPrefabs = new List<GameObject>();
			foreach (Dictionary<object,object> dic in getList(pageDic, "Posiciones")) {
				ElementPosition position = new ElementPosition();
				position.PosInitialX = getFloat(dic, "x");
				position.PosInitialY = getFloat(dic, "y");
				GameObject prefab = createElement("Prefabs/Viewer/PositionPrefab", "Position" + page.ListPositionsPrefabs.Count, string.Empty, page);
				prefab.transform.localPosition = new Vector3(position.PosInitialX, position.PosInitialY, 0f);
				prefab.GetComponent<PositionScript>().Position = position;
				page.ListPositionsPrefabs.Add(prefab);
			}

			if (pageDic.ContainsKey("CeldaDefecto")) {
				Dictionary<object,object> dic = (Dictionary<object,object>)pageDic["CeldaDefecto"];
				ElementCellDefault cell = new ElementCellDefault();
				cell.ImageName = getString(dic, "imagen");
				cell.ImageSustitucionName = getString(dic, "imagenSustitucion");
				cell.PosInitialX = getFloat(dic, "x");
				cell.PosInitialY = getFloat(dic, "y");
				cell.PosInitialZ = getFloat(dic, "z");
				page.ElementCellDefault = cell;
			}

			page.ListMatrixCellPrefabs = new ArrayList();
			foreach (Dictionary<object,object> dic in getList(pageDic, "CeldasMatriz")) {
				ElementMatrixCell matrixCell = new ElementMatrixCell();
				matrixCell.ImageName = getString(dic, "imagen");
				matrixCell.PosInitialX = getFloat(dic, "x");
				matrixCell.PosInitialY = getFloat(dic, "y");
				matrixCell.PosInitialZ = getFloat(dic, "z");
				matrixCell.Strokes = dic.ContainsKey("trazos") ? (Dictionary<object,object>)dic["trazos"] : null;
				GameObject prefab = createElement("Prefabs/Viewer/MatrixCellPrefab", "MatrixCell" + page.ListMatrixCellPrefabs.Count, matrixCell.ImageName, page);
				prefab.GetComponent<MatrixCellScript>().MatrixCell = matrixCell;
				prefab.GetComponent<MatrixCellScript>().Prefab = prefab;
				prefab.GetComponent<MatrixCellScript>().Card = card;
				page.ListMatrixCellPrefabs.Add(prefab);
			}
			listPages.Add(page);
		}
	}

	void readStatic(ElementStatic eStatic, Dictionary<object,object> dic) {
		eStatic.ImageName = getString(dic, "imagen");
		eStatic.PosInitialX = getFloat(dic, "x");
		eStatic.PosInitialY = getFloat(dic, "y");
		eStatic.PosInitialZ = (int)getFloat(dic, "z");
		eStatic.Result = (int)getFloat(dic, "resultado");
		eStatic.ResultPosition = getString(dic, "posicionResultado");
		eStatic.Sounds = dic.ContainsKey("sonido") ? (Dictionary<object,object>)dic["sonido"] : null;
	}

	/// <summary>
	/// An element's object from its prefab, inactive under its page, with its picture from the
	/// card's atlas and a collider the size of it.
	/// </summary>
	GameObject createElement(string prefabPath, string name, string imageName, Page page) {
		GameObject prefab = Instantiate(Resources.Load(prefabPath, typeof(GameObject))) as GameObject;
		prefab.SetActive(false);
		prefab.name = name;
		prefab.transform.SetParent(page.PageContainer.transform, false);
		tk2dSprite sprite = prefab.GetComponent<tk2dSprite>();
		if (sprite != null && imageName.Length > 0) {
			sprite.SetSprite(spriteCollectionData, UtilitiesViewers.stringWithoutExtension(imageName));
			if (prefab.GetComponent<BoxCollider>() != null) {
				prefab.GetComponent<BoxCollider>().size = sprite.GetBounds().size;
			}
		}
		return prefab;
	}

	static List<object> getList(Dictionary<object,object> dic, string key) {
		if (dic == null || !dic.ContainsKey(key)) {
			return new List<object>();
		}
		return (List<object>)dic[key];
	}

	static string getString(Dictionary<object,object> dic, string key) {
		return dic.ContainsKey(key) ? dic[key].ToString() : string.Empty;
	}

	static float getFloat(Dictionary<object,object> dic, string key) {
		return dic.ContainsKey(key) ? System.Convert.ToSingle(dic[key], System.Globalization.CultureInfo.InvariantCulture) : 0f;
	}

	/// <summary>
	/// For the viewers that call the inherited one: every page, the first one current.
	/// </summary>
	protected void initPages() {
		selectRandomPages(0);
		currentPage = listPages[0];
		currentPage.Showing = true;
	}

	/// <summary>
	/// Keeps n pages picked at random, in their order; 0 (or n not under the count) keeps every
	/// page. The pages left out are destroyed with their elements.
	/// </summary>
	protected void selectRandomPages(int n) {
		if (n <= 0 || n >= listPages.Count) {
			return;
		}
		List<Page> listSelected = new List<Page>(listPages);
		while (listSelected.Count > n) {
			Page page = listSelected[Random.Range(0, listSelected.Count)];
			listSelected.Remove(page);
			Destroy(page.PageContainer);
		}
		listPages = listSelected;
	}

	protected virtual void showElements() {
	}

	/// <summary>
	/// Shows the card's statement in the user's language and pauses the game.
	/// </summary>
	protected void showInfoBox() {
		GameState.Instance.setGamePaused(true);
		infoBoxPrefab.SetActive(true);
		tk2dTextMesh txtEnunciado = infoBoxPrefab.GetComponentInChildren<tk2dTextMesh>();
		if (txtEnunciado != null && card.Description != null && card.Description.ContainsKey(GameState.Instance.ActiveUserLanguaje)) {
			txtEnunciado.text = (string)card.Description[GameState.Instance.ActiveUserLanguaje];
		}
	}

	/// <summary>
	/// Hides the statement and shows the page's elements. A scrolling card first runs its scroll
	/// sequence (doScroll), which resumes the game when it ends; any other resumes at once.
	/// </summary>
	protected void hideInfoBox() {
		infoBoxPrefab.SetActive(false);
		showElements();
		if (hasScroll) {
			StartCoroutine("doScroll");
		} else {
			GameState.Instance.setGamePaused(false);
		}
	}

	protected void initCounter(float seconds, bool countDown, bool startNow) {
		counterPrefab.SetActive(true);
		counterPrefab.GetComponent<CounterScript>().initCounter(seconds, countDown);
		if (startNow) {
			startCounter();
		}
	}

	protected void startCounter() {
		if (counterPrefab != null) {
			counterPrefab.GetComponent<CounterScript>().startCounter();
		}
	}

	protected void pauseCounter() {
		if (counterPrefab != null) {
			counterPrefab.GetComponent<CounterScript>().pauseCounter();
		}
	}

	protected void resumeCounter() {
		startCounter();
	}

	protected float getCounterTimeToAddWhenSuccess() {
		return kCounterTimeToAddWhenSuccess;
	}

	public Page getCurrentPage() {
		return currentPage;
	}

	protected virtual void showExitoSplash() {
	}

	/// <summary>
	/// Marks the splash as showing at once, then after the delay stops the statics' sounds and
	/// shows the success splash with the stars.
	/// </summary>
	protected IEnumerator showExitoSplashWithStarsAndDelay(int stars, float delay) {
		successSplashShowing = true;
		pauseCounter();
		yield return new WaitForSeconds(delay);
		StartCoroutine(stopAllStaticsAudios());
		exitoSplashPrefab = Instantiate(Resources.Load("Prefabs/Viewer/ExitoSplashPrefab", typeof(GameObject))) as GameObject;
		exitoSplashPrefab.GetComponent<ExitoScript>().stars = stars;
		yield return StartCoroutine(exitoSplashPrefab.GetComponent<ExitoScript>().showExito());
	}

	protected IEnumerator stopAllStaticsAudios() {
		foreach (Page page in listPages) {
			foreach (GameObject prefab in page.ListStaticsPrefabs) {
				if (prefab != null && prefab.GetComponent<AudioSource>() != null) {
					prefab.GetComponent<AudioSource>().Stop();
				}
			}
		}
		yield break;
	}

	public Card Card {
		get {
			return this.card;
		}
		set {
			card = value;
		}
	}

	public bool SuccessSplashShowing {
		get {
			return this.successSplashShowing;
		}
	}

	public bool HasScroll {
		get {
			return this.hasScroll;
		}
	}

	public bool HasObjetivoUnico {
		get {
			return this.hasObjetivoUnico;
		}
	}
}
