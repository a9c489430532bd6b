// The card viewers' scenes: the free viewer (Libre), the differences viewer (Differences) and the
// objective selection's scrolling background (SeleccionObjetivos). The card is the worksheet of
// GameState's CurrentNotebookCode and CurrentSheetCode, as the notebook selector would choose it.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class Scenes
{
	static partial void RegisterViewers()
	{
		SceneManager.Register(UtilitiesViewers.kSceneLibre, Libre);
		SceneManager.Register(UtilitiesViewers.kSceneDifferences, Differences);
		SceneManager.Register(UtilitiesViewers.kSceneSeleccionObjetivos, SeleccionObjetivos);
	}

	/** The worksheet the selector would have put in GameState, when a sheet code is set. */
	static void SelectCard()
	{
		if (string.IsNullOrEmpty(GameState.Instance.CurrentSheetCode)) return;
		Notebook notebook = NotebooksController.getNotebookByID(GameState.Instance.CurrentNotebookCode);
		List<Card> cards = UtilitiesViewers.AgileGetCardsForWorkBook(notebook);
		if (cards.Count > 0) GameState.Instance.CurrenCard = cards[0];
	}

	/** A tk2d camera (pixels to world units 1:1) and an object carrying the viewer, with the fields every viewer's scene wires. */
	static T Viewer<T>(string name) where T : ViewerController
	{
		new GameObject("tk2dCamera").AddComponent<tk2dCamera>();
		new GameObject(ViewerController.kPagesContainerName);
		var go = new GameObject(name);
		T viewer = go.AddComponent<T>();
		viewer.controller = go;
		viewer.audioSourceSuccess = new GameObject("audioSuccess").AddComponent<AudioSource>();
		viewer.audioSourceFail = new GameObject("audioFail").AddComponent<AudioSource>();
		viewer.audioSourceBounce = new GameObject("audioBounce").AddComponent<AudioSource>();
		foreach (AudioSource a in new[] { viewer.audioSourceSuccess, viewer.audioSourceFail, viewer.audioSourceBounce }) a.transform.SetParent(go.transform, false);

		viewer.infoBoxPrefab = new GameObject("InfoBox");
		viewer.infoBoxPrefab.transform.position = new Vector3(512, 384, 0);
		new GameObject("txtEnunciado").AddComponent<tk2dTextMesh>().transform.SetParent(viewer.infoBoxPrefab.transform, false);
		viewer.infoBoxPrefab.SetActive(false);

		viewer.counterPrefab = new GameObject("Counter");
		viewer.counterPrefab.transform.position = new Vector3(960, 720, 0);
		viewer.counterPrefab.AddComponent<CounterScript>().txtCounter = viewer.counterPrefab.AddComponent<tk2dTextMesh>();
		viewer.counterPrefab.SetActive(false);

		viewer.pagesIndicator = new GameObject("PagesIndicator");
		viewer.pagesIndicator.transform.position = new Vector3(512, 40, 0);
		viewer.pagesIndicator.AddComponent<PagesIndicatorScript>();
		viewer.pagesIndicator.SetActive(false);
		return viewer;
	}

	static GameObject Background(string name)
	{
		var bg = new GameObject(name);
		bg.transform.position = new Vector3(512, 384, 0);
		bg.AddComponent<tk2dSprite>();
		return bg;
	}

	static void Libre()
	{
		SelectCard();
		LibreScript libre = Viewer<LibreScript>("LibreController");
		libre.sprBackground = Background("sprBackground");
	}

	static void Differences()
	{
		SelectCard();
		DifferencesScript differences = Viewer<DifferencesScript>("DifferencesController");
		differences.sprBackground = Background("sprBackground");
		differences.sprBackground2 = Background("sprBackground2");
	}

	/** A background twice the screen's width that the finger scrolls, and the objective sought. */
	static void SeleccionObjetivos()
	{
		new GameObject("tk2dCamera").AddComponent<tk2dCamera>();
		var controller = new GameObject("SeleccionObjetivosController");
		var seleccion = controller.AddComponent<SeleccionObjetivosScript>();
		seleccion.objetivoPrefab = new GameObject("Objetivo");
		ObjectiveScript objective = seleccion.objetivoPrefab.AddComponent<ObjectiveScript>();
		objective.clue = new GameObject("clue");
		objective.clue.transform.SetParent(seleccion.objetivoPrefab.transform, false);

		GameObject bg = Background("sprBackground");
		bg.AddComponent<BoxCollider>().size = new Vector3(Screen.width * 2, Screen.height, 1);
		ScrollController scroll = bg.AddComponent<ScrollController>();
		scroll.mainController = controller;
		scroll.contentSize = Screen.width * 2;
	}
}
