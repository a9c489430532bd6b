/*
 * Drives one draggable puzzle piece: showDraggable or showDraggableAtPosition place its prefab,
 * onDown lifts it, and onRelease judges where it was dropped. On release the prefab's world
 * position is tested against the current page's containers, read through the ViewerController
 * found in Start. The first unused container that holds it is checked against the piece's list of
 * container ids. A right drop raises the page's success count, shows the container's substitution
 * image and destroys the piece. Any other drop adds a fail on the PuzzleScript held in
 * mainController and tweens the piece back to its stored initial position.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; 

public class PuzzleDraggableScript : MonoBehaviour {
	private const int kZMax = 10; // maxium zorder value
	private const int kZStandard = 5; // standard zorder value
    private const float kSizeScale = 1.0f;
    public tk2dSprite sustitucion;

	private GameObject prefab;
	private ElementDraggable draggable;
    /// <summary>
    /// mainController holds the PuzzleScript used for sounds, the fail count and the used-container
    /// list, and must be set through MainController before a release. viewerController, found by
    /// name in Start, supplies the current page; the two are looked up separately.
    /// </summary>
    private GameObject mainController;
    private ViewerController viewerController;
    /// <summary>
    /// Set by onRelease to the container the piece last landed on, right or wrong, and read by
    /// checkForRightContainerWithErrorEnabled.
    /// </summary>
    private GameObject containerWhereDragged;

	/// <summary>
	/// Resets the sprite and this object to unit scale and puts the prefab back at the stored
	/// initial position; the int PosInitialZ is widened to float.
	/// </summary>
	public void showDraggable(){
		tk2dSprite sprite = prefab.GetComponent<tk2dSprite> ();
        sprite.scale = new Vector2(1.0f, 1.0f);

        this.gameObject.transform.localScale = new Vector2(1.0f, 1.0f);
        prefab.transform.localPosition = new Vector3 (draggable.PosInitialX,draggable.PosInitialY, (float)draggable.PosInitialZ);
	}

    /// <summary>
    /// Places the piece at position and makes that its new initial position, so later returns
    /// through effectMoveToInitialPosition come here; z is truncated to int, so 2.7 is stored as 2.
    /// </summary>
    public void showDraggableAtPosition(Vector3 position)
    {
        tk2dSprite sprite = prefab.GetComponent<tk2dSprite>();
        sprite.scale = new Vector2(1.0f, 1.0f);

        this.gameObject.transform.localScale = new Vector2(1.0f, 1.0f);
        prefab.transform.localPosition = position;
        draggable.PosInitialX = position.x;
        draggable.PosInitialY = position.y;
        draggable.PosInitialZ = (int)position.z;
    }

	/// <summary>
	/// Tweens this object, not the prefab, to the stored initial coordinates over time seconds with
	/// an elastic ease-out; onRelease passes 0.5 seconds after a miss.
	/// </summary>
	public void effectMoveToInitialPosition(float time){
        float x = draggable.PosInitialX;
        float y = draggable.PosInitialY;
        float z = draggable.PosInitialZ;

        iTween.MoveTo(this.gameObject, iTween.Hash("x", x, "y", y, "z", z, "time", time, "easeType",iTween.EaseType.easeOutElastic));
    }
	
	void Start () {
        // The scene must contain an object with this exact name, since GetComponent is called on
        // the result without a check.
        GameObject mainControler = GameObject.Find("SeleccionArrastreController");
        viewerController = mainControler.GetComponent<ViewerController>();
    }
	
	// Update is called once per frame
	void Update () {
	
    }

	/// <summary>
	/// Sets the sprite's sorting order to 11 and moves this object to world z -4 while keeping x
	/// and y; onRelease repeats the same steps on a miss.
	/// </summary>
	public void onDown(){
        this.gameObject.transform.localScale = new Vector2(1.0f, 1.0f);

        this.gameObject.GetComponent<tk2dSprite>().SortingOrder = 11;
        this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y, -4);

    }

    public void onRelease(){
        Debug.Log("onRelease...");
        // Nothing is judged while the prefab's drag item is disabled.
        if (prefab.GetComponent<tk2dUIDragItem>().enabled == true){
            bool analizado = false;

            bool resultado = false;

            List<GameObject> listContainerPrefabs = viewerController.getCurrentPage().ListContainersPrefabs;
            // Only the first container whose box holds the piece and is not already used is
            // judged; the break after it ends the scan, so overlapping containers never count
            // twice.
            foreach (GameObject containerPrefab in listContainerPrefabs)
            {
                if (checkForContainer(containerPrefab))
                {
                    containerWhereDragged = containerPrefab; 
                    // The move into the container is applied before the right-or-wrong check, so a
                    // wrong drop is moved there too and is then handled by the fail branch below.
                    StartCoroutine(movedToRightContainer(containerPrefab));

                    if (checkForRightContainer(containerPrefab))
                    {
                        
                        analizado = true;
                        viewerController.getCurrentPage().SuccessCounter = viewerController.getCurrentPage().SuccessCounter + 1;
                        Debug.Log("puzzleAux.SuccessCounter: " + viewerController.getCurrentPage().SuccessCounter);

                        containerPrefab.GetComponent<ContainerScript>().showSustitucionImage();

                        // The piece is destroyed at once, after its container has been told to
                        // show the substitution image; the success sound is then played through
                        // mainController.
                        DestroyImmediate(this.gameObject);
                        mainController.GetComponent<PuzzleScript>().playAudioSuccess();
                    }
                    else
                    {
                        Debug.Log("Esta en un contenedor y NOOO es el que toca");
                        resultado = true;
                    }
                    break;
                }
            }

            // Reached when the piece missed every container or hit a wrong one; either way the
            // controller's fail count goes up by one and the piece goes back to its initial position.
            if (!analizado)
            {
                Debug.Log("Fallo!!!");

                this.gameObject.transform.localScale = new Vector2(1.0f, 1.0f);

                this.gameObject.GetComponent<tk2dSprite>().SortingOrder = 11;
                this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y, -4);

                // A wrong container plays the fail sound; a drop outside every container bounces.
                if (resultado)
                {

                    mainController.GetComponent<PuzzleScript>().playAudioFail();
                }
                else
                {
                    mainController.GetComponent<PuzzleScript>().playAudioBounce();
                }
                // Both kinds of miss add one to PuzzleScript.Fails, which calculateStars later
                // adds to the pages' own fails.
                mainController.GetComponent<PuzzleScript>().Fails = mainController.GetComponent<PuzzleScript>().Fails + 1;
                effectMoveToInitialPosition(0.5f);

            }
        }
	}


    /// <summary>
    /// StartCoroutine runs this up to its first yield at once, so the move is immediate and the
    /// trailing wait only delays the coroutine's end. With DisapearDraggableElement set on the card
    /// the piece stays where it was dropped; otherwise it goes to its final position when one is
    /// set, else to the container's local position.
    /// </summary>
    private IEnumerator movedToRightContainer(GameObject container)
    {
        if (mainController.GetComponent<PuzzleScript>().Card.DisapearDraggableElement){            
        }else if (hasFinalPosition())
        {
            moveToFinalPosition();
        }else{
            moveToPosition(container.transform.localPosition);
        }
        
 
        yield return new WaitForSeconds(0.15f);
    }

    private void moveToFinalPosition()
    {
         prefab.transform.localPosition = new Vector3(draggable.PosFinalX, draggable.PosFinalY, (float)draggable.PosFinalZ);
	}

    /// <summary>
    /// A final position of exactly (0, 0, 0) counts as unset, so that point can never be used as a
    /// final position.
    /// </summary>
    private bool hasFinalPosition(){
        if(draggable.PosFinalX == 0 &&
            draggable.PosFinalY == 0 &&
            draggable.PosFinalZ == 0){

            return false;
        }
        return true;
    }

    private void moveToInitialPosition(){
        prefab.transform.localPosition = new Vector3(draggable.PosInitialX, draggable.PosInitialY, (float)draggable.PosInitialZ);
    }

	private void moveToPosition(Vector3 pos){
        prefab.transform.localPosition = pos;
    }


	/// <summary>
	/// Axis-aligned hit test of the prefab's world position against a box centred on the container,
	/// extending half the untrimmed sprite size to each side, with the edges counting as inside.
	/// For a container at x 100 that is 40 wide, xMin is 80 and xMax 120, so a piece at x 115
	/// passes the x test. A hit still returns false when the container is in PuzzleScript's used
	/// list.
	/// </summary>
	private bool checkForContainer(GameObject containerPrefab){
        tk2dSprite spriteContainer = containerPrefab.GetComponent<tk2dSprite>();
       
        string containerId = containerPrefab.GetComponent<ContainerScript>().Container.Id;

		float xMin, xMax, yMax,yMin;
        xMin = containerPrefab.transform.position.x - spriteContainer.GetUntrimmedBounds().size.x * 0.5f;
        xMax = containerPrefab.transform.position.x + spriteContainer.GetUntrimmedBounds().size.x * 0.5f;

        yMax = containerPrefab.transform.position.y + spriteContainer.GetUntrimmedBounds().size.y * 0.5f;
        yMin = containerPrefab.transform.position.y - spriteContainer.GetUntrimmedBounds().size.y * 0.5f;
        
        if(prefab.transform.position.x <= xMax){
            if(prefab.transform.position.x >= xMin){
                if(prefab.transform.position.y <= yMax){
                    if(prefab.transform.position.y >= yMin){

                        foreach(GameObject container in mainController.GetComponent<PuzzleScript>().getListContainersUsed()){
                            if(container == containerPrefab){
                                return false;
                            }
                        }
                        return true;
                    }
                }
            }

        }
        return false;
    }

	/// <summary>
	/// True when any id in the piece's ListContainersIds equals the container's id under
	/// case-sensitive ordinal string Equals; an empty list gives false. The logs fire once for each
	/// id checked.
	/// </summary>
	private bool checkForRightContainer(GameObject containerPrefab){
        Debug.Log("checkForRightContainer, dragable container: " + containerPrefab.GetComponent<ContainerScript>().Container.Id + ", lista de este: " + draggable.ListContainersIds.Count);
		foreach (string id in draggable.ListContainersIds) {
            Debug.Log("dragable container: " + containerPrefab.GetComponent<ContainerScript>().Container.Id + ", lista de este: " + draggable.ListContainersIds);
            if (id.Equals(containerPrefab.GetComponent<ContainerScript>().Container.Id)) {
                Debug.Log("Soltado en el contenedor correcto!!!");
				return true;
            }else{
                Debug.Log("Soltado en el contenedor incorrecto: " + id + ", cont id " + containerPrefab.GetComponent<ContainerScript>().Container.Id);
            }
		}
		return false;
	}

    /// <summary>
    /// Runs the same id test against containerWhereDragged, so onRelease must have found a
    /// container first, or the setter must have been used.
    /// </summary>
    public bool checkForRightContainerWithErrorEnabled(){
        foreach (string id in draggable.ListContainersIds) {
            if (id.Equals(containerWhereDragged.GetComponent<ContainerScript>().Container.Id)) {
                return true;
            }
        }
        return false;
    }

	public GameObject Prefab {
		get {
			return this.prefab;
		}
		set {
			prefab = value;
		}
	}

	public ElementDraggable Draggable {
		get {
			return this.draggable;
		}
		set {
			draggable = value;
		}
	}

    public GameObject MainController
    {
        get
        {
            return this.mainController;
        }
        set
        {
            mainController = value;
        }
    }

    public GameObject ContainerWhereDragged
    {
        get
        {
            return this.containerWhereDragged;
        }
        set
        {
            containerWhereDragged = value;
        }
    }
}
