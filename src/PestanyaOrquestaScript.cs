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

	public IEnumerator updateImage(string pista, string nombre) {
		yield break;
	}
}
