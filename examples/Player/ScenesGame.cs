// The listening game (JuegoPreludi1Scene) and the prize splash (NewPrizeSplashScript).
// The game: a screen-space canvas (world = screen pixels, its centre at the screen's centre) with
// the panel "pestanyaEfecto" that grows in, holding the tab and title, the three level tabs, the
// five slots "placeholder0".."placeholder4" (at x 212, 362, 512, 662, 812, y 484 on the screen),
// the play and check buttons and the two option rows; the success panel "exito" (hidden), the fail
// and success sounds, and the option template "prefabArrastrable" (inactive). The cards are blank
// sprites with 1 s clips of the same name: six in instumentos1, eight in instrumentos2.
// The prize splash: "NewPrizeSplash" with its box "sprCaja" (holding the prize item) and its
// "backgroundLayer", three texts as the scene has them (not Spanish) and the show/hide sounds.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Scenes
{
	static partial void RegisterGame()
	{
		SceneManager.Register("JuegoPreludi1Scene", JuegoPreludi1Scene);
		SceneManager.Register("NewPrizeSplashScript", NewPrizeSplash);
	}

	static Sprite BlankSprite(string name, int width, int height)
	{
		Sprite sprite = Sprite.Create(new Texture2D(width, height), new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
		sprite.name = name;
		return sprite;
	}

	static AudioSource Sound(GameObject go, string clip)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = AudioClip.Create(clip, 8000, 1, 8000, false);
		return source;
	}

	static Text Label(string name, Transform parent)
	{
		return UI(name, parent, 200, 40).AddComponent<Text>();
	}

	static Image Picture(string name, Transform parent, float x, float y, float width, float height)
	{
		GameObject go = UI(name, parent, width, height);
		go.transform.localPosition = new Vector3(x, y, 0);
		return go.AddComponent<Image>();
	}

	static List<cartaJuego> Cards(params string[] names)
	{
		var cards = new List<cartaJuego>();
		foreach (string name in names)
			cards.Add(new cartaJuego { img = BlankSprite(name, 80, 80), sndClip = AudioClip.Create(name, 8000, 1, 8000, false) });
		return cards;
	}

	/** A slot or an option: its background, its picture "instrumento" and its sound. */
	static PlaceholderJuegoPreludiScript Slot(GameObject go, ControllerJuegoPreludiScript game, bool arrastrar)
	{
		go.AddComponent<Image>();
		var slot = go.AddComponent<PlaceholderJuegoPreludiScript>();
		slot.instrumento = Picture("instrumento", go.transform, 0, 0, 80, 80);
		slot.sonido = go.AddComponent<AudioSource>();
		slot.parent = game;
		slot.arrastrar = arrastrar;
		return slot;
	}

	static void JuegoPreludi1Scene()
	{
		GameObject canvas = UI("Canvas", null, Screen.width, Screen.height);
		canvas.transform.position = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		var game = canvas.AddComponent<ControllerJuegoPreludiScript>();

		GameObject panel = UI("pestanyaEfecto", canvas.transform, 1000, 700);
		panel.transform.localScale = new Vector3(0, 0, 1);
		game.pestanyaEfecto = panel;
		game.pestanyaImg = Picture("pestanya", panel.transform, 0, 300, 400, 60);
		game.tituloTxt = Label("tituloTxt", game.pestanyaImg.transform);
		game.pestanyaFacil = Picture("pestanyaFacil", panel.transform, -200, 230, 180, 50);
		game.facilTxt = Label("facilTxt", game.pestanyaFacil.transform);
		game.pestanyaMed = Picture("pestanyaMed", panel.transform, 0, 230, 180, 50);
		game.medTxt = Label("medTxt", game.pestanyaMed.transform);
		game.pestanyaSup = Picture("pestanyaSup", panel.transform, 200, 230, 180, 50);
		game.supTxt = Label("supTxt", game.pestanyaSup.transform);

		game.placeholders = new List<GameObject>();
		for (int i = 0; i < 5; i++)
		{
			GameObject slot = UI("placeholder" + i, panel.transform, 140, 140);
			slot.transform.localPosition = new Vector3(-300 + 150 * i, 100, 0);
			Slot(slot, game, false);
			game.placeholders.Add(slot);
		}
		game.interroganteSpr = BlankSprite("interrogante", 60, 60);

		game.reproducirFondo = Picture("reproducir", panel.transform, -150, -20, 200, 60);
		game.reproducirSnd = Picture("reproducirSnd", game.reproducirFondo.transform, -70, 0, 40, 40);
		game.reproducirTxt = Label("reproducirTxt", game.reproducirFondo.transform);
		game.corregirBtn = Picture("corregirBtn", panel.transform, 150, -20, 200, 60).gameObject;
		game.corregirTxt = Label("corregirTxt", game.corregirBtn.transform);
		game.Thumnailcontainer1 = UI("Thumnailcontainer1", panel.transform, 900, 110);
		game.Thumnailcontainer1.transform.localPosition = new Vector3(0, -130, 0);
		game.Thumnailcontainer2 = UI("Thumnailcontainer2", panel.transform, 900, 110);
		game.Thumnailcontainer2.transform.localPosition = new Vector3(0, -250, 0);

		game.exito = Picture("exito", canvas.transform, 0, 0, 600, 400).gameObject;
		game.volverAJugarTxt = Label("volverAJugarTxt", game.exito.transform);
		game.siTxt = Label("siTxt", game.exito.transform);
		game.exito.SetActive(false);
		game.falloLetra = Sound(new GameObject("falloLetra"), "fallo");
		game.falloLetra.transform.SetParent(canvas.transform, false);
		game.superAcierto = Sound(new GameObject("superAcierto"), "acierto");
		game.superAcierto.transform.SetParent(canvas.transform, false);

		// The option template, as the prefab: dragged copies of it fill the slots.
		GameObject option = UI("prefabArrastrable", null, 100, 100);
		Slot(option, game, true);
		option.SetActive(false);
		game.prefabArrastrable = option;
		game.arrastrables = new List<GameObject>();

		game.instumentos1 = Cards("tambor", "pandero", "maracas", "triangulo", "claves", "cascabeles");
		game.instrumentos2 = Cards("piano", "guitarra", "violin", "flauta", "trompeta", "arpa", "clarinete", "timbal");
	}

	static void NewPrizeSplash()
	{
		var splash = new GameObject("NewPrizeSplash").AddComponent<NewPrizeSplashScript>();
		GameObject background = new GameObject("backgroundLayer");
		background.AddComponent<tk2dSprite>();
		background.transform.SetParent(splash.transform, false);
		GameObject caja = new GameObject("sprCaja");
		caja.AddComponent<tk2dSprite>();
		caja.transform.SetParent(splash.transform, false);

		splash.txtTitle = new GameObject("txtTitle").AddComponent<tk2dTextMesh>();
		splash.txtDescription = new GameObject("txtDescription").AddComponent<tk2dTextMesh>();
		splash.txtDescription2 = new GameObject("txtDescription2").AddComponent<tk2dTextMesh>();
		splash.txtTitle.text = "New prize!";
		splash.txtDescription.text = "New piece of clothing unlocked.";
		splash.txtDescription2.text = "Go and try it on!";
		foreach (tk2dTextMesh text in new[] { splash.txtTitle, splash.txtDescription, splash.txtDescription2 })
			text.transform.SetParent(caja.transform, false);
		splash.audioSourceShow = Sound(new GameObject("audioSourceShow"), "premioShow");
		splash.audioSourceShow.transform.SetParent(splash.transform, false);
		splash.audioSourceHide = Sound(new GameObject("audioSourceHide"), "premioHide");
		splash.audioSourceHide.transform.SetParent(splash.transform, false);

		// The prize in the box: its lock and its picture.
		var prize = new GameObject("prizeItem").AddComponent<PrizeItemScript>();
		prize.transform.SetParent(caja.transform, false);
		prize.goCandado = new GameObject("candado");
		prize.goCandado.transform.SetParent(prize.transform, false);
		prize.goPrize = new GameObject("prenda");
		prize.goPrize.transform.SetParent(prize.transform, false);
		prize.audioSourceShow = prize.gameObject.AddComponent<AudioSource>();
	}
}
