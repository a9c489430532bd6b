using UnityEngine;

/// <summary>
/// A digit dragged onto an answer cell of the counting viewer.
/// </summary>
public class PrefabNumeroArrastreContarScript : MonoBehaviour {

	public int numero;

	public void showWithNumberAndPosition(int number, Vector3 position) {
	}
}
