/*
 * Runs a crossword round. Each touchable picture on the current page gets a row of letter cells
 * that spells its label in the user's language, and one random letter in each row is shown as a
 * hint. Tapping a picture selects its row and shows the on-screen keyboard. Key presses arrive
 * through static KeyboardScript events and fill cells in order through indexCurrentCelda, a
 * counter shared by the typing, delete, reset and selection paths. A full row is checked letter by
 * letter: a correct row is marked solved and adds time, a wrong one is wiped back to its hint. The
 * container scrolls so the selected row stays above the keyboard, and stars come from solved rows
 * once the game is over.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class CrucigramaScript : ViewerController {

	public KeyboardScript keyboardController;

	public AudioSource audioSourceCountDown;

	public AudioSource audioSourceResalte;

	public GameObject containerCrucigrama;

	/// <summary>
	/// Set when a picture is tapped and cleared when the keyboard finishes hiding; the key and
	/// scroll handlers expect it to be set while they run.
	/// </summary>
	[HideInInspector]
	public GameObject selectedTouchable;

	float posYcelda;

	/// <summary>
	/// Next cell of the selected row to receive a letter. It runs from 0 up to the row's cell
	/// count, and equals that count only when the row is full.
	/// </summary>
	int indexCurrentCelda;

	List<Vector3> listAvailablePositions = new List<Vector3>();

	private const int kPagesToShow = 0;

	List<int> listIndexStaticsToRemove = new List<int>() ;
	List<Vector3> listPositionsWord = new List<Vector3>() ;

	/// <summary>
	/// Container's local y as captured at the end of Start. Because MoveBy is relative, scrolling
	/// back passes this value minus the current y.
	/// </summary>
	float posYContainer;

	bool pagePassed = false;

	#region Lifecycle
	
	/// <summary>
	/// initCard runs before initPages because initPages reads listPages, and the container y is
	/// captured last, before any scrolling has happened.
	/// </summary>
	void Start () {
		
		initCard (); 

		initPages ();

		if (listPages.Count > 1) {
			pagesIndicator.SetActive(true);
			pagesIndicator.GetComponent<PagesIndicatorScript>().addIndicators(listPages.Count);
		}
		
		initCounter (60f, true, false);

		showInfoBox();

		this.posYContainer = containerCrucigrama.transform.localPosition.y;
	}
	
	#region initializations
	void initPages () {

		selectRandomPages (kPagesToShow);
		listPages = new List<Page> (listPages);
		currentPage = listPages [0];
		currentPage.Showing = true;

		if (listPages.Count > 1) {
			pagesIndicator.SetActive(true);
		} else {
			pagesIndicator.SetActive(false);
		}
	}
	#endregion

	/// <summary>
	/// The checks run in this order: while the success splash shows nothing runs, game over ends
	/// the round, and pause skips the countdown sound and base.Update.
	/// </summary>
	public override void Update () {
		
		if (SuccessSplashShowing) {
			return;
		}

		if (GameState.Instance.getGameOver ()) {

			// Pausing the counter and stopping the countdown sound keep them from running under
			// the splash.
			counterPrefab.GetComponent<CounterScript>().pauseCounter();
			stopAudioCountDown();
			showExitoSplash();

			return;

		}

		if (GameState.Instance.getGamePaused ()) {
			return;
		}

		if (counterPrefab != null && counterPrefab.GetComponent<CounterScript>().isActiveAndEnabled) {
			// Below 15 the warning sound is requested on every frame; playAudioCountDown only
			// starts it when it is not already playing.
			if (counterPrefab.GetComponent<CounterScript>().getCounter() < 15) {
				playAudioCountDown();
			} else {
				stopAudioCountDown();
			}
		}

		base.Update ();
	}

	/// <summary>
	/// True only when the current page is the last one, e.g. NumPage 2 of 3 pages.
	/// </summary>
	protected bool checkCompletedCard () {
		Debug.Log ("currentPage.NumPager    ------------------>          "+currentPage.NumPage);
		Debug.Log ("listPages.Count    ------------------>          "+listPages.Count);
		return (currentPage.NumPage == this.listPages.Count - 1);
	}

	/// <summary>
	/// Collects each touchable's initial x and y into listPositionsWord, then rebuilds
	/// listAvailablePositions from the page's position prefabs and turns off each position's
	/// collider so it takes no taps.
	/// </summary>
	void readPositions () {
		foreach (GameObject prefab in currentPage.ListTouchablesPrefabs) {

			float x = prefab.GetComponent<TouchableScript> ().Touchable.PosInitialX;
			float y = prefab.GetComponent<TouchableScript> ().Touchable.PosInitialY;
			float z = prefab.GetComponent<TouchableScript> ().Touchable.PosInitialZ;
			
			if (z.Equals (0f)) {
				z = 1f;
			}

			Vector3 positionOriginal = new Vector3 (x, y, 1f);
			this.listPositionsWord.Add (positionOriginal);
		}

		listAvailablePositions = new List<Vector3> ();
		UnityEngine.Debug.Log ("Num posciciones Prefabs: "+currentPage.ListPositionsPrefabs.Count);
		foreach (GameObject prefabPosition in currentPage.ListPositionsPrefabs) {
			prefabPosition.GetComponent<BoxCollider>().enabled = false;
			Vector3 position = new Vector3 (prefabPosition.GetComponent<PositionScript> ().Position.PosInitialX, prefabPosition.GetComponent<PositionScript> ().Position.PosInitialY, 0f);
			listAvailablePositions.Add (position);
			UnityEngine.Debug.Log ("Num posciciones: "+ listAvailablePositions.Count);
		}
	}

	/// <summary>
	/// Places the statics and touchables at their stored initial positions under the container
	/// child "Pagina" plus the page number, then builds one cell row per touchable.
	/// </summary>
	protected override void showElements() {

		readPositions ();
		string wordTest = string.Empty;

		int j = 0;
		//row
		posYcelda = currentPage.ElementCellDefault.PosInitialY;
		foreach (GameObject staticPrefab in currentPage.ListStaticsPrefabs) {
			staticPrefab.GetComponent<StaticScript>().MainController = this.controller;
			staticPrefab.SetActive(true);
			staticPrefab.GetComponent<StaticScript>().showStaticAtPosition(new Vector3(staticPrefab.GetComponent<StaticScript>().Static.PosInitialX, staticPrefab.GetComponent<StaticScript>().Static.PosInitialY, (float)staticPrefab.GetComponent<StaticScript>().Static.PosInitialZ));
			staticPrefab.transform.SetParent(containerCrucigrama.transform.Find("Pagina" + currentPage.NumPage));
		}

		int index_Aux = Random.Range (0, currentPage.ListTouchablesPrefabs.Count - 1);
		// Sorts the touchables by the part of ImageName before the first underscore, as text, so
		// row j follows that order and not the authoring order.
		currentPage.ListTouchablesPrefabs = currentPage.ListTouchablesPrefabs.OrderBy(go => go.GetComponent<TouchableScript>().Touchable.ImageName.Split('_')[0]).ToList();
		for (int i = 0; i < currentPage.ListTouchablesPrefabs.Count; i++) {
			
			GameObject touchablePrefab = currentPage.ListTouchablesPrefabs.ElementAt(i);
			touchablePrefab.SetActive (true);
			touchablePrefab.GetComponent<TouchableScript>().MainController = this.controller;
			touchablePrefab.SetActive (true);

			UnityEngine.Debug.Log ("listAvailablePositions.Count: "+listAvailablePositions.Count);
			// Int Random.Range excludes its upper bound, so index is always a valid position in
			// listAvailablePositions.
			int index = Random.Range (0, listAvailablePositions.Count);
			if (index == this.listAvailablePositions.Count)
				index = this.listAvailablePositions.Count - 1;

			touchablePrefab.GetComponent<TouchableScript> ().showTouchableAtPosition (new Vector3 (touchablePrefab.GetComponent<TouchableScript>().Touchable.PosInitialX, touchablePrefab.GetComponent<TouchableScript>().Touchable.PosInitialY, touchablePrefab.GetComponent<TouchableScript>().Touchable.PosInitialZ));
			listAvailablePositions.RemoveAt (index);
			
			touchablePrefab.transform.SetParent(containerCrucigrama.transform.Find("Pagina" + currentPage.NumPage));

			createCeldasForTouchableAndRow(touchablePrefab, j, currentPage);

			// After the last pass this equals the number of touchables, so every row must be
			// solved for three stars.
			currentPage.SuccessGoals = currentPage.ListTouchablesPrefabs.Count;
			j++;
		}
	}

	/// <summary>
	/// Creates one cell per character of the touchable's label in the active user language and
	/// stores the cells in order in the touchable's listCeldasCrucigrama. The row is shifted right
	/// by ValueTag cell widths and placed by its row number.
	/// </summary>
	void createCeldasForTouchableAndRow (GameObject touchablePrefab, int row, Page itemPagina) {

		string word = touchablePrefab.GetComponent<TouchableScript>().Touchable.getLabelForLanguage(GameState.Instance.ActiveUserLanguaje);

		float posXCelda = currentPage.ElementCellDefault.PosInitialX;
		float posYCelda = currentPage.ElementCellDefault.PosInitialY;

		float widthCelda = 0;
		float heightCelda = 0;

		float separacion = 0.5f;
		for (int i = 0; i < word.Length; i++) {
			GameObject celdaCrucigrama = GameObject.Instantiate(Resources.Load("Prefabs/Viewer/CeldaCrucigramaPrefab", typeof(GameObject))) as GameObject;

			tk2dSprite sprBackgroundSelected = celdaCrucigrama.transform.Find("sprBackgroundSelected").GetComponent<tk2dSprite>();
			sprBackgroundSelected.SetSprite(spriteCollectionData, UtilitiesViewers.stringWithoutExtension(currentPage.ElementCellDefault.ImageSustitucionName));
			sprBackgroundSelected.SortingOrder = 2;
			tk2dSprite sprBackgroundUnSelected = celdaCrucigrama.transform.Find("sprBackgroundUnSelected").GetComponent<tk2dSprite>();
			sprBackgroundUnSelected.SetSprite(spriteCollectionData, UtilitiesViewers.stringWithoutExtension(currentPage.ElementCellDefault.ImageName));
			sprBackgroundUnSelected.SortingOrder = 2;
			celdaCrucigrama.GetComponent<BoxCollider>().size = new Vector3(sprBackgroundUnSelected.GetBounds().size.x, sprBackgroundUnSelected.GetBounds().size.y, sprBackgroundUnSelected.GetBounds().size.z);

			widthCelda = sprBackgroundUnSelected.GetBounds().size.x;
			heightCelda = sprBackgroundUnSelected.GetBounds().size.y;

			if (i == 0) {
				// For the first cell, x = default x + width * ValueTag, and y = default y - row *
				// (height + 0.5). With height 1 and row 2, y is the default y minus 3; each later
				// cell only adds one width to x.
				posXCelda += widthCelda * touchablePrefab.GetComponent<TouchableScript>().Touchable.ValueTag;
				posYCelda = posYCelda - (row * (heightCelda + separacion));
			} else {
				posXCelda = posXCelda + widthCelda;
			}

			celdaCrucigrama.transform.localPosition = new Vector3(posXCelda,
			                                                      posYCelda,
			                                                      currentPage.ElementCellDefault.PosInitialZ);

			celdaCrucigrama.GetComponent<CeldaCrucigrama>().letterGoal = System.Convert.ToString(word[i]);
			celdaCrucigrama.GetComponent<CeldaCrucigrama>().touchablePrefab = touchablePrefab;

			celdaCrucigrama.transform.SetParent(containerCrucigrama.transform.Find("Pagina" + itemPagina.NumPage));

			touchablePrefab.GetComponent<TouchableScript>().listCeldasCrucigrama.Add(celdaCrucigrama);
		}

		// One random cell per row becomes the hint: it shows its goal letter at 0.45 alpha and is
		// flagged so typing and resets treat it differently. The picture's text label is then
		// hidden.
		int index = Random.Range (0, word.Length);
		touchablePrefab.GetComponent<TouchableScript>().listCeldasCrucigrama [index].GetComponent<CeldaCrucigrama> ().txtLetter.text = touchablePrefab.GetComponent<TouchableScript> ().listCeldasCrucigrama [index].GetComponent<CeldaCrucigrama> ().letterGoal;
		touchablePrefab.GetComponent<TouchableScript>().listCeldasCrucigrama [index].GetComponent<CeldaCrucigrama> ().txtLetter.color = new Color (0f, 0f, 0f, 0.45f);
		touchablePrefab.GetComponent<TouchableScript>().listCeldasCrucigrama [index].GetComponent<CeldaCrucigrama> ().isHint = true;
		(touchablePrefab.GetComponent<TouchableScript> ().txtLabel).gameObject.SetActive (false);
	}
	#endregion

	#region Listeners
	/// <summary>
	/// The keyboard events are static, so the handlers are removed in OnDisable so that a disabled
	/// controller stops receiving key presses.
	/// </summary>
	void OnEnable() {
		Debug.Log ("Pongo el listener...");
		KeyboardScript.onKeyPressed += KeyboardController_onKeyPressed;
		KeyboardScript.onHide += KeyboardController_onHide;
		KeyboardScript.onShow += KeyboardController_onShow;
		KeyboardScript.onCompleteShow += KeyboardController_onCompleteShow;
		KeyboardScript.onCompleteHide += KeyboardController_onCompleteHide;
	}
	
	void OnDisable() {
		Debug.Log ("Quito el listener...");
		KeyboardScript.onKeyPressed -= KeyboardController_onKeyPressed;
		KeyboardScript.onHide -= KeyboardController_onHide;
		KeyboardScript.onShow -= KeyboardController_onShow;
		KeyboardScript.onCompleteShow -= KeyboardController_onCompleteShow;
		KeyboardScript.onCompleteHide -= KeyboardController_onCompleteHide;
	}
	#endregion
	
	#region Actions
	/// <summary>
	/// Taps are ignored while the keyboard is still animating. Otherwise the tapped picture's row
	/// is highlighted, the picture pulses, and typing restarts at the first cell.
	/// </summary>
	public void onReleaseTouchableCrucigrama (GameObject touchablePrefab) {
		if (keyboardController.isMoving ()) {
			return;
		}

		StartCoroutine (touchablePrefab.GetComponent<TouchableScript>().selectCeldasCrucigrama ());

		playAudioResalte ();

		this.selectedTouchable = touchablePrefab;
		// The picture grows to 1.2 over 0.5 s, and the second tween returns it to 1 after a 0.5 s
		// delay.
		iTween.ScaleTo (selectedTouchable, iTween.Hash ("x", 1.2f, "y", 1.2f, "z", selectedTouchable.transform.localScale.z, "easetype", iTween.EaseType.easeOutElastic, "time", .5f));
		iTween.ScaleTo (selectedTouchable, iTween.Hash ("x", 1f, "y", 1f, "z", selectedTouchable.transform.localScale.z, "easetype", iTween.EaseType.linear, "time", .2f, "delay", .5f));
		// Typing restarts at cell 0 even when letters were typed before, and the hint cell gets
		// overwritten like any other cell.
		this.indexCurrentCelda = 0;
		keyboardController.show ();

	}

	/// <summary>
	/// Uses the world y of the row's first cell. For example, at y 300 the container moves up by
	/// 384 - 300 + 120 = 204; at 390 or more it returns to its starting y.
	/// </summary>
	void checkForScroll () {
		float celdaPosY = this.selectedTouchable.GetComponent<TouchableScript>().listCeldasCrucigrama[0].transform.position.y;
		float touchablePosY = this.selectedTouchable.transform.position.y;
		UnityEngine.Debug.Log ("celdaPosY: "+celdaPosY);
		if (celdaPosY < 390) {
			float scrollValue = 384 - celdaPosY + 120;
			UnityEngine.Debug.Log ("scrollValue: "+scrollValue);
			scrollContainer (scrollValue);
		} else {
			scrollContainer (this.posYContainer - containerCrucigrama.transform.localPosition.y);
		}
	}

	void scrollContainer (float value) {
		iTween.MoveBy(containerCrucigrama, iTween.Hash("x", 0f, "y", value, "z", 0f, "easetype", iTween.EaseType.easeInSine, "time", .3f));
	}

	/// <summary>
	/// An empty string means delete. Letters are ignored once every cell is filled; a delete in
	/// that state clears the last cell.
	/// </summary>
	public void onKeyPressed (string letter) {

		// While the row is full, letters are ignored. This covers the 0.3 s before resetWord
		// clears a wrong row.
		if (indexCurrentCelda == this.selectedTouchable.GetComponent<TouchableScript>().listCeldasCrucigrama.Count && letter.Length > 0) {
			return;
		}

		// A delete moves back one cell and clears it. Because letter is empty here, a hint cell is
		// cleared as well.
		if (letter.Length == 0) {
			//Borrado
			if (indexCurrentCelda > 0) {
				// Past the last cell there is no marker to hide.
				if (indexCurrentCelda < this.selectedTouchable.GetComponent<TouchableScript>().listCeldasCrucigrama.Count)
					this.selectedTouchable.GetComponent<TouchableScript>().listCeldasCrucigrama[indexCurrentCelda].GetComponent<CeldaCrucigrama>().hideMarcador();
				indexCurrentCelda = indexCurrentCelda - 1;
				this.selectedTouchable.GetComponent<TouchableScript>().listCeldasCrucigrama[indexCurrentCelda].GetComponent<CeldaCrucigrama>().txtLetter.text = letter;

				this.selectedTouchable.GetComponent<TouchableScript>().listCeldasCrucigrama[indexCurrentCelda].GetComponent<CeldaCrucigrama>().showMarcador();
			}

			return;
		}

		// The typed letter is shown opaque black, or white when it lands on the hint cell, and
		// that cell's marker is hidden.
		this.selectedTouchable.GetComponent<TouchableScript>().listCeldasCrucigrama[indexCurrentCelda].GetComponent<CeldaCrucigrama>().txtLetter.text = letter;
		this.selectedTouchable.GetComponent<TouchableScript>().listCeldasCrucigrama[indexCurrentCelda].GetComponent<CeldaCrucigrama>().txtLetter.color = new Color (0f, 0f, 0f, 1f);
		this.selectedTouchable.GetComponent<TouchableScript>().listCeldasCrucigrama[indexCurrentCelda].GetComponent<CeldaCrucigrama>().hideMarcador();

		if (this.selectedTouchable.GetComponent<TouchableScript>().listCeldasCrucigrama[indexCurrentCelda].GetComponent<CeldaCrucigrama>().isHint) {
			this.selectedTouchable.GetComponent<TouchableScript>().listCeldasCrucigrama[indexCurrentCelda].GetComponent<CeldaCrucigrama>().txtLetter.color = new Color (1f, 1f, 1f, 1f);
		}

		// The marker moves to the next cell. After the last cell, e.g. the fourth letter of a
		// 4-letter word, the index reaches 4 and the word is checked.
		indexCurrentCelda = indexCurrentCelda + 1;

		if (indexCurrentCelda < this.selectedTouchable.GetComponent<TouchableScript>().listCeldasCrucigrama.Count) {
			this.selectedTouchable.GetComponent<TouchableScript>().listCeldasCrucigrama[indexCurrentCelda].GetComponent<CeldaCrucigrama>().showMarcador();
		} else {
			checkWord ();
		}
	}

	/// <summary>
	/// The first wrong cell starts the reset and stops the check. Only when every cell is correct
	/// does the row count as solved and the container scroll back to its starting y.
	/// </summary>
	void checkWord () {
		foreach (GameObject celda in this.selectedTouchable.GetComponent<TouchableScript>().listCeldasCrucigrama) {
			
			if (celda.GetComponent<CeldaCrucigrama>().isLetterCorrect () == false) {
				StartCoroutine (resetWord ());
				return;
			}
		}

		StartCoroutine (successWord ());
		this.scrollContainer ( this.posYContainer - containerCrucigrama.transform.localPosition.y);
	}

	/// <summary>
	/// Counts the row as solved, adds time to the counter, and pops a check mark in at the
	/// picture's local position.
	/// </summary>
	IEnumerator successWord () {
		currentPage.SuccessCounter++;

		counterPrefab.GetComponent<CounterScript>().increaseCounter(getCounterTimeToAddWhenSuccess());

		playAudioSuccess();

		GameObject check = GameObject.Instantiate (Resources.Load ("Prefabs/Viewer/CheckPrefab", typeof(GameObject))) as GameObject;
		
		check.transform.SetParent (containerCrucigrama.transform.Find("Pagina" + currentPage.NumPage));
		
		check.transform.localPosition = selectedTouchable.transform.localPosition;
		
		check.transform.localScale = new Vector3 (0f, 0f, check.transform.localScale.z);
		iTween.ScaleTo (check, iTween.Hash ("x", 1f, "y",  1f,  "z", check.transform.localScale.z, "easetype", iTween.EaseType.easeOutElastic, "time", .3f));

		// Disabling the picture stops it from being counted again, and hiding the keyboard leads
		// to onCompleteHide, which clears the selection.
		this.selectedTouchable.GetComponent<TouchableScript>().Enabled = false;
		keyboardController.hide ();

		foreach (GameObject celda in selectedTouchable.GetComponent<TouchableScript>().listCeldasCrucigrama) {
			// Each cell switches to the selected background and pulses, one cell every 0.1 s.
			celda.GetComponent<CeldaCrucigrama> ().sprBackgroundUnSelected.SetSprite (celda.GetComponent<CeldaCrucigrama> ().sprBackgroundSelected.spriteId);
			iTween.ScaleTo (celda, iTween.Hash ("x", 1.1f, "y",  1.1f,  "z", celda.transform.localScale.z, "easetype", iTween.EaseType.easeOutElastic, "time", .3f));
			iTween.ScaleTo (celda, iTween.Hash ("x", 1f, "y",  1f,  "z", celda.transform.localScale.z, "easetype", iTween.EaseType.easeOutElastic, "time", .3f, "delay", .3f));
			yield return new WaitForSeconds (.1f);
		}

	}

	IEnumerator resetWord () {

		// The short wait keeps the last typed letter visible before the row is wiped.
		yield return new WaitForSeconds (.3f);

		playAudioFail();

		foreach (GameObject celda in selectedTouchable.GetComponent<TouchableScript>().listCeldasCrucigrama) {
			// Typed letters are cleared, and the hint cell gets its letter back at 0.3 alpha.
			if (celda.GetComponent<CeldaCrucigrama>().isHint == false) {
				celda.GetComponent<CeldaCrucigrama>().txtLetter.text = string.Empty;
			} else {
				celda.GetComponent<CeldaCrucigrama>().txtLetter.text = celda.GetComponent<CeldaCrucigrama>().letterGoal;
				celda.GetComponent<CeldaCrucigrama>().txtLetter.color = new Color(1f, 1f, 1f, 0.3f);
			}
		}

		// The cursor returns to the first cell, so typing resumes without another tap.
		this.indexCurrentCelda = 0;
		this.selectedTouchable.GetComponent<TouchableScript>().listCeldasCrucigrama [0].GetComponent<CeldaCrucigrama>().showMarcador ();

	}



	void populateRandomIndexList () {

		int index = 0;
		index = Random.Range (0, currentPage.ListStaticsPrefabs.Count - 1);
		this.listIndexStaticsToRemove.Add(index);

		bool mobileToRemoveOK = true;
		bool isEqual = false;

		while (mobileToRemoveOK) {

			index = Random.Range (0, currentPage.ListStaticsPrefabs.Count - 1);

			foreach (int indice in this.listIndexStaticsToRemove) {
				if (indice == index) {
					isEqual = true;
				}
			}

			if (!isEqual) {
				this.listIndexStaticsToRemove.Add (index);
				if (this.listIndexStaticsToRemove.Count == 0) {
					mobileToRemoveOK = false;
				}
			} else {
				isEqual = false;
			}

		}

		foreach (int value in this.listIndexStaticsToRemove) {
		}

	}

	/// <summary>
	/// The objects are gathered first so that removing them from ListStaticsPrefabs does not shift
	/// the indexes still being read.
	/// </summary>
	void removeIndexFromList (List<int> listIndexes) {
		List<GameObject> listObjectsTmp = new List<GameObject> ();
		foreach (int index in listIndexes) {
			listObjectsTmp.Add(currentPage.ListStaticsPrefabs[index]);
		}

		foreach (GameObject objectPrefab in listObjectsTmp) {
			currentPage.ListStaticsPrefabs.Remove (objectPrefab);
			GameObject.Destroy (objectPrefab);
		}
	}

	/// <summary>
	/// Passes null because clickInfoBox does not use the item.
	/// </summary>
	public void clickInfoBoxNew() {
		clickInfoBox (null);
	}

	public void clickInfoBox(tk2dUIItem item) {
		hideInfoBox ();
		// Dismissing the info box also resumes the counter.
		resumeCounter ();
	}


	#region ends

	/// <summary>
	/// Stores the result in stars as well as returning it.
	/// </summary>
	int calculateStars () {
		
		if (currentPage.SuccessCounter == currentPage.SuccessGoals) {
			this.stars = 3;
			return this.stars;
		}
		
		// Integer division: with 5 goals the half is 2, so 2 to 4 solved rows give two stars, 1
		// gives one star, and 0 gives none.
		if (currentPage.SuccessCounter > 0 && currentPage.SuccessCounter >= currentPage.SuccessGoals / 2) {
			this.stars = 2;
			return this.stars;
			
		}
		
		if (currentPage.SuccessCounter > 0) {

			this.stars = 1;
			return this.stars;
		}
		
		this.stars = 0;
		return this.stars;
	}
	
	protected override void showExitoSplash () {

		Debug.Log ("Aver a ver aver.........adsfasdf asdf asdf");
		// The splash appears 1.5 s after the stars are computed.
		StartCoroutine(showExitoSplashWithStarsAndDelay(calculateStars(), 1.5f));
	}

	#endregion

	public void playAudioSuccess () {
		audioSourceSuccess.Play ();
	}

	public void playAudioFail () {
		audioSourceFail.Play ();
	}

	public void playAudioResalte () {
		audioSourceResalte.Play ();
	}

	public void playAudioCountDown () {
		if (!audioSourceCountDown.isPlaying) {
			audioSourceCountDown.Play();
		}
	}

	public void stopAudioCountDown () {
		if (audioSourceCountDown.isPlaying) {
			audioSourceCountDown.Stop();
		}
	}

	#endregion

	#region Keyboard Events
	void KeyboardController_onKeyPressed (string letter) {
		Debug.Log ("Estoy en el main. Se ha pulsado la tecla: "+letter);
		onKeyPressed (letter);
	}

	/// <summary>
	/// Both show and hide re-run the scroll check, so the row is raised when the keyboard appears
	/// and the container is usually restored when it leaves.
	/// </summary>
	void KeyboardController_onHide () {
		checkForScroll ();
	}

	void KeyboardController_onShow () {
		checkForScroll ();
	}
	
	void KeyboardController_onCompleteShow () {
		
	}
	
	/// <summary>
	/// Runs after the hide animation finishes, then drops the selection so the next tap starts
	/// fresh.
	/// </summary>
	void KeyboardController_onCompleteHide () {
		StartCoroutine (selectedTouchable.GetComponent<TouchableScript>().unselectCeldasCrucigrama ());
		selectedTouchable = null;
	}
	#endregion
}
