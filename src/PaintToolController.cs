using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Timers;

/// <summary>
/// Drawing surface for the canvas ("Lienzo"); Update draws the first finger's touch through Draw,
/// and the coroutine paint routines are never started from this class.
/// </summary>
public class PaintToolController : MonoBehaviour {

	/// <summary>
	/// Set after the first Draw so later calls join the new point to the previous one with a line;
	/// a touch that begins starts a new line.
	/// </summary>
	private bool hasPrevious = false;
	
	private Vector2 previousPoint = Vector2.zero;

	
	public Transform Brush;
	
	public Transform Lienzo;
	
	public int brushSize = 4;
	
	public Color brushColor = Color.green;
	
	public Color backgroundColor = Color.white;
	
	private Texture2D texLienzo;
	
	/// <summary>
	/// CPU copy of the canvas pixels, row-major: index = y * texWidth + x. Draw pushes the whole
	/// array back to the texture.
	/// </summary>
	private Color32[] colors32Draw;
	
	private int texWidth;
	
	private int texHeight;
	
	/// <summary>
	/// Brush mask read by DrawPoint as fill[row * brushSize + col]; it must hold brushSize *
	/// brushSize entries or DrawPoint throws.
	/// </summary>
	private List<Color> fill = new List<Color>();

	private bool touching;

	private UnityEngine.Camera viewCamera;

	List<Vector3> TouchedPoints;

	// Use this for initialization
	void Start () {

		touching = false;

		Debug.Log("---------------- Cargando textura lienzo.");
		// The canvas material must hold a readable Texture2D; the cast throws if it is another
		// texture type.
		texLienzo = (Texture2D) Lienzo.GetComponent<Renderer>().material.mainTexture;
		texWidth = texLienzo.width;
		texHeight = texLienzo.height;
	
	 	Texture2D sourceTex_spr = Lienzo.GetComponent<Renderer>().material.mainTexture as Texture2D;
		colors32Draw = sourceTex_spr.GetPixels32();
		Debug.Log("---------------- Cargando textura lienzo.OK.");

		// Requires a tk2dCamera in the scene; Update uses viewCamera without a null check, so a
		// missing camera throws on the first touch.
		viewCamera =  tk2dCamera.Instance.GetComponent<Camera>();

	       if (viewCamera == null) {
	             Debug.Log("No hay camara.");
	       }
	   
	}//END Start

	// Update is called once per frame
	void Update () {
		
		
		if (Input.touchCount < 1) {
			return;
		}//END if (Input.touchCount < 1)
		else {

			// Only the first finger is read; other touches are ignored.
			var touch = Input.GetTouch(0);

			Ray ray = viewCamera.ScreenPointToRay( touch.position );

			Debug.Log("SCREENHEIGHT" + Screen.height + "      RAY POSITION : " + ray.GetPoint(0).x + "," + ray.GetPoint(0).y);

			// Draw takes the point relative to the canvas's origin, in world units.
			if (touch.phase == TouchPhase.Began) hasPrevious = false;
			Draw(ray.GetPoint(0) - Lienzo.position);
	   }//END if (Input.touchCount < 1)
	}//END Update

	
	void gotoBack () {
		Application.LoadLevel("MainMenu_scene");
	}//END gotoBack

	/// <summary>
	/// The colour the eraser replaced, given back by SelectBrush.
	/// </summary>
	private Color colorBeforeEraser;

	// Sent by PaintController: the eraser paints with the background colour.
	void SelectEraser () {
		if (brushColor != backgroundColor) colorBeforeEraser = brushColor;
		brushColor = backgroundColor;
	}//END SelectEraser

	void SelectBrush () {
		if (brushColor == backgroundColor) brushColor = colorBeforeEraser;
	}//END SelectBrush
	

	IEnumerator PaintBrush() {

		// An empty TouchedPoints list reaches this branch and throws on index -1.
		if ( TouchedPoints.Count <= 1 ) {

			Vector3 lastPoint = TouchedPoints[ TouchedPoints.Count - 1];

			Transform Print = Instantiate( Brush , new Vector3( lastPoint.x, lastPoint.y , -1) , Quaternion.identity );
			Print.gameObject.SetActive(true)  ;
			Debug.Log(">>>>>>> Poniendo punto unico.");
		}
		else {
						Vector3 lastPoint = TouchedPoints[ TouchedPoints.Count - 1];
						Vector3 prevPoint = TouchedPoints[ TouchedPoints.Count - 2];

						// Lerp factors 0.05, 0.15 ... 1.95: only the first ten stamps lie between
						// the two points, the other ten extend past lastPoint.
						float desp = 0.05f;

						for (int f = 0; f < 20; f++) {
							  Vector3 interPoint = Vector3.Lerp ( prevPoint, lastPoint, desp );
							  Transform Print = Instantiate( Brush , new Vector3( interPoint.x, interPoint.y , -1) , Quaternion.identity );

							  Print.gameObject.SetActive(true)  ;
							  desp = desp + 0.1f;
						}
		}//END if ( TouchedPoints.Count <= 1 )
		yield return 0;
	}//END PaintBrush

	IEnumerator PaintPixel() {
		Texture2D texture = (Texture2D) Lienzo.GetComponent<Renderer>().material.mainTexture;

		// Color components run 0..1, so 255 saturates to full blue.
		Color pixelColor =  new Color(0, 0, 255, 1f); 
		
		if ( TouchedPoints.Count <= 1 ) {
			
			Vector3 lastPoint = TouchedPoints[ TouchedPoints.Count - 1];
 
			texture.SetPixel( ( int )lastPoint.x , ( int )lastPoint.y , pixelColor );
			texture.SetPixel( ( int )lastPoint.x - 1 , ( int )lastPoint.y - 1 , pixelColor );
			texture.SetPixel( ( int )lastPoint.x + 1, ( int )lastPoint.y + 1 , pixelColor );

			texture.SetPixel( ( int )lastPoint.x + 1, ( int )lastPoint.y , pixelColor );
			texture.SetPixel( ( int )lastPoint.x, ( int )lastPoint.y + 1, pixelColor );

			texture.SetPixel( ( int )lastPoint.x, ( int )lastPoint.y - 1, pixelColor );
			texture.SetPixel( ( int )lastPoint.x - 1, ( int )lastPoint.y, pixelColor );

			texture.Apply();
		}
		else {
			Vector3 lastPoint = TouchedPoints[ TouchedPoints.Count - 1];
			Vector3 prevPoint = TouchedPoints[ TouchedPoints.Count - 2];
			
			
			float desp = 0.05f;
			
			for (int f = 0; f < 20; f++) {
				Vector3 interPoint = Vector3.Lerp ( prevPoint, lastPoint, desp );
				
				texture.SetPixel( ( int )interPoint.x , ( int )interPoint.y , pixelColor );
				
				// Applying inside the loop uploads the texture 20 times per segment.
				texture.Apply();
				
				desp = desp + 0.1f;
			}

		}
		
		yield return 0;

	}//END PaintPixel

	IEnumerator PaintRenderTexture () {

				Texture2D texLienzo = (Texture2D) Lienzo.GetComponent<Renderer>().material.mainTexture;
				Texture2D texBrush = (Texture2D) Brush.GetComponent<Renderer>().material.mainTexture;
				
				// Get the point of the last touch
				Vector3 lastPoint = TouchedPoints[TouchedPoints.Count - 1];
				
				// Define here the size of the brush
				float brushSizePixels = 10f;
				
				// Get the width and height of the render texture
				int width = texLienzo.width;
				int height = texLienzo.height;
				
				// Get a copy of the layer's render texture
				RenderTexture rt = RenderTexture.GetTemporary(width, height, 0, RenderTextureFormat.ARGB32);
				// Copies the canvas into the temporary target so the brush is drawn over its
				// current pixels.
				Graphics.Blit(texLienzo, rt);
				
				RenderTexture.active = rt;
				
				// The functions presented here paint directly into the render texture.
				// Draw the brush as a texture
				float bs2 = brushSizePixels / 2;
				
				// With no GUI matrix set, DrawTexture on the active target uses pixel coordinates;
				// the 10-pixel brush is centred on lastPoint.
				Graphics.DrawTexture(new Rect(lastPoint.x - bs2, lastPoint.y - bs2, brushSizePixels, brushSizePixels), texBrush);
				
				// Grab the results
				texLienzo.ReadPixels (new Rect (0, 0, width, height), 0, 0, true);
				texLienzo.Apply();
				
				// Restore the previous Render Texture
				RenderTexture.active = null;
				
				// Release the temporary texture
				RenderTexture.ReleaseTemporary(rt);


			yield return 0; 
	}//END PaintRenderTexture

	IEnumerator Paint32(Vector2 point) {

				  Debug.Log("-------------> Pintando.");		
				  Debug.Log("-------------> Pintando.OK");
				  yield return 0;
	}//END IEnumerator




	//http://forum.unity3d.com/threads/56836-Painting-With-Unity?page=2
			void DrawPoint(Vector2 point) {   
				// point is in texture pixels; Draw converts from local units before calling.
				int x = (int)point.x;
				int y = (int)point.y;
				int half = brushSize / 2;
				int boucleGrayX = 0;
				int boucleGrayY = 0;
				
				// Small brushes paint a brushSize block from (x - half, y - half), as big ones do.
				if(brushSize < 3) {
					for(int i = x - half; i < x - half + brushSize; i++) {
						for(int j = y - half; j < y - half + brushSize; j++) {
							if(i >= 0 && i < texWidth && j >= 0 && j < texHeight) {
								colors32Draw[j * texWidth + i] = brushColor;
							}
						}
					}
				} else {
					for(int i = x - half; i <= x + half; i++) {
						boucleGrayY = 0;
						for(int j = y - half; j <= y + half; j++) {
							// Only mask cells equal to brushColor are painted. boucleGrayX/Y walk
							// the mask, and the breaks stop at brushSize cells, since
							// x-half..x+half spans brushSize+1 pixels for even sizes.
							if(i >= 0 && i < texWidth && j >= 0 && j < texHeight && brushColor.Equals(fill[(boucleGrayY) * brushSize + (boucleGrayX)])) {
								// Painting with the background colour erases: the pixel becomes
								// fully transparent.
								if(brushColor != backgroundColor)
									colors32Draw[j * texWidth + i] = brushColor;
								else
									colors32Draw[j * texWidth + i] = new Color32((byte)(backgroundColor.r*255),(byte)(backgroundColor.g*255),(byte)(backgroundColor.b*255),0);
							}
							boucleGrayY ++;
							if(boucleGrayY == brushSize)
								break;
						}
						boucleGrayX ++;
						if(boucleGrayX == brushSize)
							break;
					}
				}
			}

			void Draw(Vector2 point) {
				// The mask is a full square of the brush's colour, rebuilt when the size or colour changes.
				if(fill.Count != brushSize * brushSize || (fill.Count > 0 && fill[0] != brushColor)) {
					fill.Clear();
					for(int i = 0; i < brushSize * brushSize; i++) fill.Add(brushColor);
				}
				// Maps a local position to pixels, e.g. x 0.5 on a canvas scaled 2 with a
				// 1024-wide texture gives 256.
				int x = (int)((point.x / Lienzo.transform.localScale.x)*texWidth);
				int y = (int)((point.y / Lienzo.transform.localScale.y)*texHeight);
				point = new Vector2(x, y);
				Debug.Log("Punto dibujando: "+ x +", "+ y);
				if(hasPrevious) {
					int x0 = (int)previousPoint.x;
					int y0 = (int)previousPoint.y;
					int x1 = (int)Mathf.Abs(point.x - x0);
					int y1 = (int)Mathf.Abs(point.y - y0);
					
					int a = -1;
					if(x0 < point.x) a = 1;
					int b = -1;
					if(y0 < point.y) b = 1;
					
					//to avoid line discontinuity
					if(brushSize>40) {
						// Big brushes step brushSize/10 pixels per iteration, e.g. 50 steps 5; the
						// clamps below stop the overshoot so the loop still reaches the end point.
						a *= brushSize / 10;
						b *= brushSize / 10;
					}
					
					// Bresenham error term; each step moves in x, y or both toward the end point.
					int err = x1 - y1;
					while(true) {
						DrawPoint(new Vector2(x0, y0));
						
						if(x0 == (int)point.x && y0 == (int)point.y) {
							break;
						}
						
						int e2 = 2 * err;
						if(e2 > -y1) {
							err -= y1;
							x0 = x0 + a;
							if(((a > 0 && x0 > (int)point.x) || (a < 0 && x0 < (int)point.x))) {
								x0 = (int)point.x;
							}
						} 
						
						if(e2 < x1) {
							err += x1;
							y0 = y0 + b;
							if(((b > 0 && y0 > (int)point.y) || (b < 0 && y0 < (int)point.y))) {
								y0 = (int)point.y;
							}
						}
					}   
				} else {
					DrawPoint(point);
				}
				Texture2D tmpTexture = Lienzo.GetComponent<Renderer>().material.mainTexture as Texture2D;
				tmpTexture.SetPixels32(colors32Draw);
				tmpTexture.Apply();
				hasPrevious = true;
				// Stored in pixels, so the next call draws the line from here.
				previousPoint = point;
			}
}//END PaintToolController
