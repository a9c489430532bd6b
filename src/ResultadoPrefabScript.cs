/*
 * Runs one answer cell: setNumber drops a number into it, corregir grades it, and a press on a
 * filled, unsolved cell lifts the number back out. Update feeds the first touch, or the left mouse
 * button, into HandleTouch in world coordinates. Began spawns a movable copy of the number, Moved
 * drags it, and Ended hands it to contarController.releaseNumber. ocupied, solved and vamosAMover
 * together decide whether the cell can be lifted and whether a drag is under way.
 */
using UnityEngine;
using System.Collections;

public class ResultadoPrefabScript : MonoBehaviour {

    public int number;
    public int identifier;
    public int numCells;

    public GameObject numeroGmaeObject;

    public bool solved;

    public AudioSource audioSourceDestroy;
    public ContarScript contarController;

    private int numberColocado;

    private Color rojo;
    private Color verde;

    public bool ocupied;
    private bool tocando;

    private bool resultPass;
    private bool vamosAMover;

    private GameObject numeroMovil;

    private int idSpriteLLeno = 36;
    private int idSpriteVacio = 3;

    void Start()
    {
        // Each component is written as a 0–255 value divided by 255 to fit Unity's 0–1 Color
        // range; rojo marks a wrong answer and verde a right one.
        rojo = new Color(252f / 255f, 96f / 255f, 96f / 255f, 255f / 255f);
        verde = new Color(127f / 255f, 232f / 255f, 88f / 255f, 255f / 255f);
    }

    /// <summary>
    /// Shows the number by using its decimal text as the sprite name, so for 7 a sprite named "7"
    /// must exist. result is only stored here and is acted on later by corregir.
    /// </summary>
    public void setNumber(bool result, int number)
    {    
        resultPass = result;

        string numStr = number.ToString();

        numeroGmaeObject.GetComponent<tk2dSprite>().SetSprite(numStr);
        numeroGmaeObject.SetActive(true);
        ocupied = true;

        numberColocado = number;

        audioSourceDestroy.Play();
    }

    /// <summary>
    /// A wrong answer frees the cell at once, so it can take a new number before showError runs a
    /// second later.
    /// </summary>
    public bool corregir()
    {
        
        if (resultPass)
        {
            this.GetComponent<tk2dSprite>().color = verde;
            solved = true;
            return true;            
        }
        else
        {
            ocupied = false;
            this.GetComponent<tk2dSprite>().color = rojo;

            StartCoroutine(showError(1.0f));
            return false;
        }
    }

    IEnumerator showError(float delay)
    {
        yield return new WaitForSeconds(delay);

        // A number dropped in the freed cell meanwhile stays shown, and green once it is right.
        if (!ocupied)
            numeroGmaeObject.SetActive(false);
        if (!solved)
            this.GetComponent<tk2dSprite>().color = new Color(171f / 255, 231f / 255, 244f / 255, 255f / 255);

    }

    IEnumerator release()
    {
        Debug.Log("Release");

     
        if (numeroMovil != null)
        {
            StartCoroutine(contarController.releaseNumber(numeroMovil));
        }
        

        yield return null;
    }

    void Update()
    {
        if (Input.touchCount > 0)
        {
            // Only the first touch is handled; when there are no touches, the mouse is used under
            // finger id 10.
            HandleTouch(Input.touches[0].fingerId, Camera.main.ScreenToWorldPoint(Input.touches[0].position), Input.touches[0].phase);
        }
        else if (Input.touchCount == 0)
        {
            if (Input.GetMouseButtonDown(0))
            {
                HandleTouch(10, Camera.main.ScreenToWorldPoint(Input.mousePosition), TouchPhase.Began);
            }
            // GetMouseButton is also true on the press frame, so a click sends Began and then
            // Moved in the same frame.
            if (Input.GetMouseButton(0))
            {
                HandleTouch(10, Camera.main.ScreenToWorldPoint(Input.mousePosition), TouchPhase.Moved);
            }
            if (Input.GetMouseButtonUp(0))
            {
                HandleTouch(10, Camera.main.ScreenToWorldPoint(Input.mousePosition), TouchPhase.Ended);
            }
        }
    }

    void HandleTouch(int touchFingerId, Vector3 touchPosition, TouchPhase touchPhase)
    {        
        switch (touchPhase)
        {
            case TouchPhase.Began:
                // Every cell sees every press; only the one whose collider holds the point, is not
                // solved and is filled picks the number up.
                if (this.GetComponent<BoxCollider>().bounds.Contains(touchPosition) && !solved && ocupied)
                {
                    contarController.playAudioDown();
                    ocupied = false;

           
                    numeroMovil = Instantiate(Resources.Load("Prefabs/Viewer/PrefabNumeroArrastreContar", typeof(GameObject))) as GameObject;
                    numeroMovil.GetComponent<PrefabNumeroArrastreContarScript>().showWithNumberAndPosition(numberColocado, this.transform.position);
                    vamosAMover = true;

                    numeroGmaeObject.SetActive(false);
                    this.GetComponent<tk2dSprite>().color = new Color(171f / 255, 231f / 255, 244f / 255, 255f / 255);

                }
                break;
            case TouchPhase.Moved:
                // vamosAMover is set only by a pickup in this cell, so every other cell ignores
                // the drag.
                if (!vamosAMover)
                    return;

                numeroMovil.transform.position = new Vector2(touchPosition.x, touchPosition.y);


                break;
            case TouchPhase.Ended:
                if (!vamosAMover)
                    return;
                vamosAMover = false;

                StartCoroutine(release());                
                break;
        }
    }



    void playSoundDestroy()
    {
        audioSourceDestroy.Play();
    }

}
