using UnityEngine;
using System.Collections;

/// <summary>
/// The success splash of a card viewer.
/// </summary>
public class ExitoScript : MonoBehaviour {

	public IEnumerator showExito() {
		yield break;
	}
}
