/*
 * Runs a drag-and-drop puzzle screen on top of ViewerController: Start loads the card and pages,
 * then works out the fail allowance and shows the info box. showElements lays out each page's
 * containers, draggable pieces, optional faint placeholders and statics, and can shuffle the
 * pieces among their own start positions. Pieces report back through the audio methods, the Fails
 * counter and the used-container list. When the success splash is shown, the total fails become a
 * star rating and the base Update stops running.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class PuzzleScript : ViewerController
{
    private const int kPagesToShow = 0; 
    private const float kPlaceHolderOpacity = 0.1f;
    private int zOrder;
    private int fails;
    private int maxFailsFor3Stars;
    /// <summary>
    /// Pool of one page's start positions: showElements refills it for each page, and
    /// showDraggablesAtRandomPositionsAtPage empties it as it hands positions out.
    /// </summary>
    private List<Vector3> listAvailablePositions = new List<Vector3>();        
    /// <summary>
    /// getListContainersUsed returns this very list, not a copy; pieces skip any container in it
    /// when testing a drop.
    /// </summary>
    private List<GameObject> listContainersUsed = new List<GameObject>();
    private List<GameObject> listPlaceHoldersSprites = new List<GameObject>();


    void Start()
    {
        Debug.Log("Start de PuzzleScript");
        draggablePrefabPath = "Prefabs/Viewer/PuzzleDraggablePrefab";
        initCard();
        initPages();
        counterPrefab.SetActive(false);                
        
        // Runs after initPages so that the allowance is summed over the final page list.
        calculateMaxFails();
        showInfoBox();
    }


    private void initPages()
    {
        selectRandomPages(kPagesToShow);
        // Replaces listPages with a copy of itself; the first page becomes current and is shown,
        // so at least one page is required.
        listPages = new List<Page>(listPages);
        currentPage = listPages[0];
        currentPage.Showing = true;
    }

    public void showInfoBoxHijo()
    {
        showInfoBox();
    }

    #region Update is called once per frame

    public override void Update()
    {
        // While the success splash is up, the base per-frame update is skipped entirely.
        if (SuccessSplashShowing)
            return;
        base.Update();
    }
    
    #endregion


    #region Show Elements  
    
    protected override void showElements()
    {
        Debug.Log("Entra en ShowElements ");
        foreach (Page pageItem in listPages)
        {
            Debug.Log("Recorriendo item pagina: " + pageItem.NumPage);
            if (!pageItem.Showing)
            {
                // Pages that are not showing have their container deactivated, but their elements
                // are still laid out below.
                pageItem.PageContainer.SetActive(false);
            }
            
            // Cleared for each page, so the random shuffle only mixes positions from the same
            // page.
            listAvailablePositions.Clear();
            foreach (GameObject item in pageItem.ListContainersPrefabs)
            {
                item.GetComponent<ContainerScript>().showContainer();
                // After the loop, zOrder holds the sorting order of the page's last container.
                zOrder = item.GetComponent<tk2dSprite>().SortingOrder;                
            }

            foreach (GameObject item in pageItem.ListDraggablesPrefabs)
            {
                item.GetComponent<DraggableScript>().MainController = controller;
                // z is forced to 0 in the position that is recorded in the pool and applied to the
                // item.
                Vector3 posItem = new Vector3(item.GetComponent<DraggableScript>().Draggable.PosInitialX, item.GetComponent<DraggableScript>().Draggable.PosInitialY, 0);
                listAvailablePositions.Add(posItem);
                
                item.transform.localPosition = posItem;
                item.GetComponent<DraggableScript>().showDraggable();


                // CreatePlaceholderDraggableElements also serves as the placeholder's alpha, so
                // 0.1 leaves a faint copy of the piece's image at its start point with sorting
                // order 0.
                if (card.CreatePlaceholderDraggableElements > 0)
                {
                    GameObject newPlaceHolder = new GameObject();
                    newPlaceHolder.name = "DraggablePlaceHolder";
                    tk2dSprite spriteComp = newPlaceHolder.AddComponent<tk2dSprite>();
                    spriteComp.SetSprite(spriteCollectionData, UtilitiesViewers.stringWithoutExtension(item.GetComponent<DraggableScript>().Draggable.ImageName));
                    spriteComp.color = new Color(1, 1, 1, card.CreatePlaceholderDraggableElements);
                    newPlaceHolder.transform.parent = item.transform.parent;
                    spriteComp.transform.localPosition = item.transform.localPosition;
                    spriteComp.SortingOrder = 0;
                    listPlaceHoldersSprites.Add(newPlaceHolder);
                    item.GetComponent<DraggableScript>().PlaceHolderPrefab = newPlaceHolder;
                }

                if (item.GetComponent<DraggableScript>().Draggable.Label != null && item.GetComponent<DraggableScript>().Draggable.Label.Count > 0)
                {
                    item.GetComponent<DraggableScript>().showLabel();                    
                }

            }


            if (card.DraggableRandom)
            {
                showDraggablesAtRandomPositionsAtPage(pageItem);
            }

            foreach (GameObject item in pageItem.ListStaticsPrefabs)
            {
                item.GetComponent<StaticScript>().MainController = controller;
                item.GetComponent<StaticScript>().showStatics();
            }

        }


       
    }

    /// <summary>
    /// Each piece takes a random index into the pool and that position is removed, so the pieces
    /// end up on a permutation of the page's start positions. With A, B and C pooled, a draw of 1
    /// places the first piece at B and leaves A and C. Random.Range with int arguments excludes the
    /// upper bound.
    /// </summary>
    private void showDraggablesAtRandomPositionsAtPage(Page pageItem){
        Boolean repeated = false;
        int rand;

        int i = 0;
        foreach (GameObject item in pageItem.ListDraggablesPrefabs)
        {
            rand = UnityEngine.Random.Range(0, listAvailablePositions.Count);
            if (rand == listAvailablePositions.Count){
                rand = listAvailablePositions.Count - 1;
            }
            item.GetComponent<DraggableScript>().showDraggableAtPosition(listAvailablePositions[rand]);
            listAvailablePositions.RemoveAt(rand);
            repeated = true;
            i++;
        }
    }

    #endregion

    #region Stats calculations

    /// <summary>
    /// Each page allows 20% of its SuccessGoals, truncated but at least 1, and the sum is the
    /// 3-star threshold. Goals of 12 and 3 give 2 and 1, so the threshold is 3. The sum is added
    /// onto the field, which starts at 0.
    /// </summary>
    private void calculateMaxFails()
    {
        int maxFailsPerPage = 0;
        foreach (Page page in listPages)
        {
            maxFailsPerPage = (int)(page.SuccessGoals * 0.2f);
            if (maxFailsPerPage == 0)
            {
                maxFailsPerPage = 1;
            }
            maxFailsFor3Stars += maxFailsPerPage;
        }
    }


    /// <summary>
    /// Stars come from total fails (the controller's, counted by the pieces, and the pages') against
    /// the threshold T: up to T gives 3, up to
    /// 2T gives 2, up to 3T gives 1, more gives 0. For example, with T = 3, 5 fails give 2 stars.
    /// </summary>
    private int calculateStars()
    {
        int totalFails = fails;
        foreach (Page page in listPages)
        {
            
            totalFails += page.Fails; 
        }

        if (totalFails <= maxFailsFor3Stars)
        {
            // The result is also stored in the inherited stars field as well as returned.
            stars = 3;
            return stars;
        }
        if (totalFails <= maxFailsFor3Stars *2)
        {
            stars = 2;
            return stars;
        }
        if (totalFails <= maxFailsFor3Stars * 3)
        {
            stars = 1;
            return stars;
        }
        stars = 0;        
        return stars;
    }

    #endregion


    /// <summary>
    /// The flag is set first so Update stops the base loop, and the stars are computed before
    /// showExito starts, so the splash gets the final count.
    /// </summary>
    protected override void showExitoSplash()
    {
        successSplashShowing = true;
        exitoSplashPrefab = Instantiate(Resources.Load("Prefabs/Viewer/ExitoSplashPrefab", typeof(GameObject))) as GameObject;
        exitoSplashPrefab.GetComponent<ExitoScript>().stars = calculateStars();
        StartCoroutine(exitoSplashPrefab.GetComponent<ExitoScript>().showExito());

        StartCoroutine(stopAllStaticsAudios());
    }

    public List<GameObject> getListContainersUsed()
    {
        return listContainersUsed;
    }

    public void clickInfoBox(tk2dUIItem item)
    {
        hideInfoBox();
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

	/// <summary>
	/// Pieces raise this by one on every missed drop.
	/// </summary>
	public int Fails {
		get {
			return this.fails;
		}
		set {
			fails = value;
		}
	}

   
}
