/*
 * Scrolls this object sideways as the first touch is dragged, and tells SeleccionObjetivosScript
 * when a drag starts and when it actually moves the content. Input is ignored without an enabled
 * BoxCollider or while the game is paused, and movement happens only when the collider is wider
 * than the design resolution.
 */
using UnityEngine;

public class ScrollController : MonoBehaviour
{
    public float offset;
    public float contentSize;
    public GameObject mainController;

    private Vector2 fingerStartPos = Vector2.zero;
    /// <summary>
    /// Zero means the current drag has taken no step yet; a touch exactly at x 0 and y 0 is treated
    /// the same way.
    /// </summary>
    private Vector2 previusPos = Vector2.zero;

    void Update()
    {
        if (Input.touchCount > 0)
        {
            HandleTouch(Input.touches[0].fingerId, Input.touches[0].position, Input.touches[0].phase);
        }
    }

    void HandleTouch(int touchFingerId, Vector2 touch, TouchPhase touchPhase)
    {
        if (this.gameObject.GetComponent<BoxCollider>() == null)
        {
            return;
        }

        if (!this.gameObject.GetComponent<BoxCollider>().enabled)
        {
            return;
        }

        if (GameState.Instance.getGamePaused())
        {
            return;
        }
       
        switch (touchPhase)
        {
            case TouchPhase.Began:
                fingerStartPos = touch;
                mainController.GetComponent<SeleccionObjetivosScript>().setBackgroundScrolling(false);
                break;
            case TouchPhase.Stationary:
                break;
            case TouchPhase.Ended:
                // Resetting to zero makes the next drag measure its first step from its own start
                // point.
                previusPos = Vector2.zero;
                break;
            case TouchPhase.Moved:
                if (this.gameObject.GetComponent<BoxCollider>().size.x <= UtilitiesViewers.getDesignResolutionWidth() || !this.gameObject.GetComponent<BoxCollider>().enabled)
                {
                    return;
                }

                float diferenciaX = 0;
                // The first step of a drag is measured from the start point and later steps from
                // the previous one. A finger moving from x 300 to 280 gives 20, and the object
                // moves 20 to the left with it.
                if (previusPos == Vector2.zero)
                {
                    diferenciaX = fingerStartPos.x - touch.x;
                }
                else
                {
                    diferenciaX = previusPos.x - touch.x;
                }

                
                // Steps under 5 are dropped without being recorded, so small movements add up
                // until they pass 5.
                if (Mathf.Abs(diferenciaX) < 5)
                {
                    return;
                }

                // A step that would leave x within 5 of 0 or of the design width is refused whole,
                // not clamped.
                if (this.gameObject.transform.position.x - diferenciaX <= 5 ||
                    this.gameObject.transform.position.x - diferenciaX >= UtilitiesViewers.getDesignResolutionWidth() - 5)
                {
                    return;
                }

                this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x - diferenciaX, this.gameObject.transform.position.y, this.gameObject.transform.position.z);


                previusPos = touch;
                mainController.GetComponent<SeleccionObjetivosScript>().setBackgroundScrolling(true);

                break;
        }  
    }

    public void click(tk2dUIItem item)
    {
        Debug.Log("Click en scroll");
    }

    private void hideClue()
    {
        mainController.GetComponent<SeleccionObjetivosScript>().getObjetivoPrefab().GetComponent<ObjectiveScript>().hideClue();
    }
}
