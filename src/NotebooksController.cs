using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The members that do the work are static, and their only shared state is notebookList, so no
/// instance is needed to load data.
/// </summary>
public class NotebooksController {

	private const int kNumCuadernos = 6;
	private const int kNumFichasPorCuaderno = 25;
	/// <summary>
	/// Replaced by a new list on each readNotebooks call, so a reference taken from an earlier call
	/// keeps the old contents.
	/// </summary>
	public static List<Notebook> notebookList;


	public NotebooksController () {

	}



	/// <summary>
	/// Returns the same list it stores in notebookList. A folder with several plists yields several
	/// notebooks that share the folder name as NotebookID, and a folder with none yields nothing.
	/// </summary>
	public static List<Notebook> readNotebooks() {

		Debug.Log ("readNotebooks: ");

		// A new list on each call means that repeated scans do not append duplicates to earlier
		// results.
		notebookList = new List<Notebook>();


		//Buscamos la carpeta Cuadernos en la carpeta Data del Streaming Assets

		string rutaLocal = UtilitiesViewers.getPathToCuadernos ();
		Debug.Log("RutaLocal: "+rutaLocal);


		DirectoryInfo dir = new DirectoryInfo(rutaLocal);
		// Only direct subfolders matching C* are scanned, and each folder name becomes the
		// NotebookID of the notebooks found in it.
		DirectoryInfo[] info = dir.GetDirectories("C*");


		for (int i=0; i < info.Length; i++)
		{
			// Buscamos un archivo con extensión plist

			string folderName = info[i].Name;
			// Paths are joined with a plain slash, so rutaLocal is used exactly as
			// getPathToCuadernos returns it.
			string folderLocation = rutaLocal+"/"+info[i].Name;

				DirectoryInfo dir2 = new DirectoryInfo(folderLocation);
				FileInfo[] info2 = dir2.GetFiles("*.plist");

				foreach(FileInfo f2 in info2)
				{
					Notebook notebook = new Notebook();
					notebook.NotebookID = folderName;
					notebook.FolderLocation = folderLocation;
					
					//Archivo .plist, mejor que el nombre de la carpeta que lo contiene:
					string pListFile = folderLocation+"/"+f2.Name;
					
					// Each plist is parsed whole, and the notebook's title and background name are
					// read from its top level.
					PList list = new PList(pListFile);

	
					//Lo mismo con las miniaturas. Es un ejemplo preparado. De momento no hay imágenes de miniaturas para cuadernos
					if(list["Miniatura"]!=null) {
						string temp=(string)list["Miniatura"];
						notebook.ImageLocation = temp;
					}
					
					// The title is kept as the raw plist dictionary and is not converted here.
					if(list.ContainsKey("Titulo")) {
						Dictionary<System.Object, System.Object> aux=(Dictionary<System.Object,System.Object>)list["Titulo"];
						notebook.Title = aux;
					}

					//Fondo deprecated for notebooks
					if(list.ContainsKey("thumbnailBGFilename")) {
						string temp=(string)list["thumbnailBGFilename"];
						notebook.ImageBackgroundLocation = temp;
					}
					if(list.ContainsKey("version")) { 
						float aux = (float.Parse(list["version"].ToString().Replace(",","."), System.Globalization.CultureInfo.InvariantCulture));
					}

					string ord = "0"; //Siempre vamos a tener esto a 0

					//Lo añadimos a la lista
					notebookList.Add(notebook);
				}
		}
		return notebookList;
	}




	/// <summary>
	/// Loads the five worksheets of the active lesson in the given workbook and returns one Card
	/// per plist read. Unit and lesson come from GameState, not from the workbook, so the caller
	/// must set them first.
	/// </summary>
	public static List<Card> notebooksInWorkbooks(Notebook workbook) {
		List<Card> ret = new List<Card>();
		
		string folderLocation = workbook.FolderLocation;

		string ficha;

		// Lesson n covers sheets (n-1)*5+1 to n*5. For ActiveUserUnit 3 and ActiveUserLesson 2,
		// i=1 builds C00003F06 and i=5 builds C00003F10. The unit is zero-padded to five digits
		// and the sheet number to two, so a sheet number above 99 would print three digits.
		for (int i=1; i <= 5; i++)
		{
//Aquí solo necesitamos 1 - 5 , de modo que a partir del GameState, del ActiveUnit y el ActiveLesson obtenemos automáticamente el código de ficha

			ficha = "C" + string.Format ("{00000:00000}", GameState.Instance.ActiveUserUnit)  + "F" + string.Format("{00:00}",((GameState.Instance.ActiveUserLesson -1) * 5 + i));

			Debug.Log ("Recorriendo ficha: "+ficha);
			string folderName = ficha;
			string folderLocation2 = folderLocation+"/"+ficha;
			
			
			//Conseguimos los .plist que contiene y lo establecemos al notebook
			
			DirectoryInfo dir2 = new DirectoryInfo(folderLocation2);
			// The pattern is the exact sheet file name, so a folder without that plist contributes
			// no card and the loop moves on to the next code.
			FileInfo[] info2 = dir2.GetFiles(ficha+".plist");
			foreach (FileInfo f2 in info2) {
				string pListFile = folderLocation2+"/"+f2.Name; //obtenemos el nombre del plist dentro del directorio
				
				PList list = new PList(pListFile);
					// Header data (thumbnail, background, type, page count, texts and sound) comes
					// from the Cabecera sub-dictionary, while label style and behaviour flags come
					// from the top level of the same plist.
					PList listSheet = (PList)list["Cabecera"];
					Card card = new Card();
					
					card.FolderName=folderName;
					card.FolderLocation=folderLocation2;
					
					//Siempre va a ser una local, no online, aquí solo queremos archivos
					if(listSheet.ContainsKey("Miniatura")) {
						string temp=(string)listSheet["Miniatura"];
						// An empty thumbnail name leaves both image fields at their Card defaults.
						if(temp.Length>0) {
							card.ImageLocation = temp;
							card.Image = temp; //nombre de la imagen de miniatura
						}
					}
					
					if(listSheet.ContainsKey("Fondo")) {
						string temp=(string)listSheet["Fondo"];
						if(temp.Length>0) {
							string urlLocal = "file://"+folderLocation2+"/"+temp;
							card.ImageBackgroundLocation = urlLocal;
							card.ImageBackGround = temp; //nombre de la imagen de fondo
						}
					}
					
					if(listSheet.ContainsKey("Tipo")) {
						string aux = (string)listSheet["Tipo"];
						card.Type=aux;
					} 					
					if(listSheet.ContainsKey("NumPages")) {
						// NumPages is stored as text in the plist and parsed here.
						string aux = (string)listSheet["NumPages"];
						card.NumPages=int.Parse(aux);
					} 
					if(listSheet.ContainsKey("Titulo")) {
						// Titulo, Enunciado and narration are all kept as raw plist dictionaries.
						Dictionary<System.Object, System.Object> aux=(Dictionary<System.Object,System.Object>)listSheet["Titulo"];
						card.Title = aux;
					}
					if(listSheet.ContainsKey("Enunciado")) {
						Dictionary<System.Object, System.Object> aux=(Dictionary<System.Object,System.Object>)listSheet["Enunciado"];
						card.Description = aux;
					}
					if(listSheet.ContainsKey("narration")) {
						Dictionary<System.Object, System.Object> aux=(Dictionary<System.Object,System.Object>)listSheet["narration"];
						card.Narration = aux;
					}

					if(listSheet.ContainsKey("backgroundSound")) {
						// An empty backgroundSound name leaves BackgroundSound unset.
						string temp= (string)listSheet["backgroundSound"];
						if(temp.Length>0) {
							string urlLocal = "file://"+folderLocation2+"/"+temp;
							card.BackgroundSound = temp; //solo nos interesa el nombre del archivo
						}
					}
					
					
					
					// Etiquetas sets one label style for the whole sheet. An empty font size
					// leaves LabelFontSize unchanged.
					if(list.ContainsKey("Etiquetas")) {
						Dictionary<System.Object, System.Object> aux=(Dictionary<System.Object,System.Object>)list["Etiquetas"];
						card.LabelAlign=(string)aux["labelAlignGeneral"];
						card.LabelFontName=(string)aux["labelFontNameGeneral"];
						string strLabelFont = (string)aux["labelFontSizeGeneral"];
						if(strLabelFont.Length>0) {
							card.LabelFontSize=int.Parse(strLabelFont);
						}
						card.LabelPosition=(string)aux["labelPositionGeneral"];
					}
					
					// Without hasOrderSolution, the card keeps its default HasOrder and only a log
					// line marks the case.
					if(list.ContainsKey("hasOrderSolution")) {
						card.HasOrder=(bool)list["hasOrderSolution"];
					} else {
						Debug.Log ("Sin orden!!!");
					}
					
					if(list.ContainsKey("solutionBySound")) {
						card.SolutionBySound=(bool)list["solutionBySound"];
					}
					
					if(list.ContainsKey("crossword")) {
						card.IsCrosswords=(bool)list["crossword"];
					}
					
					if(list.ContainsKey("cellSize")) {
						// Numeric keys go through ToString before int.Parse, so they are accepted
						// whether the plist stores them as numbers or as text.
						card.CellSize=int.Parse(list["cellSize"].ToString());
					}
					
					// areImages is the first source of AllObjetivosVisibles, and for Seleccion
					// sheets it is overwritten below.
					if(list.ContainsKey("areImages")) {
						card.AllObjetivosVisibles=(bool)list["areImages"];
					}else{
						card.AllObjetivosVisibles=false;
					}
					
					if(list.ContainsKey("paddingX")) {
						card.PaddingX=int.Parse(list["paddingX"].ToString());
					}
					if(list.ContainsKey("paddingY")) {
						card.PaddingY=int.Parse(list["paddingY"].ToString());
					}
					
					if(list.ContainsKey("rowSize")) {
						card.RowSize=int.Parse(list["rowSize"].ToString());
					}
					
					// Only Seleccion and Arrastre sheets get their interaction flags set here, and
					// any other type keeps the Card defaults for all of them. An absent key mostly
					// means false; the true defaults are noted where they occur.
					if(card.Type.Equals("Seleccion")) {
						
						if(list.ContainsKey("alPulsarSobreObjetivoGoNext")) {
							card.AlPulsarSobreObjetivoGoNext=(bool)list["alPulsarSobreObjetivoGoNext"];
						}else{
							// AlPulsarSobreObjetivoGoNext defaults to true, unlike most flags in
							// this branch.
							card.AlPulsarSobreObjetivoGoNext=true;
						}
						
						if(list.ContainsKey("allObjetivosVisibles")) { //Ojo es el mismo que areImages, no hay coherencia en el plist
							card.AllObjetivosVisibles=(bool)list["allObjetivosVisibles"];
						}else{
							// For a Seleccion sheet with areImages true and no
							// allObjetivosVisibles key, this resets AllObjetivosVisibles to false.
							card.AllObjetivosVisibles=false;
						}
						
						if(list.ContainsKey("markAllSolutions")) {
							card.MarkAllObjectives=(bool)list["markAllSolutions"];
						}else{
							card.MarkAllObjectives=false;
						}
						

						if(list.ContainsKey("touchablesRandom")) {
							card.TouchablesRandom=(bool)list["touchablesRandom"];
						}else{
							card.TouchablesRandom=false;
						}
						
						if(list.ContainsKey("keepCheck")) {
							card.KeepCheck=(bool)list["keepCheck"];
						}else{
							card.KeepCheck=false;
						}
						
						if(list.ContainsKey("txtPlaceholder")) {
							// txtPlaceholder must be a string in the plist, with a dot decimal
							// whatever the device locale.
							card.CreatePlaceholderDraggableElements=float.Parse((string)list["txtPlaceholder"], System.Globalization.CultureInfo.InvariantCulture);
						}else{
							// With no txtPlaceholder, the value is 0.
							card.CreatePlaceholderDraggableElements=0;
						}
						
						if(list.ContainsKey("disapearDraggableElement")) {
							card.DisapearDraggableElement=(bool)list["disapearDraggableElement"];
						}else{
							card.DisapearDraggableElement=false;
						}

						if(list.ContainsKey("touchablesRandom")) {
							card.TouchablesRandom=(bool)list["touchablesRandom"];
						}else{
							card.TouchablesRandom=false;
						}
						
						if(list.ContainsKey("draggablesConsumibles")) {
							card.DraggablesConsumibles= (bool)list["draggablesConsumibles"];
						}
						else{
							// Draggables default to consumable in both sheet types.
							card.DraggablesConsumibles=true;
						}
						
						if(list.ContainsKey("draggablesCarousel")) {
							card.DraggablesCarousel=(bool)list["draggablesCarousel"];
						}else{
							card.DraggablesCarousel=false;
						}
						
						if(list.ContainsKey("errorEnabled")) {
							card.ErrorEnabled=(bool)list["errorEnabled"];
						}else{
							card.ErrorEnabled=false;
						}
						
						if(list.ContainsKey("hideLabel")) {
							card.HideLabel=(bool)list["hideLabel"];
						}else{
							// HideLabel defaults to true, and so does ReturnDraggable below.
							card.HideLabel=true;
						}
						
						if(list.ContainsKey("returnDraggable")) {
							card.ReturnDraggable=(bool)list["returnDraggable"];
						}else{
							card.ReturnDraggable=true;
						}

						if(list.ContainsKey("draggableRandom")) {
							card.DraggableRandom=(bool)list["draggableRandom"];
						}else{
							card.DraggableRandom=false;
						}
						
						if(list.ContainsKey("seleccionObjetivos")) {
							card.IsSeleccionObjetivos=(bool)list["seleccionObjetivos"];
						}else{
							card.IsSeleccionObjetivos=false;
						}
						
						if(list.ContainsKey("fichaLibre")) {
							card.isFree=(bool)list["fichaLibre"];
						}else{
							card.isFree=false;
						}
						
					} else if(card.Type.Equals("Arrastre")) {
						// Arrastre sheets read a subset of the Seleccion flags plus
						// containersConsumibles, which only this branch sets. Here
						// AllObjetivosVisibles keeps the value taken from areImages.
						if(list.ContainsKey("txtPlaceholder")) {
							card.CreatePlaceholderDraggableElements=float.Parse((string)list["txtPlaceholder"], System.Globalization.CultureInfo.InvariantCulture);
						}else{
							card.CreatePlaceholderDraggableElements=0;
						}
						
						if(list.ContainsKey("disapearDraggableElement")) {
							card.DisapearDraggableElement=(bool)list["disapearDraggableElement"];
						}else{
							card.DisapearDraggableElement=false;
						}
						
						if(list.ContainsKey("draggablesConsumibles")) {
							card.DraggablesConsumibles= (bool)list["draggablesConsumibles"];
						}
						else{
							card.DraggablesConsumibles=true;
						}
						
						if(list.ContainsKey("containersConsumibles"))
						{
							card.ContainerConsumibles= (bool)list["containersConsumibles"];
						}
						else{
							// Containers are not consumable unless the plist says so.
							card.ContainerConsumibles= false;
						}
						
						if(list.ContainsKey("errorEnabled")) {
							card.ErrorEnabled=(bool)list["errorEnabled"];
						}else{
							card.ErrorEnabled=false;
						}
						
						if(list.ContainsKey("hideLabel")) {
							card.HideLabel=(bool)list["hideLabel"];
						}else{
							card.HideLabel=true;
						}
						
						if(list.ContainsKey("returnDraggable")) {
							card.ReturnDraggable=(bool)list["returnDraggable"];
						}else{
							card.ReturnDraggable=true;
						}
						
						if(list.ContainsKey("draggableRandom")) {
							card.DraggableRandom=(bool)list["draggableRandom"];
						}else{
							card.DraggableRandom=false;
						}
						
						if(list.ContainsKey("fichaLibre")) {
							card.isFree=(bool)list["fichaLibre"];
						}else{
							card.isFree=false;
						}
					}
					
					//Lo añadimos a la lista de cuadernos y fichas del taller (así tenemos en el primer nivel de la lista los cuadernos, luego las fichas de cada cuaderno y luego en el último nivel o 3 en las que pertenecen a Talleres)
					ret.Add(card);
			}
		}
		
		// The list is empty, not null, when none of the five plists exist.
		return ret;
	}


	/// <summary>
	/// Parses the same way as notebooksInWorkbooks, but only for the sheet named by
	/// GameState.Instance.CurrentSheetCode. The result holds a card only if that folder contains a
	/// plist named after the code.
	/// </summary>
	public static List<Card> agileNotebooksInWorkbooks(Notebook workbook) {
		List<Card> ret = new List<Card>();
		
		string folderLocation = workbook.FolderLocation;
		
		string ficha;


		//Sólo estamos en modo agile!


		ficha = GameState.Instance.CurrentSheetCode;
			
				Debug.Log ("Recorriendo ficha: "+ficha);
				string folderName = ficha;
				// The sheet folder is the workbook folder plus the code. For a workbook folder X
				// and code C00002F07, the method reads X/C00002F07/C00002F07.plist.
				string folderLocation2 = folderLocation+"/"+ficha;
				
				
				//Conseguimos los .plist que contiene y lo establecemos al notebook
				
				DirectoryInfo dir2 = new DirectoryInfo(folderLocation2);
				FileInfo[] info2 = dir2.GetFiles(ficha+".plist");
				foreach (FileInfo f2 in info2) {
					string pListFile = folderLocation2+"/"+f2.Name; //obtenemos el nombre del plist dentro del directorio
					
					PList list = new PList(pListFile);
					// As in notebooksInWorkbooks, Cabecera holds the header fields and the top
					// level holds labels and flags.
					PList listSheet = (PList)list["Cabecera"];
					Card card = new Card();
					
					card.FolderName=folderName;
					card.FolderLocation=folderLocation2;
					
					//Siempre va a ser una local, no online, aquí solo queremos archivos
					if(listSheet.ContainsKey("Miniatura")) {
						string temp=(string)listSheet["Miniatura"];
						if(temp.Length>0) {
							card.ImageLocation = temp;
							card.Image = temp; //nombre de la imagen de miniatura
						}
					}
					
					if(listSheet.ContainsKey("Fondo")) {
						string temp=(string)listSheet["Fondo"];
						if(temp.Length>0) {
							string urlLocal = "file://"+folderLocation2+"/"+temp;
							card.ImageBackgroundLocation = urlLocal;
							card.ImageBackGround = temp; //nombre de la imagen de fondo
						}
					}
					
					if(listSheet.ContainsKey("Tipo")) {
						string aux = (string)listSheet["Tipo"];
						card.Type=aux;
					} 					
					if(listSheet.ContainsKey("NumPages")) {
						string aux = (string)listSheet["NumPages"];
						card.NumPages=int.Parse(aux);
					} 
					if(listSheet.ContainsKey("Titulo")) {
						Dictionary<System.Object, System.Object> aux=(Dictionary<System.Object,System.Object>)listSheet["Titulo"];
						card.Title = aux;
					}
					if(listSheet.ContainsKey("Enunciado")) {
						Dictionary<System.Object, System.Object> aux=(Dictionary<System.Object,System.Object>)listSheet["Enunciado"];
						card.Description = aux;
					}
					if(listSheet.ContainsKey("narration")) {
						Dictionary<System.Object, System.Object> aux=(Dictionary<System.Object,System.Object>)listSheet["narration"];
						card.Narration = aux;
					}
					
					if(listSheet.ContainsKey("backgroundSound")) {
						string temp= (string)listSheet["backgroundSound"];
						if(temp.Length>0) {
							string urlLocal = "file://"+folderLocation2+"/"+temp;
							card.BackgroundSound = temp; //solo nos interesa el nombre del archivo
						}
					}
					
					
					
					if(list.ContainsKey("Etiquetas")) {
						Dictionary<System.Object, System.Object> aux=(Dictionary<System.Object,System.Object>)list["Etiquetas"];
						card.LabelAlign=(string)aux["labelAlignGeneral"];
						card.LabelFontName=(string)aux["labelFontNameGeneral"];
						string strLabelFont = (string)aux["labelFontSizeGeneral"];
						if(strLabelFont.Length>0) {
							card.LabelFontSize=int.Parse(strLabelFont);
						}
						card.LabelPosition=(string)aux["labelPositionGeneral"];
						
						
					}
					
					if(list.ContainsKey("hasOrderSolution")) {
						card.HasOrder=(bool)list["hasOrderSolution"];
					} else {
						Debug.Log ("Sin orden!!!");
					}
					
					if(list.ContainsKey("solutionBySound")) {
						card.SolutionBySound=(bool)list["solutionBySound"];
					}
					
					if(list.ContainsKey("crossword")) {
						card.IsCrosswords=(bool)list["crossword"];
					}
					
					if(list.ContainsKey("cellSize")) {
						card.CellSize=int.Parse(list["cellSize"].ToString());
					}
					
					if(list.ContainsKey("areImages")) {
						card.AllObjetivosVisibles=(bool)list["areImages"];
					}else{
						card.AllObjetivosVisibles=false;
					}
					
					if(list.ContainsKey("paddingX")) {
						card.PaddingX=int.Parse(list["paddingX"].ToString());
					}
					if(list.ContainsKey("paddingY")) {
						card.PaddingY=int.Parse(list["paddingY"].ToString());
					}
					
					if(list.ContainsKey("rowSize")) {
						card.RowSize=int.Parse(list["rowSize"].ToString());
					}
					
					// Flag defaults match notebooksInWorkbooks, so a sheet gets the same values
					// whichever of the two methods reads it.
					if(card.Type.Equals("Seleccion")) {
						
						if(list.ContainsKey("alPulsarSobreObjetivoGoNext")) {
							card.AlPulsarSobreObjetivoGoNext=(bool)list["alPulsarSobreObjetivoGoNext"];
						}else{
							card.AlPulsarSobreObjetivoGoNext=true;
						}
						
						if(list.ContainsKey("allObjetivosVisibles")) { //Ojo es el mismo que areImages, no hay coherencia en el plist
							card.AllObjetivosVisibles=(bool)list["allObjetivosVisibles"];
						}else{
							card.AllObjetivosVisibles=false;
						}
						
						if(list.ContainsKey("markAllSolutions")) {
							card.MarkAllObjectives=(bool)list["markAllSolutions"];
						}else{
							card.MarkAllObjectives=false;
						}
						
						
						if(list.ContainsKey("touchablesRandom")) {
							card.TouchablesRandom=(bool)list["touchablesRandom"];
						}else{
							card.TouchablesRandom=false;
						}
						
						if(list.ContainsKey("keepCheck")) {
							card.KeepCheck=(bool)list["keepCheck"];
						}else{
							card.KeepCheck=false;
						}
						
						if(list.ContainsKey("txtPlaceholder")) {
							card.CreatePlaceholderDraggableElements=float.Parse((string)list["txtPlaceholder"], System.Globalization.CultureInfo.InvariantCulture);
						}else{
							card.CreatePlaceholderDraggableElements=0;
						}
						
						if(list.ContainsKey("disapearDraggableElement")) {
							card.DisapearDraggableElement=(bool)list["disapearDraggableElement"];
						}else{
							card.DisapearDraggableElement=false;
						}
						
						if(list.ContainsKey("touchablesRandom")) {
							card.TouchablesRandom=(bool)list["touchablesRandom"];
						}else{
							card.TouchablesRandom=false;
						}
						
						if(list.ContainsKey("draggablesConsumibles")) {
							card.DraggablesConsumibles= (bool)list["draggablesConsumibles"];
						}
						else{
							card.DraggablesConsumibles=true;
						}
						
						if(list.ContainsKey("draggablesCarousel")) {
							card.DraggablesCarousel=(bool)list["draggablesCarousel"];
						}else{
							card.DraggablesCarousel=false;
						}
						
						if(list.ContainsKey("errorEnabled")) {
							card.ErrorEnabled=(bool)list["errorEnabled"];
						}else{
							card.ErrorEnabled=false;
						}
						
						if(list.ContainsKey("hideLabel")) {
							card.HideLabel=(bool)list["hideLabel"];
						}else{
							card.HideLabel=true;
						}
						
						if(list.ContainsKey("returnDraggable")) {
							card.ReturnDraggable=(bool)list["returnDraggable"];
						}else{
							card.ReturnDraggable=true;
						}
						
						if(list.ContainsKey("draggableRandom")) {
							card.DraggableRandom=(bool)list["draggableRandom"];
						}else{
							card.DraggableRandom=false;
						}
						
						if(list.ContainsKey("seleccionObjetivos")) {
							card.IsSeleccionObjetivos=(bool)list["seleccionObjetivos"];
						}else{
							card.IsSeleccionObjetivos=false;
						}
						
						if(list.ContainsKey("fichaLibre")) {
							card.isFree=(bool)list["fichaLibre"];
						}else{
							card.isFree=false;
						}
						
					} else if(card.Type.Equals("Arrastre")) {
						if(list.ContainsKey("txtPlaceholder")) {
							card.CreatePlaceholderDraggableElements=float.Parse((string)list["txtPlaceholder"], System.Globalization.CultureInfo.InvariantCulture);
						}else{
							card.CreatePlaceholderDraggableElements=0;
						}
						
						if(list.ContainsKey("disapearDraggableElement")) {
							card.DisapearDraggableElement=(bool)list["disapearDraggableElement"];
						}else{
							card.DisapearDraggableElement=false;
						}
						
						if(list.ContainsKey("draggablesConsumibles")) {
							card.DraggablesConsumibles= (bool)list["draggablesConsumibles"];
						}
						else{
							card.DraggablesConsumibles=true;
						}
						
						if(list.ContainsKey("containersConsumibles"))
						{
							card.ContainerConsumibles= (bool)list["containersConsumibles"];
						}
						else{
							card.ContainerConsumibles= false;
						}
						
						if(list.ContainsKey("errorEnabled")) {
							card.ErrorEnabled=(bool)list["errorEnabled"];
						}else{
							card.ErrorEnabled=false;
						}
						
						if(list.ContainsKey("hideLabel")) {
							card.HideLabel=(bool)list["hideLabel"];
						}else{
							card.HideLabel=true;
						}
						
						if(list.ContainsKey("returnDraggable")) {
							card.ReturnDraggable=(bool)list["returnDraggable"];
						}else{
							card.ReturnDraggable=true;
						}
						
						if(list.ContainsKey("draggableRandom")) {
							card.DraggableRandom=(bool)list["draggableRandom"];
						}else{
							card.DraggableRandom=false;
						}
						
						if(list.ContainsKey("fichaLibre")) {
							card.isFree=(bool)list["fichaLibre"];
						}else{
							card.isFree=false;
						}
					}
					
					//Lo añadimos a la lista de cuadernos y fichas del taller (así tenemos en el primer nivel de la lista los cuadernos, luego las fichas de cada cuaderno y luego en el último nivel o 3 en las que pertenecen a Talleres)
					ret.Add(card);
				}
		
		// Returns an empty list when the folder has no matching plist.
		return ret;
	}




	
	
	//Versión para Android (similar a la   Debug, pero leemso los ficheros indicados desde APK
	public static List<Card> notebooksInWorkbooksAndroid(Notebook workbook) {
		// Tries sheet numbers 01 to 25 in order and reads each plist through WWW, because files
		// packed in the APK cannot be listed or opened with DirectoryInfo.
		Debug.Log ("notebooksInWorkbooksAndroid");
		List<Card> ret = new List<Card>();
		
		string idx;
		string codeFile;
		
		
		string folderLocation = workbook.FolderLocation;
		
		for (int i=1; i <= kNumFichasPorCuaderno; i++)
		{
			// For NotebookID C00001, i=7 gives idx 07 and the path
			// folderLocation/C00001F07/C00001F07.plist.
			idx = i.ToString("00");
			codeFile = workbook.NotebookID+"F"+idx;
			string folderName = codeFile;
			
			string route = folderLocation+"/"+codeFile+"/"+codeFile+".plist";
			Debug.Log ("rutaPlist: "+route);		
			
			WWW www=new WWW(route);
			int counter=0;
			// Blocks until the request finishes, so the method can return its list synchronously.
			while(!www.isDone) {
			}
			Debug.Log ("Generando ficha: "+www.error);
			// A worksheet that can't be read is skipped, as the desktop version skips a missing plist.
			if (www.error != null) {
				// The request is disposed before the sheet is skipped, so it is released on the
				// error path as well as after parsing.
				www.Dispose();
				continue;
			}
			
			Card card = new Card();
			card.FolderName=folderName;
			card.FolderLocation=folderLocation+"/"+codeFile;
			
			//Plist file
			
			
			PList list = new PList();
			
			// The plist is parsed from the downloaded text before the request is disposed.
			list.PListFromString(www.text);
			www.Dispose();
			
			
			PList listSheet = (PList)list["Cabecera"];
			
			//Siempre va a ser una local, no online, aquí solo queremos archivos
			if(listSheet.ContainsKey("Miniatura")) {
				string temp=(string)listSheet["Miniatura"];
				if(temp.Length>0) {
					card.ImageLocation = temp;
					card.Image = temp; //nombre de la imagen de miniatura
				}
			}
			
			if(listSheet.ContainsKey("Fondo")) {
				string temp=(string)listSheet["Fondo"];
				if(temp.Length>0) {
					string urlLocal = folderLocation+"/"+codeFile+"/"+temp;
					card.ImageBackgroundLocation = urlLocal;
					card.ImageBackGround = temp; //nombre de la imagen de fondo
				}
			}
			
			if(listSheet.ContainsKey("Tipo")) {
				string aux = (string)listSheet["Tipo"];
				card.Type=aux;
			} 					
			if(listSheet.ContainsKey("NumPages")) {
				string aux = (string)listSheet["NumPages"];
				card.NumPages=int.Parse(aux);
			} 
			if(listSheet.ContainsKey("Titulo")) {
				Dictionary<System.Object, System.Object> aux=(Dictionary<System.Object,System.Object>)listSheet["Titulo"];
				card.Title = aux;
			}
			if(listSheet.ContainsKey("Enunciado")) {
				Dictionary<System.Object, System.Object> aux=(Dictionary<System.Object,System.Object>)listSheet["Enunciado"];
				card.Description = aux;
			}
			if(listSheet.ContainsKey("narration")) {
				Dictionary<System.Object, System.Object> aux=(Dictionary<System.Object,System.Object>)listSheet["narration"];
				card.Narration = aux;
			}
			
			if(listSheet.ContainsKey("backgroundSound")) {
				string temp= (string)listSheet["backgroundSound"];
				if(temp.Length>0) {
					string urlLocal = folderLocation+"/"+codeFile+"/"+temp;
					card.BackgroundSound = temp;
				}
			}
			
			
			
			if(list.ContainsKey("Etiquetas")) {
				Dictionary<System.Object, System.Object> aux=(Dictionary<System.Object,System.Object>)list["Etiquetas"];
				card.LabelAlign=(string)aux["labelAlignGeneral"];
				card.LabelFontName=(string)aux["labelFontNameGeneral"];
				string strLabelFont = (string)aux["labelFontSizeGeneral"];
				if(strLabelFont.Length>0) {
					card.LabelFontSize=int.Parse(strLabelFont);
				}
				card.LabelPosition=(string)aux["labelPositionGeneral"];
			}
			
			if(list.ContainsKey("hasOrderSolution")) {
				card.HasOrder=(bool)list["hasOrderSolution"];
			} else {
				Debug.Log ("Sin orden!!!");
			}
			
			// This loader reads the flags below for every Tipo. It does not read solutionBySound,
			// crossword, cellSize, areImages, paddingX, paddingY, rowSize, keepCheck,
			// draggablesCarousel or containersConsumibles.
			if(list.ContainsKey("alPulsarSobreObjetivoGoNext")) {
				card.AlPulsarSobreObjetivoGoNext=(bool)list["alPulsarSobreObjetivoGoNext"];
			}else{
				card.AlPulsarSobreObjetivoGoNext=true;
			}
			
			if(list.ContainsKey("allObjetivosVisibles")) {
				card.AllObjetivosVisibles=(bool)list["allObjetivosVisibles"];
			}else{
				card.AllObjetivosVisibles=false;
			}
			
			//Los drag and drop se organizan por defecto, si no hay plist a null para que al llevarlo a Mono no de error
			Debug.Log ("createPlaceholderDraggableElements Android");
			if(list.ContainsKey("txtPlaceholder")) {
				card.CreatePlaceholderDraggableElements=float.Parse((string)list["txtPlaceholder"], System.Globalization.CultureInfo.InvariantCulture);
			}else{
				card.CreatePlaceholderDraggableElements=0;
			}
			
			if(list.ContainsKey("disapearDraggableElement")) {
				card.DisapearDraggableElement=(bool)list["disapearDraggableElement"];
			}else{
				card.DisapearDraggableElement=false;
			}
			
			if(list.ContainsKey("draggablesConsumibles")) {
				card.DraggablesConsumibles=(bool)list["draggablesConsumibles"];
			}else{
				card.DraggablesConsumibles=true;
			}
			
			if(list.ContainsKey("errorEnabled")) {
				card.ErrorEnabled=(bool)list["errorEnabled"];
			}else{
				card.ErrorEnabled=false;
			}
			
			if(list.ContainsKey("hideLabel")) {
				card.HideLabel=(bool)list["hideLabel"];
			}else{
				card.HideLabel=true;
			}					
			
			if(list.ContainsKey("returnDraggable")) {
				card.ReturnDraggable=(bool)list["returnDraggable"];
			}else{
				card.ReturnDraggable=true;
			}					
			
			if(list.ContainsKey("markAllSolutions")) {
				card.MarkAllObjectives=(bool)list["markAllSolutions"];
			}else{
				card.MarkAllObjectives=false;
			}
			
			if(list.ContainsKey("touchablesRandom")) {
				card.TouchablesRandom=(bool)list["touchablesRandom"];
			}else{
				card.TouchablesRandom=false;
			}
			Debug.Log ("3 Ponemos el card "+card.FolderName+" a "+card.TouchablesRandom);
		
			if(list.ContainsKey("draggableRandom")) {
				card.DraggableRandom=(bool)list["draggableRandom"];
			}else{
				card.DraggableRandom=false;
			}
			
			if(list.ContainsKey("seleccionObjetivos")) {
				card.IsSeleccionObjetivos=(bool)list["seleccionObjetivos"];
			}else{
				card.IsSeleccionObjetivos=false;
			}
			
			//Nuevo, las fichas podrán ser libres
			if(list.ContainsKey("fichaLibre")) {
				card.isFree=(bool)list["fichaLibre"];
			}else{
				card.isFree=false;
			}
			
			
			//Lo añadimos a la lista de cuadernos y fichas del taller (así tenemos en el primer nivel de la lista los cuadernos, luego las fichas de cada cuaderno y luego en el último nivel o 3 en las que pertenecen a Talleres)
			ret.Add(card);
		}
		
		
		// Sheets that fail to load are absent, so the list can be shorter than 25. Its order
		// follows the sheet numbers.
		return ret;
	}
	
	/// <summary>
	/// Rescans the notebooks folder on each call and returns the first notebook whose NotebookID
	/// matches id exactly (case-sensitive). If none matches, it logs the id and returns null.
	/// </summary>
	public static Notebook getNotebookByID(string id) {

		readNotebooks ();

		foreach(Notebook notebook in notebookList) {
			if(notebook.NotebookID.Equals(id)) {
				return notebook;
			}
		}
		Debug.Log ("No se ha encontrado el notebook "+id);
		return null;
	}
}
