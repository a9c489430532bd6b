/*
 * Fills a resWidth by resHeight texture on this object's renderer with a diagonal split, then
 * tracks one touch. Touching down paints a single pixel, and each move is turned into a slide
 * fraction of the screen size.
 */
using UnityEngine;


public class PaintTouchControl : MonoBehaviour {

    public float slideMagnitudeX;
    public float slideMagnitudeY;
    public Color fillColor;
    public float tolerance;
    public int resWidth = Screen.width;
    public int resHeight = Screen.height;
    public int x;
    public int y;
    public Texture2D texture;
    Vector2 leftFingerPos = new Vector2(0, 0);
    Vector2 leftFingerLastPos = new Vector2(0, 0);
    Vector2 leftFingerMovedBy = new Vector2(0, 0);

    void Start()
    {
        texture = new Texture2D(resWidth, resHeight);
        GetComponent<Renderer>().material.mainTexture = texture;
          
        for (int y = 0; y < texture.height; ++y)
        {
            for (int x = 0; x < texture.width; ++x)
            {
                // Pixels with x greater than y are white and the rest are red, so (5,3) is white
                // while (3,5) and (4,4) are red.
                Color color = ((x > y) ? Color.white : Color.red);

                texture.SetPixel(x, y, color);
            }
        }
        // SetPixel only changes the CPU copy, and Apply uploads it so the change is shown.
        texture.Apply();
    }
    void Update()
    { 
        // These values are reassigned every frame, overriding any Inspector values.
        fillColor = Color.red;
        tolerance = 50;
        // With zero touches, or with two or more, nothing is updated, so the slide values keep
        // their last state.
        if (Input.touchCount == 1)
        {
            Touch theTouch = Input.GetTouch(0);
            Debug.Log(theTouch.position);

            if (theTouch.phase == TouchPhase.Began)
            {
                leftFingerPos = new Vector2(0.0f, 0.0f);
                leftFingerLastPos = new Vector2(0.0f, 0.0f);
                leftFingerMovedBy = new Vector2(0.0f, 0.0f);
                slideMagnitudeX = 0f;
                slideMagnitudeY = 0f;

                leftFingerPos = theTouch.position;

                // The touch's screen coordinates are used directly as pixel coordinates, which fit
                // the texture while its size equals the screen's.
                x = (int)(theTouch.position.x);
                y = (int)(theTouch.position.y);
                texture.SetPixel(x, y, fillColor);
                texture.Apply();
                
            }
            else if (theTouch.phase == TouchPhase.Moved)
            {
                leftFingerMovedBy = theTouch.position - leftFingerPos;
                leftFingerLastPos = leftFingerPos;
                leftFingerPos = theTouch.position;

                // Dividing by the screen size gives a fraction, so a 108-pixel move on a
                // 1080-pixel-wide screen yields 0.1.
                slideMagnitudeX = leftFingerMovedBy.x / Screen.width;
                slideMagnitudeY = leftFingerMovedBy.y / Screen.height;

            }
            else if (theTouch.phase == TouchPhase.Stationary)
            {
                leftFingerLastPos = leftFingerPos;
                leftFingerPos = theTouch.position;

                //reset distances because we're not moving since there's 0 touch movement
                slideMagnitudeX = 0;
                slideMagnitudeY = 0;
            }
            else if (theTouch.phase == TouchPhase.Ended || theTouch.phase == TouchPhase.Canceled)
            {
                //stopped moving on this touch phase (either by cancel, or by actual release)

                //reset distances because since touch isn't moving something has interrupted our input
                slideMagnitudeX = 0;
                slideMagnitudeY = 0;
            }
        }


    }
}
