/*
 * Shows cursorDeMierda one world unit above the pointer while the pointer is over this object's
 * collider, and hides it on exit; activo gates both handlers.
 */
using UnityEngine;
using UnityEngine.UI;

public class MouseOver : MonoBehaviour {

    public UnityEngine.Texture2D customCursor; // This will store the image for our custom cursor

    public UnityEngine.UI.Image cursorDeMierda;
    
    public bool activo = false;

    void Start()
    {
        
       
    }

    void OnMouseOver()
    {
        // With activo false, both handlers return at once and leave the image as it was.
        if(!activo)
        {
            return;
        }

        Debug.Log("On Mouse Over...");
        cursorDeMierda.gameObject.SetActive(true);
        cursorDeMierda.gameObject.transform.position = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y + 1.0f, 0);
    }

    void OnMouseExit()
    {
        if (!activo)
        {
            return;
        }

        Debug.Log("On Mouse Exit...");
        cursorDeMierda.gameObject.SetActive(false);
    }

}
