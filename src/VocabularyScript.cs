/*
 * Builds the vocabulary screen for the current notebook. It finds the notebook's vocabulary card
 * by folder name, sets the title, and reads the phonetic and translation texts for the active
 * language from a plist in persistent data. Then, on each showing page, containers and draggables
 * are shown at their start positions, and every static element is swapped for a vocabulary tile
 * showing its image and the word texts at the same index, after which the static is destroyed.
 * Pages not marked as showing are hidden.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;


public class VocabularyScript : GeneralControllerScript
{
	public tk2dTextMesh txtTitulo;
	public tk2dSprite sprFranjaSuperior;
	
	private const int kPagesToShow = 0;			// 0 a n-1 son las páginas a elegir en cada pasada.
	
	private const string kVocabularyPlist = "vocabulary.plist";
	/// <summary>
	/// Appended to the notebook code to form the vocabulary card's folder name, e.g. code C1 gives
	/// C1F07.
	/// </summary>
	private const string kSufijoFichaVocabulario = "F07";
	
	private string vocabularioCardId;
	private List<string> listFonetics = new List<string>();
    private List<string> listTranslations = new List<string>();
	
	private List<GameObject> listVocabularioPrefabs = new List<GameObject>();
	private List<GameObject> listPlaceHoldersSprites = new List<GameObject>();

	
	// Use this for initialization
	void Start() 
	{
		// Order matters: the word lists are filled before showElements reads them by index.
		setCardID();
		setTitle();
		createFoneticsAndTranslations();
		
		initCard();
		initPages();

		counterPrefab.SetActive(false);
		showElements();
	}
	
	
	// Update is called once per frame
	void Update() 
	{	
	}
	
	
	private void initPages()
	{
		// Todas las páginas a mostrar
		selectRandomPages(kPagesToShow);
		
		// Copies the list into a new one; listPages[0] then needs at least one page or the index
		// throws.
		listPages = new List<Page>(listPages);
		currentPage = listPages[0];
		currentPage.Showing = true;
	}
	
	
	private void setCardID()
	{
		string strCurrentNotebookCode = GameState.Instance.CurrentNotebookCode;
		
		vocabularioCardId = strCurrentNotebookCode + kSufijoFichaVocabulario;
		
		Notebook currentNotebook = NotebooksController.getNotebookByID(GameState.Instance.CurrentNotebookCode);
		List<Card> listCards = UtilitiesViewers.getCardsForWorkBook(currentNotebook);
		foreach(Card card in listCards)
		{
			// The first card whose folder name matches is stored; if none matches, the game
			// state's current card is left as it was and only a log line is written.
			if(card.FolderName.Equals(vocabularioCardId))
			{
				GameState.Instance.CurrenCard = card;
				return;
			}
		}
		
		Debug.Log("*** ATENCION: No se ha encontrado la ficha de vocabulario en la lista de fichas para este cuaderno. ESTO ES UN ERROR. ***");
	}
	
	
    private void setTitle()
    {
        Notebook currentNotebook = NotebooksController.getNotebookByID(GameState.Instance.CurrentNotebookCode);
        this.txtTitulo.text = currentNotebook.getTitleForLanguage(GameState.Instance.ActiveUserLanguaje);
    }


    /// <summary>
    /// The lists follow plist order. An entry without the active language gives an empty text, so
    /// every later word keeps its place against the statics.
    /// </summary>
    private void createFoneticsAndTranslations()
    {        
        // Only the file name of the constant is kept and joined to the persistent data path, e.g.
        // base /data gives /data/vocabulary.plist.
        string wordsPlistFile = UtilitiesViewers.getPersistentDataPath() + "/" + new FileInfo(kVocabularyPlist).Name;
        PList wordsPlistTree = new PList(wordsPlistFile);
        // The plist root must hold a Cuadernos array of dictionaries; entries without an ID are
        // skipped.
        List<object> notebookArray = (List<object>)wordsPlistTree["Cuadernos"];
        for (int notebookIndex = 0; notebookIndex < notebookArray.Count; notebookIndex++)
        {
            Dictionary<object, object> notebook = (Dictionary<object, object>)notebookArray[notebookIndex];

            // Mostrar content de tipo Word para un cuaderno determinado.
            if (notebook.ContainsKey("ID"))
            {
                string currentNotebookID = (string)notebook["ID"];
                // Every entry whose ID matches appends its words, so a duplicate ID would add a
                // second run of texts after the first.
                if (currentNotebookID.Equals(GameState.Instance.CurrentNotebookCode))
                {
                    // Both arrays must exist on the matching entry; each item is a dictionary from
                    // language code to text.
                    List<object> foneticsArray     = (List<object>)notebook["Fonetica"];
                    List<object> translationsArray = (List<object>)notebook["Traduccion"];

                    // Fonética.
                    foreach(Dictionary<object, object> fonetics in foneticsArray)
                    {
                        if(fonetics.ContainsKey(GameState.Instance.ActiveUserLanguaje))
                        {
                            this.listFonetics.Add((string)fonetics[GameState.Instance.ActiveUserLanguaje]);
                        }
                        else
                        {
                            this.listFonetics.Add("");
                        }
                    }

                    // Traducción.
                    foreach(Dictionary<object, object> translations in translationsArray)
                    {
                        if(translations.ContainsKey(GameState.Instance.ActiveUserLanguaje))
                        {
                            this.listTranslations.Add((string)translations[GameState.Instance.ActiveUserLanguaje]);
                        }
                        else
                        {
                            this.listTranslations.Add("");
                        }
                    }
                }
            }
        }
    }
	
	
	private void showElements()
	{
		// Background
		if(card.ImageBackGround.Length > 0)
		{
			sprBackground.SetSprite(spriteCollectionData, UtilitiesViewers.stringWithoutExtension(card.ImageBackGround));
			sprBackground.SortingOrder=0;
			sprBackground.GetComponent<MeshRenderer>().enabled=true;
		}		
		
		foreach(Page page in listPages)
		{
			if(!page.Showing)
			{
				page.PageContainer.SetActive(false);
				continue;
			}
			
			// Cleared for each showing page, so after the loop it holds only the start positions
			// of the last showing page.
			listAvailablePositions.Clear();
			
			foreach(GameObject containerPrefab in page.ListContainersPrefabs)
			{
				containerPrefab.GetComponent<ContainerScript>().showContainer();
				// zOrder ends up as the sorting order of the last container on the last showing
				// page.
				zOrder = containerPrefab.GetComponent<tk2dSprite>().SortingOrder;
			}

			foreach(GameObject draggablePrefab in page.ListDraggablesPrefabs)
			{
                draggablePrefab.GetComponent<DraggableScript>().MainController = controller; 

                // Calculamos la posición de la próxima pieza arrastrable
				Vector3 pos = new Vector3(	draggablePrefab.GetComponent<DraggableScript>().Draggable.PosInitialX, 
						                   	draggablePrefab.GetComponent<DraggableScript>().Draggable.PosInitialY, 
						                    draggablePrefab.GetComponent<DraggableScript>().Draggable.PosInitialZ );

				draggablePrefab.transform.localPosition = pos;
				// Each start position is recorded so showDraggablesAtRandomPositionsAtPage can
				// later hand them out in random order.
				listAvailablePositions.Add(pos);					
				draggablePrefab.GetComponent<DraggableScript>().showDraggable();
				// Order 5 keeps draggables above the vocabulary images, which are drawn at order
				// 2.
				draggablePrefab.GetComponent<tk2dSprite>().SortingOrder = 5;

				if(card.CreatePlaceholderDraggableElements > 0)
                {
					GameObject placeHolderPrefab			= new GameObject(); 
					placeHolderPrefab.name 					= "DraggablePlaceHolder";
					tk2dSprite sprite						= placeHolderPrefab.AddComponent<tk2dSprite>();
					sprite.SetSprite(spriteCollectionData, UtilitiesViewers.stringWithoutExtension(draggablePrefab.GetComponent<DraggableScript>().Draggable.ImageName));
					// The card's placeholder value is the alpha, e.g. 0.4 draws a faint copy at
					// 40% opacity in the draggable's starting spot.
					sprite.color 							= new Color(1f, 1f, 1f, card.CreatePlaceholderDraggableElements);
					placeHolderPrefab.transform.parent      = draggablePrefab.transform.parent;
					sprite.transform.localPosition 			= draggablePrefab.transform.localPosition;
					sprite.SortingOrder 					= draggablePrefab.GetComponent<tk2dSprite>().SortingOrder - 1;		// Placeholder must be behind the draggable element
					
					listPlaceHoldersSprites.Add(placeHolderPrefab);
					draggablePrefab.GetComponent<DraggableScript>().PlaceHolderPrefab = placeHolderPrefab;
				}
				
				if(draggablePrefab.GetComponent<DraggableScript>().Draggable.Label!=null && draggablePrefab.GetComponent<DraggableScript>().Draggable.Label.Count>0)
				{
					draggablePrefab.GetComponent<DraggableScript>().showLabel();
				}
			}
			
			// Resets for each page, so the first static of every page takes the first phonetic and
			// translation; the word lists must hold at least as many entries as a page has
			// statics.
			int index=0;
			foreach(GameObject staticPrefab in page.ListStaticsPrefabs)
			{
				// Each static is replaced by a tile loaded from Resources; its Controller child
				// carries the VocabularyPrefabScript that shows the texts and plays the word
				// sound.
				GameObject vocabularioPrefab = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/Viewer/VocabularioPrefab", typeof(GameObject))) as GameObject;

				tk2dSprite spriteImagen = vocabularioPrefab.transform.Find("Controller").GetComponent<VocabularyPrefabScript>().sprImagen;
				spriteImagen.SetSprite(spriteCollectionData, UtilitiesViewers.stringWithoutExtension(staticPrefab.GetComponent<FreeStaticPrefabScript>().Static.ImageName));
				// The tile sits 30 units lower than the static, e.g. a static at y 200 gives a
				// tile at y 170.
				vocabularioPrefab.transform.localPosition = new Vector3(staticPrefab.GetComponent<FreeStaticPrefabScript>().Static.PosInitialX, staticPrefab.GetComponent<FreeStaticPrefabScript>().Static.PosInitialY-30, staticPrefab.GetComponent<FreeStaticPrefabScript>().Static.PosInitialZ);
				spriteImagen.SortingOrder = 2;

				// Prefab, static element and card are assigned here because the tile's sound
				// lookup and file path depend on them when it is tapped.
				vocabularioPrefab.transform.Find("Controller").GetComponent<VocabularyPrefabScript>().Prefab = vocabularioPrefab;
				vocabularioPrefab.transform.Find("Controller").GetComponent<VocabularyPrefabScript>().Static = staticPrefab.GetComponent<FreeStaticPrefabScript>().Static;
				vocabularioPrefab.transform.Find("Controller").GetComponent<VocabularyPrefabScript>().Card = staticPrefab.GetComponent<FreeStaticPrefabScript>().Card;

				vocabularioPrefab.transform.parent = staticPrefab.transform.parent;
				
				listVocabularioPrefabs.Add(vocabularioPrefab);
				
				vocabularioPrefab.transform.Find("Controller").GetComponent<VocabularyPrefabScript>().txtFonetica.text   = this.listFonetics[index];
                vocabularioPrefab.transform.Find("Controller").GetComponent<VocabularyPrefabScript>().txtTraduccion.text = this.listTranslations[index];
				index++;
				
				// Destroy takes effect only at the end of the frame, so the static is deactivated
				// first to hide it at once.
				staticPrefab.SetActive(false);
				UnityEngine.Object.Destroy(staticPrefab);
			}
		}		
	}
	
	
	private void showDraggablesAtRandomPositionsAtPage(Page pageItem)
	{
		bool showDraggable = false;
		int randIndex;
		
		int index=0;
		foreach(GameObject draggablePrefab in pageItem.ListDraggablesPrefabs)
		{
			// Picks one of the remaining start positions and removes it afterwards, so each
			// draggable gets a different slot from the positions gathered by showElements.
			randIndex = UnityEngine.Random.Range(0, listAvailablePositions.Count);
			if(randIndex == listAvailablePositions.Count)
			{
				randIndex = listAvailablePositions.Count-1;
			}
			
			draggablePrefab.GetComponent<DraggableScript>().showDraggableAtPosition(listAvailablePositions[randIndex]);
			listAvailablePositions.RemoveAt(randIndex);
			showDraggable = true;
			
			// Moves the placeholder with its draggable; showElements creates a placeholder only
			// when the card's placeholder value is above zero.
			draggablePrefab.GetComponent<DraggableScript>().PlaceHolderPrefab.transform.localPosition = draggablePrefab.transform.localPosition;
			index++;
		}			
	}
}
