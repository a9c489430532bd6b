using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// One tab of the orchestra screen: its title, its part's URL and the source that plays it.
/// </summary>
public class PestanyaOrquestaScript : MonoBehaviour {

	public Text tituloPestanya;
	public AudioSource audioSrc;
	public string urlVideo;
	public OrquestaScript parent;

	/// <summary>
	/// Shows the part's name on the tab and loads its track from urlVideo into audioSrc.
	/// </summary>
	public IEnumerator loadTrack(string pista, string nombre) {
		tituloPestanya.text = nombre;
		WWW www = new WWW(urlVideo);
		yield return www;
		if (www.error != null) {
			Debug.Log("Error: Can't load track " + pista + "! - " + www.error);
			yield break;
		}
		audioSrc.clip = www.GetAudioClip(false);
	}

	/// <summary>
	/// Plays this tab's part alone: the parent stops every part first.
	/// </summary>
	public void playThisSong() {
		parent.desselec();
		audioSrc.Play();
	}
}
