/*
 * Drives the listening game scene through Player and checks its deal, its levels, its checking and
 * its closing, plus the prize splash. StartGame puts the localized messages in the age's data
 * folder, sets age and language on GameState and starts the scene. Slot, Options and ActiveSlots
 * then read the placeholders the scene dealt. Drop reorders the first option row until its first
 * child's sound does or does not match a slot's solution, then drags that child onto the slot.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
	/// <summary>
	/// Press and drag commands reach a first-row option through this path; Drop reorders the row
	/// before it drags from here.
	/// </summary>
	const string FirstOption = "Canvas/pestanyaEfecto/Thumnailcontainer1/prefabArrastrable(Clone)";

	// The game's texts come from tests/data/Game; the slots are at x 212 + 150 i, y 484 on the screen.
	static void StartGame(TestWorld world, int age)
	{
		string folder = Path.Combine(world.DataPath, age + "_ES");
		Directory.CreateDirectory(folder);
		// The messages come from the 3_ES sample whatever the age, and the copy overwrites an
		// earlier one in the same folder.
		File.Copy(Path.Combine(System.AppContext.BaseDirectory, "data", "Game", "3_ES", "LocalizedMessages.plist"), Path.Combine(folder, "LocalizedMessages.plist"), true);
		// Age and language are set before the scene starts; the tests read the dealt slots right
		// after the 1.1 s wait.
		GameState.Instance.ActiveUserAge = age;
		GameState.Instance.ActiveUserLanguaje = "ES";
		Player.Start("JuegoPreludi1Scene");
		Player.Wait(1.1f);
	}

	static PlaceholderJuegoPreludiScript Slot(int i)
	{
		return Player.Find("placeholder" + i).GetComponent<PlaceholderJuegoPreludiScript>();
	}

	static PlaceholderJuegoPreludiScript[] Options(int row)
	{
		return Player.Find("Thumnailcontainer" + row).GetComponentsInChildren<PlaceholderJuegoPreludiScript>();
	}

	static int ActiveSlots()
	{
		// Counts the active placeholders among the five: three at the easy level, four at medium
		// and five at the hard one.
		return Enumerable.Range(0, 5).Count(i => Player.Find("placeholder" + i).activeSelf);
	}

	/** Drags the first-row option that sounds right (or, when right is false, another) onto slot i. */
	static void Drop(int i, bool right)
	{
		Transform row = Player.Find("Thumnailcontainer1").transform;
		// Moves the first child to the end until "its clip is the slot's solution" equals right;
		// the loop ends only if the row holds an option of the wanted kind.
		while ((row.GetChild(0).GetComponent<PlaceholderJuegoPreludiScript>().sonido.clip == Slot(i).solucion.sndClip) != right)
			row.GetChild(0).SetAsLastSibling();
		// The drop point is the slot on screen: slot 2, for one, is at 212 + 150 × 2 = 512, 484.
		Player.Execute("drag " + FirstOption + " 512 254 " + (212 + 150 * i) + " 484");
	}

	[Fact]
	public void ListeningGameDealsFillsChecksDealsAgainPlaysAndCloses()
	{
		using (var world = new TestWorld())
		{
			StartGame(world, 3);
			Assert.Equal("Juego de escucha", Player.Find("tituloTxt").GetComponent<Text>().text);
			Assert.Equal("Fácil", Player.Find("facilTxt").GetComponent<Text>().text);
			Assert.Equal(3, ActiveSlots());
			Assert.Equal(Slot(0).sonido.clip.name, Slot(0).instrumento.sprite.name);
			Assert.Equal("interrogante", Slot(1).instrumento.sprite.name);
			Assert.Equal(6, Options(1).Length);
			// Every dealt slot's sound is offered in the first row, so Drop can always find a
			// right option there.
			Assert.All(Enumerable.Range(0, 3), i => Assert.Contains(Slot(i).sonido.clip, Options(1).Select(o => o.sonido.clip)));

			Drop(1, true);
			Drop(2, true);
			Assert.Equal(Slot(2).solucion.img, Slot(2).instrumento.sprite);
			Player.Execute("call Canvas ControllerJuegoPreludiScript.corregir");
			// After checking, the success panel and its sound are up by 17 s; 3 s later a new deal
			// has put the question mark back on slot 1.
			Player.Wait(17f);
			Assert.True(Player.Find("exito").activeSelf);
			Assert.True(Player.Find("superAcierto").GetComponent<AudioSource>().isPlaying);
			Player.Wait(3f);
			Assert.Equal("interrogante", Slot(1).instrumento.sprite.name);
			Assert.False(Slot(1).solucionado);

			Player.Execute("call Canvas ControllerJuegoPreludiScript.reproducir");
			// Replay plays the slots in turn: slot 0 within 0.2 s, then slot 1 by 4.8 s.
			Player.Wait(0.2f);
			Assert.True(Slot(0).sonido.isPlaying);
			Player.Wait(4.6f);
			Assert.True(Slot(1).sonido.isPlaying);

			Player.Execute("call Canvas ControllerJuegoPreludiScript.close");
			Player.Wait(0.8f);
			// Closing removes the whole Canvas within 0.8 s.
			Assert.Null(Player.Find("Canvas"));
		}
	}

	[Fact]
	public void LevelsDealThreeFourAndFiveSlotsAndOfferEveryDealtCard()
	{
		using (var world = new TestWorld())
		{
			// From age 5 a round deals eight cards: six options in the first row, two in the second.
			StartGame(world, 5);
			Assert.Equal(3, ActiveSlots());
			Assert.Equal(2, Options(2).Length);
			// The level buttons change the number of active slots, while the option rows stay at
			// six and two.
			Player.Execute("call Canvas ControllerJuegoPreludiScript.medTocado");
			Assert.Equal(4, ActiveSlots());
			Player.Execute("call Canvas ControllerJuegoPreludiScript.supTocado");
			Assert.Equal(5, ActiveSlots());
			Assert.Equal(6, Options(1).Length);
			Assert.Equal(2, Options(2).Length);
			Assert.Equal(Color.white, Player.Find("pestanyaSup").GetComponent<Image>().color);

			// The youngest draw five cards from the first list.
			StartGame(world, 1);
			// The same world starts again at age 1, with its own data folder.
			Player.Execute("call Canvas ControllerJuegoPreludiScript.supTocado");
			Assert.Equal(5, ActiveSlots());
			Assert.Equal(5, Options(1).Length);
			Assert.Empty(Options(2));
			// The fifth slot's solution comes from the first instrument list.
			Assert.Contains(Slot(4).solucion, Player.Find("Canvas").GetComponent<ControllerJuegoPreludiScript>().instumentos1);
		}
	}

	[Fact]
	public void CheckShowsOnlyWhenAllSlotsAreFilledAndAWrongSlotIsReset()
	{
		using (var world = new TestWorld())
		{
			StartGame(world, 3);
			GameObject check = Player.Find("corregirBtn");
			Assert.False(check.activeSelf);

			// A press makes a copy that goes when the press ends, or when a drag takes over. A drop
			// away from the slots fills none.
			Player.Execute("call " + FirstOption + " PlaceholderJuegoPreludiScript.pulsado");
			Player.Execute("call " + FirstOption + " PlaceholderJuegoPreludiScript.up");
			Player.Execute("call " + FirstOption + " PlaceholderJuegoPreludiScript.pulsado");
			Player.Execute("drag " + FirstOption + " 512 254 900 100");
			Player.Execute("call " + FirstOption + " PlaceholderJuegoPreludiScript.up");
			// One step lets the destroyed copy leave the scene before it is looked for.
			Player.Wait(Player.Step);
			Assert.Null(Player.Find("prefabArrastrable(Clone)(Clone)"));
			Assert.False(Slot(1).solucionado || Slot(2).solucionado);

			Drop(1, true);
			Assert.False(check.activeSelf);
			// A wrong option fills the last of the three slots, and only then does the check
			// button show.
			Drop(2, false);
			Assert.True(check.activeSelf);
			Assert.False(Slot(2).acierto);

			Player.Execute("call Canvas ControllerJuegoPreludiScript.corregir");
			Player.Wait(Player.Step);
			// Checking hides the button at once; the fail sound plays by 11.2 s, and 1.5 s later
			// only the wrong slot is cleared.
			Assert.False(check.activeSelf);
			Player.Wait(11.2f);
			Assert.True(Player.Find("falloLetra").GetComponent<AudioSource>().isPlaying);
			Player.Wait(1.5f);
			Assert.Equal("interrogante", Slot(2).instrumento.sprite.name);
			Assert.False(Slot(2).solucionado);
			Assert.Equal(Slot(1).solucion.img, Slot(1).instrumento.sprite);
			Assert.False(Player.Find("exito").activeSelf);
			Assert.False(check.activeSelf);
		}
	}

	[Fact]
	public void PrizeSplashIsSpanishOnlyForSpanishPlaysItsSoundsAndCloses()
	{
		using (var world = new TestWorld())
		{
			try
			{
				// The finally block puts the default language back to VAL whatever the test's
				// outcome.
				UtilitiesViewers.setDefaultLanguage("VAL");
				Player.Start("NewPrizeSplashScript");
				// Under VAL the texts are the English ones; only ES gives the Spanish texts.
				Assert.Equal("New prize!", Player.Find("txtTitle").GetComponent<tk2dTextMesh>().text);
				Assert.True(Player.Find("audioSourceShow").GetComponent<AudioSource>().isPlaying);

				Player.Execute("call NewPrizeSplash NewPrizeSplashScript.onClick");
				Assert.True(Player.Find("audioSourceHide").GetComponent<AudioSource>().isPlaying);
				// A click plays the hide sound and shrinks the box to zero at once; the splash is
				// gone between 0.2 s and 0.3 s.
				Assert.Equal(Vector3.zero, Player.Find("sprCaja").transform.localScale);
				Player.Wait(0.2f);
				Assert.NotNull(Player.Find("NewPrizeSplash"));
				Player.Wait(0.1f);
				Assert.Null(Player.Find("NewPrizeSplash"));

				UtilitiesViewers.setDefaultLanguage("ES");
				Player.Start("NewPrizeSplashScript");
				Assert.Equal("¡Nuevo premio!", Player.Find("txtTitle").GetComponent<tk2dTextMesh>().text);
				Assert.Equal("¡Corre a probártela!", Player.Find("txtDescription2").GetComponent<tk2dTextMesh>().text);
			}
			finally { UtilitiesViewers.setDefaultLanguage("VAL"); }
		}
	}
}
