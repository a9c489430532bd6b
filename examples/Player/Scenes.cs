// What the scenes would hold: one builder per scene creates the objects that the scripts' public
// fields need and sets them, as the scene file would; it sets nothing the project's code sets.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Scenes
{
	public static void RegisterAll()
	{
		SceneManager.Register("LoadingScene", LoadingScene);
		// Scenes that the code loads but that hold none of these scripts.
		foreach (string empty in new[] { "AgeSelectorScene", "SelectorCuadernosScene", "MainMenu_scene" })
			SceneManager.Register(empty, () => { });
		RegisterBook();
		RegisterMusic();
		RegisterGame();
		RegisterViewers();
		RegisterCalls();
		RegisterPaint();
		RegisterCards();
		RegisterMaze();
		RegisterWords();
	}

	// Each group of scenes registers its builders in a file of its own.
	static partial void RegisterBook();
	static partial void RegisterMusic();
	static partial void RegisterGame();
	static partial void RegisterViewers();
	static partial void RegisterCalls();
	static partial void RegisterPaint();
	static partial void RegisterCards();
	static partial void RegisterMaze();
	static partial void RegisterWords();

	/** A UI object with a RectTransform under a parent. */
	public static GameObject UI(string name, Transform parent, float width = 100, float height = 100)
	{
		var go = new GameObject(name, typeof(RectTransform));
		if (parent != null) go.transform.SetParent(parent, false);
		((RectTransform)go.transform).sizeDelta = new Vector2(width, height);
		return go;
	}

	static void LoadingScene()
	{
		GameObject canvas = UI("Canvas", null, Screen.width, Screen.height);
		Text loadingTxt = UI("loadingTxt", canvas.transform, 400, 60).AddComponent<Text>();
		GameObject spinner = UI("spinner", canvas.transform, 64, 64);
		spinner.AddComponent<Image>();
		var script = new GameObject("LoadingSceneScript").AddComponent<LoadingSceneScript>();
		script.loadingTxt = loadingTxt;
		script.spinner = spinner;
	}
}
