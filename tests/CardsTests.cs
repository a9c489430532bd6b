using System;
using System.IO;
using UnityEngine;
using Xunit;
using static TestWorld;

public class CardsTests
{
	/** Notebook C00002 (puzzle F01; counting F02 and vocabulary F07 of unit 2, lesson 2, both without a background) with its atlases, words and vocabulary.plist; then the scene. */
	static void Open(TestWorld world, string scene, string sheet)
	{
		string from = Path.Combine(AppContext.BaseDirectory, "data", "Cards"), notebook = Path.Combine(world.DataPath, "3_ES", "C00002");
		world.CopyData("Cards");
		byte[] png = TestWorld.Png(1, 1), wav = TestWorld.Wav(1f);
		for (int f = 6; f <= 10; f++) Directory.CreateDirectory(Path.Combine(notebook, "C00002F" + f.ToString("00")));
		foreach (string card in new[] { "C00002F01", "C00002F02", "C00002F07" })
		{
			File.WriteAllBytes(Path.Combine(notebook, card, card + ".png"), png);
			File.Copy(Path.Combine(from, "atlas.bytes"), Path.Combine(notebook, card, card + ".bytes"));
		}
		foreach (string word in new[] { "perro", "gato" }) File.WriteAllBytes(Path.Combine(notebook, "C00002F07", word + ".wav"), wav);

		Player.Start("AgeSelectorScene");
		tk2dSystem.CurrentPlatform = "1x";
		GameState.Instance.ActiveUserAge = 3;
		GameState.Instance.ActiveUserLanguaje = "ES";
		GameState.Instance.CurrentNotebookCode = "C00002";
		GameState.Instance.CurrentSheetCode = sheet;
		GameState.Instance.ActiveUserUnit = 2;
		GameState.Instance.ActiveUserLesson = 2;
		Player.Execute("call - UnityEngine.Random.InitState 5");
		Player.Execute("scene " + scene);
	}

	static void Drag(float x1, float y1, float x2, float y2)
	{
		Player.Execute("mouse down " + x1 + " " + y1);
		Player.Execute("mouse hold " + x2 + " " + y2);
		Player.Execute("mouse up " + x2 + " " + y2);
	}

	static Vector3 At(string path) { return Player.Find(path).transform.position; }

	static string Sprite(string path) { return Player.Find(path).GetComponent<tk2dSprite>().GetCurrentSpriteDef().name; }

	static GameObject Digit(int cell) { return Player.Find("resultado(Clone)#" + cell).transform.Find("numero").gameObject; }

	static Color CellColour(int cell) { return Player.Find("resultado(Clone)#" + cell).GetComponent<tk2dSprite>().color; }

	[Fact]
	public void PuzzlePiecesScoreOnTheirContainerAndBounceBackElsewhere()
	{
		using (var world = new TestWorld())
		{
			Open(world, "Puzzle", "C00002F01");
			Player.Execute("call SeleccionArrastreController PuzzleScript.clickInfoBox null");
			// Shuffled among the pieces' places, each with its faint placeholder.
			Assert.Equal(new Vector3(200, 100, 0), At("Draggable0"));
			Assert.Equal(new Vector3(100, 100, 0), At("Draggable1"));
			Assert.Equal(0.1f, Player.Find("DraggablePlaceHolder").GetComponent<tk2dSprite>().color.a);

			// A wrong container and the empty table: back to its place, a fail each.
			Drag(200, 100, 900, 400);
			Assert.Equal(new Vector3(900, 400, -4), At("Draggable0"));
			Player.Wait(1);
			Assert.Equal(new Vector3(200, 100, 0), At("Draggable0"));
			Drag(100, 100, 400, 700);
			Player.Wait(1);
			Assert.Equal(new Vector3(100, 100, 0), At("Draggable1"));
			Assert.Equal(2, Player.Call("SeleccionArrastreController", "PuzzleScript.get_Fails"));

			// On its own container the piece goes and the container shows it filled.
			Drag(200, 100, 500, 400);
			Assert.Null(Player.Find("Draggable0"));
			Assert.Equal("lleno", Sprite("Containera"));
			Drag(100, 100, 700, 400);
			Assert.False(GameState.Instance.getGameOver());
			Drag(300, 100, 900, 400);
			Player.Wait(1);
			Assert.True(GameState.Instance.getGameOver());
			AssertStars(2);

			// Stars against fails: one allowed per page of three pieces.
			foreach (int[] pair in new[] { new[] { 1, 3 }, new[] { 3, 1 }, new[] { 4, 0 } })
			{
				Player.Execute("set SeleccionArrastreController PuzzleScript.Fails " + pair[0]);
				Assert.Equal(pair[1], Player.Call("SeleccionArrastreController", "PuzzleScript.calculateStars"));
			}
		}
	}

	[Fact]
	public void CountingChecksFullGroupsAndGivesStarsFromFails()
	{
		using (var world = new TestWorld())
		{
			Open(world, "Contar", "C00002F02");
			Player.Execute("call ContarController ContarScript.clickInfoBox");
			// One cell per digit to the right of 3 and 12; none for the picture whose result goes elsewhere.
			Assert.Equal(new Vector3(290, 500, 0), At("resultado(Clone)#0"));
			Assert.Equal(new Vector3(353, 300, 0), At("resultado(Clone)#2"));
			Assert.Equal(0, Player.Find("Static2").transform.childCount);
			Color green = new Color(127f / 255f, 232f / 255f, 88f / 255f, 1f), red = new Color(252f / 255f, 96f / 255f, 96f / 255f, 1f);

			Drag(392, 60, 290, 500);
			Assert.Equal(green, CellColour(0));
			Assert.Equal("3", Digit(0).GetComponent<tk2dSprite>().GetCurrentSpriteDef().name);

			// An unsolved digit is picked back out; dropped nowhere it goes.
			Drag(552, 60, 290, 300);
			Assert.True(Digit(1).activeSelf);
			Drag(290, 300, 600, 650);
			Assert.False(Digit(1).activeSelf);
			Assert.Null(Player.Find("PrefabNumeroArrastreContar(Clone)"));

			// 1 and 7: the full group is checked, the right digit stays, the wrong one is cleared.
			Drag(232, 60, 290, 300);
			Drag(712, 60, 353, 300);
			Assert.Equal(green, CellColour(1));
			Assert.Equal(red, CellColour(2));
			Player.Wait(1.1f);
			Assert.False(Digit(2).activeSelf);
			Drag(312, 60, 353, 300);
			Player.Wait(1.5f);
			AssertStars(2);

			// Stars from fails against the three pictures.
			foreach (int[] pair in new[] { new[] { 0, 3 }, new[] { 2, 1 }, new[] { 3, 0 } })
			{
				Player.Find("ContarController").GetComponent<ContarScript>().getCurrentPage().Fails = pair[0];
				Assert.Equal(pair[1], Player.Call("ContarController", "ContarScript.calculateStars"));
			}
		}
	}

	[Fact]
	public void VocabularyShowsTheNotebooksWordsAndPlaysOneOncePerPress()
	{
		using (var world = new TestWorld())
		{
			Open(world, "Vocabulario", "");
			Assert.Equal("Mis palabras", Player.Find("txtTitulo").GetComponent<tk2dTextMesh>().text);
			// In the plist's order, from the notebook's entry only.
			Assert.Equal("/dog/", Player.Find("Fonetica#0").GetComponent<tk2dTextMesh>().text);
			Assert.Equal("cat", Player.Find("Traduccion#1").GetComponent<tk2dTextMesh>().text);
			Assert.Equal(new Vector3(700, 370, 0), At("VocabularioPrefab(Clone)#1"));
			Assert.Null(Player.Find("Static0"));

			AudioSource perro = Player.Find("Controller#0").GetComponent<AudioSource>();
			Player.Execute("mouse down 300 370");
			Player.Execute("mouse up 300 370");
			Player.Wait(0.2f);
			Assert.Equal("perro", perro.clip.name);
			Assert.True(perro.isPlaying);
			float time = perro.time;
			// A second press while it plays does not start it again; a release without a press does nothing.
			Player.Execute("mouse down 300 370");
			Player.Execute("mouse up 300 370");
			Assert.True(perro.time > time);
			Player.Execute("call Controller#1 VocabularyPrefabScript.onRelease");
			Player.Wait(0.2f);
			Assert.False(Player.Find("Controller#1").GetComponent<AudioSource>().isPlaying);
		}
	}
}
