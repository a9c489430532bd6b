/*
 * Spawns a plane primitive at startup and gives it a new 128 by 128 texture filled entirely with
 * red.
 */
using UnityEngine;

public class initPaint : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Texture2D texture = new Texture2D(128, 128);
        GameObject thePlane = GameObject.CreatePrimitive(PrimitiveType.Plane);
        thePlane.GetComponent<Renderer>().material.mainTexture = texture;
        
        for (int y = 0; y < texture.height; ++y)
        {
            for (int x = 0; x < texture.width; ++x)
            {
                Color color =  Color.red;
                texture.SetPixel(x, y, color);
            }
        }
        // Without Apply, the SetPixel calls stay on the CPU side and never reach the plane.
        texture.Apply();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
