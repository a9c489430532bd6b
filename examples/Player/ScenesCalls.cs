// The scene of the calls that hold no screen of their own ("Calls"): one notebook item per notebook
// of the data folder (under "Notebooks", named by its code, its title in the active language), the
// workbook download waiting for its turn ("Download", inactive, with the pack it downloads), the
// asset bundle loader ("AssetsManager"), the zip tools ("Zipit") and the tk2d camera whose extents
// are the design resolution ("Camera").
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class Scenes
{
	static partial void RegisterCalls()
	{
		SceneManager.Register("Calls", Calls);
	}

	static void Calls()
	{
		// The notebook list: what the list screen would make from the notebooks found.
		var list = new GameObject("Notebooks");
		if (Directory.Exists(UtilitiesViewers.getPathToCuadernos()))
			foreach (Notebook notebook in NotebooksController.readNotebooks())
			{
				var item = new GameObject(notebook.NotebookID).AddComponent<NotebookItemController>();
				item.transform.SetParent(list.transform, false);
				item.tituloCuaderno = new GameObject("tituloCuaderno").AddComponent<tk2dTextMesh>();
				item.tituloCuaderno.transform.SetParent(item.transform, false);
				item.image = new GameObject("image").AddComponent<tk2dSprite>();
				item.image.transform.SetParent(item.transform, false);
				item.notebook = notebook;
				if (notebook.Title != null) item.tituloCuaderno.text = notebook.getTitleForLanguage(GameState.Instance.ActiveUserLanguaje);
			}

		// The download starts when it is activated; its pack's code and URL are set before.
		var download = new GameObject("Download");
		download.SetActive(false);
		download.AddComponent<Download>().pack = download.AddComponent<ItemDescargableScript>();

		new GameObject("AssetsManager").AddComponent<AssetsManager>();
		new GameObject("Zipit").AddComponent<Zipit>();
		new GameObject("Camera").AddComponent<tk2dCamera>();
	}
}
