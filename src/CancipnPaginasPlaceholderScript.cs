using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A song button placed on a book page, set from its entry of the book's song list.
/// </summary>
public class CancipnPaginasPlaceholderScript : MonoBehaviour {

	// The activity scene that each "tipo" of the song list opens.
	static Dictionary<int, string> escenasPorTipo = new Dictionary<int, string> () {
		{ 1, "ImagenPentagramaScene" },
		{ 5, "Tipo5Scene" },
		{ 6, "JuegoPreludi1Scene" },
		{ 7, "PentagramaScene" },
	};

	public Image icono;
	// Icon of each type, indexed by "tipo" (an empty place leaves the button without icon).
	public Sprite[] iconosTipo;

	IDictionary ejercicio;
	int tipo;

	public void update(IDictionary data) {
		ejercicio = data;
		tipo = int.Parse ((string)data ["tipo"]);
		if (tipo < iconosTipo.Length)
			icono.sprite = iconosTipo [tipo];
	}

	/// <summary>
	/// Opens the activity of the song over the book, with the song's entry as its data.
	/// </summary>
	public void pulsada() {
		if (!escenasPorTipo.ContainsKey (tipo)) {
			Debug.Log ("No hay actividad para el tipo " + tipo);
			return;
		}
		GameState.Instance.GameData = ejercicio;
		SceneManager.LoadScene (escenasPorTipo [tipo], LoadSceneMode.Additive);
	}
}
