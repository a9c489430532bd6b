/*
 * Runs a listen-and-drag matching game. Each difficulty tab picks a shuffled set of instrument
 * cards. The first card is shown as a solved example in slot 0, and the next two, three or four
 * slots hide their answer behind a question mark. Every card of the set is laid out as a draggable
 * tile. A dropped tile comes back through checkArrastrables, which fills the slot holding the drop
 * point and records whether the sounds match. Update shows the correct button once every open slot
 * is filled, and corregir then replays or rejects each slot in turn; the bloqueado flag makes
 * tabs, playback and correction ignore input until a sequence ends.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class ControllerJuegoPreludiScript : MonoBehaviour
{
	public Image pestanyaImg;

	public Image pestanyaFacil;
	public Image pestanyaMed;
	public Image pestanyaSup;

	public Image reproducirFondo;
	public Image reproducirSnd;

	public Text facilTxt;
	public Text medTxt;
	public Text supTxt;
	public Text reproducirTxt;
	public Text corregirTxt;
	public Text tituloTxt;
	public Text volverAJugarTxt;
	public Text siTxt;

	/// <summary>
	/// Answer slots. The code indexes entries 0 to 4, so five are needed, and slot 0 always holds
	/// the given example card.
	/// </summary>
	public List<GameObject> placeholders;

	/// <summary>
	/// Tiles built by paintOptions; each difficulty change destroys and clears them before building
	/// new ones.
	/// </summary>
	public List<GameObject> arrastrables;

	public GameObject pestanyaEfecto;
	public GameObject Thumnailcontainer1;
	public GameObject Thumnailcontainer2;
	public GameObject prefabArrastrable;
	public GameObject corregirBtn;

	public GameObject exito;
	public Sprite interroganteSpr;

	public AudioSource falloLetra;
	public AudioSource superAcierto;

	/// <summary>
	/// Card pool for users whose ActiveUserAge is below 2; instrumentos2 serves every other age.
	/// </summary>
	public List<cartaJuego> instumentos1;
	public List<cartaJuego> instrumentos2;

	/// <summary>
	/// Set while a playback or correction coroutine runs. While it is set, the tabs, reproducir and
	/// corregir return early, and Update hides the correct button.
	/// </summary>
	private bool bloqueado;

	private float tiempoMov = 0.5f;

	public List<cartaJuego> soluciones1 ;
	public List<cartaJuego> soluciones2 ;

	/// <summary>
	/// 0, 1 or 2 for easy, medium and hard; read after a full success to deal a new round at the
	/// same level.
	/// </summary>
	private int level;

	void Start()
	{
		// The tab panel grows in after half a second; closeActivity later shrinks the same object
		// back to zero.
		iTween.ScaleTo (pestanyaEfecto, iTween.Hash ("x", 1f, "y", 1f, "time", tiempoMov,"Delay",0.5f));
		// Deals the first, easy round before the texts below are set.
		facilTocado ();

		// List is a reference type, so soluciones1 and instumentos1 are the same list, and every
		// later shuffle reorders both.
		soluciones1 = instumentos1;
		soluciones2 = instrumentos2;


		pestanyaImg.color = IndexesScript.getPestanyaColor ();
		reproducirSnd.color = IndexesScript.getColorJuego1 ();
		reproducirFondo.color = IndexesScript.getColorJuego2 ();

		reproducirTxt.text = UtilitiesViewers.getLocalizedMessage("reproTxt");

		facilTxt.text = UtilitiesViewers.getLocalizedMessage("facilTxt");
		medTxt.text = UtilitiesViewers.getLocalizedMessage("medioTxt");
		supTxt.text = UtilitiesViewers.getLocalizedMessage("dificilTxt");

		corregirTxt.text = UtilitiesViewers.getLocalizedMessage ("corregirTxt");

		tituloTxt.text = UtilitiesViewers.getLocalizedMessage("juegoTxt3");

		volverAJugarTxt.text = UtilitiesViewers.getLocalizedMessage ("tornarJugarTxtLb");
		siTxt.text = UtilitiesViewers.getLocalizedMessage ("siTxtLb");
	}
		
	public void reproducir()
	{
		if (bloqueado == true)
			return;
		StartCoroutine (reproducirAsync ());
	}

	IEnumerator reproducirAsync()
	{
		bloqueado = true;
		yield return 0;
		// Plays each open slot in order, slot 0 first, pulsing it and waiting 4.6 s per clip; with
		// three open slots the sequence lasts about 13.8 s.
		for (int i = 0; i < 5; i++) 
		{
			if (placeholders [i].activeSelf ) 
			{
				iTween.ScaleTo (placeholders [i].gameObject, iTween.Hash("x", 1.1f, "y", 1.1f, "time", 0.15f));
				placeholders [i].GetComponent<PlaceholderJuegoPreludiScript> ().sonido.Play ();
				yield return new WaitForSeconds(4.6f);
				iTween.ScaleTo (placeholders [i].gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.15f));
			}


		}
		bloqueado = false;
	}

	public void facilTocado()
	{
		if (bloqueado == true)
			return;
		level = 0;
		// DestroyImmediate removes the old tiles at once, before new ones are parented to the same
		// containers.
		foreach (GameObject eli in arrastrables) 
		{
			DestroyImmediate (eli);
		}
		arrastrables.Clear ();

		pestanyaFacil.color = new Color (1f, 1f, 1f, 1f);
		pestanyaMed.color = new Color (0.7f, 0.7f, 0.7f, 1f);
		pestanyaSup.color = new Color (0.7f, 0.7f, 0.7f, 1f);


		List<cartaJuego> aux = null;
		// aux holds numRespuestas cards; this level reads aux[0] to aux[2], so it needs at least
		// three.
		if (GameState.Instance.ActiveUserAge < 2) {
			aux = shuffle (instumentos1);
		} else {
			aux = shuffle (instrumentos2);
		}

		for (int i = 0; i < 5; i++) 
		{
			// Easy opens slots 0 to 2 and hides 3 and 4, which Update and corutineCorregir then
			// skip.
			if (i > 2) {
				placeholders[i].SetActive (false);
			} else 
			{

				placeholders [i].SetActive (true);
				// Slot 0 is the worked example: its picture is shown and acierto is true, so
				// correction always passes it and plays its sound.
				if (i == 0) {
					placeholders [i].GetComponent<PlaceholderJuegoPreludiScript> ().instrumento.sprite = aux [i].img;
					placeholders [i].GetComponent<PlaceholderJuegoPreludiScript> ().instrumento.SetNativeSize();
					placeholders [i].GetComponent<Image>().color = IndexesScript.getColorJuego2();
					placeholders [i].GetComponent<PlaceholderJuegoPreludiScript> ().acierto = true;
				}
				else
				{
					// The other slots hide their card behind interroganteSpr and keep it in
					// solucion for checkArrastrables to compare against.
					placeholders [i].GetComponent<PlaceholderJuegoPreludiScript> ().instrumento.sprite = interroganteSpr;
					placeholders [i].GetComponent<PlaceholderJuegoPreludiScript> ().instrumento.SetNativeSize();
					placeholders [i].GetComponent<PlaceholderJuegoPreludiScript> ().instrumento.color  = IndexesScript.getColorJuego2();
					placeholders [i].GetComponent<PlaceholderJuegoPreludiScript> ().solucionado = false;
					placeholders [i].GetComponent<PlaceholderJuegoPreludiScript> ().acierto = false;
					placeholders [i].GetComponent<PlaceholderJuegoPreludiScript> ().solucion = aux [i];
					placeholders [i].GetComponent<Image>().color = IndexesScript.getColorJuego1();
				}
				placeholders [i].GetComponent<PlaceholderJuegoPreludiScript>().sonido.clip = aux[i].sndClip;
			}
		}

		// paintOptions reshuffles aux in place; the slots keep their own card references, so their
		// answers do not change.
		paintOptions (aux);
	}

	public void medTocado()
	{
		if (bloqueado == true)
			return;
		
		// Same steps as facilTocado with slots 0 to 3 open, so aux needs four cards.
		level = 1;
		foreach (GameObject eli in arrastrables) 
		{
			DestroyImmediate (eli);
		}
		arrastrables.Clear ();

		pestanyaMed.color = new Color (1f, 1f, 1f, 1f);
		pestanyaFacil.color = new Color (0.7f, 0.7f, 0.7f, 1f);
		pestanyaSup.color = new Color (0.7f, 0.7f, 0.7f, 1f);

		List<cartaJuego> aux = null;
		if (GameState.Instance.ActiveUserAge < 2) {
			aux = shuffle (instumentos1);
		} else {
			aux = shuffle (instrumentos2);
		}

		for (int i = 0; i < 5; i++) 
		{
			if (i > 3) {
				placeholders[i].SetActive (false);
			} 
			else 
			{

				placeholders [i].SetActive (true);
				if (i == 0) {
					placeholders [i].GetComponent<PlaceholderJuegoPreludiScript> ().instrumento.sprite = aux [i].img;
					placeholders [i].GetComponent<PlaceholderJuegoPreludiScript> ().instrumento.SetNativeSize();
					placeholders [i].GetComponent<Image>().color = IndexesScript.getColorJuego2();
					placeholders [i].GetComponent<PlaceholderJuegoPreludiScript> ().acierto = true;
				}
				else
				{
					placeholders [i].GetComponent<PlaceholderJuegoPreludiScript> ().instrumento.sprite = interroganteSpr;
					placeholders [i].GetComponent<PlaceholderJuegoPreludiScript> ().instrumento.SetNativeSize();
					placeholders [i].GetComponent<PlaceholderJuegoPreludiScript> ().instrumento.color  = IndexesScript.getColorJuego2();
					placeholders [i].GetComponent<PlaceholderJuegoPreludiScript> ().solucion = aux [i];
					placeholders [i].GetComponent<PlaceholderJuegoPreludiScript> ().acierto = false;
					placeholders [i].GetComponent<PlaceholderJuegoPreludiScript> ().solucionado = false;
					placeholders [i].GetComponent<Image>().color = IndexesScript.getColorJuego1();
				}
				placeholders [i].GetComponent<PlaceholderJuegoPreludiScript>().sonido.clip = aux[i].sndClip;
			}
		}

		paintOptions (aux);
	}

	public void supTocado()
	{
		if (bloqueado == true)
			return;
		// All five slots open on this level, so aux needs five cards.
		level = 2;
		foreach (GameObject eli in arrastrables) 
		{
			DestroyImmediate (eli);
		}
		arrastrables.Clear ();

		pestanyaSup.color = new Color (1f, 1f, 1f, 1f);
		pestanyaMed.color = new Color (0.7f, 0.7f, 0.7f, 1f);
		pestanyaFacil.color = new Color (0.7f, 0.7f, 0.7f, 1f);

		List<cartaJuego> aux = null;
		if (GameState.Instance.ActiveUserAge < 2) {
			aux = shuffle (instumentos1);
		} else {
			aux = shuffle (instrumentos2);
		}

		for (int i = 0; i < 5; i++) 
		{
			placeholders [i].SetActive (true);

			if (i == 0) {
				placeholders [i].GetComponent<PlaceholderJuegoPreludiScript> ().instrumento.sprite = aux [i].img;
				placeholders [i].GetComponent<PlaceholderJuegoPreludiScript> ().instrumento.SetNativeSize();
				placeholders [i].GetComponent<Image>().color = IndexesScript.getColorJuego2();
				placeholders [i].GetComponent<PlaceholderJuegoPreludiScript> ().acierto = true;
			}
			else
			{
				placeholders [i].GetComponent<PlaceholderJuegoPreludiScript> ().instrumento.sprite = interroganteSpr;
				placeholders [i].GetComponent<PlaceholderJuegoPreludiScript> ().instrumento.SetNativeSize();
				placeholders [i].GetComponent<PlaceholderJuegoPreludiScript> ().solucion = aux [i];
				placeholders [i].GetComponent<PlaceholderJuegoPreludiScript> ().solucionado = false;
				placeholders [i].GetComponent<PlaceholderJuegoPreludiScript> ().acierto = false;
				placeholders [i].GetComponent<PlaceholderJuegoPreludiScript> ().instrumento.color  = IndexesScript.getColorJuego2();
				placeholders [i].GetComponent<Image>().color = IndexesScript.getColorJuego1();
			}
			placeholders [i].GetComponent<PlaceholderJuegoPreludiScript>().sonido.clip = aux[i].sndClip;
		}

		paintOptions (aux);
	}



	public void cerrarExito ()
	{
		exito.SetActive (false);
	}

	/// <summary>
	/// Builds one draggable tile per card in juego, after a second in-place Fisher-Yates pass so
	/// the tile order does not follow the slot order.
	/// </summary>
	private void paintOptions(List<cartaJuego> juego)
	{
		corregirBtn.SetActive (false);

		for (int i = 0; i < juego.Count; i++)
		{
			cartaJuego temp = juego[i];
			int randomIndex = Random.Range(i, juego.Count);
			juego[i] = juego[randomIndex];
			juego[randomIndex] = temp;
		}

		// More than six cards are split into two rows. With eight cards, tiles 0 to 5 go to
		// Thumnailcontainer1 and tiles 6 to 7 go to Thumnailcontainer2; six or fewer all go to the
		// first row.
		if (juego.Count > 6) 
		{
			Debug.Log ("Entro y creo hay: " + juego.Count);
			for (int i = 0; i < 6; i++) 
			{
				Debug.Log ("Entro y creo fila 1: " + i);
				GameObject auxGO = GameObject.Instantiate (prefabArrastrable);

				auxGO.GetComponent<PlaceholderJuegoPreludiScript> ().instrumento.sprite = juego [i].img;
				auxGO.GetComponent<PlaceholderJuegoPreludiScript> ().instrumento.SetNativeSize ();
				auxGO.GetComponent<PlaceholderJuegoPreludiScript> ().sonido.clip = juego [i].sndClip;

				auxGO.GetComponent<Image> ().color = IndexesScript.getColorJuego2();

				// worldPositionStays false keeps the prefab's local layout under the container.
				auxGO.transform.SetParent (Thumnailcontainer1.transform, false);

				auxGO.SetActive (true);

				arrastrables.Add (auxGO);
			}

			for (int i = 6; i < juego.Count; i++) 
			{
				Debug.Log ("Entro y creo fila 2: " + i);
				GameObject auxGO = GameObject.Instantiate (prefabArrastrable);

				auxGO.GetComponent<PlaceholderJuegoPreludiScript> ().instrumento.sprite = juego [i].img;
				auxGO.GetComponent<PlaceholderJuegoPreludiScript> ().instrumento.SetNativeSize ();
				auxGO.GetComponent<PlaceholderJuegoPreludiScript> ().sonido.clip = juego [i].sndClip;
				auxGO.GetComponent<Image> ().color = IndexesScript.getColorJuego2();
				auxGO.transform.SetParent (Thumnailcontainer2.transform, false);

				auxGO.SetActive (true);
				arrastrables.Add (auxGO);
			}
		}
		else
		{
			for (int i = 0; i < juego.Count; i++) 
			{
				Debug.Log ("Entro y creo fila XX: " + i);
				GameObject auxGO = GameObject.Instantiate (prefabArrastrable);
				auxGO.GetComponent<PlaceholderJuegoPreludiScript> ().instrumento.sprite = juego [i].img;
				auxGO.GetComponent<PlaceholderJuegoPreludiScript> ().instrumento.SetNativeSize ();
				auxGO.GetComponent<PlaceholderJuegoPreludiScript> ().sonido.clip = juego [i].sndClip;
				auxGO.GetComponent<Image> ().color = IndexesScript.getColorJuego2();
				auxGO.transform.SetParent (Thumnailcontainer1.transform, false);

				auxGO.SetActive (true);
				arrastrables.Add (auxGO);
			}

		}



	}

	public void close(){
		StartCoroutine (closeActivity ());
	}

	/// <summary>
	/// Shrinks the panel over tiempoMov and unloads the scene 0.2 s after the tween, 0.7 s in all.
	/// </summary>
	IEnumerator closeActivity(){
		iTween.ScaleTo (pestanyaEfecto, iTween.Hash("x", 0f, "y", 0f, "time", tiempoMov));
		yield return new WaitForSeconds(tiempoMov + 0.2f);
		SceneManager.UnloadScene ("JuegoPreludi1Scene");
	}

	void Update()
	{
		// Slot 0 is skipped because it starts solved, and inactive slots do not count. On easy,
		// the button shows once slots 1 and 2 are both solucionado.
		bool sinInt = true;
		for (int i = 1; i < 5; i++) 
		{
			if (placeholders [i].activeSelf == true && placeholders [i].GetComponent<PlaceholderJuegoPreludiScript> ().solucionado == false) 
			{
				sinInt = false;
			}
		}

		if (bloqueado == true)
			sinInt = false;

		corregirBtn.SetActive (sinInt);

	}

	/// <summary>
	/// Called from a tile's OnEndDrag with the clone that followed the pointer. Every slot from
	/// index 1 up whose area holds the clone's position takes its picture and is marked
	/// solucionado. Whether the match is right is only stored in acierto, and corregir shows it
	/// later.
	/// </summary>
	public void checkArrastrables(GameObject arrastrable)
	{
		bool trobat = false;
		for (int i = 1; i < placeholders.Count; i++) {
			Vector2 point = arrastrable.transform.position;
			if (IsPointInRT (point, placeholders [i])) {
				Debug.Log ("DEntro de alguno");
				placeholders [i].GetComponent<PlaceholderJuegoPreludiScript> ().instrumento.sprite = arrastrable.GetComponent<PlaceholderJuegoPreludiScript> ().instrumento.sprite;
				placeholders [i].GetComponent<PlaceholderJuegoPreludiScript> ().instrumento.SetNativeSize ();
				placeholders [i].GetComponent<PlaceholderJuegoPreludiScript> ().solucionado = true;
				// The match is judged by sound clip: it is right when the slot's answer card has
				// the same clip as the dropped tile.
				if (placeholders [i].GetComponent<PlaceholderJuegoPreludiScript> ().solucion.sndClip.Equals (arrastrable.GetComponent<PlaceholderJuegoPreludiScript> ().sonido.clip)) 
				{
					placeholders [i].GetComponent<PlaceholderJuegoPreludiScript> ().acierto = true;
					Debug.Log ("Acierto");
				}
				else
				{
					placeholders [i].GetComponent<PlaceholderJuegoPreludiScript> ().acierto = false;
					Debug.Log ("Fallo");
				}
				placeholders [i].GetComponent<Image> ().color = IndexesScript.getColorJuego2();
				placeholders [i].GetComponent<PlaceholderJuegoPreludiScript> ().instrumento.color  = new Color (1f, 1f, 1f);
				trobat = true;
			}
		}
	}

	/// <summary>
	/// The hit area is centred on the slot's position and reaches a quarter of its width and height
	/// to each side, with 100 extra units above. A 160 by 120 slot at (200, 300) accepts x from 160
	/// to 240 and y from 270 to 430.
	/// </summary>
	bool IsPointInRT(Vector2 point, GameObject aux) {
		float myX = aux.transform.position.x - (aux.GetComponent<RectTransform> ().rect.width / 4 );
		float raX = aux.transform.position.x + (aux.GetComponent<RectTransform> ().rect.width / 4 );

		float myY = aux.transform.position.y + (aux.GetComponent<RectTransform> ().rect.height /4);
		float raY = aux.transform.position.y - (aux.GetComponent<RectTransform> ().rect.height/ 4 );
		if (point.x >= myX && point.x <= raX && point.y >= raY && point.y <= myY + 100) {
			return true;
		}
		return false;
	}

	public void corregir()
	{
		if (bloqueado == true)
			return;
		StartCoroutine (corutineCorregir());
	}

	IEnumerator corutineCorregir()
	{
		bool bien = true;
		StopCoroutine ("playAudioIE");
		bloqueado = true;
		for (int i = 0; i < placeholders.Count; i++) 
		{
			if (placeholders [i].activeSelf == true) 
			{
				// A slot with acierto false pulses, plays falloLetra and returns to the question
				// mark with solucionado false, so a tile must be dropped on it again before the
				// button reappears.
				if (placeholders [i].GetComponent<PlaceholderJuegoPreludiScript> ().acierto == false)
				{
					iTween.ScaleTo (placeholders [i].gameObject, iTween.Hash("x", 1.1f, "y", 1.1f, "time", 0.15f));
					falloLetra.Play ();
					yield return new WaitForSeconds (0.6f);
					placeholders [i].GetComponent<PlaceholderJuegoPreludiScript> ().instrumento.sprite = interroganteSpr;
					placeholders [i].GetComponent<PlaceholderJuegoPreludiScript> ().instrumento.SetNativeSize ();
					placeholders [i].GetComponent<PlaceholderJuegoPreludiScript> ().instrumento.color  = IndexesScript.getColorJuego2();
					placeholders [i].GetComponent<Image> ().color = IndexesScript.getColorJuego1();
					placeholders [i].GetComponent<PlaceholderJuegoPreludiScript> ().solucionado = false;
					iTween.ScaleTo (placeholders [i].gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.15f));
					bien = false;
				} else {
					iTween.ScaleTo (placeholders [i].gameObject, iTween.Hash("x", 1.1f, "y", 1.1f, "time", 0.15f));
					placeholders [i].GetComponent<PlaceholderJuegoPreludiScript> ().sonido.Play ();
					yield return new WaitForSeconds(4.6f);
					iTween.ScaleTo (placeholders [i].gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.15f));
				}
				yield return new WaitForSeconds (0.9f);
			}

		}

		// Unlocked before redealing, since facilTocado, medTocado and supTocado return at once
		// while bloqueado is set.
		bloqueado = false;
		// With all slots right, the success panel shows for 2.9 s and a new round is dealt at the
		// same level.
		if (bien == true)
		{
			exito.SetActive (true);
			superAcierto.Play ();
			yield return new WaitForSeconds (2.9f);
			switch (level) 
			{
			case 0:
				facilTocado ();
				break;
			case 1:
				medTocado ();
				break;
			case 2:
				supTocado ();
				break;
			}
		}

	}

	/// <summary>
	/// Shuffles the source list in place, so instumentos1 or instrumentos2, and the soluciones list
	/// aliasing it, are reordered. It then returns a new list holding the first numRespuestas
	/// cards.
	/// </summary>
	public List<cartaJuego> shuffle(List<cartaJuego> instrumentos ){

		List<cartaJuego> auxInstrumentos = new List<cartaJuego>();

		for (int i = 0; i < instrumentos.Count; i++)
		{
			cartaJuego temp = instrumentos[i];
			// Random.Range with ints excludes the upper bound, so randomIndex runs from i to
			// Count-1, a Fisher-Yates step.
			int randomIndex = Random.Range(i, instrumentos.Count);
			instrumentos[i] = instrumentos[randomIndex];
			instrumentos[randomIndex] = temp;
		}


		// Throws an out-of-range error if numRespuestas exceeds the pool size.
		for (int i = 0; i < IndexesScript.numRespuestas(); i++) 
		{
			auxInstrumentos.Add (instrumentos [i]);
		}

		return auxInstrumentos;
	}



}
