/*
 * Runs a maze game view on top of ViewerController. Start loads the card and pages, shows one
 * matrix cell of the first page and opens the info box after a delay. Each frame, Update starts
 * the counter once the info box is hidden and stops early while the success splash shows or the
 * game is paused. On game over it pauses the counter and silences the countdown. Otherwise it
 * plays the countdown clip while fewer than 10 remain, then hands on to the base Update.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LaberintoScript : ViewerController {
	
	private const int kPagesToShow = 0;
	private const float kTimeToReverse = 2f;
	private const int kNumMoves3Stars = 30;
	
	public AudioSource audioSourceFlipCards;
	public AudioSource audioSourceCountDown;
	public AudioClip audioClipShowCards;
	public AudioClip audioClioReverseCards;
	
	private List<GameObject> randomList = new List<GameObject>();
	
	private int couples;
	
	private int maxSuccessFor3Stars;
	
	void Start () {
		Debug.Log ("Start del laberinto");
		initCard();
		initPages();
		createCells ();
		showElements ();
		// The delay grows with couples: with 3 couples it is 0.2 × 3 × 2 = 1.2 s.
		StartCoroutine(showInfoBoxWithDelay(0.2f * couples * 2));
	}
	
	public void createCells () {
	}
	
	public IEnumerator showLaberinto () {
		yield return new WaitForSeconds(1.0f);
	}
	
	IEnumerator showInfoBoxWithDelay (float time) {
		yield return new WaitForSeconds(time);
		showInfoBox();
	}

	void initPages () {
		selectRandomPages(kPagesToShow);
		// Replaces listPages with a copy of itself. listPages[0] then needs at least one page.
		listPages = new List<Page>(listPages);
		
		currentPage = listPages[0];
		currentPage.Showing = true;
	}
	
	public override void Update () {
		
		if (!infoBoxPrefab.activeInHierarchy) {
			startCounter();
		}
		
		if (SuccessSplashShowing) {
			return;
		}
		
		if (GameState.Instance.getGameOver()) {
			pauseCounter();
			stopAudioCountDown();
			showExitoSplash();
			return;
		}
		
		if (GameState.Instance.getGamePaused()) {
			return;
		}
		
		if (counterPrefab != null && counterPrefab.GetComponent<CounterScript>().isActiveAndEnabled) {
			if (counterPrefab.GetComponent<CounterScript>().getCounter () < 10) {
				playAudioCountDown();
			}else{
				stopAudioCountDown();
			}
		}
		
		base.Update();
	}

	IEnumerator unPauseGame (float delay) {
		yield return new WaitForSeconds(delay);
		GameState.Instance.setGamePaused(false);
	}

	void showElements () {
		
		if (card.ImageBackGround.Length > 0) {
		}

		if (!currentPage.Showing) {
			currentPage.PageContainer.SetActive(false);
		}
		
		// Only the entry at index 1 is shown, so the page needs at least two cell prefabs. Its
		// MainController is set before showMatrixCell runs.
		GameObject prefab = (GameObject)currentPage.ListMatrixCellPrefabs[1];
		prefab.GetComponent<MatrixCellScript>().MainController = controller;
		prefab.SetActive(true);
		prefab.GetComponent<MatrixCellScript>().showMatrixCell();
		RectTransform t = prefab.GetComponent(typeof(RectTransform)) as RectTransform;
		t.sizeDelta = new Vector2 (100,100);
	}
	
	void calculateMaxSuccess () {
		
		
		// One call on the zero-initialised field leaves the sum over all pages: pages with 4 and 6
		// goals give 10. A second call adds the sum again.
		foreach (Page page in listPages) {
			maxSuccessFor3Stars += page.SuccessGoals;
		}
	}
	
	protected bool checkCompletedPage (Page page){
		Debug.Log ("checkCompletedPage HIJO");
		return false;
	}
	
	protected override void showExitoSplash () {
	}
	
	void playSoundShowCards (float delay) {
	}
	
	void playSoundReverseCards (float delay) {
	}
	
	public void playAudioCountDown() {
		// The isPlaying check lets Update call this every frame without restarting the clip.
		if(!audioSourceCountDown.isPlaying) {
			audioSourceCountDown.Play();
		}
	}
	
	public void stopAudioCountDown() {
		if(audioSourceCountDown.isPlaying) {
			audioSourceCountDown.Stop();
		}
	}
}
