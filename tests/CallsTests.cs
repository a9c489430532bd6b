/*
 * These tests check notebook and worksheet reading, localized messages and utilities, workbook
 * download, the Zipit tools and asset bundle loading. Each one runs against a copy of the sample
 * data built by World(). The shared GameState is set to age 3, ES, unit 1, lesson 1 before each
 * test, so earlier tests cannot leak a different user into it. Tests that need scene objects start
 * the "Calls" scene first; the download tests also serve a zip from a local HttpListener.
 * Coroutine helpers are run on the scene's Zipit component and advanced with Player.Wait.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Microsoft.Data.Sqlite;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/** Notebooks, messages and utilities, workbook download, zip tools and asset bundles ("Calls" scene). */
public class CallsTests
{
	/** The sample and data/Calls (C00001: F01-F05, F04 without its plist; C00002); age 3, ES, unit 1, lesson 1. */
	static TestWorld World()
	{
		var world = new TestWorld();
		world.CopyData("Calls");
		// F04 gets a folder but no plist, which is the case the worksheet lists must skip.
		Directory.CreateDirectory(In(world, "3_ES", "C00001", "C00001F04"));
		GameState.Instance.ActiveUserAge = 3;
		GameState.Instance.ActiveUserLanguaje = "ES";
		GameState.Instance.ActiveUserUnit = 1;
		GameState.Instance.ActiveUserLesson = 1;
		return world;
	}

	static string In(TestWorld world, params string[] parts) { return Path.Combine(world.DataPath, Path.Combine(parts)); }

	/// <summary>
	/// The Zipit component serves only as a MonoBehaviour on which the static helpers' coroutines
	/// can run.
	/// </summary>
	static MonoBehaviour Host() { return Player.Find("Zipit").GetComponent<Zipit>(); }

	[Fact]
	public void NotebooksTheirWorksheetsAndAnItemClick()
	{
		using (var world = World())
		{
			Player.Start("Calls");
			Assert.Equal("Cuaderno uno", NotebooksController.readNotebooks().Single(n => n.NotebookID == "C00001").getTitleForLanguage("ES"));
			Notebook notebook = NotebooksController.getNotebookByID("C00001");
			Assert.Equal("Notebook one", notebook.getTitleForLanguage("en"));
			Assert.Null(NotebooksController.getNotebookByID("C00009"));

			// Unit 1, lesson 1: F01 to F05; F04 has no plist and is skipped.
			List<Card> cards = UtilitiesViewers.getCardsForWorkBook(notebook);
			Assert.Equal(new[] { "C00001F01", "C00001F02", "C00001F03", "C00001F05" }, cards.Select(c => c.FolderName));
			Assert.All(cards, c => Assert.True(c.Available));
			Card first = cards[0];
			Assert.Equal("Seleccion/2", first.Type + "/" + first.NumPages);
			Assert.Equal("Toca los animales", first.Description["ES"]);
			Assert.Equal("file://" + notebook.FolderLocation + "/C00001F01/fondo.png", first.ImageBackgroundLocation);
			Assert.True(first.HasOrder && first.LabelFontSize == 24 && first.CreatePlaceholderDraggableElements == 1.5f);

			// With a current sheet code set, AgileGetCardsForWorkBook returns just that worksheet,
			// here F02.
			GameState.Instance.CurrentSheetCode = "C00001F02";
			Assert.Equal("Arrastre", UtilitiesViewers.AgileGetCardsForWorkBook(notebook).Single().Type);
			Assert.Equal(3, UtilitiesViewers.getWorkBookVersion(notebook.FolderLocation + "/C00001.plist"));
			Assert.Equal(2, UtilitiesViewers.getUnidadForCuaderno("C00007"));
			Assert.Equal(0, UtilitiesViewers.getUnidadForCuaderno("C00031"));

			Player.Execute("call Notebooks/C00002 NotebookItemController.click");
			// One step gives the click's effects, including the scene change, a frame in which to
			// happen.
			Player.Wait(Player.Step);
			Assert.Equal("C00002", GameState.Instance.CurrentNotebookCode);
			Assert.Equal("SelectorCuadernosScene", SceneManager.activeSceneName);
		}
	}

	[Fact]
	public void WorksheetCodesFollowUnitAndLessonAndAMissingFolderThrows()
	{
		using (var world = World())
		{
			string folder = In(world, "3_ES", "C00002");
			// The loop creates folders F06 to F10, but only F08 receives a plist. Unit 2, lesson 2
			// therefore yields F08 alone.
			for (int i = 6; i <= 10; i++) Directory.CreateDirectory(Path.Combine(folder, "C00002F" + i.ToString("00")));
			File.Copy(In(world, "3_ES", "C00001", "C00001F05", "C00001F05.plist"), Path.Combine(folder, "C00002F08", "C00002F08.plist"));
			Notebook notebook = NotebooksController.getNotebookByID("C00002");
			GameState.Instance.ActiveUserUnit = 2;
			GameState.Instance.ActiveUserLesson = 2;
			Assert.Equal("C00002F08", NotebooksController.notebooksInWorkbooks(notebook).Single().FolderName);
			GameState.Instance.ActiveUserLesson = 1;
			// With lesson 1, the worksheet codes point at folders that were never created. That
			// throws instead of being skipped like a folder without a plist.
			Assert.Throws<DirectoryNotFoundException>(() => NotebooksController.notebooksInWorkbooks(notebook));
		}
	}

	[Fact]
	public void RulesHaveDefaultsByCardTypeAndAndroidReadsThemAllForItsTwentyFiveWorksheets()
	{
		using (var world = World())
		{
			string folder = In(world, "3_ES", "C00001");
			// This makes 25 worksheet folders. Any worksheet without a plist, F04 among them, gets
			// a copy of F05's, so all 25 can be read.
			for (int i = 1; i <= 25; i++)
			{
				string code = "C00001F" + i.ToString("00");
				Directory.CreateDirectory(Path.Combine(folder, code));
				if (!File.Exists(Path.Combine(folder, code, code + ".plist")))
					File.Copy(Path.Combine(folder, "C00001F05", "C00001F05.plist"), Path.Combine(folder, code, code + ".plist"));
			}
			Notebook notebook = NotebooksController.getNotebookByID("C00001");
			List<Card> desktop = NotebooksController.notebooksInWorkbooks(notebook);
			List<Card> android = NotebooksController.notebooksInWorkbooksAndroid(notebook);

			// Index 4 is F05, since F04 now has a plist; F05's card has the Seleccion type
			// defaults checked below.
			Card seleccion = desktop[4];
			Assert.True(seleccion.AlPulsarSobreObjetivoGoNext && seleccion.HideLabel && seleccion.ReturnDraggable && seleccion.DraggablesConsumibles);
			Assert.False(seleccion.MarkAllObjectives || seleccion.DraggableRandom);
			Assert.Equal(0f, seleccion.CreatePlaceholderDraggableElements);
			Card arrastre = desktop[1];
			Assert.True(arrastre.DraggableRandom && arrastre.ContainerConsumibles && arrastre.HideLabel);
			Assert.False(arrastre.AlPulsarSobreObjetivoGoNext);
			// Other types keep the card's defaults on the desktop; Android reads every rule.
			Assert.False(desktop[2].DraggableRandom || desktop[2].HideLabel);
			Assert.True(android[2].DraggableRandom && android[2].HideLabel);
			Assert.Equal(25, android.Count);
			Assert.Equal("C00001F25", android[24].FolderName);

			// A worksheet that can't be read is skipped; a dot decimal reads the same under a comma locale.
			File.Delete(Path.Combine(folder, "C00001F24", "C00001F24.plist"));
			string f25 = Path.Combine(folder, "C00001F25", "C00001F25.plist");
			// The snippet is inserted only if the file ends with exactly "</dict>\n</plist>".
			// String.Replace leaves the text unchanged when nothing matches.
			File.WriteAllText(f25, File.ReadAllText(f25).Replace("</dict>\n</plist>", "<key>txtPlaceholder</key><string>1.5</string></dict></plist>"));
			// This reads the worksheets under a culture that writes decimals with a comma, to show
			// that "1.5" is still parsed as one and a half.
			TestWorld.WithCommaDecimals(() => android = NotebooksController.notebooksInWorkbooksAndroid(notebook));
			// With F24's plist deleted, 24 cards remain and F25 moves to index 23.
			Assert.Equal(24, android.Count);
			Assert.Equal(1.5f, android[23].CreatePlaceholderDraggableElements);
		}
	}

	[Fact]
	public void MessagesColoursNamesPreferencePackAtlasAudioAndFade()
	{
		using (var world = World())
		{
			// DATA_PATH is cleared in finally so that later tests do not read this folder.
			Environment.SetEnvironmentVariable("DATA_PATH", In(world, "app"));
			try
			{
				Player.Start("Calls");
				Assert.Equal("Pentagrama", UtilitiesViewers.getLocalizedMessage("pentagramaTxt"));
				Assert.Equal(new Color32(255, 128, 0, 255), (Color32)UtilitiesViewers.hexToColor("#FF8000"));
				// An 8-digit value is read as RRGGBBAA after the 0x prefix: 00, FF, 00, 80 gives
				// 0, 255, 0, 128.
				Assert.Equal(new Color32(0, 255, 0, 128), (Color32)UtilitiesViewers.hexToColor("0x00FF0080"));
				Assert.Equal("boton@2x.png", UtilitiesViewers.HDfilename("boton.png"));
				Assert.Equal("a.b", UtilitiesViewers.stringWithoutExtension("a.b.png"));
				// A name that is only an extension comes back whole rather than empty.
				Assert.Equal(".png", UtilitiesViewers.stringWithoutExtension(".png"));

				Assert.True(UtilitiesViewers.showInstructions());
				// Passing 0 turns the instructions off, so showInstructions then returns false.
				UtilitiesViewers.setInstructionsShowingState(0);
				Assert.False(UtilitiesViewers.showInstructions());

				// The bundled pack is copied from the streaming assets and unpacked beside the database.
				Assert.False(UtilitiesViewers.hasNotebooks());
				string resources = Path.Combine(Application.streamingAssetsPath, "Resources");
				Directory.CreateDirectory(resources);
				// With includeBaseDirectory true, every entry starts with "C00001/". That is why
				// the unpacked plist lands under a C00001 folder in the data path.
				ZipFile.CreateFromDirectory(In(world, "3_ES", "C00001"), Path.Combine(resources, "C00001.zip"), CompressionLevel.Fastest, true);
				Host().StartCoroutine(UtilitiesViewers.copyNotebooksToPersistentData("C00001.zip"));
				Player.Wait(Player.Step);
				Assert.True(UtilitiesViewers.hasNotebooks() && UtilitiesViewers.hasNotebook("C00001"));
				Assert.True(File.Exists(In(world, "C00001", "C00001F01", "C00001F01.plist")));

				string atlas = In(world, "atlas");
				Directory.CreateDirectory(atlas);
				File.WriteAllBytes(Path.Combine(atlas, "fichas.png"), TestWorld.Png(2, 2));
				// The atlas text gives one sprite "star" covering the whole 2 by 2 image, so its
				// id is 0.
				File.WriteAllText(Path.Combine(atlas, "fichas.bytes"), "name star\nframe 0 0 2 2\n");
				tk2dSystem.CurrentPlatform = "1x";
				Assert.Equal(0, UtilitiesViewers.getAtlasFromPersistentPathFichas("fichas", atlas).GetSpriteIdByName("star"));
				Assert.Null(UtilitiesViewers.getAtlasFromPersistentPathFichas("none", atlas));

				string wav = In(world, "sound.wav");
				File.WriteAllBytes(wav, TestWorld.Wav(0.1f));
				AudioSource audio = Host().gameObject.AddComponent<AudioSource>();
				Host().StartCoroutine(UtilitiesViewers.LoadAudioFromPath(wav, audio));
				Player.Wait(Player.Step);
				Assert.True(audio.isPlaying);
				Assert.Equal("sound", audio.clip.name);
				// A file that is not there gives a clip not ready to play: the one playing stays.
				Assert.Contains("I can't play the audio", TestWorld.Logged(() => { Host().StartCoroutine(UtilitiesViewers.LoadAudioFromPath(In(world, "none.wav"), audio)); Player.Wait(Player.Step); }));
				Assert.True(audio.isPlaying && audio.clip.name == "sound");

				tk2dSprite sprite = Player.Find("Notebooks/C00001/image").GetComponent<tk2dSprite>();
				// The fade runs for 1 s: after 0.5 s alpha is partway down, and after 1.2 s in all
				// it has reached 0 or below.
				Host().StartCoroutine(UtilitiesViewers.fadeOutSprite(sprite, 1f));
				Player.Wait(0.5f);
				Assert.InRange(sprite.color.a, 0.01f, 0.99f);
				Player.Wait(0.7f);
				Assert.True(sprite.color.a <= 0);
			}
			finally { Environment.SetEnvironmentVariable("DATA_PATH", null); }
		}
	}

	[Fact]
	public void AMessageWithoutTheKeyOrTheActiveLanguageIsEmpty()
	{
		using (var world = World())
		{
			Assert.Equal(string.Empty, UtilitiesViewers.getLocalizedMessage("nada"));
			Assert.Equal(string.Empty, UtilitiesViewers.getLocalizedMessage("soloVal"));
		}
	}

	/** Serves the bytes at any path of http://127.0.0.1:PORT/ until closed. */
	static HttpListener Serve(byte[] body, out string url)
	{
		// Binding a TcpListener to port 0 lets the system pick a free port. The probe is stopped
		// before HttpListener takes that port, so another process could grab it in between.
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		var listener = new HttpListener();
		listener.Prefixes.Add(url);
		listener.Start();
		Task.Run(() =>
		{
			// Every request, whatever its path, gets the same body. Closing the listener makes
			// GetContext throw, which is caught and ends the serving task.
			try { while (true) { HttpListenerContext c = listener.GetContext(); c.Response.OutputStream.Write(body); c.Response.Close(); } }
			catch (Exception) { }
		});
		return listener;
	}

	/** Starts the scene's download of the pack; returns its component. */
	static Download StartDownload(string cuaderno, string url)
	{
		Player.Start("Calls");
		Player.Execute("set Download ItemDescargableScript.Cuaderno " + cuaderno);
		Player.Execute("set Download ItemDescargableScript.Url " + url);
		Download download = Player.Find("Download").GetComponent<Download>();
		// The object is activated first because the player loop refuses to start coroutines on an
		// inactive object.
		Player.Execute("call Download GameObject.SetActive true");
		Player.Execute("call Download Download.startDownload");
		return download;
	}

	[Fact]
	public void AWorkbookIsDownloadedUnpackedAndRecordedWithVersionZero()
	{
		using (var world = World())
		{
			string zip = In(world, "served.zip");
			ZipFile.CreateFromDirectory(In(world, "3_ES", "C00001"), zip);
			string url;
			HttpListener listener = Serve(File.ReadAllBytes(zip), out url);
			Download download = null;
			try
			{
				download = StartDownload("C00001", url + "C00001.zip");
				Assert.Contains(download, DownloadsManager.Instance.downloads);
				// Two frames are enough here for the local download to finish and be unpacked.
				Player.Wait(2 * Player.Step);
				Assert.Equal(1f, download.DownloadProgress);
				Assert.True(download.unziped && download.downloaded && !download.downloadError);
				// Unity's overloaded == makes a destroyed object equal null, so this shows that
				// the finished download has destroyed its own component.
				Assert.True(download == null);
				Assert.True(File.Exists(In(world, "C00001", "C00001F01", "C00001F01.plist")));
				Assert.False(File.Exists(In(world, "C00001.zip")));
				// The unpacked plist reports version 3, while the database row checked below
				// records 0.
				Assert.Equal(3, UtilitiesViewers.getWorkBookVersion(UtilitiesViewers.getWorkbokPlistPath("C00001")));
				// Pooling=False closes the file when the connection is disposed, so the temporary
				// folder can be deleted afterwards.
				using (var db = new SqliteConnection("Data Source=" + In(world, "database.db") + ";Pooling=False"))
				{
					db.Open();
					SqliteCommand select = db.CreateCommand();
					select.CommandText = "SELECT version FROM cuadernos WHERE cuaderno = $cuaderno";
					select.Parameters.AddWithValue("$cuaderno", "C00001");
					// SQLite integers come back from ExecuteScalar as long, hence 0L.
					Assert.Equal(0L, select.ExecuteScalar());
				}
			}
			finally
			{
				listener.Close();
				UnityEngine.Object.DestroyImmediate(download.gameObject);
			}
		}
	}

	[Fact]
	public void AFailedDownloadSetsTheErrorProgressMinusOneAndNoInternet()
	{
		using (var world = World())
		{
			GameState.Instance.HasInternet = true;
			// The .example domain is reserved and does not resolve, so the request fails within
			// one step.
			Download download = StartDownload("C00002", "http://books.example/C00002.zip");
			GameObject item = download.gameObject;
			Player.Wait(Player.Step);
			Assert.True(download.downloadError);
			Assert.Equal(-1f, download.DownloadProgress);
			Assert.False(GameState.Instance.HasInternet);
			Assert.False(Directory.Exists(In(world, "C00002")));
			UnityEngine.Object.DestroyImmediate(item);
		}
	}

	[Fact]
	public void ZipitPacksAFolderAndAFileAndUnpacksThem()
	{
		using (var world = World())
		{
			Player.Start("Calls");
			string source = In(world, "3_ES", "C00001"), zip = In(world, "c.zip"), outFolder = In(world, "out");
			// A folder named with its trailing separator gives the same entry names.
			Player.Execute("call Zipit Zipit.CreateSample " + zip + " null " + source + Path.DirectorySeparatorChar);
			Zipit.ExtractZipFile(zip, string.Empty, outFolder);
			Assert.Equal(File.ReadAllText(Path.Combine(source, "C00001F02", "C00001F02.plist")), File.ReadAllText(Path.Combine(outFolder, "C00001F02", "C00001F02.plist")));

			string one = In(world, "one.zip"), oneFolder = In(world, "one");
			Directory.CreateDirectory(oneFolder);
			Zipit.Zip(Path.Combine(source, "C00001.plist"), one);
			Zipit.UnZip(one, oneFolder);
			Assert.Equal(File.ReadAllText(Path.Combine(source, "C00001.plist")), File.ReadAllText(Path.Combine(oneFolder, "C00001.plist")));
		}
	}

	[Fact]
	public void EntriesThatWouldLandOutsideTheFolderAreSkipped()
	{
		using (var world = World())
		{
			string zip = In(world, "slip.zip"), outFolder = In(world, "out");
			Directory.CreateDirectory(outFolder);
			using (ZipArchive archive = ZipFile.Open(zip, ZipArchiveMode.Create))
			{
				// The entry "../evil.txt" would land one level above the output folder, in the
				// world's data path, where the test looks for it.
				using (var w = new StreamWriter(archive.CreateEntry("../evil.txt").Open())) w.Write("x");
				using (var w = new StreamWriter(archive.CreateEntry("ok.txt").Open())) w.Write("y");
			}
			Zipit.ExtractZipFile(zip, string.Empty, outFolder);
			Assert.True(File.Exists(Path.Combine(outFolder, "ok.txt")));
			Assert.False(File.Exists(In(world, "evil.txt")));
			// The same archive is unpacked with UnZip too, to check that it also skips the
			// escaping entry.
			Zipit.UnZip(zip, outFolder);
			Assert.False(File.Exists(In(world, "evil.txt")));
		}
	}

	[Fact]
	public void AnAssetBundleIsLoadedFromItsFileOrNullWithALogLine()
	{
		using (var world = World())
		{
			Player.Start("Calls");
			AssetsManager manager = Player.Find("AssetsManager").GetComponent<AssetsManager>();
			string file = In(world, "cards.unity3d");
			File.WriteAllText(file, "bundle");
			var got = new List<AssetBundle>();
			string log = TestWorld.Logged(() =>
			{
				manager.StartCoroutine(manager.loadAssetBundle(file, b => got.Add(b)));
				// The callback for the missing file receives null. Both loads finish in the same
				// step, in start order, so got[0] is the real bundle and got[1] is the null one.
				manager.StartCoroutine(manager.loadAssetBundle(file + ".none", b => got.Add(b)));
				Player.Wait(Player.Step);
			});
			Assert.Equal("cards.unity3d", got[0].name);
			Assert.Null(got[1]);
			Assert.Contains("Error cargando el AssetBundle. Ruta: " + file + ".none", log);

			// With no manager in the scene, Instance makes one on an object of its own.
			Player.Start("AgeSelectorScene");
			// AgeSelectorScene has no AssetsManager, so Instance has to create one on an object of
			// its own.
			AssetsManager lone = AssetsManager.Instance;
			Assert.NotNull(lone.gameObject);
			lone.StartCoroutine(lone.loadAssetBundle(file, b => got.Add(b)));
			Player.Wait(Player.Step);
			Assert.Equal("cards.unity3d", got[2].name);
		}
	}
}
