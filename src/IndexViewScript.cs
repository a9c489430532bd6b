using UnityEngine;
using System.Collections;

/// <summary>
/// The index view of the book viewer, painted from the book's document.
/// </summary>
public class IndexViewScript : MonoBehaviour {

	public IEnumerator paintIndex(Paroxe.PdfRenderer.PDFDocument doc) {
		yield break;
	}

	public void updateAgain() {
	}
}
