using UnityEngine;

/// <summary>
/// A downloadable workbook: its code and the URL of its zip.
/// </summary>
public class ItemDescargableScript : MonoBehaviour {

	public string Cuaderno;
	public string Url;

}
