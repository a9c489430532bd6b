/*
 * Keeps the screen awake, spins a loading indicator, creates the database and seeds GameState from
 * it, then probes the network and loads the age selector scene whether or not it answers.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class LoadingSceneScript : MonoBehaviour {
	private void Start() {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		iTween.RotateBy (spinner, iTween.Hash ("z", -180f, "time", 300f, "easetype", "linear", "looptype", iTween.LoopType.loop));
		StartCoroutine (loadAll());
}
	public Text loadingTxt;
	public GameObject spinner;
	IEnumerator loadAll() {
		tk2dSystem.CurrentPlatform = "2x";
		DBManager managerDB = new DBManager ();
		// Must finish first, since the language and active user are read from the database next.
		yield return StartCoroutine (managerDB.CreateDatabase ());
		GameState.Instance.ActiveUserUnit = -1;
		GameState.Instance.ActiveUserAge = 3;
		GameState.Instance.HasInternet = false;
		GameState.Instance.ActiveUserLanguaje = managerDB.getLanguaje ();
		GameState.Instance.ActiveUserID = managerDB.GetActiveUserFromBD ().identifier;
		GameState.Instance.SaveStars = true;
		GameState.Instance.ShowStars = true;
		Debug.Log ("Consuktamos si hay internet " + GameState.Instance.ActiveUserLanguaje);
		loadingTxt.text = UtilitiesViewers.getLocalizedMessage ("loading");
		// The scene loads only inside this callback, after the request ends; a failed request
		// leaves HasInternet false.
		StartCoroutine (checkInternetConnection(isConnected => {
			if(isConnected)
				GameState.Instance.HasInternet = true;
			SceneManager.LoadScene ("AgeSelectorScene");
		}));

	}
	IEnumerator checkInternetConnection(System.Action<bool> action){
		WWW www = new WWW ("https://google.com");
		yield return www;
		// Any request error, not just no connection, counts as offline.
		if (www.error != null){
			action (false);
		} else {
			action (true);
		}
		www.Dispose();
	}
}
