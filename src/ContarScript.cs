/*
 * Runs a counting exercise page. showElements builds one drop cell for each digit of each static
 * item's result, placed to the item's right, and releaseNumber handles a dragged digit dropped
 * onto those cells. A dropped digit fills each unsolved cell whose collider contains it. Once all
 * cells of one static item are occupied, those cells are checked together, a success or fail sound
 * plays, and the page's fail count grows on an error. calculateStars turns the fails summed over
 * all pages into zero to three stars for the success splash.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.XPath;
using ICSharpCode.SharpZipLib.Zip;


public class ContarScript : GeneralControllerScript
{
	
	
	

	
	

	const float kPlaceHolderOpacity = 0.1f;
	
	
	
		
	List<GameObject> listContainersUsed = new List<GameObject>();
	public AudioSource audioSourceNumeros;
	public AudioClip clipCorrecto;
	public AudioClip clipIncorrecto;
	public AudioClip clipDestroy;
	public AudioClip clipDown;
	int fails;
	
	public List<GameObject> listNumeros = new List<GameObject>();
	/// <summary>
	/// Result cells built by showElements, ordered by static item and then by digit; showElements
	/// recreates the list on every call, and releaseNumber scans it on every drop.
	/// </summary>
	public List<GameObject> listContenedores = new List<GameObject>();
	
	
	List<GameObject> listPlaceHoldersSprites = new List<GameObject>();
	
	int numObjetivos;
	int kMaxFailsFor3Stars;
	
	

	// Use this for initialization
	void Start ()
    {
		initCard();

        initPages();

		// The counter prefab is hidden and its reference cleared after card and pages are set up.
		counterPrefab.SetActive(false);
		counterPrefab = null;
		
		showInfoBox();
		
		kMaxFailsFor3Stars = 1;
        
        
    }


    public override void Update()
    {

        // While the success splash shows, the base per-frame handling is skipped.
        if (SuccessSplashShowing)
        {
            return;
        }
        base.Update();
    }

    

    /// <summary>
    /// Coroutine run when a dragged digit is released. It places the digit, checks any fully filled
    /// group, plays feedback and always destroys the dragged object before its single yield.
    /// </summary>
    public IEnumerator releaseNumber (GameObject numero)
	{
		
		bool dentro = false;
		
		int contenedoresCorrectos = 0;


        foreach (GameObject contendorResultado in listContenedores) {
			

            // Cells already solved ignore further drops, so a correct digit cannot be overwritten.
            if (contendorResultado.GetComponent<ResultadoPrefabScript>().solved)
            {
                continue;

            }


            // Every unsolved cell whose collider bounds contain the drop point takes the digit, so
            // overlapping cells would all be filled.
            if (contendorResultado.GetComponent<BoxCollider>().bounds.Contains(numero.transform.position))
            {
                dentro = true;
                if (contendorResultado.GetComponent<ResultadoPrefabScript>().number == numero.GetComponent<PrefabNumeroArrastreContarScript>().numero)
                {
                    contendorResultado.GetComponent<ResultadoPrefabScript>().setNumber(true, numero.GetComponent<PrefabNumeroArrastreContarScript>().numero);
                    // SuccessCounter grows per correct digit at drop time, before its group is
                    // checked; SuccessGoals is set to the total cell count, so the two are
                    // compared per cell.
                    currentPage.SuccessCounter++;
                }
                else
                    contendorResultado.GetComponent<ResultadoPrefabScript>().setNumber(false, numero.GetComponent<PrefabNumeroArrastreContarScript>().numero);
            }
        }

        int estadoCorreccion = -1;// -1 no corregido 0 fallo 1 bien
        
        
        // i walks the static items' identifiers, since showElements numbers cells with the item's
        // index. A group counts as complete when its occupied cell count equals its numCells. For
        // example, a result of 47 has two cells, so both must be filled before corregir runs on
        // either.
        for (int i = 0; i <= (currentPage.ListStaticsPrefabs.Count); i++)
		{
            int numnecesario = 0;
            int containersRellenos = 0;

            foreach (GameObject contendorResultado in listContenedores)
            {


                if (contendorResultado.GetComponent<ResultadoPrefabScript>().ocupied && (contendorResultado.GetComponent<ResultadoPrefabScript>().identifier == i))
                {
                    containersRellenos++;
                    numnecesario = contendorResultado.GetComponent<ResultadoPrefabScript>().numCells;

                }
            }
			
		
            Debug.Log("Identifier: "+ i + ", containersRellenos: " + containersRellenos + ", numnecesario: " + numnecesario);
            if (containersRellenos == numnecesario && containersRellenos != 0 && numnecesario != 0)
            {
                Debug.Log("Identifier: " + i);
                foreach (GameObject contendorResultado in listContenedores)
                {
                    if (contendorResultado.GetComponent<ResultadoPrefabScript>().identifier == i)
                    {
                        if (contendorResultado.GetComponent<ResultadoPrefabScript>().solved)
                            continue;
                        Debug.Log("corregir Identifier: " + i);
                        
                        bool corregiAux = contendorResultado.GetComponent<ResultadoPrefabScript>().corregir();

                        // Once any cell gives a wrong result, the state stays 0 (fail) for the
                        // rest of the drop, even if later cells are right.
                        if(estadoCorreccion != 0)
                        {
                            if (corregiAux == false)
                            {
                                estadoCorreccion = 0;
                            }
                            else
                            {
                                estadoCorreccion = 1;
                            }
                        }
                    }

                }
            }
          
        }
		
		// A drop outside every cell just removes the digit, with no sound and no fail counted.
		if (dentro == false)
			DestroyImmediate (numero);
		else
        {
            if (estadoCorreccion == 1)//BIEN
            {
                playAudioSuccess();
            }
            else if(estadoCorreccion == 0)//FALLO
            {
                // Only page fails are counted here; calculateStars later sums them across all
                // pages.
                currentPage.Fails += 1;
                playAudioFail();
            }

            DestroyImmediate (numero);
		}
		
		yield return 0;
	}
	
	
	
	
	
	
	protected override void showElements ()
	{
		listContenedores = new List<GameObject>();

        
        // The background sprite is set only when the card names one; the extension is stripped to
        // get the sprite name.
        if (card.ImageBackGround.Length > 0)
        {
            this.sprBackground.SetSprite(spriteCollectionData, UtilitiesViewers.stringWithoutExtension(card.ImageBackGround));
            this.sprBackground.SortingOrder = 0;
            this.sprBackground.GetComponent<MeshRenderer>().enabled = true;
        }

		
		
		foreach (GameObject prefabButton in this.currentPage.ListButtonsPrefabs)
		{
			prefabButton.GetComponent<ButtonScript>().showButton();
			
		}
		
		
		foreach (GameObject prefabContainer in this.currentPage.ListContainersPrefabs)
		{
			prefabContainer.GetComponent<ContainerScript>().showContainer();
			
		}


        int staticID = 0;
        // staticID increases for every static item, including those without result cells, so
        // identifiers match positions in ListStaticsPrefabs.
        foreach (GameObject prefabStatic in this.currentPage.ListStaticsPrefabs)
		{
			prefabStatic.GetComponent<StaticScript>().MainController = this.controller;
			prefabStatic.GetComponent<StaticScript>().showStatics();
			
			

			// One cell per decimal digit of the result: a result of 105 gives three cells holding
			// 1, 0 and 5, each with numCells 3.
			int digitsNeeded = prefabStatic.GetComponent<StaticScript>().Static.Result.ToString().Length;
			string number = prefabStatic.GetComponent<StaticScript>().Static.Result.ToString();
			
			float posInitial = 0.0f;
			
			float cellMargin = 5;
			
			if(prefabStatic.GetComponent<StaticScript>().Static.ResultPosition.Equals("DERECHA"))
			{
				// The first cell starts 40 units past the right edge of the item's collider.
				posInitial = prefabStatic.transform.position.x + prefabStatic.GetComponent<BoxCollider>().size.x*0.5f + 40;
				
				for(int i = 0; i < digitsNeeded; i++){
					GameObject resultado = ( Instantiate (Resources.Load ("Prefabs/Viewer/resultado", typeof(GameObject))) as GameObject);
					
					// Each further cell is offset by the cell collider's width minus 2, plus a
					// 5-unit margin.
					resultado.transform.position = new Vector3(posInitial + (resultado.GetComponent<BoxCollider>().size.x -2 + cellMargin ) * i ,prefabStatic.transform.position.y, prefabStatic.transform.position.z);
					// Cells are parented to the static item, so they move with it.
					resultado.transform.parent = prefabStatic.transform;
					number = prefabStatic.GetComponent<StaticScript>().Static.Result.ToString();
					resultado.GetComponent<ResultadoPrefabScript>().number = Int32.Parse(number.ToCharArray()[i].ToString());
					resultado.GetComponent<ResultadoPrefabScript>().identifier = staticID;
					resultado.GetComponent<ResultadoPrefabScript>().numCells = digitsNeeded;
					resultado.GetComponent<ResultadoPrefabScript>().contarController = this.gameObject.GetComponent<ContarScript>();
					listContenedores.Add(resultado);
					
				}
				
			}
			
			
			
			staticID++;
			
		}
		// The page goal equals the number of digit cells on the page, not the number of static
		// items.
		currentPage.SuccessGoals = listContenedores.Count;
		
	}
	
	
	public void checkSuccessWhenErrorEnabled()
	{
		
		
		
		
		
	}
	
	
	
	
	public void onDown()
	{
		
	}
	
	public void clickInfoBoxNew()
	{
		
		// Routes to clickInfoBox, which hides the info box.
		this.clickInfoBox();
		
	}
	
	public void clickInfoBox()
	{

		
		this.hideInfoBox();
	}
	
	public void goPause()
	{
		
		
		
	}
	
	public void clickPauseBox()
	{
		
		
	}
	
	
	
	
	// Calcula las estrellas y actualiza al valor adecuado el atributo starts
	private int calculateStars()
	{
		int totalFails = 0;
		int totalGoals = 0;
		
		
		// Goals count static items, not digit cells, so a two-digit result is one goal here.
		foreach (Page page in this.listPages)
		{
			totalFails += page.Fails;
			
			totalGoals += page.ListStaticsPrefabs.Count;
		}

        

        // Thresholds, traced with 4 goals: 0 fails gives 3 stars; 1 fail (below 2) gives 2 stars;
        // 2 or 3 fails give 1 star; 4 or more fails give 0 stars. The stars field is updated as
        // well as returned.
        if (totalFails <= 0)
        {
			
			stars = 3;
			return stars;
            
			
		}
        else if (totalFails < (((float) totalGoals) * 0.5f))
        {
            // más de 50% acortos
            
			stars = 2;
			return stars;
		}
		else if (totalFails >= totalGoals)
        {
            // 100% fallos
            stars = 0;

        }
		else
        {
            stars = 1;

        }

		return stars;
			

		
	}
	
	
	protected override void showExitoSplash()
	{
		
		Debug.Log("showExitoSplash!!!");
		// The computed stars are passed with a one-second delay to the inherited splash coroutine.
		StartCoroutine(this.showExitoSplashWithStarsAndDelay(calculateStars(), 1f));
		
	}
	
	public void playAudioSuccess()
	{
		
		audioSourceSuccess.Play();
		
	}
	
	public void playAudioFail()
	{
		
		audioSourceFail.Play();
		
	}
	
	public void playAudioBounce()
	{
		
		audioSourceBounce.Play();
		
	}

	public void playAudioCorrecto()
	{
		
		// The four digit sounds share audioSourceNumeros; stopping first swaps the clip cleanly,
		// so a new sound cuts off the previous one.
		if (audioSourceNumeros.isPlaying)
			audioSourceNumeros.Stop ();
		audioSourceNumeros.clip = clipCorrecto;
		audioSourceNumeros.Play();
		
	}
	
	public void playAudioIncorrecto()
	{
		
		if (audioSourceNumeros.isPlaying)
			audioSourceNumeros.Stop ();
		audioSourceNumeros.clip = clipIncorrecto;
		audioSourceNumeros.Play();
		
	}
	
	
	public void playAudioDestroy()
	{
		
		if (audioSourceNumeros.isPlaying)
			audioSourceNumeros.Stop ();
		audioSourceNumeros.clip = clipDestroy;
		audioSourceNumeros.Play();
		
	}
	
	public void playAudioDown()
	{
		
		if (audioSourceNumeros.isPlaying)
			audioSourceNumeros.Stop ();
		audioSourceNumeros.clip = clipDown;
		audioSourceNumeros.Play();
		
	}
	
	
	/// <summary>
	/// Wraps this controller's own fails field, which is separate from the per-page Fails that
	/// calculateStars sums.
	/// </summary>
	public int Fails 
	{
		get
		{
			
			return fails;
			
		}

		set
		{
			
			fails = value;
			
		}
	}
	
}
