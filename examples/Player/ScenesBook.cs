// The book viewer (PrinvipalViewerScene): the two pages, their numbers, next/previous, zoom, the
// upper bar (with its demo mark), the bottom buttons, the index, the song button template, the
// units' first pages, and the scene fade.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Scenes
{
	static partial void RegisterBook()
	{
		SceneManager.Register("PrinvipalViewerScene", PrinvipalViewerScene);
	}

	/// <summary>
	/// Builds the objects before wiring each field to them. Nothing here gives the pages a picture,
	/// so Show reports both pages as "texture none" until something sets one.
	/// </summary>
	static void PrinvipalViewerScene()
	{
		GameObject canvas = UI("Canvas", null, Screen.width, Screen.height);
		var main = new GameObject("MainView").AddComponent<MainViewScript>();
		IndexesScript help = main.gameObject.AddComponent<IndexesScript>();
		// There are eight units, six pages apart from page 2: unit 1 starts at page 2 and unit 8
		// at 2 + 7 × 6 = 44.
		help.paginasUnidades = new[] { 2, 8, 14, 20, 26, 32, 38, 44 };
		main.help = help;

		// The width is twice a page's 944, for two pages side by side: 1888 wide and 1101 high,
		// the same as pageContainer and paginas inside it.
		GameObject viewPort = UI("viewPort", canvas.transform, 944 * 2, 1101);
		viewPort.AddComponent<ScrollRect>();
		main.viewPort = viewPort;
		main.pageContainer = UI("pageContainer", viewPort.transform, 944 * 2, 1101);
		main.paginas = UI("paginas", main.pageContainer.transform, 944 * 2, 1101);
		main.page1 = UI("page1", main.paginas.transform, 944, 1101).AddComponent<RawImage>();
		// Each page sits half a page (472) from the centre, so page1 spans x −944 to 0 and page2
		// spans 0 to 944 of paginas' 1888.
		main.page1.transform.localPosition = new Vector3(-472, 0, 0);
		main.page2 = UI("page2", main.paginas.transform, 944, 1101).AddComponent<RawImage>();
		main.page2.transform.localPosition = new Vector3(472, 0, 0);

		// The song button that each song of a page is copied from; its icon by "tipo".
		GameObject cancion = UI("cancion", main.paginas.transform, 50, 50);
		var placeholder = cancion.AddComponent<CancipnPaginasPlaceholderScript>();
		placeholder.icono = cancion.AddComponent<Image>();
		placeholder.iconosTipo = new Sprite[8];
		// Only types 1, 5 and 6 get an icon; indices 0, 2 to 4 and 7 stay null. Each icon is named
		// "tipo" plus its index, so Show prints which icon an Image holds, e.g. "image tipo5".
		foreach (int tipo in new[] { 1, 5, 6 })
		{
			placeholder.iconosTipo[tipo] = Sprite.Create(new Texture2D(50, 50), new Rect(0, 0, 50, 50), Vector2.zero);
			placeholder.iconosTipo[tipo].name = "tipo" + tipo;
		}
		// The template is inactive, so Show skips it and everything under it.
		cancion.SetActive(false);
		main.prefabBtn = cancion;

		// Each page number sits under its page, at that page's x of −472 or 472, y −360.
		main.p1 = UI("p1", canvas.transform, 80, 30).AddComponent<Text>();
		main.p1.transform.localPosition = new Vector3(-472, -360, 0);
		main.p2 = UI("p2", canvas.transform, 80, 30).AddComponent<Text>();
		main.p2.transform.localPosition = new Vector3(472, -360, 0);
		main.nextGo = UI("next", canvas.transform, 60, 60);
		main.nextGo.AddComponent<Image>();
		main.nextGo.transform.localPosition = new Vector3(480, 0, 0);
		main.prevGo = UI("prev", canvas.transform, 60, 60);
		main.prevGo.AddComponent<Image>();
		main.prevGo.transform.localPosition = new Vector3(-480, 0, 0);
		main.lupaZoomIn = UI("lupaZoomIn", canvas.transform, 60, 60);
		main.lupaZoomIn.AddComponent<Image>();
		main.lupaZoomIn.transform.localPosition = new Vector3(460, 340, 0);
		main.lupaZoomOut = UI("lupaZoomOut", canvas.transform, 60, 60);
		main.lupaZoomOut.AddComponent<Image>();
		// Both zoom buttons share the spot (460, 340), and both start active.
		main.lupaZoomOut.transform.localPosition = new Vector3(460, 340, 0);

		GameObject barra = UI("barraSuperior", canvas.transform, Screen.width, 80);
		barra.transform.localPosition = new Vector3(0, 344, 0);
		main.barraSuperior = barra.AddComponent<UpperBarScript>();
		Text demo = UI("demo", barra.transform, 120, 40).AddComponent<Text>();
		demo.text = "DEMO";
		// The demo mark starts hidden; Show lists it only once something activates it.
		demo.gameObject.SetActive(false);
		main.barraSuperior.demo = demo.gameObject;

		// The bottom buttons: one per pair of pages, copied from "bola".
		GameObject botonera = UI("botoneraInferior", canvas.transform, Screen.width, 40);
		botonera.transform.localPosition = new Vector3(0, -364, 0);
		var paginator = botonera.AddComponent<PaginatorInferiorScript>();
		GameObject bola = UI("bola", botonera.transform, 30, 30);
		bola.AddComponent<Image>();
		// The button's script gets the main view, as the index entry's script does below.
		bola.AddComponent<ControBolaScript>().parent = main;
		bola.SetActive(false);
		paginator.prefabBtn = bola;
		// The object to attach copies to is the same bar that holds the template.
		paginator.parentToAtach = botonera;
		main.botoneraInferior = botonera;

		// The index: one entry per pair of pages, copied from "entrada".
		GameObject index = UI("index", canvas.transform, Screen.width, Screen.height);
		var indexView = index.AddComponent<IndexViewScript>();
		indexView.mainView = main;
		indexView.contenedor = UI("contenedor", index.transform, Screen.width, Screen.height);
		GameObject entrada = UI("entrada", index.transform, 136, 178);
		entrada.AddComponent<Image>();
		entrada.AddComponent<ControBolaScript>().parent = main;
		entrada.SetActive(false);
		indexView.prefabEntrada = entrada;
		// The whole index starts hidden, and its entry template is inactive inside it as well.
		index.SetActive(false);
		main.index = index;

		// The fade over the whole scene.
		GameObject fade = UI("PanelFade", null, Screen.width, Screen.height);
		var panelFade = fade.AddComponent<PanelFade>();
		panelFade.fadeImage = UI("fadeImage", fade.transform, Screen.width, Screen.height).AddComponent<Image>();
	}
}
