using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;
using static TestWorld;

public class ViewersTests
{
	/** The test notebook (a free and a differences worksheet) in the data folder, with a 1x1 PNG for each atlas and a short WAV; then the viewer's scene for the sheet. */
	static void OpenSheet(TestWorld world, string sheet, string scene)
	{
		string notebook = Path.Combine(world.DataPath, "3_ES", "C00001");
		world.CopyData("Viewers");
		foreach (string card in new[] { "C00001F01", "C00001F02" }) File.WriteAllBytes(Path.Combine(notebook, card, card + ".png"), TestWorld.Png(1, 1));
		File.WriteAllBytes(Path.Combine(notebook, "C00001F01", "hola.wav"), TestWorld.Wav(1f));

		Player.Start("AgeSelectorScene");
		tk2dSystem.CurrentPlatform = "1x";
		GameState.Instance.ActiveUserAge = 3;
		GameState.Instance.ActiveUserLanguaje = "ES";
		GameState.Instance.CurrentNotebookCode = "C00001";
		GameState.Instance.CurrentSheetCode = sheet;
		Player.Execute("scene " + scene);
	}

	static Page CurrentPage(string controller)
	{
		return Player.Find(controller).GetComponent<ViewerController>().getCurrentPage();
	}

	[Fact]
	public void FreeViewerShowsEachPageAfterTheStatementAndEndsWithThreeStars()
	{
		using (var world = new TestWorld())
		{
			OpenSheet(world, "C00001F01", "Libre");
			Assert.Equal("Toca el sol y lleva la pelota a la caja", Player.Find("txtEnunciado").GetComponent<tk2dTextMesh>().text);
			Assert.False(Player.Find("Static0").activeInHierarchy);
			Assert.Equal("fondo", Player.Find("sprBackground").GetComponent<tk2dSprite>().GetCurrentSpriteDef().name);

			// Dismissing the statement shows the page and runs the scroll sequence, paused till it ends.
			Player.Execute("call LibreController LibreScript.clickInfoBox null");
			foreach (string shown in new[] { "Static0", "Button0", "Touchablesol", "Draggable0" }) Assert.True(Player.Find(shown).activeInHierarchy);
			Assert.Equal(new Vector3(800, 600, 0), Player.Find("Touchablesol").transform.position);
			Player.Wait(3);
			Assert.Equal(768f, Player.Find("sprBackground").transform.position.x);
			Assert.True(GameState.Instance.getGamePaused());
			Player.Wait(4);
			Assert.Equal(512f, Player.Find("sprBackground").transform.position.x);
			Assert.False(GameState.Instance.getGamePaused());

			Player.Execute("call Static0 StaticScript.click null");
			Assert.True(Player.Find("Static0").GetComponent<AudioSource>().isPlaying);

			// A wrong touchable and a drop outside the box score nothing; the drop goes back and counts a fail.
			Player.Execute("call Touchablenube TouchableScript.click null");
			Player.Execute("drag Draggable0 100 100 300 300");
			Assert.Equal(new Vector3(100, 100, 0), Player.Find("Draggable0").transform.position);
			Assert.Equal(0, CurrentPage("LibreController").SuccessCounter);
			Assert.Equal(1, CurrentPage("LibreController").Fails);

			// Both goals of the first page bring the second.
			Player.Execute("call Touchablesol TouchableScript.click null");
			Player.Execute("drag Draggable0 100 100 700 200");
			Assert.Equal("cajallena", Player.Find("Containercaja").GetComponent<tk2dSprite>().GetCurrentSpriteDef().name);
			Player.Wait(0.1f);
			Assert.Equal(1, CurrentPage("LibreController").NumPage);
			Assert.False(Player.Find("Pagina0").activeInHierarchy);
			Assert.True(Player.Find("Touchableluna").activeInHierarchy);

			Player.Execute("call Touchableluna TouchableScript.click null");
			Player.Wait(0.5f);
			Assert.True(GameState.Instance.getGameOver());
			AssertStars(3);
		}
	}

	[Fact]
	public void DifferencesCountEachPairOnceAndAllOfThemGiveThreeStars()
	{
		using (var world = new TestWorld())
		{
			OpenSheet(world, "C00001F02", "Differences");
			Assert.Equal("Encuentra las tres diferencias", Player.Find("txtEnunciado").GetComponent<tk2dTextMesh>().text);

			// While the statement shows, taps are not taken.
			Player.Execute("call Touchablea1 TouchableScript.click null");
			Player.Wait(0.1f);
			Assert.Equal(0, CurrentPage("DifferencesController").SuccessCounter);

			Player.Execute("call DifferencesController DifferencesScript.clickInfoBox");
			Player.Execute("call Touchablea1 TouchableScript.click null");
			Player.Wait(0.1f);
			Player.Execute("call Touchableb1 TouchableScript.click null");
			Player.Wait(0.1f);
			Assert.Equal(1, CurrentPage("DifferencesController").SuccessCounter);
			Assert.Equal(3, CurrentPage("DifferencesController").SuccessGoals);

			// A tap reaches the touchable as its UI item sends it.
			Player.Execute("mouse down 812 500");
			Player.Execute("mouse up 812 500");
			Player.Execute("call Touchablea3 TouchableScript.click null");
			Player.Wait(0.1f);

			// The card's second page (the same picture) shows its points; finding them ends the game.
			Assert.Equal(1, CurrentPage("DifferencesController").NumPage);
			foreach (string point in new[] { "b1", "a2", "b3" })
			{
				Assert.True(Player.Find("PagesContainer/Pagina1/Touchable" + point).activeInHierarchy);
				Player.Execute("call Touchable" + point + " TouchableScript.click null");
				Player.Wait(0.1f);
			}
			Player.Wait(2);
			Assert.Equal(3, CurrentPage("DifferencesController").SuccessCounter);
			AssertStars(3);
		}
	}

	[Fact]
	public void DifferencesStarsFollowTheFoundOnesWhenTheGameEndsEarly()
	{
		using (var world = new TestWorld())
		{
			// One of three found: at least half (integer division) gives two stars.
			OpenSheet(world, "C00001F02", "Differences");
			Player.Execute("call DifferencesController DifferencesScript.clickInfoBox");
			Player.Execute("call Touchablea2 TouchableScript.click null");
			Player.Wait(0.1f);
			Player.Execute("call - GameState.Instance.setGameOver true");
			Player.Wait(2);
			AssertStars(2);

			// None found when a countdown runs out: the game ends with no stars.
			Player.Execute("scene Differences");
			Player.Execute("call DifferencesController DifferencesScript.clickInfoBox");
			Player.Execute("call DifferencesController DifferencesScript.initCounter 1 true true");
			Player.Wait(0.5f);
			Assert.False(GameState.Instance.getGameOver());
			Player.Wait(3);
			Assert.True(GameState.Instance.getGameOver());
			AssertStars(0);
		}
	}

	[Fact]
	public void RandomPageSelectionKeepsTheAskedNumberOfPages()
	{
		using (var world = new TestWorld())
		{
			OpenSheet(world, "C00001F01", "Libre");
			var pages = typeof(ViewerController).GetField("listPages", BindingFlags.Instance | BindingFlags.NonPublic);
			object libre = Player.Find("LibreController").GetComponent<LibreScript>();
			Player.Execute("call LibreController LibreScript.selectRandomPages 0");
			Assert.Equal(2, ((System.Collections.IList)pages.GetValue(libre)).Count);
			Player.Execute("call LibreController LibreScript.selectRandomPages 1");
			Player.Wait(0.1f);
			Assert.Single((System.Collections.IList)pages.GetValue(libre));
			Assert.Single(Player.Find("PagesContainer").GetComponentsInChildren<Transform>(true), t => t.name.StartsWith("Pagina"));
		}
	}

	[Fact]
	public void FingerScrollsTheBackgroundWithinTheScreen()
	{
		using (var world = new TestWorld())
		{
			Player.Start(UtilitiesViewers.kSceneSeleccionObjetivos);
			GameState.Instance.setGamePaused(false);
			Transform background = Player.Find("sprBackground").transform;
			var scrolling = typeof(SeleccionObjetivosScript).GetField("backgroundScrolling", BindingFlags.Instance | BindingFlags.NonPublic);
			object seleccion = Player.Find("SeleccionObjetivosController").GetComponent<SeleccionObjetivosScript>();

			Player.Execute("touch 500 300 Began");
			Assert.False((bool)scrolling.GetValue(seleccion));
			Player.Execute("touch 400 300 Moved");
			Assert.Equal(412f, background.position.x);
			Assert.True((bool)scrolling.GetValue(seleccion));

			// Steps under 5 pixels wait; a move that would take it near the screen's edge is refused.
			Player.Execute("touch 398 300 Moved");
			Assert.Equal(412f, background.position.x);
			Player.Execute("touch 395 300 Moved");
			Assert.Equal(407f, background.position.x);
			Player.Execute("touch 1010 300 Moved");
			Assert.Equal(407f, background.position.x);
			Player.Execute("touch 1010 300 Ended");

			// Paused, the finger does nothing.
			GameState.Instance.setGamePaused(true);
			Player.Execute("touch 500 300 Began");
			Player.Execute("touch 300 300 Moved");
			Assert.Equal(407f, background.position.x);
			GameState.Instance.setGamePaused(false);
		}
	}
}
