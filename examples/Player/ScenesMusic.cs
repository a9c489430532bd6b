// The music screens: the score with pictures ("ImagenPentagramaScene"), the orchestra
// ("Tipo5Scene"), the staff screen ("PentagramaScene"), and the overlays under their scripts'
// names: the picture slideshow ("ImagenesActivityScript"), the metronome ("MentonomoScript") and
// the legend ("LeyendaScript"). Each tab template is an inactive child beside which the screen
// puts its tabs. When a screen is started on its own, the age and language (when no language is
// set) come from the first <age>_<language> folder of the data, and GameData from <d>/ejercicios.json ("canciones"): the
// first song of type 1 (score), 5 (orchestra), or with "fondos" and no "pistas" (slideshow).
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// A registered name is what SceneManager.LoadScene takes. The three overlays go under their
	/// scripts' names rather than their builders' names, so loading "ImagenesActivityScript" runs
	/// ImagenesActivityScene.
	/// </summary>
	static partial void RegisterMusic()
	{
		SceneManager.Register("ImagenPentagramaScene", ImagenPentagramaScene);
		SceneManager.Register("Tipo5Scene", Tipo5Scene);
		SceneManager.Register("ImagenesActivityScript", ImagenesActivityScene);
		SceneManager.Register("MentonomoScript", MentonomoScene);
		SceneManager.Register("LeyendaScript", LeyendaScene);
		SceneManager.Register("PentagramaScene", PentagramaScene);
	}

	/** The age and language that the screens read their data by, when no earlier scene chose them. */
	static void MusicUser()
	{
		// Does nothing once a language is set, so a language chosen earlier keeps its age too. A
		// missing data folder leaves both values untouched.
		GameState state = GameState.Instance;
		if (state.ActiveUserLanguaje == null && Directory.Exists(Application.persistentDataPath))
		{
			// Folders are tried in name order and the first match wins: with "3_en" and "5_es"
			// present, the result is age 3 and language "en".
			foreach (string dir in Directory.GetDirectories(Application.persistentDataPath).OrderBy(d => d))
			{
				// The name must be digits, an underscore, then word characters, which may include
				// more underscores: "4_es_ES" gives age 4 and language "es_ES", while "music" or
				// "4-es" is skipped.
				Match m = Regex.Match(Path.GetFileName(dir), @"^(\d+)_(\w+)$");
				if (!m.Success) continue;
				state.ActiveUserAge = int.Parse(m.Groups[1].Value);
				state.ActiveUserLanguaje = m.Groups[2].Value;
				break;
			}
		}
	}

	/** The song a song screen cannot start without, when no earlier scene chose it. */
	static void MusicSongData(string tipo)
	{
		// Runs first so the file path below uses the age and language it may set.
		MusicUser();
		GameState state = GameState.Instance;
		// A song already chosen by an earlier scene is kept as it is.
		if (state.GameData != null) return;
		// With age 4 and language "es" the file is persistentDataPath + "/4_es/ejercicios.json".
		// When that file is absent, the scene is built with GameData still null.
		string file = Application.persistentDataPath + "/" + state.ActiveUserAge + "_" + state.ActiveUserLanguaje + "/ejercicios.json";
		if (!File.Exists(file)) return;
		// The root must be a JSON object whose "canciones" is also an object, or the casts throw.
		// Its values are the songs, tried in the order the dictionary enumerates them.
		IDictionary canciones = (IDictionary)((IDictionary)MiniJSON.Json.Deserialize(File.ReadAllText(file)))["canciones"];
		foreach (IDictionary song in canciones.Values)
			if (tipo == null ? song.Contains("fondos") && !song.Contains("pistas") : tipo.Equals(song["tipo"]))
			{
				// The first match ends the search; if no song matches, GameData stays null.
				state.GameData = song;
				return;
			}
	}

	/// <summary>
	/// Calls UI and adds one component, returning the component so a field can take it directly.
	/// </summary>
	static T MusicUI<T>(string name, Transform parent, float width = 100, float height = 100) where T : Component
	{
		return UI(name, parent, width, height).AddComponent<T>();
	}

	static Sprite MusicSprite(string name)
	{
		// A 2 × 2 blank picture where only the name matters, because Show prints an Image's sprite
		// name, e.g. "image btnPlay".
		Sprite sprite = Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f));
		sprite.name = name;
		return sprite;
	}

	static void ImagenPentagramaScene()
	{
		// The type is passed as a string because the match below uses string.Equals.
		MusicSongData("1");
		GameObject canvas = UI("ImagenPentagrama", null, Screen.width, Screen.height);
		var script = canvas.AddComponent<ImagenPentagramaScript>();
		script.audio = canvas.AddComponent<AudioSource>();
		script.pintado = UI("pintado", canvas.transform, Screen.width, Screen.height);
		script.pestanyaEfecto = UI("pestanyaEfecto", canvas.transform, 1800, 1100);
		Transform panel = script.pestanyaEfecto.transform;
		script.pestanyaImagen = MusicUI<RawImage>("pestanyaImagen", panel, 1800, 80);
		script.tituloCancion = MusicUI<Text>("tituloCancion", panel, 800, 60);
		script.subTitulo = MusicUI<Text>("subTitulo", panel, 800, 40);
		script.fondoImagen = MusicUI<RawImage>("fondoImagen", panel, 1772, 900);
		// "pestanyas" is made inline only as the template's parent; no field holds it.
		GameObject tab = UI("pestanya", UI("pestanyas", panel, 1800, 80).transform, 200, 80);
		var pestanya = tab.AddComponent<PestanyaImagenPentagramaScript>();
		pestanya.pestanyaImg = tab.AddComponent<Image>();
		pestanya.tituloPestanya = MusicUI<Text>("titulo", tab.transform, 200, 60);
		pestanya.parent = script;
		tab.SetActive(false);
		script.pestanyaPrefab = tab;
		// The button and slider live under audioTool, unlike the orchestra screen's, which sit
		// directly on the panel.
		script.audioTool = UI("audioTool", panel, 1772, 100);
		script.btnPlay = MusicSprite("btnPlay");
		script.btnPause = MusicSprite("btnPause");
		script.batonPlay = MusicUI<Image>("batonPlay", script.audioTool.transform, 80, 80);
		// The button starts on the play sprite; the pause sprite is only kept in a field.
		script.batonPlay.sprite = script.btnPlay;
		script.slider = MusicUI<Slider>("slider", script.audioTool.transform, 1500, 40);
	}

	static void Tipo5Scene()
	{
		MusicSongData("5");
		GameObject canvas = UI("Orquesta", null, Screen.width, Screen.height);
		var script = canvas.AddComponent<OrquestaScript>();
		script.pintado = UI("pintado", canvas.transform, Screen.width, Screen.height);
		script.pestanyaEfecto = UI("pestanyaEfecto", canvas.transform, 1800, 1100);
		Transform panel = script.pestanyaEfecto.transform;
		script.pestanya = MusicUI<RawImage>("pestanya", panel, 1800, 80);
		script.pestanyacolor = MusicUI<RawImage>("pestanyacolor", panel, 1800, 20);
		script.tituloCancion = MusicUI<Text>("tituloCancion", panel, 800, 60);
		script.subTitulo = MusicUI<Text>("subTitulo", panel, 800, 40);
		script.fondoImagen = MusicUI<RawImage>("fondoImagen", panel, 1690, 880);
		// Each orchestra tab carries its own AudioSource, which the score screen's tabs do not.
		GameObject tab = UI("parte", UI("partes", panel, 1800, 80).transform, 200, 80);
		var parte = tab.AddComponent<PestanyaOrquestaScript>();
		tab.AddComponent<Image>();
		parte.audioSrc = tab.AddComponent<AudioSource>();
		parte.tituloPestanya = MusicUI<Text>("titulo", tab.transform, 200, 60);
		parte.parent = script;
		tab.SetActive(false);
		script.pestanyaPrefab = tab;
		script.btnPlay = MusicSprite("btnPlay");
		script.btnPause = MusicSprite("btnPause");
		script.batonPlay = MusicUI<Image>("batonPlay", panel, 80, 80);
		script.batonPlay.sprite = script.btnPlay;
		script.slider = MusicUI<Slider>("slider", panel, 1500, 40);
	}

	static void ImagenesActivityScene()
	{
		// A null type selects the slideshow song instead of matching a "tipo".
		MusicSongData(null);
		GameObject canvas = UI("ImagenesActivity", null, Screen.width, Screen.height);
		var script = canvas.AddComponent<ImagenesActivityScript>();
		script.pestanyaEfecto = UI("pestanyaEfecto", canvas.transform, 1800, 1200);
		Transform panel = script.pestanyaEfecto.transform;
		script.pestanyaImagen = MusicUI<RawImage>("pestanyaImagen", panel, 1800, 80);
		script.tituloCancion = MusicUI<Text>("tituloCancion", panel, 800, 60);
		script.subTitulo = MusicUI<Text>("subTitulo", panel, 800, 40);
		script.indicador = MusicUI<Text>("indicador", panel, 200, 40);
		script.fondoImagen = MusicUI<RawImage>("fondoImagen", panel, 1706, 1116);
		// The two arrows are kept as GameObjects, not as their Images.
		script.botonePre = MusicUI<Image>("botonePre", panel, 80, 80).gameObject;
		script.botonNext = MusicUI<Image>("botonNext", panel, 80, 80).gameObject;
	}

	/** Off at 60 ("Andante"), the slider at 10 of the 39 tempos, a 0.05 s tick. */
	static void MentonomoScene()
	{
		// Sets only the age and language; this screen reads no song.
		MusicUser();
		GameObject canvas = UI("Mentonomo", null, Screen.width, Screen.height);
		var script = canvas.AddComponent<MentonomoScript>();
		script.sound = canvas.AddComponent<AudioSource>();
		// 2205 samples at 44100 Hz last 2205 / 44100 = 0.05 s.
		script.sound.clip = AudioClip.Create("tick", 2205, 1, 44100, false);
		script.metronomoScreen = UI("metronomoScreen", canvas.transform, 800, 1000);
		Transform screen = script.metronomoScreen.transform;
		script.pestanyaSup = MusicUI<RawImage>("pestanyaSup", screen, 800, 60);
		script.pestanyaInf = MusicUI<RawImage>("pestanyaInf", screen, 800, 60);
		script.metronomoTxt = MusicUI<Text>("metronomoTxt", screen, 400, 60);
		script.onBtn = MusicUI<Image>("onBtn", screen, 120, 60).gameObject;
		script.activoTxt = MusicUI<Text>("activoTxt", script.onBtn.transform, 120, 60);
		// The on button starts hidden while the off button stays shown, matching the off state.
		script.onBtn.SetActive(false);
		script.offBtn = MusicUI<Image>("offBtn", screen, 120, 60).gameObject;
		script.inactivoTxt = MusicUI<Text>("inactivoTxt", script.offBtn.transform, 120, 60);
		script.luzActive = MusicUI<Image>("luzActive", screen, 40, 40).gameObject;
		script.luzActive2 = MusicUI<Image>("luzActive2", screen, 40, 40).gameObject;
		// The light is active but scaled to zero, so Show lists it together with its zero scale.
		script.luzActive2.transform.localScale = Vector3.zero;
		script.aguja = MusicUI<Image>("aguja", screen, 20, 400).gameObject;
		script.dial = MusicUI<Text>("dial", screen, 200, 80);
		script.name = MusicUI<Text>("name", screen, 300, 60);
		script.name.text = "Andante";
		script.sliderOp = MusicUI<Slider>("sliderOp", screen, 600, 40);
		// The slider's minimum is left at its default, so values 0 to 38 give the 39 positions.
		script.sliderOp.maxValue = 38;
		script.sliderOp.value = 10;
	}

	/** The legend: a tab and a background sprite per age (1 to 6), and three sections of labels, hidden. */
	static void LeyendaScene()
	{
		MusicUser();
		GameObject canvas = UI("Leyenda", null, Screen.width, Screen.height);
		var script = canvas.AddComponent<LeyendaScript>();
		script.fondo = MusicUI<Image>("fondo", canvas.transform, 1800, 1200);
		script.pestanya = MusicUI<Image>("pestanya", script.fondo.transform, 1800, 80);
		// List index 0 holds the sprites for age 1, so "pestanya6" and "fondo6" sit at index 5.
		script.penstanyas = Enumerable.Range(1, 6).Select(i => MusicSprite("pestanya" + i)).ToList();
		script.fondos = Enumerable.Range(1, 6).Select(i => MusicSprite("fondo" + i)).ToList();
		script.par1 = UI("par1", script.fondo.transform, 1700, 1000);
		script.part2 = UI("part2", script.fondo.transform, 1700, 1000);
		script.part3 = UI("part3", script.fondo.transform, 1700, 1000);
		// Each label goes in the section of its suffix (none: the first), the title on the background.
		foreach (FieldInfo f in typeof(LeyendaScript).GetFields().Where(f => f.FieldType == typeof(Text)))
		{
			// tituloTxt is tested first. For any other field the last character decides, so a name
			// ending in "12" would also go to part2.
			Transform parent = f.Name == "tituloTxt" ? script.fondo.transform
				: f.Name.EndsWith("2") ? script.part2.transform : f.Name.EndsWith("3") ? script.part3.transform : script.par1.transform;
			f.SetValue(script, MusicUI<Text>(f.Name, parent, 300, 40));
		}
		// The sections are hidden only after their labels are made under them, so Show lists none
		// of those labels.
		script.par1.SetActive(false);
		script.part2.SetActive(false);
		script.part3.SetActive(false);
	}

	static void PentagramaScene()
	{
		MusicUser();
		GameObject canvas = UI("Pentagrama", null, Screen.width, Screen.height);
		// The staff screen's script gets only its title field from the scene.
		canvas.AddComponent<PentagramaScript>().titulo = MusicUI<Text>("titulo", canvas.transform, 800, 60);
		GameObject menu = UI("menuButton", canvas.transform, 120, 120);
		var button = menu.AddComponent<ButtonController>();
		// The background Image sits on the button object itself, and franja is a thin 120 × 10
		// strip inside it.
		button.colorFondo = menu.AddComponent<Image>();
		button.franja = MusicUI<RawImage>("franja", menu.transform, 120, 10);
	}
}
