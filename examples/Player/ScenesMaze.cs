// The maze viewer's scene: "Laberinto" (UtilitiesViewers.kSceneLaberinto), the card viewer with
// its counter showing and its countdown sound. The card is the worksheet of GameState's
// CurrentNotebookCode and CurrentSheetCode, as the notebook selector would choose it.
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class Scenes
{
	static partial void RegisterMaze()
	{
		SceneManager.Register(UtilitiesViewers.kSceneLaberinto, Laberinto);
	}

	static void Laberinto()
	{
		SelectCard();
		LaberintoScript laberinto = Viewer<LaberintoScript>("LaberintoController");
		// The maze never initialises its counter: the scene shows it from the start.
		laberinto.counterPrefab.SetActive(true);
		laberinto.audioSourceFlipCards = new GameObject("audioFlipCards").AddComponent<AudioSource>();
		laberinto.audioSourceCountDown = new GameObject("audioCountDown").AddComponent<AudioSource>();
		laberinto.audioSourceCountDown.clip = AudioClip.Create("cuentaAtras", 8000, 1, 8000, false);
		foreach (AudioSource a in new[] { laberinto.audioSourceFlipCards, laberinto.audioSourceCountDown }) a.transform.SetParent(laberinto.transform, false);
	}
}
