/*
 * Drives the Paint, PaintTouchControl, initPaint and MouseOver scenes through Player with scripted
 * touches, mouse holds and method calls. It then reads back canvas pixels, component fields and
 * active flags. On the Paint canvas, screen point (100+x, 100+y) lands on pixel (x, y), so a touch
 * at (130,110) is checked at pixel (30,10). Scene tests run inside a TestWorld so saved snapshots
 * go to a fresh data folder. The last test needs no scene and exercises MultiKeyDictionary and
 * Notebook directly.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PaintTests
{
	// The Paint scene's canvas is 64x64 at screen (100,100), one pixel a screen point.
	static Texture2D Canvas()
	{
		// The texture is looked up from the material on each call. The first test keeps one
		// reference across later strokes, so it expects painting to change this texture in place.
		return (Texture2D)Player.Find("Lienzo").GetComponent<Renderer>().material.mainTexture;
	}

	static void Touches(params string[] touches)
	{
		// Each entry is "x y Phase" and is sent in order, because a Began starts a stroke that the
		// following Moved entries extend.
		foreach (string t in touches) Player.Execute("touch " + t);
	}

	[Fact]
	public void PaintDrawsWithThePickedColourAndTipErasesSavesASnapshotAndGoesBack()
	{
		using (var world = new TestWorld())
		{
			Player.Start("Paint");
			// Pixels (10,10) to (30,10): (20,10) lies on the stroke, while (20,13), three rows
			// above, must stay white.
			Touches("110 110 Began", "130 110 Moved");
			Texture2D canvas = Canvas();
			Assert.Equal(Color.green, canvas.GetPixel(20, 10));
			Assert.Equal(Color.white, canvas.GetPixel(20, 13));

			Player.Execute("call colorRed PaintToolDetail.selectColor");
			Player.Execute("call bigTip PaintToolDetail.selectBigTip");
			Touches("110 150 Began", "150 150 Moved");
			// The big tip reaches at least five rows above the stroke at row 50.
			Assert.Equal(Color.red, canvas.GetPixel(30, 55));

			Player.Execute("call PaintController PaintController.enableEraserBrush");
			Player.Execute("call PaintController PaintController.SetPainterToEraser");
			Assert.True(Player.Find("EraserBrush").activeSelf);
			Touches("130 150 Began");
			// Erasing leaves the pixel transparent rather than white.
			Assert.Equal(0f, canvas.GetPixel(30, 50).a);

			Player.Execute("call PaintController PaintController.enableWaxBrush");
			Player.Execute("call PaintController PaintController.SetPainterToBrush");
			Assert.True(Player.Find("WaxBrush").activeSelf);
			// Going back to the brush keeps the colour picked before the eraser.
			Assert.Equal(Color.red, Player.Find("Painter").GetComponent<PaintToolController>().brushColor);

			Player.Execute("call snapShot PaintToolDetail.takeSnapShot");
			string snapshot = Directory.GetFiles(world.DataPath, "snapshot_*.png").Single();
			// The 2x2 size is only a placeholder; LoadImage resizes the texture to the PNG's 64
			// pixels.
			var saved = new Texture2D(2, 2);
			Assert.True(saved.LoadImage(File.ReadAllBytes(snapshot)));
			Assert.Equal(64, saved.width);
			// Pixels are compared as channel tuples so the two sequences match by value, byte for
			// byte.
			Assert.Equal(canvas.GetPixels32().Select(c => (c.r, c.g, c.b, c.a)), saved.GetPixels32().Select(c => (c.r, c.g, c.b, c.a)));

			Player.Execute("call Painter PaintToolController.gotoBack");
			// The scene change is only visible after one step.
			Player.Wait(Player.Step);
			Assert.Equal("MainMenu_scene", SceneManager.activeSceneName);
		}
	}

	static List<(int, int)> Painted(Texture2D canvas)
	{
		var painted = new List<(int, int)>();
		// Rows are the outer loop, so the list is ordered by y and then x. Any pixel not exactly
		// white counts, erased ones included.
		for (int y = 0; y < 64; y++)
			for (int x = 0; x < 64; x++)
				if (canvas.GetPixel(x, y) != Color.white) painted.Add((x, y));
		return painted;
	}

	[Fact]
	public void ALineJoinsItsEndPointsOnePixelARowAndANewTouchStartsAnother()
	{
		using (new TestWorld())
		{
			Player.Start("Paint");
			Player.Set("Painter", "PaintToolController.brushSize", "1");
			// From (5,5) to (8,15), y changes by 10 and x by 3, so the steep line takes one pixel
			// per row: 11 pixels for rows 5 to 15.
			Touches("105 105 Began", "108 115 Moved");
			List<(int, int)> painted = Painted(Canvas());
			Assert.Equal(11, painted.Count);
			Assert.Contains((5, 5), painted);
			Assert.Contains((8, 15), painted);
			Assert.Equal(Enumerable.Range(5, 11), painted.Select(p => p.Item2));

			// A new Began at pixel (40,40) adds its own single pixel and is not joined to (8,15):
			// 11 + 1 = 12.
			Touches("140 140 Began");
			Assert.Equal(12, Painted(Canvas()).Count);
		}
	}

	[Theory]
	[InlineData(2, 19, 19, 2)]	// small: from (x-1,y-1), two pixels a side
	[InlineData(4, 18, 18, 4)]	// even: one more pixel before the point than after
	public void BrushesPaintASquareOfTheirSizeAtThePoint(int size, int left, int bottom, int side)
	{
		using (new TestWorld())
		{
			Player.Start("Paint");
			Player.Set("Painter", "PaintToolController.brushSize", size.ToString());
			// The touch lands on pixel (20,20). Size 2 covers 19..20 and size 4 covers 18..21,
			// giving 4 and 16 pixels.
			Touches("120 120 Began");
			List<(int, int)> painted = Painted(Canvas());
			Assert.Equal(side * side, painted.Count);
			Assert.Equal(left, painted.Min(p => p.Item1));
			Assert.Equal(bottom, painted.Min(p => p.Item2));
		}
	}

	[Fact]
	public void TouchPadPaintsTheTouchedPixelAndReportsSlidesAndInitPaintFillsItsPlaneRed()
	{
		using (new TestWorld())
		{
			Player.Start("PaintTouchControl");
			GameObject pad = Player.Find("PaintTouchControl");
			var control = pad.GetComponent<PaintTouchControl>();
			Assert.Same(control.texture, pad.GetComponent<Renderer>().material.mainTexture);
			Assert.Equal(Color.white, control.texture.GetPixel(100, 10));
			// On this pad, the touch point is the pixel coordinate itself.
			Touches("100 10 Began");
			Assert.Equal(Color.red, control.texture.GetPixel(100, 10));
			// The move from (100,10) is (102.4, 38.4), reported as 0.1 and 0.05, which is 1/1024
			// and 1/768 of each delta.
			Touches("202.4 48.4 Moved");
			Assert.Equal(0.1f, control.slideMagnitudeX, 3);
			Assert.Equal(0.05f, control.slideMagnitudeY, 3);
			Touches("202.4 48.4 Stationary");
			Assert.Equal(0f, control.slideMagnitudeX);

			Player.Start("initPaint");
			var plane = (Texture2D)Player.Find("Plane").GetComponent<Renderer>().material.mainTexture;
			Assert.Equal(128, plane.width);
			Assert.All(plane.GetPixels32(), c => Assert.Equal((Color32)Color.red, c));
		}
	}

	[Fact]
	public void MouseOverMarkerFollowsThePointerAndHidesWhenItLeavesOnlyWhileActive()
	{
		using (new TestWorld())
		{
			Player.Start("MouseOver");
			GameObject cursor = Player.Find("cursor");
			Assert.False(cursor.activeSelf);
			Player.Execute("mouse hold 210 220");
			Assert.True(cursor.activeSelf);
			// The marker sits one unit above the pointer.
			Assert.Equal(new Vector3(210, 221, 0), cursor.transform.position);
			Player.Execute("mouse hold 400 400");
			Assert.False(cursor.activeSelf);

			// With activo off, a hold over the same spot no longer shows the marker.
			Player.Set("MouseOver", "MouseOver.activo", "false");
			Player.Execute("mouse hold 210 220");
			Assert.False(cursor.activeSelf);
		}
	}

	[Fact]
	public void MultiKeyDictionaryIndexerAddsAndNotebookTitlesAreByUpperCaseLanguage()
	{
		var dictionary = new MultiKeyDictionary<string, int, string>();
		Assert.False(dictionary.ContainsKey("a", 1));
		Assert.False(dictionary.ContainsKey("a"));
		// The indexer on a missing first key must create its inner dictionary so the assignment
		// can land.
		dictionary["a"][1] = "one";
		Assert.True(dictionary.ContainsKey("a", 1));
		Assert.False(dictionary.ContainsKey("a", 2));

		var notebook = new Notebook { Title = new Dictionary<object, object> { { "ES", "Cuaderno" } } };
		// The asked language is upper-cased before lookup. A missing language gives an empty
		// string.
		Assert.Equal("Cuaderno", notebook.getTitleForLanguage("es"));
		Assert.Equal("", notebook.getTitleForLanguage("EN"));
	}
}
