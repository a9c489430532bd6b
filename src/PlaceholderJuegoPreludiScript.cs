using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Serves both as an answer slot and as a draggable option. arrastrar decides which kind accepts
/// drags.
/// </summary>
public class PlaceholderJuegoPreludiScript : MonoBehaviour, IEventSystemHandler, IBeginDragHandler, IDragHandler, IEndDragHandler {
	
	public Image instrumento;
	public AudioSource sonido;
	public cartaJuego solucion;
	public ControllerJuegoPreludiScript parent;
	private GameObject aux;
	public bool arrastrar;
	public bool acierto;
	public bool solucionado;

	void Start(){
		
	}

	public void pulsado(){
		aux = Instantiate(gameObject);
		aux.transform.SetParent(parent.pestanyaEfecto.transform, false);
		aux.GetComponent<Image>().SetNativeSize();
		aux.GetComponent<PlaceholderJuegoPreludiScript> ().enabled = false;
	}

	// The press copy goes at the end of the frame, after a drag's end has checked its drop point.
	public void up(){
		Destroy (aux);
	}

	#region IDragHandler implementation

	public void OnDrag (PointerEventData eventData)
	{
		if (arrastrar == false)
			return;
		
		Debug.Log ("OnDrag");
		
		if( aux == null){
			return;

		}
		aux.transform.position = eventData.position;
		
	}

	#endregion

	#region IBeginDragHandler implementation

	public void OnBeginDrag (PointerEventData eventData)
	{
		if (arrastrar == false)
			return;
		
		// The clone under pestanyaEfecto is what follows the pointer. Its script is disabled so
		// the clone never handles drag events itself.
		// It takes the press copy's place.
		Destroy (aux);
		aux = Instantiate(gameObject);
		aux.transform.SetParent(parent.pestanyaEfecto.transform, false);
		aux.GetComponent<Image>().SetNativeSize();
		aux.GetComponent<PlaceholderJuegoPreludiScript> ().enabled = false;
		
	}

	#endregion

	#region IEndDragHandler implementation

	public void OnEndDrag (PointerEventData eventData)
	{
		if (arrastrar == false)
			return;
		
		Debug.Log ("OnEndDrag");
		// The check runs before the clone is destroyed, because the clone's position is the drop
		// point.
		parent.checkArrastrables (aux);
		DestroyImmediate (aux);
	}
	#endregion

}
