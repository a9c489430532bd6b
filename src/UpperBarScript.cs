using UnityEngine;

/// <summary>
/// The upper bar of the book viewer.
/// </summary>
public class UpperBarScript : MonoBehaviour {

	// The mark of the demo edition, hidden until the viewer finds a demo document.
	public GameObject demo;

	public void IsDemoVersion() {
		demo.SetActive (true);
	}
}
