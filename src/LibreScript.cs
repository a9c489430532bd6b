/*
 * Runs a free-play view over ViewerController. Start loads the card and pages, puts the pages
 * container under the background sprite, draws the background and opens the info box. showElements
 * shows the current page's touchables, statics, buttons and draggables in that order, handing each
 * the controller first. A scroll sequence, chained through iTween completion messages, sweeps the
 * background right, left and back with its collider off until the game is unpaused at the end.
 * Game over shows the success splash with three stars.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LibreScript : ViewerController {
	
	public GameObject sprBackground;
	
	private List<GameObject> listPlaceHoldersSprites = new List<GameObject>();
	private int zOrder;
	
	private bool backgroundScrolling;
	
	void Start () {		
		initCard();
		initPages();
		
		// The container is looked up by name, so a renamed container breaks Start. Reparenting
		// makes the pages follow sprBackground when it scrolls.
		GameObject.Find(kPagesContainerName).transform.parent = sprBackground.transform;
		
		showBackground();
		
		showInfoBox();
	}
	
	public override void Update () {
		
		if (SuccessSplashShowing) {
			return;
		}
		
		if (GameState.Instance.getGameOver()) {
			showExitoSplash();
			return;
		}
		
		base.Update();
	}
	
	void showBackground () {
		
		if (card.ImageBackGround.Length > 0) {
			
			sprBackground.GetComponent<tk2dSprite>().SetSprite(spriteCollectionData, UtilitiesViewers.stringWithoutExtension(card.ImageBackGround));
			sprBackground.GetComponent<tk2dSprite>().GetComponent<MeshRenderer>().enabled = true;
			// Order -1 draws the background behind elements at order 0 or above.
			sprBackground.GetComponent<tk2dSprite>().SortingOrder = -1;
		}
		
		// The collider makes a scrolling background tappable. doScroll turns it off and
		// onCompleteScroll turns it back on.
		if (HasScroll) {
			sprBackground.AddComponent<BoxCollider>();
		}
	}
	
	protected override void showElements () {
		showTouchables();
		showStatics();
		showButtons();
		showDragables();
	}
	
	void showDragables () {
		foreach (GameObject dPrefab in currentPage.ListDraggablesPrefabs) {
			dPrefab.GetComponent<DraggableScript>().MainController = controller;
			dPrefab.GetComponent<DraggableScript>().showDraggable();
			// A Vector2 converts to a Vector3 with z 0, so the scale becomes (1, 1, 0).
			dPrefab.transform.localScale = new Vector2(1,1);
		}
	}
	
	void showStatics () {
		foreach (GameObject sPrefab in currentPage.ListStaticsPrefabs) {
			sPrefab.GetComponent<StaticScript>().MainController = controller;
			sPrefab.GetComponent<StaticScript>().showStatics();
		}
	}
	
	void showTouchables () {
		foreach(GameObject item in currentPage.ListTouchablesPrefabs) {
			item.GetComponent<TouchableScript>().MainController = controller;
			item.GetComponent<TouchableScript>().showTouchable();
	    }
	}
	
	
	void showButtons () {
		foreach (GameObject item in currentPage.ListButtonsPrefabs) {
			item.GetComponent<ButtonScript>().MainController = controller;
			item.GetComponent<ButtonScript>().showButton();
		}
	}	
	
	IEnumerator doScroll () {
		yield return new WaitForSeconds(1.0f);
		sprBackground.GetComponent<BoxCollider>().enabled = false;
	
		// The three moves sum to zero: +W/2, -W, +W/2, which is +512, -1024, +512 for a 1024-wide
		// design. They take 1 + 0.5 + 2 + 0.5 + 1 = 5 s. Each step names the next by method name,
		// so renaming one breaks the chain.
		iTween.MoveBy(sprBackground, iTween.Hash("x",(UtilitiesViewers.getDesignResolutionWidth() * 0.5f),"y",0f,"time",1.0f,"easeType",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","scrollToRight"));	
	}
	
	void scrollToRight () {
		
		iTween.MoveBy(sprBackground, iTween.Hash("x",-UtilitiesViewers.getDesignResolutionWidth(),"y",0f,"time",2f,"easeType",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","scrollToCenter", "delay", 0.5f));
	}
	
	void scrollToCenter () {
		
		iTween.MoveBy(sprBackground, iTween.Hash("x",(UtilitiesViewers.getDesignResolutionWidth() * 0.5f),"y",0f,"time",1.0f,"easeType",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","onCompleteScroll", "delay", 0.5f));
	}
	
	void onCompleteScroll () {
		sprBackground.GetComponent<BoxCollider>().enabled = true;
		// The game is unpaused only once the background is back at its start.
		GameState.Instance.setGamePaused(false);
	}
	
	void activateContainers () {
		Debug.Log ("activateContainers");
		foreach (GameObject item in currentPage.ListTouchablesPrefabs) {
			item.SetActive(true);
		}
	}
	
	public void clickInfoBox (tk2dUIItem item) {
		hideInfoBox();
	}
	
	int calculateStars () {
		// Every result earns three stars, and the stars field is set too.
		stars = 3;
		return stars;
	}
	
	public void playAudioSuccess () {
		audioSourceSuccess.Play();
	}
	
	public void playAudioFail () {
		Debug.Log("REPRODUCE SONIDO FALLO");
		audioSourceFail.Play();
	}
	
	public bool isBackgroundScrolling () {
		return backgroundScrolling;
	}
	
	public void setBackgroundScrolling (bool value) {
		backgroundScrolling = value;
	}
	
	public bool isObjetivoUnicoCard () {
		return HasObjetivoUnico;
	}
	
	protected override void showExitoSplash () {
		Debug.Log("showExitoSplash del memory");
		StartCoroutine(showExitoSplashWithStarsAndDelay(calculateStars(), 0.25f));
	}
}
