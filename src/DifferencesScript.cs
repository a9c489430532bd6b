/*
 * Runs a find-the-differences round. Every touchable on the current page is shown as a correct
 * target, and the goal is half the touchable count, since each difference appears in both
 * pictures. When a touchable is found, selectedIsCorrect counts it, shows its check, and disables
 * the colliders of all touchables that share an objective with it. Stars come from the count at
 * the end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DifferencesScript : ViewerController {

	public GameObject sprBackground;
	public GameObject sprBackground2;

	public AudioClip audioClipSuccess;


	private const int kPagesToShow = 0;
	
	#region Lifecycle
	
	void Start () {
		initCard (); 

		initPages ();
		showElements ();
		showInfoBox();
	}

	#region initializations
	void initPages () {

		selectRandomPages (kPagesToShow);
		listPages = new List<Page> (listPages);

		
		currentPage = listPages [0];
		currentPage.Showing = true;
		

	}
	#endregion
	
	public override void Update () {

		if (SuccessSplashShowing) {
			return;
		}
		
		if (GameState.Instance.getGameOver ()) {
		}

		if (GameState.Instance.getGamePaused ()) {
			return;
		}

		base.Update ();
	}
	#endregion

	protected override void showElements() {

		if (card.ImageBackGround.Length > 0) {
			sprBackground.GetComponent<tk2dSprite>().SetSprite(spriteCollectionData, UtilitiesViewers.stringWithoutExtension(card.ImageBackGround));
		}

		foreach (GameObject prefab in currentPage.ListTouchablesPrefabs) {
			prefab.GetComponent<TouchableScript>().showTouchable();
			prefab.GetComponent<TouchableScript>().CorrectOne = true;
			prefab.GetComponent<TouchableScript>().viewerController = this;
			prefab.SetActive (true);
			prefab.GetComponent<TouchableScript>().MainController = controller;
		}

		// With 8 touchables forming 4 pairs, the goal is 4.
		currentPage.SuccessGoals = currentPage.ListTouchablesPrefabs.Count / 2;
	}



	/// <summary>
	/// Waits one frame, then counts the find once and marks only the first matching touchable.
	/// </summary>
	public IEnumerator selectedIsCorrect (string touchableIdentifier) {

		yield return 0;
		currentPage.SuccessCounter++;
		

		foreach (GameObject touchable in currentPage.ListTouchablesPrefabs) {
			if (touchable.GetComponent<TouchableScript> ().Touchable.Id.Equals (touchableIdentifier)) {
				touchable.GetComponent<TouchableScript> ().showCheck ();
				touchable.GetComponent<TouchableScript> ().playAudioSuccess ();
				break;
			}
		}
		
		// Turning off the colliders of every touchable in the same objective means the twin in the
		// other picture cannot add a second count.
		foreach (GameObject objective in currentPage.ListObjectivesPrefabs) {
			foreach (string touchableId in objective.GetComponent<ObjectiveScript>().Objective.ListTouchablesIds) {
				
				if (touchableId.Equals (touchableIdentifier)) {
					foreach (string otherTouchablesID in objective.GetComponent<ObjectiveScript>().Objective.ListTouchablesIds) {
						foreach (GameObject touchable in currentPage.ListTouchablesPrefabs) {
							if (touchable.GetComponent<TouchableScript> ().Touchable.Id.Equals (otherTouchablesID)) {
								touchable.GetComponent<BoxCollider>().enabled = false;
							}
						}
					}
					
				}
			}
		}
		
		
	}

	#region Actions
	int calculateStars () {
		
		if (currentPage.SuccessCounter == currentPage.SuccessGoals) {
			this.stars = 3;
			return this.stars;
		}
		
		// With 6 goals the half is 3. Then 3 to 5 finds give two stars, 2 finds give one star, and
		// 1 find gives none.
		if (currentPage.SuccessCounter >= currentPage.SuccessGoals / 2) {
			this.stars = 2;
			return this.stars;
			
		}
		
		if (currentPage.SuccessCounter > 1) {
			
			this.stars = 1;
			return this.stars;

		}
		
		this.stars = 0;
		return this.stars;
	}
	
	protected override void showExitoSplash () {

		StartCoroutine(showExitoSplashWithStarsAndDelay(calculateStars(), 1.5f));
	}
	#endregion

	/// <summary>
	/// Only hides the box; unlike the crossword, it does not resume the counter.
	/// </summary>
	public void clickInfoBox () {
		hideInfoBox ();
	}
}
