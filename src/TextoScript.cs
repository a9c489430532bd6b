/*
 * Runs a Unity exercise screen where the player taps word boxes, types into the selected box with
 * an on-screen keyboard, and then has every box graded against its solution text. Start builds the
 * card and pages, puts the pages container under the background sprite and records the container's
 * resting height. OnEnable and OnDisable attach and detach handlers on the keyboard's static
 * events. Keyboard show and hide events scroll the page container so the selected box stays
 * visible. On game over, Update shows the success splash with a star count built from the fails on
 * every page.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TextoScript : ViewerController
{
	public KeyboardScript keyboardController;
	public GameObject sprBackground;
	public GameObject btnCorregir;

	[HideInInspector]
	public GameObject selectedTouchable;
	public GameObject containerPage;
	public AudioSource audioSourceResalte;

	List<GameObject> listPlaceHoldersSprites = new List<GameObject>();

	private int zOrder;
	private bool backgroundScrolling = false;
	private float posYContainer;
	private bool boolerror = false;
		
	void Start ()
	{
		initCard();
		initPages();
		
		// The scroll tweens move sprBackground, so parenting the pages container to it makes the
		// pages pan with the background.
		GameObject.Find(kPagesContainerName).transform.parent = sprBackground.transform;
		
        showBackground();
        showInfoBox();

		// Resting height that checkForScroll moves the container back to once the selected box no
		// longer needs lifting.
		posYContainer = containerPage.transform.localPosition.y;

		keyboardController.blockMayusc();
        btnCorregir.SetActive(true);
	}

	void OnEnable()
	{
		Debug.Log("Pongo el listener...");
		// The events are static, so each += here needs its -= in OnDisable, or a disabled or
		// destroyed viewer would keep receiving keyboard calls.
		KeyboardScript.onKeyPressed += KeyboardController_onKeyPressed;
		KeyboardScript.onHide += KeyboardController_onHide;
		KeyboardScript.onShow += KeyboardController_onShow;
		KeyboardScript.onCompleteShow += KeyboardController_onCompleteShow;
		KeyboardScript.onCompleteHide += KeyboardController_onCompleteHide;
	}
	void OnDisable()
	{
		Debug.Log("Quito el listener...");
		KeyboardScript.onKeyPressed -= KeyboardController_onKeyPressed;
		KeyboardScript.onHide -= KeyboardController_onHide;
		KeyboardScript.onShow -= KeyboardController_onShow;
		KeyboardScript.onCompleteShow -= KeyboardController_onCompleteShow;
		KeyboardScript.onCompleteHide -= KeyboardController_onCompleteHide;
	}

	/// <summary>
	/// Grades by exact, case-sensitive comparison of each box's label with its solutionText. Both
	/// branches add to SuccessCounter, and Fails grows on every run, so grading twice counts a
	/// wrong box twice.
	/// </summary>
	public void corregirPalabras(){
		if (keyboardController.showing) {
			keyboardController.hide ();
		}
		Debug.Log("vamos a corregirPalabras");
		bool error = false;
		foreach (GameObject touchablePrefab in currentPage.ListTouchablesPrefabs) {
			if (touchablePrefab.GetComponent<TouchableScript>().txtLabel.text.Equals(touchablePrefab.GetComponent<TouchableScript>().solutionText)) {
				// KeyboardController_onHide compares against this exact green and the red below,
				// so a changed value must be changed there too.
				touchablePrefab.GetComponent<tk2dSprite>().color = new Color(127f/255f, 232f/255f, 88f/255f, 1f);
				currentPage.SuccessCounter += 1;
			} else {
				touchablePrefab.GetComponent<tk2dSprite>().color = new Color(252f/255f, 96f/255f, 96f/255f, 1f);
				currentPage.Fails += 1;
				currentPage.SuccessCounter += 1;
				error = true;
			}

			// error is not reset inside the loop, so after the first mismatch every later box also
			// plays the fail sound.
			if (error){
				playAudioFail();
			} else {
				playAudioSuccess();
			}
		}
	}

	public override void Update(){
		// While the splash is up, and on game over, base.Update is skipped.
		if (SuccessSplashShowing) {
			return;
		}
		if (GameState.Instance.getGameOver()) {
			showExitoSplash();
			return;
		}

		base.Update ();
	}
	
	void showBackground(){
		// An empty image name leaves the background renderer untouched; otherwise the extension is
		// stripped to get the sprite name, and sorting order -1 draws it behind the page.
		if (card.ImageBackGround.Length > 0) {
			sprBackground.GetComponent<tk2dSprite>().SetSprite(this.spriteCollectionData, UtilitiesViewers.stringWithoutExtension(card.ImageBackGround));
			sprBackground.GetComponent<tk2dSprite>().GetComponent<MeshRenderer>().enabled = true;
			sprBackground.GetComponent<tk2dSprite>().SortingOrder = -1;
		}
		
		if (HasScroll) {
			// doScroll turns this collider off while the pan runs and onCompleteScroll turns it
			// back on.
			sprBackground.AddComponent<BoxCollider>();
		}
	}
	
	override protected void showElements(){
		showTouchables();
		showStatics();
        showButtons();
		showDragables();
	}
	
	void showDragables(){
		foreach (GameObject draggablePrefab in currentPage.ListDraggablesPrefabs) {
			draggablePrefab.GetComponent<DraggableScript>().MainController = controller;
			draggablePrefab.GetComponent<DraggableScript>().showDraggable();
			draggablePrefab.transform.localScale = new Vector2(1f, 1f);
		}
	}

	void showStatics(){
		foreach (GameObject staticPrefab in currentPage.ListStaticsPrefabs) {
			staticPrefab.GetComponent<StaticScript>().MainController = controller;
			staticPrefab.GetComponent<StaticScript>().showStatics();
		}
	}

	void showTouchables(){
		foreach (GameObject touchablePrefab in currentPage.ListTouchablesPrefabs) {
			touchablePrefab.GetComponent<TouchableScript> ().MainController = controller;
			touchablePrefab.GetComponent<TouchableScript> ().showTouchable ();
		}
		// One goal per touchable on the current page.
		currentPage.SuccessGoals = currentPage.ListTouchablesPrefabs.Count;
	}

    void showButtons(){
        foreach(GameObject buttonPrefab in currentPage.ListButtonsPrefabs){
            buttonPrefab.GetComponent<ButtonScript>().MainController = controller;
            buttonPrefab.GetComponent<ButtonScript>().showButton();
        }
    }
	
	/// <summary>
	/// Pans the background right by half the design width, left by the full width, then right by
	/// half again, chained through iTween oncomplete names, so renaming those methods breaks the
	/// chain. With a width of 1024 the moves are +512, -1024 and +512, ending where it started.
	/// </summary>
	IEnumerator doScroll(){
		yield return new WaitForSeconds(1f);
		sprBackground.GetComponent<BoxCollider>().enabled = false;
		iTween.MoveBy(sprBackground, iTween.Hash("x", UtilitiesViewers.getDesignResolutionWidth()*0.5, "y", 0.0f, "time", 1f, "easeType", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "scrollToRight"));
	}
	
	void scrollToRight(){
		iTween.MoveBy(sprBackground, iTween.Hash("x", -UtilitiesViewers.getDesignResolutionWidth(), "y", 0f, "time", 2f, "easeType", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "scrollToCenter", "delay", 0.5f));
	}
	
	void scrollToCenter(){
		iTween.MoveBy(sprBackground, iTween.Hash("x", UtilitiesViewers.getDesignResolutionWidth()*0.5f, "y", 0f, "time", 1f, "easeType", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "onCompleteScroll", "delay", 0.5f));
	}
	
	/// <summary>
	/// Last step of the pan: input is restored and the game unpaused.
	/// </summary>
	void onCompleteScroll(){
		sprBackground.GetComponent<BoxCollider>().enabled = true;
		GameState.Instance.setGamePaused(false);
	}
	
	void activateContainers(){
		Debug.Log("activateContainers");
		foreach (GameObject touchablePrefab in currentPage.ListTouchablesPrefabs) {
			touchablePrefab.SetActive (true);
		}
	}
	
	public void onReleaseTouchableCrucigrama(GameObject touchablePrefab){
		// Taps are ignored while the keyboard is animating.
		if (keyboardController.isMoving()) {
			return;
		}
		// The word picked before loses its highlight, as when the keyboard hides.
		if (selectedTouchable != null && selectedTouchable.GetComponent<tk2dSprite>().color == new Color(218f/255f, 239f/255f, 247f/255f, 1f)) {
			selectedTouchable.GetComponent<tk2dSprite>().color = new Color(1,1,1,1f);
		}
		selectedTouchable = touchablePrefab;

		selectedTouchable.GetComponent<tk2dSprite>().color = new Color(218f/255f, 239f/255f, 247f/255f, 1f);
		// Pops the box to 1.2 scale over 0.5 s, then the second tween, delayed 0.5 s, returns it
		// to 1.
		iTween.ScaleTo(touchablePrefab, iTween.Hash("x", 1.2f, "y", 1.2f, "z", touchablePrefab.transform.localScale.z, "easetype", iTween.EaseType.easeOutElastic, "time", 0.5f));
		iTween.ScaleTo(touchablePrefab, iTween.Hash("x", 1f, "y", 1f, "z", touchablePrefab.transform.localScale.z, "easetype", iTween.EaseType.linear, "time", 0.2f, "delay", 0.5f));
		
		// With the keyboard already open, a tap only moves the selection and highlight.
		if (!keyboardController.showing){
			audioSourceResalte.Play();
			keyboardController.show();
		}
	}
	
	void checkForScroll(){
		float prefabYPosition = selectedTouchable.transform.position.y;
		// A box below y 300 lifts the container by 384 - y + 20; for y 200 that is 204. Otherwise
		// the container moves by the gap back to posYContainer.
		if (prefabYPosition < 300f) { 
			float scrollValue = 384 - prefabYPosition + 20;
			Debug.Log("scrollValue: " + scrollValue);
			scrollContainer(scrollValue);
		} else {
			scrollContainer(posYContainer - containerPage.transform.localPosition.y);
		}
	}
	
	void scrollContainer(float value){    
		// MoveBy is relative, so value is an offset from the current position, not a target.
		iTween.MoveBy(containerPage, iTween.Hash("x", 0f, "y", value, "z", 0f, "easetype", iTween.EaseType.easeInSine, "time", 0.3f));
	}
	
	public void clickInfoBoxNew ()
	{
		clickInfoBox (null);
	}
	
	/// <summary>
	/// The item argument is ignored, which lets clickInfoBoxNew pass null.
	/// </summary>
	public void clickInfoBox (tk2dUIItem item){
		hideInfoBox();
	}
	
	public void playAudioSuccess(){
		audioSourceSuccess.Play();
	}
	
	public void playAudioFail(){
		Debug.Log("REPRODUCE SONIDO FALLO");
		audioSourceFail.Play();
	}
	
	public bool isBackgroundScrolling(){
		return this.backgroundScrolling;
	}
	
	public void setBackgroundScrolling(bool value){
		this.backgroundScrolling = value;
	}
	
	public bool isObjetivoUnicoCard(){
		return HasObjetivoUnico;
	}
	
	/// <summary>
	/// Stars are computed when the splash is requested and shown after a 1.5 s delay.
	/// </summary>
	protected override void showExitoSplash(){
		StartCoroutine(showExitoSplashWithStarsAndDelay(calculateStars(), 1.5f));
	}

	void KeyboardController_onKeyPressed (string letter)
	{
		onKeyPressed(letter);
	}

	void KeyboardController_onHide ()
	{
		// Uses selectedTouchable without a null check, so it relies on a box having been tapped
		// before the keyboard hides.
		checkForScroll();
		Color colorFail = new Color(252f/255f, 96f/255f, 96f/255f, 1f);
		Color colorSuccess = new Color(127f/255f, 232f/255f, 88f/255f, 1f);
		if (selectedTouchable.GetComponent<tk2dSprite>().color != colorFail && selectedTouchable.GetComponent<tk2dSprite>().color != colorSuccess){
			selectedTouchable.GetComponent<tk2dSprite>().color = new Color(1,1,1,1f);
		}
	}

	void KeyboardController_onShow ()
	{
		checkForScroll();
	}

	void KeyboardController_onCompleteShow ()
	{
	}

	void KeyboardController_onCompleteHide ()
	{
	}
	
	public void onKeyPressed(string letter){
		Debug.Log("onKeyPressed: " + letter);
		// An empty letter works as delete: indexLetter is lowered, "_" is written through setText,
		// and indexLetter is lowered again.
		if (letter.Length == 0) {
			selectedTouchable.GetComponent<TouchableScript> ().indexLetter--;
			selectedTouchable.GetComponent<TouchableScript> ().setText ("_");
			selectedTouchable.GetComponent<TouchableScript> ().indexLetter--;
		} else if (letter.Equals("ENTER") || letter.Equals("enter")) {
			keyboardController.hide();
		} else {
			selectedTouchable.GetComponent<TouchableScript>().setText(letter);
		}
	}
	
	/// <summary>
	/// Totals fails and touchables over every page, not just the current one, and stores the result
	/// in stars as well. With 10 boxes: 0 fails gives 3, 1 to 4 gives 2, 5 to 9 gives 1, and 10 or
	/// more gives 0.
	/// </summary>
	int calculateStars(){
		int fails = 0;
		int goals = 0;
		foreach (Page page in listPages){
			fails += page.Fails;
			goals += page.ListTouchablesPrefabs.Count;
		}

		if(fails <= 0){
			stars = 3;
		} else {
			if((float)fails < ((float)goals * 0.5f)){
				stars = 2;
			} else {
				if(fails >= goals){
					stars = 0;
				} else {
					stars = 1;
				}
			}
		}

		return stars;
	}
}
