/*
 * Drives the Texto and Crucigrama viewers of notebook C00002 by tapping on-screen keys with mouse
 * down and up, or by calling scene methods. It then checks blank labels, crossword cells, the
 * keyboard's position and the end stars. Open prepares data and GameState and dismisses the
 * statement so that taps count. The helpers wait after each action (0.2 s a key, 0.3 s a tap, 3 s
 * before stars) so animations and checks finish before the next step.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class WordsTests
{
	/** The words notebook (a crossword and a text worksheet) with a 1x1 PNG for the sheet's atlas; the viewer's scene with its statement dismissed. */
	static KeyboardScript Open(TestWorld world, string sheet, string scene)
	{
		world.CopyData("Words");
		// The folder 3_ES matches the age 3 and language ES set below.
		File.WriteAllBytes(Path.Combine(world.DataPath, "3_ES", "C00002", sheet, sheet + ".png"), TestWorld.Png(1, 1));
		Player.Start("AgeSelectorScene");
		// GameState is filled in before the scene command so the viewer opens this notebook and
		// sheet.
		GameState.Instance.ActiveUserAge = 3;
		GameState.Instance.ActiveUserLanguaje = "ES";
		GameState.Instance.CurrentNotebookCode = "C00002";
		GameState.Instance.CurrentSheetCode = sheet;
		Player.Execute("scene " + scene);
		// Each viewer's scene has an object named "<scene>Controller" that carries a
		// "<scene>Script".
		Player.Execute("call " + scene + "Controller " + scene + "Script.clickInfoBox null");
		return Player.Find("Keyboard").GetComponent<KeyboardScript>();
	}

	/** Taps each key where it shows, once the one before has sprung back: ´ ¨ are the signs, < deletes, > is enter, ^ is shift. */
	static void Type(string keys)
	{
		foreach (char c in keys)
		{
			// Any other character names its own key, e.g. 'a' taps Key_a.
			TapOn("Key_" + (c == '´' ? "acento" : c == '¨' ? "dieresis" : c == '<' ? "borrar" : c == '>' ? "enter" : c == '^' ? "shift" : c.ToString()));
			Player.Wait(0.2f);
		}
	}

	static void TapOn(string path)
	{
		Vector3 at = Player.Find(path).transform.position;
		// Down and up are sent in the same frame at the key's world position.
		Player.Execute("mouse down " + at.x + " " + at.y);
		Player.Execute("mouse up " + at.x + " " + at.y);
	}

	static void Tap(string touchable) { Player.Execute("call " + touchable + " TouchableScript.click null"); Player.Wait(0.3f); }

	static string Label(string blank) { return Player.Find(blank).GetComponent<TouchableScript>().txtLabel.text; }

	static CeldaCrucigrama[] Cells(string clue)
	{
		return Player.Find(clue).GetComponent<TouchableScript>().listCeldasCrucigrama.Select(c => c.GetComponent<CeldaCrucigrama>()).ToArray();
	}

	static void AssertStars(int stars)
	{
		Player.Wait(3);
		Assert.True(GameState.Instance.getGameOver());
		// Estrella1 to Estrella3 are active exactly up to the count, so 2 shows the first two.
		for (int i = 1; i <= 3; i++) Assert.Equal(i <= stars, Player.Find("Estrella" + i).activeSelf);
	}

	[Fact]
	public void KeyboardSlidesWithItsEventsTogglesCapsAndIgnoresAKeyStillMoving()
	{
		using (var world = new TestWorld())
		{
			KeyboardScript keyboard = Open(world, "C00002F02", "Texto");
			Transform layer = Player.Find("layer").transform, page = Player.Find("PagesContainer").transform;
			float rest = layer.position.y;
			Assert.Equal("q", Player.Find("Key_q").GetComponent<Keyboard_Key_Script>().txtLetter.text);

			// Showing for a blank low on the page scrolls the page over the keyboard (onShow).
			Tap("Touchablecasa");
			Assert.True(keyboard.showing);
			// This blank sits low on the page, so the layer rises 877 and the page moves up to
			// 204.
			Assert.Equal(rest + 877, layer.position.y);
			Assert.Equal(204f, page.position.y);

			Type("^");
			Assert.Equal("Q", Player.Find("Key_q").GetComponent<Keyboard_Key_Script>().txtLetter.text);
			Assert.Equal("tecla_shift_act", Player.Find("Key_shift").GetComponent<tk2dSprite>().GetCurrentSpriteDef().name);
			Type("ca");
			Player.Execute("call Keyboard KeyboardScript.blockMayusc");
			Player.Execute("call Keyboard KeyboardScript.keyPressed @Key_s");
			// The second press comes with no wait while the key still moves, so only one s lands:
			// "CA" in caps, "s" after blockMayusc turned caps off, and "_" for the empty fourth
			// blank.
			Player.Execute("call Keyboard KeyboardScript.keyPressed @Key_s");
			Assert.Equal("CAs_", Label("Touchablecasa"));

			// Enter hides it (onHide: the page comes back); a click on the keys' background is not a layer click.
			Type(">");
			Player.Wait(0.3f);
			Assert.False(keyboard.showing);
			Assert.Equal(rest, layer.position.y);
			Assert.Equal(0f, page.position.y);
			Player.Execute("call Keyboard KeyboardScript.backgroundClick");
			// After the background click, this layer click starts no movement; the next one shows
			// the keyboard again.
			Player.Execute("call Keyboard KeyboardScript.layerClick");
			Assert.False(keyboard.isMoving());
			Player.Execute("call Keyboard KeyboardScript.layerClick");
			Player.Wait(0.3f);
			Assert.True(keyboard.showing);
		}
	}

	[Fact]
	public void DeadKeysChangeOnlyTheNextLetterAndFollowTheCaps()
	{
		using (var world = new TestWorld())
		{
			Open(world, "C00002F02", "Texto");
			Tap("Touchablepinguino");
			Type("´");
			Assert.Equal("tecla_act", Player.Find("Key_acento").GetComponent<tk2dSprite>().GetCurrentSpriteDef().name);
			// A sign changes only the next letter: "á" and "ü", then "x" and "b" plain, since the
			// signs before them leave them unchanged. The accent key's sprite is back to "tecla"
			// afterwards.
			Type("a¨u¨x´b");
			Assert.Equal("tecla", Player.Find("Key_acento").GetComponent<tk2dSprite>().GetCurrentSpriteDef().name);
			Player.Execute("call Keyboard KeyboardScript.blockMayusc");
			Type("´e¨u");
			// With caps locked, the signs give "É" and "Ü"; two of the eight blanks stay empty.
			Assert.Equal("áüxbÉÜ__", Label("Touchablepinguino"));
		}
	}

	[Fact]
	public void CrosswordClearsAWrongWordChecksARightOneAndEndsWithStars()
	{
		using (var world = new TestWorld())
		{
			KeyboardScript keyboard = Open(world, "C00002F01", "Crucigrama");
			Assert.Equal(new[] { "SOL", "MARES", "PAN" }, new[] { "sol", "mar", "pan" }.Select(c => string.Concat(Cells("Touchable" + c).Select(x => x.letterGoal))));
			// The "mar" word has exactly one hint cell, and it starts filled with its goal letter.
			Assert.Single(Cells("Touchablemar"), c => c.isHint && c.txtLetter.text == c.letterGoal);

			Tap("Touchablesol");
			Assert.True(keyboard.showing);
			Type("sal");
			Player.Wait(0.3f);
			// A wrong word is wiped back to its hint letters only.
			Assert.All(Cells("Touchablesol"), c => Assert.Equal(c.isHint ? c.letterGoal : "", c.txtLetter.text));

			Type("sol");
			Assert.Equal(new Vector3(200, 600, 0), Player.Find("CheckPrefab(Clone)").transform.position);
			// The counter is still running, so only a range is checked.
			Assert.InRange(Player.Find("Counter").GetComponent<CounterScript>().getCounter(), 67, 70);
			Player.Wait(0.3f);
			Assert.False(keyboard.showing);

			Tap("Touchablemar");
			Type("mares");
			Player.Wait(0.3f);
			Tap("Touchablepan");
			Type("pan");
			AssertStars(3);
		}
	}

	[Fact]
	public void CrosswordDeleteStepsBackAndTheCountdownEndsTheGameWithStarsForTheSolvedWords()
	{
		using (var world = new TestWorld())
		{
			// Nothing solved: no stars.
			Open(world, "C00002F01", "Crucigrama");
			// A one-second countdown that AssertStars' 3 s wait outlasts.
			Player.Execute("call CrucigramaController CrucigramaScript.initCounter 1 true true");
			AssertStars(0);

			// Delete on the first cell does nothing, else empties the cell before; one of three words gives two stars.
			Player.Execute("scene Crucigrama");
			Player.Execute("call CrucigramaController CrucigramaScript.clickInfoBox null");
			Tap("Touchablepan");
			// The first delete on the first cell does nothing. After "pa", each delete empties the
			// cell before, ending on the first cell, which stays selected.
			Type("<pa<<");
			Assert.All(Cells("Touchablepan").Take(2), c => Assert.Equal("", c.txtLetter.text));
			Assert.True(Cells("Touchablepan")[0].sprBackgroundSelected.gameObject.activeSelf);
			Type("pan");
			Player.Execute("call CrucigramaController CrucigramaScript.initCounter 1 true true");
			// One of three words solved when time runs out gives two stars.
			AssertStars(2);
		}
	}

	[Fact]
	public void TextBlanksTakeTypedLettersAndTheCheckColoursThemAndCountsFails()
	{
		using (var world = new TestWorld())
		{
			Open(world, "C00002F02", "Texto");
			Assert.Equal("________", Label("Touchablepinguino"));
			Tap("Touchablearbol");
			Type("´arbol");
			Tap("Touchablecasa");
			// Deletes fix the typing to "casa".
			Type("<cas<sa");
			Assert.Equal("casa", Label("Touchablecasa"));

			TapOn("btnCorregir");
			Color right = new Color(127f / 255f, 232f / 255f, 88f / 255f, 1f), wrong = new Color(252f / 255f, 96f / 255f, 96f / 255f, 1f);
			// "arbol" and "casa" are right; "pinguino" was never typed and counts as the only
			// fail.
			Assert.Equal(new[] { right, wrong, right }, new[] { "arbol", "pinguino", "casa" }.Select(b => Player.Find("Touchable" + b).GetComponent<tk2dSprite>().color));
			Assert.Equal(1, Player.Find("TextoController").GetComponent<TextoScript>().getCurrentPage().Fails);
			AssertStars(2);
		}
	}

	[Fact]
	public void TextWithEveryBlankWrongGivesNoStars()
	{
		using (var world = new TestWorld())
		{
			Open(world, "C00002F02", "Texto");
			// Checking with nothing typed makes every blank wrong.
			Player.Execute("call TextoController TextoScript.corregirPalabras");
			AssertStars(0);
		}
	}
}
