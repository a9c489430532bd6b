/*
 * Checks the music activity screens: a score whose pictures follow the playing track, an orchestra
 * of parts, a slideshow, a metronome, a legend and the staff screen. Data writes an age folder
 * with a messages plist built from Keys, three pictures and three tracks, and it sets age,
 * language and unit on GameState. Song parses a JSON song into GameState.GameData. The tests call
 * these before Player.Start, then drive the scene with Player commands and timed waits.
 */
using System.Collections;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MusicTests
{
	/// <summary>
	/// Pairs of key=text are split on ';' and then on '=', so no text may hold either sign; each
	/// pair becomes one message with its Spanish text.
	/// </summary>
	const string Keys = "leyendaTxt=Leyenda;metronomoTxt3=Metrónomo;juegoTxt3=Juego;retrocederTxt=Retroceder;zoomTxt=Zoom;avanzarTxt=Avanzar;"
		+ "danzaTxt=Danza;ampliacionTxt=Ampliación;musicogramasTxt=Musicogramas;pintarTxt=Pautado;acompnayamientosTxt=Acompañamientos;"
		+ "karaokePartituraTxt=Karaoke partitura;karaokeTxt=Karaoke;lectorNotasTxt=Lector de notas;pentagramaTxt=Pentagrama;"
		+ "activoTxt=Activo;inactivoTxt=Inactivo;metronomoTxt=Metrónomo";

	/** <data>/<age>_ES with the messages, three pictures (1000x500, 100x200, 300x300) and three tracks (3 s, 2 s, 1.5 s). */
	static string Data(TestWorld world, int age = 3)
	{
		string d = Path.Combine(world.DataPath, age + "_ES");
		Directory.CreateDirectory(d);
		// The root dict holds a Messages array of dicts, each with a key string and an ES string.
		var plist = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?><plist version=\"1.0\"><dict><key>Messages</key><array>");
		foreach (string[] kv in Keys.Split(';').Select(k => k.Split('=')))
			plist.Append("<dict><key>key</key><string>" + kv[0] + "</string><key>ES</key><string>" + kv[1] + "</string></dict>");
		// Appending the builder to a string uses its text; the closing tags end the array, the
		// root dict and the plist.
		File.WriteAllText(Path.Combine(d, "LocalizedMessages.plist"), plist + "</array></dict></plist>");
		// The wide, tall and square pictures can be told apart by the size the screen gives them.
		Png(Path.Combine(d, "p0.png"), 1000, 500);
		Png(Path.Combine(d, "p1.png"), 100, 200);
		Png(Path.Combine(d, "p2.png"), 300, 300);
		// The lengths of 3, 2 and 1.5 s tell which clip a screen has loaded.
		Wav(Path.Combine(d, "pista a.wav"), 3f);
		Wav(Path.Combine(d, "pista2.wav"), 2f);
		Wav(Path.Combine(d, "piano.wav"), 1.5f);
		GameState.Instance.ActiveUserAge = age;
		GameState.Instance.ActiveUserLanguaje = "ES";
		GameState.Instance.ActiveUserUnit = -1;
		return d;
	}

	/// <summary>
	/// The cast needs a JSON object at the top; in the songs below, fondos keys are times in
	/// seconds, and pistas map a tab title to a file.
	/// </summary>
	static void Song(string json) { GameState.Instance.GameData = (IDictionary)MiniJSON.Json.Deserialize(json); }

	static void Png(string path, int w, int h) { File.WriteAllBytes(path, TestWorld.Png(w, h)); }

	static void Wav(string path, float seconds) { File.WriteAllBytes(path, TestWorld.Wav(seconds)); }

	static T Get<T>(string path) where T : Component { return Player.Find(path).GetComponent<T>(); }
	/// <summary>
	/// Rounds the RectTransform's size to whole pixels, as in 1712x856.
	/// </summary>
	static string Size(string path) { Vector2 s = ((RectTransform)Player.Find(path).transform).sizeDelta; return System.Math.Round(s.x) + "x" + System.Math.Round(s.y); }
	/// <summary>
	/// A loaded picture is named after its fondos key, not after its file: p1.png under key 1 reads
	/// "1 100x200".
	/// </summary>
	static string Picture(string path) { Texture t = Get<RawImage>(path).texture; return t.name + " " + t.width + "x" + t.height; }

	[Fact]
	public void ScoreShowsEachPictureAsItsTimePassesSeeksResetsAndSwitchesTracks()
	{
		using (var world = new TestWorld())
		{
			Data(world);
			Song("{\"titulo\":\"Cancion\",\"subTitulo\":\"Sub\",\"fondos\":{\"0\":\"p0.png\",\"1\":\"p1.png\",\"2\":\"p2.png\"},\"pistas\":{\"Pista 1\":\"pista a.wav\",\"Pista 2\":\"pista2.wav\"}}");
			Player.Start("ImagenPentagramaScene");
			Player.Wait(0.6f);
			Assert.Equal("Cancion", Get<Text>("tituloCancion").text);
			Assert.Equal("Sub", Get<Text>("subTitulo").text);
			var tabs = Player.Find("pestanyas").GetComponentsInChildren<PestanyaImagenPentagramaScript>();
			Assert.Equal(new[] { "Pista 1", "Pista 2" }, tabs.Select(t => t.tituloPestanya.text));
			Assert.Equal("0 1000x500", Picture("fondoImagen"));
			// The wide picture keeps its 2:1 shape at 1712x856; the tall one later keeps the
			// height, so it is 856 × 100 / 200 = 428 wide.
			Assert.Equal("1712x856", Size("fondoImagen"));
			var audio = Get<AudioSource>("ImagenPentagrama");
			Assert.Equal(3f, audio.clip.length, 3);

			Player.Execute("call ImagenPentagrama ImagenPentagramaScript.tooglePlay");
			// At 1.1 s key 1 has passed, so p1 shows; by 2.1 s key 2 has passed, so p2 shows.
			Player.Wait(1.1f);
			Assert.Equal("1 100x200", Picture("fondoImagen"));
			Assert.Equal("428x856", Size("fondoImagen"));
			// The slider follows the played share of the 3 s track, to one decimal.
			Assert.Equal(audio.time / 3f, Get<Slider>("slider").value, 1);
			Player.Wait(1f);
			Assert.Equal("2 300x300", Picture("fondoImagen"));

			// Seeking back to a tenth shows picture "0" again.
			Player.Execute("set slider Slider.value 0.1");
			Player.Execute("call ImagenPentagrama ImagenPentagramaScript.onUp");
			Player.Wait(Player.Step);
			Assert.Equal("0 1000x500", Picture("fondoImagen"));
			// Once the track has ended, the slider is back at 0 and the button shows play again.
			Player.Wait(3f);
			Assert.False(audio.isPlaying);
			Assert.Equal(0f, Get<Slider>("slider").value);
			Assert.Equal("btnPlay", Get<Image>("batonPlay").sprite.name);

			// Loading the second tab's track swaps in the 2 s clip, whitens that tab and tints the
			// other.
			tabs[1].loadThisSong();
			Player.Wait(Player.Step);
			Assert.Equal(2f, audio.clip.length, 3);
			Assert.Equal(Color.white, tabs[1].pestanyaImg.color);
			Assert.Equal(0.467f, tabs[0].pestanyaImg.color.r, 3);

			Player.Execute("call ImagenPentagrama ImagenPentagramaScript.closeActivityLineat");
			// Closing removes the activity within 0.8 s.
			Player.Wait(0.8f);
			Assert.Null(Player.Find("ImagenPentagrama"));
		}
	}

	[Fact]
	public void ScoreWithOneTrackLoadsItWithNoTab()
	{
		using (var world = new TestWorld())
		{
			Data(world);
			Song("{\"titulo\":\"T\",\"subTitulo\":\"S\",\"fondos\":{\"0\":\"p2.png\",\"0.5\":\"p1.png\"},\"pistas\":{\"Unica\":\"piano.wav\"}}");
			Player.Start("ImagenPentagramaScene");
			Player.Wait(Player.Step);
			// With a single track no tab is made and that track is loaded straight away.
			Assert.Empty(Player.Find("pestanyas").GetComponentsInChildren<PestanyaImagenPentagramaScript>());
			Assert.Equal(1.5f, Get<AudioSource>("ImagenPentagrama").clip.length, 3);
			Assert.True(Player.Find("audioTool").activeSelf);

			// A time with a dot decimal reads the same under a comma locale.
			TestWorld.WithCommaDecimals(() =>
			{
				Player.Execute("call ImagenPentagrama ImagenPentagramaScript.tooglePlay");
				// By 0.7 s key "0.5" has passed; it is read as half a second even under comma
				// decimals.
				Player.Wait(0.7f);
			});
			Assert.Equal("0.5 100x200", Picture("fondoImagen"));
		}
	}

	[Fact]
	public void OrchestraNamesItsTabsPlaysEachPartAloneAndStopsAll()
	{
		using (var world = new TestWorld())
		{
			Data(world);
			Song("{\"titulo\":\"Orquesta\",\"subTitulo\":\"Partes\",\"fondo\":\"p0.png\",\"fondos\":{\"0\":\"p1.png\"},"
				+ "\"pistas\":{\"v\":\"pista2.wav\",\"p\":\"piano.wav\"},\"nombres\":{\"v\":\"Violin\",\"p\":\"Piano\"}}");
			Player.Start("Tipo5Scene");
			Player.Wait(0.6f);
			Assert.Equal("Orquesta", Get<Text>("tituloCancion").text);
			// The shown picture comes from fondos key 0, not from fondo.
			Assert.Equal("0 100x200", Picture("fondoImagen"));
			var tabs = Player.Find("partes").GetComponentsInChildren<PestanyaOrquestaScript>();
			// Tab titles come from nombres, taken in the order of the pistas keys.
			Assert.Equal(new[] { "Violin", "Piano" }, tabs.Select(t => t.tituloPestanya.text));

			tabs[0].playThisSong();
			Player.Wait(0.5f);
			// Playing a part stops the one already playing.
			tabs[1].playThisSong();
			Player.Wait(0.5f);
			Assert.False(tabs[0].audioSrc.isPlaying);
			Assert.True(tabs[1].audioSrc.isPlaying);
			Assert.Equal("piano", tabs[1].audioSrc.clip.name);
			// desselec stops the part that is playing.
			Player.Execute("call Orquesta OrquestaScript.desselec");
			Assert.False(tabs[1].audioSrc.isPlaying);

			Player.Execute("call Orquesta OrquestaScript.closeActivityLineat");
			Player.Wait(0.8f);
			Assert.Null(Player.Find("Orquesta"));
		}
	}

	[Fact]
	public void SlideshowCountsAndPagesWithinItsEnds()
	{
		using (var world = new TestWorld())
		{
			Data(world);
			Song("{\"titulo\":\"Fotos\",\"subTitulo\":\"Tres\",\"fondos\":{\"0\":\"p0.png\",\"1\":\"p1.png\",\"2\":\"p2.png\"}}");
			Player.Start("ImagenesActivityScript");
			Assert.Equal("Fotos", Get<Text>("tituloCancion").text);
			// The counter reads the current picture and the total, counting from one.
			Assert.Equal("1 de 3", Get<Text>("indicador").text);
			// Prev is hidden on the first picture, and next is hidden on the last.
			Assert.False(Player.Find("botonePre").activeSelf);
			// The size keeps each picture's shape: 2:1 for p0 here and square for p2 below.
			Assert.Equal("1706x853", Size("fondoImagen"));
			Player.Execute("call ImagenesActivity ImagenesActivityScript.goNext");
			Player.Execute("call ImagenesActivity ImagenesActivityScript.goNext");
			Assert.Equal("3 de 3", Get<Text>("indicador").text);
			Assert.False(Player.Find("botonNext").activeSelf);
			Assert.True(Player.Find("botonePre").activeSelf);
			Assert.Equal("1116x1116", Size("fondoImagen"));
			Player.Execute("call ImagenesActivity ImagenesActivityScript.goPrev");
			Player.Execute("call ImagenesActivity ImagenesActivityScript.goPrev");
			Assert.Equal("1 de 3", Get<Text>("indicador").text);
			Assert.False(Player.Find("botonePre").activeSelf);
			Assert.True(Player.Find("botonNext").activeSelf);

			Player.Execute("call ImagenesActivity ImagenesActivityScript.closeActivityLineat");
			Player.Wait(0.8f);
			Assert.Null(Player.Find("ImagenesActivity"));

			// One picture: no buttons and no counter.
			Song("{\"titulo\":\"Foto\",\"subTitulo\":\"Una\",\"fondos\":{\"0\":\"p1.png\"}}");
			Player.Start("ImagenesActivityScript");
			Assert.False(Player.Find("botonePre").activeSelf || Player.Find("botonNext").activeSelf);
			// A single picture leaves the counter empty.
			Assert.Equal("", Get<Text>("indicador").text);
		}
	}

	/** The ticks (the light switching on) in the next seconds. */
	static int Ticks(float seconds)
	{
		Transform light = Player.Find("luzActive2").transform;
		int ticks = 0;
		// Steps through the given seconds and counts each step in which the light goes from off to
		// on, so a light already on at the start is not counted.
		for (float t = 0; t < seconds; t += Player.Step)
		{
			bool was = light.localScale.x > 0;
			Player.Wait(Player.Step);
			if (!was && light.localScale.x > 0) ticks++;
		}
		return ticks;
	}

	[Fact]
	public void MetronomeTicksEverySixtyOverBpmSecondsWhileOn()
	{
		using (var world = new TestWorld())
		{
			Data(world);
			// -1 is the value the metronome writes when it is turned off; here it starts off.
			GameState.Instance.CurrentBPM = -1;
			Player.Start("MentonomoScript");
			Assert.Equal("60", Get<Text>("dial").text);
			Assert.Equal("Andante", Get<Text>("name").text);
			Assert.Equal("Inactivo", Get<Text>("inactivoTxt").text);
			Assert.Equal(IndexesScript.getPestanyaColor2(), Get<RawImage>("pestanyaInf").color);
			// While it is off there are no ticks.
			Assert.Equal(0, Ticks(1.5f));

			Player.Execute("call Mentonomo MentonomoScript.toogleOn");
			// Turning it on stores 60 in GameState, shows the on button and starts the sound.
			Assert.Equal(60, GameState.Instance.CurrentBPM);
			Assert.True(Player.Find("onBtn").activeSelf);
			Assert.True(Get<AudioSource>("Mentonomo").isPlaying);
			Player.Wait(0.5f);
			Assert.Equal(-24f, Player.Find("aguja").transform.localEulerAngles.z, 1);
			// At 60 BPM there is one tick every 60 / 60 = 1 s, which gives two in 2 s.
			Assert.Equal(2, Ticks(2f));

			// The slider at 26 of the list is 120: a tick every half second.
			Player.Execute("set sliderOp Slider.value 26");
			Player.Execute("call Mentonomo MentonomoScript.onUp");
			Assert.Equal(120, GameState.Instance.CurrentBPM);
			// At 120 BPM a tick comes every 60 / 120 = 0.5 s, which gives four in 2.1 s.
			Assert.Equal(4, Ticks(2.1f));

			Player.Execute("call Mentonomo MentonomoScript.toogleOn");
			// Turning it off writes -1 back, and the ticks stop.
			Assert.Equal(-1, GameState.Instance.CurrentBPM);
			Assert.True(Player.Find("offBtn").activeSelf);
			Assert.Equal(0, Ticks(1.5f));
		}
	}

	[Fact]
	public void MetronomeNamesTheTempoAndStaysWithinItsList()
	{
		using (var world = new TestWorld())
		{
			Data(world);
			// It was on: it starts on again, at 60.
			GameState.Instance.CurrentBPM = 100;
			Player.Start("MentonomoScript");
			// Any stored tempo other than -1 brings it up on, and at 60 rather than at the stored
			// 100.
			Assert.Equal(60, GameState.Instance.CurrentBPM);
			for (int i = 0; i < 12; i++) Player.Execute("call Mentonomo MentonomoScript.downDial");
			// 40 is the list's first entry, at slider position 0.
			Assert.Equal("40", Get<Text>("dial").text);
			Assert.Equal("Grave", Get<Text>("name").text);
			Assert.Equal(0f, Get<Slider>("sliderOp").value);
			Player.Execute("call Mentonomo MentonomoScript.upDial");
			// The name follows the tempo's range: 42 is still Grave, and 44 is Largo.
			Assert.Equal("Grave", Get<Text>("name").text);
			Player.Execute("call Mentonomo MentonomoScript.upDial");
			Assert.Equal("Largo", Get<Text>("name").text);

			// Moving the slider changes the dial only; letting go names the tempo.
			Player.Execute("set sliderOp Slider.value 15");
			// onValueChange moves the dial from the slider; only onUp renames the tempo.
			Player.Execute("call Mentonomo MentonomoScript.onValueChange");
			Assert.Equal("76", Get<Text>("dial").text);
			Assert.Equal("Largo", Get<Text>("name").text);
			Player.Execute("call Mentonomo MentonomoScript.onUp");
			Assert.Equal("Moderato", Get<Text>("name").text);

			for (int i = 0; i < 30; i++) Player.Execute("call Mentonomo MentonomoScript.upDial");
			// Thirty presses from entry 15 end at 208, named Prestissimo, which is also stored as
			// the current tempo.
			Assert.Equal("208", Get<Text>("dial").text);
			Assert.Equal("Prestissimo", Get<Text>("name").text);
			Assert.Equal(208, GameState.Instance.CurrentBPM);
			// Sets the shared tempo back to off for later tests.
			GameState.Instance.CurrentBPM = -1;
		}
	}

	[Theory]
	[InlineData(1, "par1")]
	[InlineData(3, "part2")]
	[InlineData(5, "part3")]
	public void LegendShowsTheTabBackgroundAndSectionOfTheAge(int age, string section)
	{
		using (var world = new TestWorld())
		{
			Data(world, age);
			Player.Start("LeyendaScript");
			// The tab and background sprites are named after the age, and only the given section
			// is active.
			Assert.Equal("pestanya" + age, Get<Image>("pestanya").sprite.name);
			Assert.Equal("fondo" + age, Get<Image>("fondo").sprite.name);
			Assert.Equal(new[] { section }, new[] { "par1", "part2", "part3" }.Where(p => Player.Find(p).activeSelf));
			Assert.Equal("Leyenda", Get<Text>("tituloTxt").text);
			Assert.Equal("Zoom", Get<Text>("zoomTxt3").text);
			// By 0.6 s the background is at full scale; closing shrinks it to 0 by 0.5 s and
			// removes the legend by 0.8 s.
			Player.Wait(0.6f);
			Assert.Equal(1f, Player.Find("fondo").transform.localScale.x);

			Player.Execute("call Leyenda LeyendaScript.closeActivityLineat");
			Player.Wait(0.5f);
			Assert.Equal(0f, Player.Find("fondo").transform.localScale.x);
			Player.Wait(0.3f);
			Assert.Null(Player.Find("Leyenda"));
		}
	}

	[Fact]
	public void StaffScreenShowsItsTitleTintsTheMenuAndGoesBack()
	{
		using (var world = new TestWorld())
		{
			Data(world);
			Player.Start("PentagramaScene");
			Assert.Equal("PENTAGRAMA", Get<Text>("titulo").text);
			Assert.Equal(new Color(0.02745098f, 0.5294118f, 0.5764706f, 0.8f), Get<Image>("menuButton").color);
			Assert.Equal(IndexesScript.getPestanyaColor(), Get<RawImage>("franja").color);
			// gotoBack removes the staff screen at once; atras loads the main viewer scene after
			// one step.
			Player.Execute("call menuButton ButtonController.gotoBack");
			Assert.Null(Player.Find("Pentagrama"));

			Player.Start("PentagramaScene");
			Player.Execute("call Pentagrama PentagramaScript.atras");
			Player.Wait(Player.Step);
			Assert.Equal("PrinvipalViewerScene", SceneManager.activeSceneName);
		}
	}
}
