// The on-screen keyboard (alone under its script's name, and in the viewers that type), the
// crossword viewer (Crucigrama) and the text viewer (Texto). The card is the worksheet of
// GameState's CurrentNotebookCode and CurrentSheetCode, as in the other viewers' scenes.
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class Scenes
{
	static partial void RegisterWords()
	{
		SceneManager.Register("KeyboardScript", () => { new GameObject("tk2dCamera").AddComponent<tk2dCamera>(); Keyboard(); });
		SceneManager.Register(UtilitiesViewers.kSceneCrucigrama, Crucigrama);
		SceneManager.Register(UtilitiesViewers.kSceneTexto, Texto);
	}

	/** The keyboard's own atlas (part of the application, not of the downloaded content). */
	const string kKeyboardAtlas = "size 256 256\nname tecla\nframe 0 0 64 64\nname tecla_act\nframe 64 0 64 64\nname tecla_shift\nframe 128 0 96 64\nname tecla_shift_act\nframe 128 64 96 64\n";

	/**
	 * The keyboard: its layer waits below the screen (show slides it up 877) with one key a letter
	 * ("Key_a", label upper-case as the keyboard starts), the accent and diaeresis keys
	 * ("Key_acento", "Key_dieresis"), delete ("Key_borrar", sends "") and enter ("Key_enter"), and
	 * the shift button ("Key_shift", its click is blockMayusc). A key's click is keyPressed with its
	 * item. The layer's collider covers the keys' area behind them: a tap there goes to
	 * backgroundClick, then layerClick, and reaches nothing beneath the keyboard.
	 */
	static KeyboardScript Keyboard()
	{
		tk2dSpriteCollectionData atlas = tk2dSpriteCollectionData.CreateFromTexturePacker(tk2dSpriteCollectionSize.PixelsPerMeter(1), kKeyboardAtlas, null);
		var keyboard = new GameObject("Keyboard").AddComponent<KeyboardScript>();
		keyboard.audioSourceKeyboard = keyboard.gameObject.AddComponent<AudioSource>();
		keyboard.layer = new GameObject("layer");
		keyboard.layer.transform.SetParent(keyboard.transform, false);
		keyboard.layer.transform.localPosition = new Vector3(512, -560, 0);
		BoxCollider area = keyboard.layer.AddComponent<BoxCollider>();
		area.size = new Vector3(900, 204, 1);
		area.center = new Vector3(2, 30, 1);
		Click(keyboard.layer.AddComponent<tk2dUIItem>(), keyboard.gameObject, "layerClick").SendMessageOnDownMethodName = "backgroundClick";

		string[] rows = { "qwertyuiop", "asdfghjklñ", "zxcvbnm" };
		for (int r = 0; r < rows.Length; r++)
			for (int i = 0; i < rows[r].Length; i++)
			{
				Keyboard_Key_Script key = Key(keyboard, atlas, "Key_" + rows[r][i], rows[r][i].ToString(), new Vector3(-320 + 70 * i, 100 - 70 * r, 0));
				key.txtLetter.text = key.letter.ToUpper();
				keyboard.letrasArray.Add(key.txtLetter);
			}
		keyboard.acentoBtn = Key(keyboard, atlas, "Key_acento", "´", new Vector3(390, 30, 0)).gameObject;
		keyboard.dieresisBtn = Key(keyboard, atlas, "Key_dieresis", "¨", new Vector3(390, -40, 0)).gameObject;
		Key(keyboard, atlas, "Key_borrar", "", new Vector3(420, 100, 0)).txtLetter.text = "borrar";
		Key(keyboard, atlas, "Key_enter", "enter", new Vector3(300, -40, 0)).txtLetter.text = "enter";

		keyboard.shiftBtn = new GameObject("Key_shift");
		keyboard.shiftBtn.transform.SetParent(keyboard.layer.transform, false);
		keyboard.shiftBtn.transform.localPosition = new Vector3(-400, -40, 0);
		keyboard.shiftBtn.AddComponent<tk2dSprite>().SetSprite(atlas, "tecla_shift_act");
		keyboard.shiftBtn.AddComponent<BoxCollider>().size = new Vector3(96, 64, 1);
		Click(keyboard.shiftBtn.AddComponent<tk2dUIItem>(), keyboard.gameObject, "blockMayusc");
		return keyboard;
	}

	static Keyboard_Key_Script Key(KeyboardScript keyboard, tk2dSpriteCollectionData atlas, string name, string letter, Vector3 position)
	{
		var go = new GameObject(name);
		go.transform.SetParent(keyboard.layer.transform, false);
		go.transform.localPosition = position;
		go.AddComponent<tk2dSprite>().SetSprite(atlas, "tecla");
		go.AddComponent<BoxCollider>();
		Click(go.AddComponent<tk2dUIItem>(), keyboard.gameObject, "keyPressed");
		var key = go.AddComponent<Keyboard_Key_Script>();
		key.letter = letter;
		key.keyboardController = keyboard;
		key.txtLetter = new GameObject("txtLetter").AddComponent<tk2dTextMesh>();
		key.txtLetter.transform.SetParent(go.transform, false);
		key.txtLetter.text = letter;
		keyboard.listKeys.Add(go);
		return key;
	}

	/** What the item's click sends, and to whom, as the scene sets it. */
	static tk2dUIItem Click(tk2dUIItem item, GameObject target, string method)
	{
		item.sendMessageTarget = target;
		item.SendMessageOnReleaseMethodName = method;
		return item;
	}

	static AudioSource SoundUnder(string name, Transform parent)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent, false);
		return go.AddComponent<AudioSource>();
	}

	/** The crossword: its pages' container is the one the viewer scrolls over the keyboard. */
	static void Crucigrama()
	{
		SelectCard();
		CrucigramaScript crucigrama = Viewer<CrucigramaScript>("CrucigramaController");
		crucigrama.keyboardController = Keyboard();
		crucigrama.audioSourceCountDown = SoundUnder("audioCountDown", crucigrama.transform);
		crucigrama.audioSourceResalte = SoundUnder("audioResalte", crucigrama.transform);
		crucigrama.containerCrucigrama = GameObject.Find(ViewerController.kPagesContainerName);
	}

	/** The text viewer: a background, the check button (its click is corregirPalabras) and the keyboard. */
	static void Texto()
	{
		SelectCard();
		TextoScript texto = Viewer<TextoScript>("TextoController");
		texto.keyboardController = Keyboard();
		texto.sprBackground = Background("sprBackground");
		texto.btnCorregir = new GameObject("btnCorregir");
		texto.btnCorregir.transform.position = new Vector3(900, 80, 0);
		texto.btnCorregir.AddComponent<BoxCollider>().size = new Vector3(160, 60, 1);
		Click(texto.btnCorregir.AddComponent<tk2dUIItem>(), texto.gameObject, "corregirPalabras");
		texto.btnCorregir.SetActive(false);
		texto.containerPage = GameObject.Find(ViewerController.kPagesContainerName);
		texto.audioSourceResalte = SoundUnder("audioResalte", texto.transform);
	}
}
