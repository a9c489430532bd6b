/*
 * Handles a press by sending the parent view to twice the page index.
 */
using UnityEngine;

public class ControBolaScript : MonoBehaviour
{
	public int pagina;
	public MainViewScript parent;

	public void pulsadaParPaginas(){
		// For example, pagina 3 requests page 6.
		parent.goToPage (pagina*2);

	}
}
