using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The index view of the book viewer, painted from the book's document: one entry per pair of
/// pages, showing its page and going to it when tapped (its ControBolaScript).
/// </summary>
public class IndexViewScript : MonoBehaviour {

	public MainViewScript mainView;
	public GameObject prefabEntrada;
	public GameObject contenedor;

	List<GameObject> entradas = new List<GameObject> ();

	public IEnumerator paintIndex(Paroxe.PdfRenderer.PDFDocument doc) {
		for (int i = 0; i < doc.GetPageCount () / 2; i++) {
			GameObject entrada = Instantiate (prefabEntrada);
			entrada.transform.SetParent (contenedor.transform, false);
			entrada.GetComponent<ControBolaScript> ().pagina = i;
			entrada.GetComponent<Image> ().sprite = mainView.getSprite (i * 2);
			entrada.SetActive (true);
			entradas.Add (entrada);
			// One page rendered a frame.
			yield return null;
		}
	}

	/// <summary>
	/// Paints again the entries whose page texture was freed since (the viewer destroys the last
	/// texture it rendered when it turns the page).
	/// </summary>
	public void updateAgain() {
		foreach (GameObject entrada in entradas) {
			Image imagen = entrada.GetComponent<Image> ();
			if (imagen.sprite == null || imagen.sprite.texture == null)
				imagen.sprite = mainView.getSprite (entrada.GetComponent<ControBolaScript> ().pagina * 2);
		}
	}
}
