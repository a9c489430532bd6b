/*
 * Switches between two brush objects so that at most one is active, and tells Painter which tool
 * to use by sending a message by name.
 */
using UnityEngine;
using UnityEngine.UI;

public class PaintController : MonoBehaviour {

    public GameObject WaxBrush;
    public GameObject EraserBrush;
    public GameObject Painter;

	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    void disableAllBrushes()
    {
        WaxBrush.SetActive(false);
        EraserBrush.SetActive(false);
    }

    void enableWaxBrush()
    {
        // Turning both brushes off first means that enabling one brush always deactivates the
        // other.
        disableAllBrushes();
        WaxBrush.SetActive(true);
    }

    void enableEraserBrush()
    {
        disableAllBrushes();
        EraserBrush.SetActive(true);
    }

    void SetPainterToBrush()
    {
        // SendMessage calls SelectBrush on Painter's components (PaintToolController has it).
        Painter.SendMessage("SelectBrush");
    }

    void SetPainterToEraser()
    {
        // The message is looked up by name at run time, so a rename on the receiving side is not
        // caught at compile time.
        Painter.SendMessage("SelectEraser");
    }


}
