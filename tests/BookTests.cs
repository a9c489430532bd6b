/*
 * These tests drive the book viewer scene through the Player helpers against a blank PDF written
 * into a temporary data folder. They check the page pair and song buttons shown, turning pages,
 * zooming, the index, the opening fade and the page-to-unit mapping. Each test works inside a
 * TestWorld using block. WriteBook also resets the shared GameState page, so every test opens the
 * book at its first pair of pages.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UglyToad.PdfPig.Writer;
using Xunit;

public class BookTests
{
	/** Writes <data>/3_ES/lantatra.pdf with that many pages and the song list of data/Book, then opens the viewer. */
	static void OpenBook(TestWorld world, int pages)
	{
		// The book files are written before the scene starts. Age and language are then set
		// through console commands, and the 1.5 s wait gives the viewer frames to react before any
		// assertion runs.
		WriteBook(world, pages);
		Player.Start("PrinvipalViewerScene");
		Player.Execute("set - GameState.Instance.ActiveUserAge 3");
		Player.Execute("set - GameState.Instance.ActiveUserLanguaje ES");
		Player.Wait(1.5f);
	}

	static void WriteBook(TestWorld world, int pages)
	{
		string folder = Path.Combine(world.DataPath, "3_ES");
		var builder = new PdfDocumentBuilder();
		// The pages are blank 200 by 200 pages, so only the page count matters. The tests show
		// that 6 pages leave the demo mark visible and 20 pages hide it.
		for (int i = 0; i < pages; i++) builder.AddPage(200, 200);
		File.WriteAllBytes(Path.Combine(folder, "lantatra.pdf"), builder.Build());
		File.Copy(Path.Combine(AppContext.BaseDirectory, "data", "Book", "ejercicios.json"), Path.Combine(folder, "ejercicios.json"));
		// GameState.Instance is shared by all tests. Without this reset, a page left selected by
		// an earlier test would change which pair opens first.
		GameState.Instance.CurrentPageBookSelected = 0;
	}

	static string Text(string path) { return Player.Find(path).GetComponent<Text>().text; }

	/// <summary>
	/// Enumerating a Transform yields only its direct children, not deeper descendants.
	/// </summary>
	static GameObject[] Children(string path) { return Player.Find(path).transform.Cast<Transform>().Select(t => t.gameObject).ToArray(); }

	[Fact]
	public void BookShowsTwoPagesWithTheirSongsTurnsZoomsAndGoesToPagesAndSongs()
	{
		using (var world = new TestWorld())
		{
			OpenBook(world, 6);
			Assert.Equal("0", Text("p1"));
			Assert.Equal("1", Text("p2"));
			Assert.Equal("page 0", Player.Find("page1").GetComponent<RawImage>().texture.name);
			Assert.Equal("page 1", Player.Find("page2").GetComponent<RawImage>().texture.name);
			// "pagina" is the document page + 2: entry "2" on page 0, the sized type 7 entry "3" on page 1.
			GameObject song = Children("page1").Single();
			Assert.Equal("tipo1", song.GetComponent<Image>().sprite.name);
			Assert.Equal(new Vector3(140, 110, 0), song.transform.localPosition);
			Assert.Equal(Vector3.one, song.transform.localScale);
			Assert.Equal(new Vector2(300, 120), ((RectTransform)Children("page2").Single().transform).sizeDelta);
			Assert.True(Player.Find("demo").activeInHierarchy);
			// There is one active bottom button per pair of pages: 6 pages give 3 buttons, and the
			// 20-page test counts 10.
			Assert.Equal(3, Children("botoneraInferior").Count(b => b.activeSelf));

			Player.Execute("call MainView MainViewScript.nextPage");
			Assert.Equal("2", Text("p1"));
			Assert.Equal("tipo5", Children("page1").Single().GetComponent<Image>().sprite.name);
			Assert.Empty(Children("page2"));

			Player.Execute("call MainView MainViewScript.zoomIn");
			// The third argument is the precision in decimal places, so 1.65 only has to match to
			// three decimals.
			Assert.Equal(1.65f, Player.Find("viewPort").transform.localScale.x, 3);
			Assert.True(Player.Find("lupaZoomOut").activeSelf);
			Player.Execute("call MainView MainViewScript.zoomIOut");
			Assert.Equal(1f, Player.Find("viewPort").transform.localScale.x);

			// ElementAt(2) is the third active button, which opens the third pair: pages 4 and 5,
			// so p1 reads "4".
			Children("botoneraInferior").Where(b => b.activeSelf).ElementAt(2).GetComponent<ControBolaScript>().pulsadaParPaginas();
			Assert.Equal("4", Text("p1"));

			Player.Execute("call MainView MainViewScript.goToIndex");
			Player.Wait(0.5f);
			GameObject[] entries = Children("contenedor");
			// The index lists one entry per pair. Entry 1 stands for pages 2 and 3, so clicking it
			// shows "2" on the left page.
			Assert.Equal(3, entries.Length);
			Assert.Equal("page 3", entries[1].GetComponent<Image>().sprite.texture.name);
			Assert.False(Player.Find("paginas").activeSelf);
			entries[1].GetComponent<ControBolaScript>().pulsadaParPaginas();
			Assert.Equal("2", Text("p1"));
			Assert.Equal(Vector3.zero, Player.Find("index").transform.localScale);
			Assert.True(Player.Find("paginas").activeSelf);

			// TestWorld.Logged returns the log text written while the action runs; that is where
			// the OpenURL call shows up.
			Assert.Contains("OpenURL https://www.publisher.example/", TestWorld.Logged(() => Player.Execute("call MainView MainViewScript.openLantatra")));

			// The song button opens its activity over the book, with its entry as the game's data.
			Children("page1").Single().GetComponent<CancipnPaginasPlaceholderScript>().pulsada();
			Assert.Equal("Orquesta", (string)GameState.Instance.GameData["titulo"]);
			Assert.NotNull(Player.Find("MainView"));
			Assert.Equal("PrinvipalViewerScene", SceneManager.activeSceneName);
		}
	}

	[Fact]
	public void SceneOpensCoveredFadesOutAndGoToSceneCoversBeforeLoading()
	{
		using (var world = new TestWorld())
		{
			WriteBook(world, 6);
			Player.Start("PrinvipalViewerScene");
			Image fade = Player.Find("fadeImage").GetComponent<Image>();
			Assert.True(fade.gameObject.activeSelf);
			// Right after the start the fade image is shown almost opaque; by 0.6 s it has been
			// hidden.
			Assert.True(fade.color.a > 0.9f);
			Player.Wait(0.6f);
			Assert.False(fade.gameObject.activeSelf);

			Player.Execute("call PanelFade PanelFade.goToScene AgeSelectorScene");
			Player.Wait(0.2f);
			Assert.True(fade.gameObject.activeSelf);
			// After 0.2 s of goToScene, the fade is partway in (alpha between 0.3 and 0.5) and the
			// old scene is still active. The load only happens once the further 0.4 s wait has
			// passed.
			Assert.InRange(fade.color.a, 0.3f, 0.5f);
			Assert.Equal("PrinvipalViewerScene", SceneManager.activeSceneName);
			Player.Wait(0.4f);
			Assert.Equal("AgeSelectorScene", SceneManager.activeSceneName);
		}
	}

	[Fact]
	public void ATwentyPageBookIsNoDemoItsPagesStayWithinItAndSetTheUnitAndItsTabColour()
	{
		using (var world = new TestWorld())
		{
			OpenBook(world, 20);
			Assert.False(Player.Find("demo").activeInHierarchy);
			Assert.Equal(0, GameState.Instance.ActiveUserUnit);
			// The tab colour is captured while the unit is 0, so the later move to unit 3 can be
			// shown to change it.
			Color first = IndexesScript.getPestanyaColor();
			Assert.False(Player.Find("prev").activeSelf);
			Player.Execute("call MainView MainViewScript.previusPage");
			Assert.Equal("0", Text("p1"));

			// Bottom button 9 of 10 opens pages 18 and 19, the last pair: next is hidden and does nothing.
			Assert.Equal(10, Children("botoneraInferior").Count(b => b.activeSelf));
			// Last() is the tenth active button, covering pages 18 and 19.
			Children("botoneraInferior").Where(b => b.activeSelf).Last().GetComponent<ControBolaScript>().pulsadaParPaginas();
			Assert.Equal("18", Text("p1"));
			Assert.False(Player.Find("next").activeSelf);
			Assert.True(Player.Find("prev").activeSelf);
			Player.Execute("call MainView MainViewScript.nextPage");
			Assert.Equal("18", Text("p1"));

			// The units start at pages 2, 8, 14, 20...: page 18 is in unit 3.
			Assert.Equal(3, GameState.Instance.ActiveUserUnit);
			Assert.NotEqual(first, IndexesScript.getPestanyaColor());
			// Page 8 is the first page of the unit that starts there, which makes it unit 2. Page
			// 0 lies before the first start and gives unit 0, as asserted earlier.
			Player.Execute("call MainView MainViewScript.goToPage 8");
			Assert.Equal(2, GameState.Instance.ActiveUserUnit);
		}
	}
}
