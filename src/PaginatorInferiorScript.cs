/*
 * Fills the bottom strip with one clone of prefabBtn for every pair of book pages.
 */
using UnityEngine;

public class PaginatorInferiorScript : MonoBehaviour {

	public GameObject prefabBtn;
	public GameObject parentToAtach;

	// Use this for initialization
	void Start () {
	
	}
	/// <summary>
	/// Integer division drops an odd last page, so 21 pages give 10 buttons. Each button gets
	/// pagina = i, the pair index starting at 0, not a page index.
	/// </summary>
	public void paintPages(int pairpages){
		for(int i=0;i<pairpages/2;i++){
			Debug.Log ("pinto bolas");
			GameObject bola = GameObject.Instantiate(prefabBtn);
			bola.SetActive(true);
			bola.transform.parent=parentToAtach.transform;
			bola.GetComponent<ControBolaScript>().pagina=i;


		}
	}


}
