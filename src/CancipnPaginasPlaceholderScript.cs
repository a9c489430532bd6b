using UnityEngine;
using System.Collections;

/// <summary>
/// A song button placed on a book page, set from its entry of the book's song list.
/// </summary>
public class CancipnPaginasPlaceholderScript : MonoBehaviour {

	public void update(IDictionary data) {
	}
}
