using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Base of the card viewers (crossword, text, puzzle, differences, maze, free): the card and its
/// pages, the info box, the counter and the success splash.
/// </summary>
public class ViewerController : MonoBehaviour {

	public const string kPagesContainerName = "PagesContainer";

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

	private bool hasScroll;
	private bool hasObjetivoUnico;

	public virtual void Update() {
	}

	protected void initCard() {
	}

	protected void initPages() {
	}

	protected void selectRandomPages(int n) {
	}

	protected virtual void showElements() {
	}

	protected void showInfoBox() {
	}

	protected void hideInfoBox() {
	}

	protected void initCounter(float seconds, bool countDown, bool startNow) {
	}

	protected void startCounter() {
	}

	protected void pauseCounter() {
	}

	protected void resumeCounter() {
	}

	protected float getCounterTimeToAddWhenSuccess() {
		return 0f;
	}

	public Page getCurrentPage() {
		return currentPage;
	}

	protected virtual void showExitoSplash() {
	}

	protected IEnumerator showExitoSplashWithStarsAndDelay(int stars, float delay) {
		yield break;
	}

	protected IEnumerator stopAllStaticsAudios() {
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
