using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MazeTests
{
	/** The maze notebook (data/Maze: one worksheet of two matrix cells, the second with two groups of strokes) and its scene. */
	static void OpenMaze(TestWorld world)
	{
		world.CopyData("Maze");
		File.WriteAllBytes(Path.Combine(world.DataPath, "3_ES", "C00003", "C00003F01", "C00003F01.png"), TestWorld.Png(1, 1));
		Player.Start("AgeSelectorScene");
		tk2dSystem.CurrentPlatform = "1x";
		GameState.Instance.ActiveUserAge = 3;
		GameState.Instance.ActiveUserLanguaje = "ES";
		GameState.Instance.CurrentNotebookCode = "C00003";
		GameState.Instance.CurrentSheetCode = "C00003F01";
		Player.Execute("scene " + UtilitiesViewers.kSceneLaberinto);
	}

	/** The groups of strokes of the page's second cell. */
	static MatrixScript Matrix()
	{
		return new MatrixScript(Player.Find("MatrixCell1").GetComponent<MatrixCellScript>().eMatrixCell.Strokes);
	}

	static string Cells(IEnumerable<ElementMatrixCell> cells)
	{
		return string.Join(" ", cells.Select(c => c.PosInitialX + "," + c.PosInitialY));
	}

	[Fact]
	public void MazeShowsItsCellAndCounterAndWalksItsGroupsAndStrokes()
	{
		using (var world = new TestWorld())
		{
			OpenMaze(world);
			Player.Wait(0.2f);
			Assert.Equal("Sigue el camino", Player.Find("txtEnunciado").GetComponent<tk2dTextMesh>().text);
			Assert.True(GameState.Instance.getGamePaused());

			// The page's second matrix cell is shown where the worksheet puts it; the first stays hidden.
			GameObject cell = Player.Find("MatrixCell1");
			Assert.True(cell.activeInHierarchy);
			Assert.False(Player.Find("MatrixCell0").activeInHierarchy);
			Assert.Equal(new Vector3(300, 200.5f, 0), cell.transform.position);
			Assert.Equal(new Vector2(100, 100), ((RectTransform)cell.transform).sizeDelta);
			Assert.Equal("meta", cell.GetComponent<tk2dSprite>().GetCurrentSpriteDef().name);

			// Once the statement goes, the counter runs and the countdown sounds under 10 s only.
			Player.Execute("call LaberintoController LaberintoScript.hideInfoBox");
			Player.Wait(2);
			Assert.Equal("3", Player.Find("Counter").GetComponent<tk2dTextMesh>().text);
			Assert.True(Player.Find("audioCountDown").GetComponent<AudioSource>().isPlaying);
			Player.Wait(9);
			Assert.False(Player.Find("audioCountDown").GetComponent<AudioSource>().isPlaying);

			// Groups and strokes in their keys' order, each group from its first stroke.
			MatrixScript matrix = Matrix();
			Assert.True(matrix.hasNextGroup());
			Assert.Equal("0,0 1,0 2,2", Cells(matrix.CurrentGroup.CurrentStroke.AllElements));
			Assert.True(matrix.CurrentGroup.hasNextStroke());
			Assert.Equal("0,3", Cells(matrix.CurrentGroup.CurrentStroke.AllElements));
			Assert.False(matrix.CurrentGroup.hasNextStroke());
			Assert.True(matrix.hasNextGroup());
			Assert.Equal("4,4", Cells(matrix.CurrentGroup.CurrentStroke.AllElements));
			Assert.False(matrix.CurrentGroup.hasNextStroke());
			Assert.False(matrix.hasNextGroup());
			Assert.Equal(2, matrix.getCurrentGroupIndex());
		}
	}

	[Fact]
	public void ACellIsShownAtItsPositionAndTheWalkRestsOnItsKeys()
	{
		using (var world = new TestWorld())
		{
			OpenMaze(world);
			Player.Execute("call MatrixCell0 MatrixCellScript.showMatrixCell");
			Assert.Equal(new Vector3(100, 100, 0), Player.Find("MatrixCell0").transform.position);

			// A group lists its strokes' cells as its dictionary holds them; there is no group after the last.
			MatrixScript matrix = Matrix();
			Assert.Equal("0,3 0,0 1,0 2,2", Cells(matrix.Groups["1"].AllElements));
			Assert.Equal("0,3 0,0 1,0 2,2 4,4", Cells(matrix.AllElements));
			matrix.setCurrentGroupWithIndex(2);
			Assert.Throws<KeyNotFoundException>(() => matrix.nextGroup());
		}
	}
}
