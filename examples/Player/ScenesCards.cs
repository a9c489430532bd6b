// The puzzle (Puzzle), counting (Contar) and vocabulary (Vocabulario) viewers' scenes. The puzzle
// and counting card is the worksheet of GameState's CurrentNotebookCode and CurrentSheetCode; the
// vocabulary viewer finds its own (the notebook's "F07" worksheet of the active unit and lesson).
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class Scenes
{
	static partial void RegisterCards()
	{
		SceneManager.Register(UtilitiesViewers.kScenePuzzle, Puzzle);
		SceneManager.Register(UtilitiesViewers.kSceneContar, Contar);
		SceneManager.Register(UtilitiesViewers.kSceneVocabulario, Vocabulario);
	}

	/** PuzzleDraggableScript finds its controller by this name. */
	static void Puzzle()
	{
		SelectCard();
		Viewer<PuzzleScript>("SeleccionArrastreController");
	}

	/** A camera for the cells' touches, and the palette of digits 0 to 9 along the bottom. */
	static void Contar()
	{
		SelectCard();
		new GameObject("MainCamera").AddComponent<Camera>();
		ContarScript contar = Viewer<ContarScript>("ContarController");
		contar.sprBackground = Background("sprBackground").GetComponent<tk2dSprite>();
		contar.audioSourceNumeros = new GameObject("audioNumeros").AddComponent<AudioSource>();
		GameObject template = (GameObject)Resources.Load("Prefabs/Viewer/PrefabNumeroArrastreContar");
		for (int i = 0; i < 10; i++)
		{
			GameObject digit = Object.Instantiate(template);
			digit.name = "Numero" + i;
			digit.AddComponent<BoxCollider>().size = new Vector3(60, 60, 1);
			digit.GetComponent<PrefabNumeroArrastreContarScript>().contarController = contar;
			digit.GetComponent<PrefabNumeroArrastreContarScript>().showWithNumberAndPosition(i, new Vector3(152 + 80 * i, 60, 0));
			contar.listNumeros.Add(digit);
		}
	}

	static void Vocabulario()
	{
		VocabularyScript vocabulary = Viewer<VocabularyScript>("VocabularioController");
		vocabulary.sprBackground = Background("sprBackground").GetComponent<tk2dSprite>();
		vocabulary.txtTitulo = new GameObject("txtTitulo").AddComponent<tk2dTextMesh>();
		vocabulary.txtTitulo.transform.position = new Vector3(512, 740, 0);
		vocabulary.sprFranjaSuperior = new GameObject("sprFranjaSuperior").AddComponent<tk2dSprite>();
		vocabulary.sprFranjaSuperior.transform.position = new Vector3(512, 740, 0);
	}
}
