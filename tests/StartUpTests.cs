/*
 * Starts LoadingScene in a fresh data folder. After one step it checks the message, a turned
 * spinner, a new database file and GameState's default user settings; after a second step, the
 * move to AgeSelectorScene. Starting again in the same folder must keep the same user id, so the
 * existing database is reused.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StartUpTests
{
	[Fact]
	public void LoadingSceneCreatesTheDatabaseShowsTheMessageAndOpensTheAgeSelector()
	{
		using (var world = new TestWorld())
		{
			Player.Start("LoadingScene");
			Player.Wait(Player.Step);
			Assert.Equal("Cargando...", Player.Find("loadingTxt").GetComponent<Text>().text);
			Assert.NotEqual(0f, Player.Find("spinner").transform.localEulerAngles.z);
			Assert.True(File.Exists(Path.Combine(world.DataPath, "database.db")));
			Assert.Equal(3, GameState.Instance.ActiveUserAge);
			Assert.Equal(-1, GameState.Instance.ActiveUserUnit);
			Assert.Equal("ES", GameState.Instance.ActiveUserLanguaje);
			Assert.False(GameState.Instance.HasInternet);
			string user = GameState.Instance.ActiveUserID;
			Assert.False(string.IsNullOrEmpty(user));
			Player.Wait(Player.Step);
			Assert.Equal("AgeSelectorScene", SceneManager.activeSceneName);

			// A second start keeps the database and its user.
			Player.Start("LoadingScene");
			Player.Wait(Player.Step);
			Assert.Equal(user, GameState.Instance.ActiveUserID);
		}
	}
}
