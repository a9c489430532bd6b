/*
 * Shows a legend panel chosen by the active user's age: the tab and background sprites and which
 * of three label sets is visible depend on it. Every label gets a localized string. The background
 * grows from zero scale on open and shrinks before the object destroys itself on close.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class LeyendaScript : MonoBehaviour
{
	public Image pestanya;
	public GameObject par1;
	public GameObject part2;
	public GameObject part3;
	public List<Sprite> penstanyas;

	public Image fondo;
	public List<Sprite> fondos;

	public Text zoomTxt;
	public Text jocTxt;
	public Text musicogramasTxt;
	public Text retrocederTxt;
	public Text avenzarTxt;
	public Text metronomoTxt;
	public Text pautadoTxt;
	public Text ampliacionTxt;
	public Text danzaTxt;
	public Text tituloTxt;

	public Text zoomTxt2;
	public Text jocTxt2;
	public Text musicogramasTxt2;
	public Text retrocederTxt2;
	public Text avenzarTxt2;
	public Text metronomoTxt2;
	public Text pautadoTxt2;
	public Text ampliacionTxt2;
	public Text danzaTxt2;

	public Text acompnayamientosTxt;
	public Text karaokePartituraTxt;
	public Text karaokeTxt;
	public Text lectorNotasTxt;

	public Text zoomTxt3;
	public Text musicogramasTxt3;
	public Text retrocederTxt3;
	public Text avenzarTxt3;
	public Text metronomoTxt3;
	public Text pautadoTxt3;
	public Text ampliacionTxt3;
	public Text danzaTxt3;

	public Text acompnayamientosTxt3;
	public Text karaokePartituraTxt3;
	public Text karaokeTxt3;
	public Text lectorNotasTxt3;


	private float tiempoMov = 0.5f;

	void Start()
	{
		// Age 1 maps to index 0, so both sprite lists need one entry per age, six for the cases
		// below.
		pestanya.sprite = penstanyas [GameState.Instance.ActiveUserAge-1];
		fondo.sprite = fondos [GameState.Instance.ActiveUserAge-1];
		// Ages pair up onto the three panels; no case matches an age outside 1 to 6, so no panel
		// is activated then.
		switch (GameState.Instance.ActiveUserAge) 
		{
		case 1:
		case 2:
			par1.SetActive (true);
			break;
		case 3:
		case 4:
			part2.SetActive (true);
			break;
		case 5:
		case 6:
			part3.SetActive (true);
			break;
		}
		// Starts at zero scale so the tween at the end of Start can grow it to full size over
		// tiempoMov.
		fondo.gameObject.transform.localScale = new Vector3 (0, 0, 0);

		tituloTxt.text = UtilitiesViewers.getLocalizedMessage ("leyendaTxt");
		// Chained assignment gives each set's copy of a label the same localized string. The
		// second set has no acompnayamientos, karaoke or lectorNotas labels, and the third set has
		// no joc label.
		metronomoTxt.text = metronomoTxt2.text = metronomoTxt3.text = UtilitiesViewers.getLocalizedMessage ("metronomoTxt3");
		jocTxt.text = jocTxt2.text =  UtilitiesViewers.getLocalizedMessage ("juegoTxt3");
		retrocederTxt.text = retrocederTxt2.text = retrocederTxt3.text = UtilitiesViewers.getLocalizedMessage ("retrocederTxt");
		zoomTxt.text = zoomTxt2.text = zoomTxt3.text = UtilitiesViewers.getLocalizedMessage ("zoomTxt");
		avenzarTxt.text = avenzarTxt2.text = avenzarTxt3.text = UtilitiesViewers.getLocalizedMessage ("avanzarTxt");
		danzaTxt.text = danzaTxt2.text = danzaTxt3.text = UtilitiesViewers.getLocalizedMessage ("danzaTxt");
		ampliacionTxt.text = ampliacionTxt2.text = ampliacionTxt3.text = UtilitiesViewers.getLocalizedMessage ("ampliacionTxt");
		musicogramasTxt.text = musicogramasTxt2.text = musicogramasTxt3.text = UtilitiesViewers.getLocalizedMessage ("musicogramasTxt");
		pautadoTxt.text = pautadoTxt2.text = pautadoTxt3.text = UtilitiesViewers.getLocalizedMessage ("pintarTxt");
		acompnayamientosTxt.text = acompnayamientosTxt3.text = UtilitiesViewers.getLocalizedMessage ("acompnayamientosTxt");
		karaokePartituraTxt.text = karaokePartituraTxt3.text = UtilitiesViewers.getLocalizedMessage ("karaokePartituraTxt");
		karaokeTxt.text = karaokeTxt3.text = UtilitiesViewers.getLocalizedMessage ("karaokeTxt");
		lectorNotasTxt.text = lectorNotasTxt3.text = UtilitiesViewers.getLocalizedMessage ("lectorNotasTxt");



		iTween.ScaleTo (fondo.gameObject, iTween.Hash("x", 1f, "y", 1f, "time", tiempoMov));

	}

	public void closeActivityLineat(){
		StartCoroutine (closeActivity ());
	}

	/// <summary>
	/// Shrinks the background, waits 0.2 s past the tween, then destroys this legend object itself,
	/// leaving the scene loaded.
	/// </summary>
	IEnumerator closeActivity(){
		iTween.ScaleTo (fondo.gameObject, iTween.Hash("x", 0f, "y", 0f, "time", tiempoMov));
		yield return new WaitForSeconds(tiempoMov + 0.2f);
		DestroyImmediate (gameObject);
	}


}
