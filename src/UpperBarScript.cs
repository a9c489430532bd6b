using UnityEngine;

/// <summary>
/// The upper bar of the book viewer.
/// </summary>
public class UpperBarScript : MonoBehaviour {

	public void IsDemoVersion() {
	}
}
