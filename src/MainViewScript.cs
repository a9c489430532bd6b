/*
 * Shows a PDF book two pages at a time, with activity buttons placed over each page. Start
 * launches loadData, which waits one frame, opens the PDF from the active user's age_language
 * folder, builds the bottom page strip, loads the "canciones" entries of ejercicios.json and then
 * calls renderPage. The navigation and zoom handlers change
 * GameState.Instance.CurrentPageBookSelected or the viewport scale and then call renderPage.
 * renderPage resets zoom, frees the previous page textures and buttons, renders the current pair
 * of pages and places new buttons on them. goToIndex hides the pages and shows the index view
 * instead.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System.IO;

using UnityEngine.SceneManagement;

public class MainViewScript : MonoBehaviour {

	public UpperBarScript barraSuperior;
	public Text p1;
	public Text p2;
	public RawImage page1;
	public RawImage page2;
	public GameObject paginas;
	public GameObject index;
	public GameObject viewPort;
	public GameObject pageContainer;
	public GameObject nextGo;
	public GameObject prevGo;
	public GameObject prefabBtn;
	public GameObject botoneraInferior;
	public GameObject lupaZoomOut;
	public GameObject lupaZoomIn;
	public Paroxe.PdfRenderer.PDFDocument pdfDocument;
	/// <summary>
	/// Textures of the left and right page. renderPage destroys both before it renders new ones.
	/// </summary>
	Texture2D tex,tex2;
	
	public IndexesScript help;
	Vector3 touchBegin, touchEnd;
	bool HasMove;
	private bool block;
	/// <summary>
	/// Buttons created by paitExercicesForPage for the two visible pages. renderPage destroys them
	/// at the start of every redraw.
	/// </summary>
	List<GameObject> actividades;
	/// <summary>
	/// One dictionary per entry of "canciones" in ejercicios.json. It stays null until loadData
	/// runs, so paitExercicesForPage cannot run before loadData.
	/// </summary>
	private List<IDictionary> listaCanciones;
	// Use this for initialization
	void Start () {
		// loadData yields before doing any work, so actividades below already exists when its
		// renderPage call runs.
		StartCoroutine (loadData ());
		actividades = new List<GameObject> ();
		prevGo.SetActive (false);
	}
	
	/// <summary>
	/// Adds one to the index before rendering, so getSprite(0) renders PDF page 1. The texture is
	/// 1088x1422, stored in tex, and wrapped in a sprite pivoted at the bottom-left.
	/// </summary>
	public Sprite getSprite(int page){
		page++;
		Paroxe.PdfRenderer.PDFRenderer renderer = new Paroxe.PdfRenderer.PDFRenderer ();
		tex = renderer.RenderPageToTexture(pdfDocument.GetPage(page), 1088, 1422);
		tex.filterMode = FilterMode.Trilinear;
		tex.anisoLevel = 10;
		return Sprite.Create (tex, new Rect (0, 0, 1088, 1422), new Vector2 (0, 0));
	}
	public void renderPage(){
		lupaZoomOut.SetActive (false);
		lupaZoomIn.SetActive (true);

		foreach (GameObject obj in actividades) {
			DestroyImmediate (obj);		
		}

		// Undoes any zoomIn by recentring the page container, locking scrolling and restoring
		// scale 1.
		this.pageContainer.transform.localPosition= new Vector3(0,0,0);
		this.viewPort.GetComponent<ScrollRect>().horizontal=false;
		this.viewPort.GetComponent<ScrollRect>().vertical=false;
		viewPort.transform.localScale = new Vector3(1,1,1);

		// Index 0 shows only the next arrow, and the last spread shows only the previous arrow.
		// With 20 pages, index 18 (pages 18 and 19) hides next.
		if(GameState.Instance.CurrentPageBookSelected<=0){
			nextGo.SetActive(true);
			prevGo.SetActive(false);
		}else if (GameState.Instance.CurrentPageBookSelected>=pdfDocument.GetPageCount()-2){
			nextGo.SetActive(false);
			prevGo.SetActive(true);

		}else{
			nextGo.SetActive(true);
			prevGo.SetActive(true);
		}
		// Frees the old textures before allocating new ones so that each redraw does not keep two
		// more textures alive.
		Destroy (tex);
		Destroy (tex2);
		Resources.UnloadUnusedAssets();

		Paroxe.PdfRenderer.PDFRenderer renderer = new Paroxe.PdfRenderer.PDFRenderer ();
		// The left page is the current index and the right page is index + 1. Both render at
		// 944x1101.
		tex = renderer.RenderPageToTexture(pdfDocument.GetPage(GameState.Instance.CurrentPageBookSelected), 944, 1101);
		tex.filterMode = FilterMode.Trilinear;
		tex.anisoLevel = 7;
		page1.texture = tex;
		paitExercicesForPage (GameState.Instance.CurrentPageBookSelected, page1.gameObject);

		tex2 = renderer.RenderPageToTexture(pdfDocument.GetPage(GameState.Instance.CurrentPageBookSelected+1), 944, 1101);
		tex2.filterMode = FilterMode.Trilinear;
		tex2.anisoLevel = 7;
		page2.texture = tex2;
		paitExercicesForPage (GameState.Instance.CurrentPageBookSelected + 1, page2.gameObject);
		help.getUnitForPage(GameState.Instance.CurrentPageBookSelected);

		// The index is hidden by scaling it to zero rather than deactivating it, so goToIndex
		// later finds it active and only scales it back.
		if (index.activeSelf) {
			index.transform.localScale = new Vector2 (0, 0);
		}

		paginas.SetActive (true);

		p1.text=GameState.Instance.CurrentPageBookSelected.ToString();
		
		p2.text = (GameState.Instance.CurrentPageBookSelected + 1).ToString();
	}
	/// <summary>
	/// Each call adds 0.65 to the scale, so 1 becomes 1.65, and enables scrolling so the enlarged
	/// pages can be panned.
	/// </summary>
	public void zoomIn(){
		this.viewPort.GetComponent<ScrollRect>().horizontal = true;
		this.viewPort.GetComponent<ScrollRect>().vertical = true;
		viewPort.transform.localScale = new Vector3(viewPort.transform.localScale.x+0.65f,viewPort.transform.localScale.y+0.65f,1);

		lupaZoomOut.SetActive (true);
		lupaZoomIn.SetActive (false);
	}
	/// <summary>
	/// Besides resetting the scale, it redraws both pages and recreates their buttons through
	/// renderPage.
	/// </summary>
	public void zoomIOut(){
		lupaZoomOut.SetActive (false);
		lupaZoomIn.SetActive (true);
		viewPort.transform.localScale = new Vector3(1, 1, 1);

		renderPage ();
	}
	public void openLantatra(){
		Application.OpenURL ("https://www.publisher.example/");
	}
	/// <summary>
	/// Expects the left page index of a spread and makes the bottom page strip visible again.
	/// </summary>
	public void goToPage(int page){
		GameState.Instance.CurrentPageBookSelected = page;
		botoneraInferior.SetActive (true);	
		renderPage ();
	}
	/// <summary>
	/// On the first call it activates the index and paints it from pdfDocument in a coroutine.
	/// Later calls only scale it back to 1 and refresh it.
	/// </summary>
	public void goToIndex(){
		nextGo.SetActive(false);
		prevGo.SetActive(false);

		if (index.activeSelf) {
			index.transform.localScale =new Vector2(1, 1);
			index.GetComponent<IndexViewScript>().updateAgain();
		} else {
			index.SetActive(true);
			StartCoroutine(index.GetComponent<IndexViewScript>().paintIndex(pdfDocument));

		}
		paginas.SetActive (false);
	}
	public void nextPage(){

		viewPort.transform.localScale = new Vector3(1, 1, 1);



		// Stops at the last spread. With 20 pages, index 18 cannot advance.
		if (GameState.Instance.CurrentPageBookSelected >= pdfDocument.GetPageCount() - 2) {
			Debug.Log("No hay más páginas");
			return;
		}
		
		GameState.Instance.CurrentPageBookSelected = GameState.Instance.CurrentPageBookSelected + 2;
		
		Debug.Log("Next");

		renderPage ();
	}
	public void previusPage(){
		viewPort.transform.localScale = new Vector3(1, 1, 1);

		// Index 0 or 1 cannot go back, so from 2 the book returns to 0.
		if (GameState.Instance.CurrentPageBookSelected <= 1) {
			return;
		}

		
		GameState.Instance.CurrentPageBookSelected = GameState.Instance.CurrentPageBookSelected - 2;

		Debug.Log ("Prev");

		renderPage ();
	}

	/// <summary>
	/// Creates a button for every entry whose posicion.pagina text equals page + 2, so index 4
	/// matches "6".
	/// </summary>
	private void paitExercicesForPage(int page, GameObject pagaGo){
		float delay = 0;

		for (int i = 0; i < this.listaCanciones.Count; i++) {
			CancipnPaginasPlaceholderScript cancion = null;
			IDictionary ej = this.listaCanciones [i];

			if ((((IDictionary)ej["posicion"]) ["pagina"]).Equals ((page + 2).ToString ())) {
				
				cancion = Instantiate (prefabBtn.gameObject).GetComponent<CancipnPaginasPlaceholderScript>();
				cancion.transform.SetParent (prefabBtn.transform.parent, false);
				cancion.update (ej);
				// Parents the button to the page image so it moves and scales with that page.
				cancion.gameObject.transform.parent = pagaGo.transform;
				cancion.gameObject.transform.localScale=new Vector3(0,0,1);

				// posicion is "x,y" with x offset by +40 and y by -90, so "100,200" is placed at
				// (140,110).
				cancion.gameObject.transform.localPosition=new Vector3(int.Parse(((IDictionary)ej["posicion"])["posicion"].ToString().Split(','  )[0])+25+15,int.Parse(((IDictionary)ej["posicion"])["posicion"].ToString().Split(','  )[1])+25-115,0);
				cancion.gameObject.SetActive(true);


				// Buttons grow from scale zero one after another, 0.5 s apart. delay restarts for
				// each page, so both pages begin at 0.5 s.
				delay=delay+0.5f;

				iTween.ScaleTo(cancion.gameObject,iTween.Hash("x",1f,"y",1f,"time",0.5f,"delay",delay,"EaseType","easeInOutElastic"));



				// Entries of tipo 7 are resized from their "width,height" tamanyo text.
				if(int.Parse((string) ej["tipo"])==7){
						RectTransform rt =cancion.GetComponent<RectTransform>();

						rt.sizeDelta=new Vector2(float.Parse(((string) ej["tamanyo"]).Split(','  )[0]),
				        float.Parse(((string) ej["tamanyo"]).Split(','  )[1])  );
				}
				
				
				actividades.Add (cancion.gameObject);
			}
		}
	}
	/// <summary>
	/// The PDF and ejercicios.json are read from the persistentDataPath folder named age_language
	/// of the active user.
	/// </summary>
	IEnumerator loadData() {
		yield return 0;
		listaCanciones = new List<IDictionary> ();
		pdfDocument = new Paroxe.PdfRenderer.PDFDocument (Application.persistentDataPath+"/"+GameState.Instance.ActiveUserAge+"_"+GameState.Instance.ActiveUserLanguaje+"/lantatra.pdf", "YOUR_PDF_PASSWORD");

		// A PDF with fewer than 20 pages marks the upper bar as demo.
		if (pdfDocument.GetPageCount () < 20) {
			barraSuperior.IsDemoVersion();
		}
		botoneraInferior.GetComponent<PaginatorInferiorScript> ().paintPages (pdfDocument.GetPageCount ());
		
		string filePath = Path.Combine(Application.persistentDataPath,GameState.Instance.ActiveUserAge+"_"+GameState.Instance.ActiveUserLanguaje+"/ejercicios.json");
		if (File.Exists(filePath))
		{
			string dataAsJson = File.ReadAllText(filePath);
			IDictionary search = (IDictionary)MiniJSON.Json.Deserialize(dataAsJson);
				IDictionary canciones  =(IDictionary) search ["canciones"] ;
				
				foreach (string cancion in canciones.Keys)
				{
					listaCanciones.Add ((IDictionary)canciones [cancion]);
				}
			}
		else
		{
			// Without the file the list stays empty, and renderPage still shows the pages with no
			// buttons.
			Debug.LogError("Cannot find file!");
		}
		renderPage ();
	
	}
	
}
