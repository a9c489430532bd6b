using System;
using System.IO;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Security.Cryptography;
using System.Net;
using System.Globalization;

public class UtilitiesViewers {

	public static string NOTEBOOK_CODE = "C00001";

	/** URL para comprobar un código **/
	public static string URLServiceCode = "http://code-service.example/checkCode";
	/** El ID de la aplicación **/
	public static string AppIdServiceCode = "YOUR_APP_ID"; //Con esta app id hemos metido códigos en el servidor.

	/** Color de fondo de título de las cards.
	 * No el de fondo general de los cuadernos.
	 **/
	public static Color backgroundColor = new Color(0.964f, 0.945f, 0.905f);

	public static Color AmarilloGarbenorColor = new Color(0.9843137f, 0.7647059f, 0.09019608f); // #fbc317
	/** Color de fondo de título y algo más de las cards de tb_series2. **/
	public static Color backgroundColorBlue = new Color(194.0f / 255.0f, 243.0f/255.0f,240.0f/255.0f, 1.0f);

	public static Color backgroundColorWhite = new Color(1.0f,1.0f,1.0f,1.0f);

	/** El lenguaje por defecto **/
	private static string defaultLanguage = "VAL";

	public enum tCardSceneSection
	{
		kBath = 1,
		kKitchen,
		kDentist
	};
	public static tCardSceneSection cardSceneSection = tCardSceneSection.kBath;

	public const string kCardTypeArrastre = "Arrastre";
	public const string kCardTypeSeleccionObjetivos = "Seleccion";
	public const string kCardTypeMemory = "Memory";
	public const string kCardTypeDiferencias = "Difference";
	public const string kCardTypePintar = "Pintar";
	public const string kCardTypeContar = "Count";
	public const string kCardTypeAhorcado = "Ahorcado";
	public const string kCardTypeCrucigrama = "Crucigrama";
	public const string kCardTypeMaths = "Maths";
	public const string kCardTypePuzzle = "Puzzle";
	public const string kCardTypeMusical = "Musical";
	public const string kCardTypeVocabulary = "Vocabulary";
	public const string kCardTypeLibre = "Libre";
	public const string kCardTypeWordsearch = "Wordsearch";
	public const string kCardTypeLaberinto = "Laberinto";
	public const string kCardTypeSelectPaint = "SelectPaint";
	public const string kCardTypeMemoryObjective = "MemoryObjective";
	public const string kCardTypeNotDefined = "Sin Tipo Definido";
	public const string kCardTypeTrazo = "Trazo";
	public const string kCardTypeSeleccionOrdenado = "Translation";
	public const string kCardTypeTexto = "Texto";
	
	public const string kSceneArrastre = "Arrastre";
	public const string kSceneSeleccionObjetivos = "SeleccionObjetivos";
	public const string kSceneSeleccionArrastreOrdenado = "SeleccionArrastreOrdenado";
	public const string kSceneSeleccionArrastreOrdenadoInternacional = "SeleccionArrastreOrdenadoInternacional";
	public const string kSceneVocabulario = "Vocabulario";
	public const string kScenePintar = "Paint";
	public const string kSceneLibre = "Libre";
	public const string kSceneMemory = "Memory";
	public const string kSceneSopaLetras = "SopaLetrasScene";
	public const string kSceneAhorcado = "Ahorcado";
	public const string kScenePuzzle = "Puzzle";
	public const string kSceneSeleccionOrdenado = "SeleccionOrdenadoTexto";
	public const string kSceneDifferences = "Differences";
	public const string kSceneContar = "Contar";
	public const string kSceneLaberinto = "Laberinto";
	public const string kSceneCrucigrama = "Crucigrama";
	public const string kSceneInicio = "Inicio";
	public const string kSceneLegal = "Legal";
	public const string kSceneSelectPintar = "PintarSeleccion";
	public const string kSceneMemoryObjective = "MemoryObjective";
	public const string kSceneTrazo = "Trazo";
	public const string kSceneTexto = "Texto";

	public const int kNumMaxStars = 3;

	/** Puntuación máxima posible de un cuaderno. **/
	public const int kMaxScore = 450;

	/** Máxima puntuación en los cuadernos de repaso. 5 fichas con 3 estrellas máximo por ficha.. **/
	public const int kMaxScoreWorkBook = 15;

	public const string kKeyFirstRun = "firstRunDone";
	public const string kKeyRegaloShowing = "regaloShowing";
	public const string kKeyRegaloAlreadyShowed = "regaloAlreadyShowed";
	public const string kKeyShowInstructions = "showInstructions";

	public const string kResourcesPackName = "FreePack.zip";
    public const string kPackageName = "C00001.zip";
	public static string kKeyAjustesLanguage = "key_language";
	public const string kCuadernosParentFolder = "Resources";
	public const string kBackScene = "PrinvipalViewerScene";

	private const string kLocalizedMessagesFile = "LocalizedMessages.plist";

	public const string kKeyMessage_Main_CuadernoBloqueado = "k_main_cuadernoBloqueado";
	public const string kKeyMessage_Main_Teoria = "k_main_teoria";
	public const string kKeyMessage_Exito_0_Estrellas_Opcion1 = "k_exito_0_estrellas_opcion1";
	public const string kKeyMessage_Exito_0_Estrellas_Opcion2 = "k_exito_0_estrellas_opcion2";
	public const string kKeyMessage_Exito_1_Estrella_Opcion1 = "k_exito_1_estrella_opcion1";
	public const string kKeyMessage_Exito_1_Estrella_Opcion2 = "k_exito_1_estrella_opcion2";
	public const string kKeyMessage_Exito_2_Estrellas_Opcion1 = "k_exito_2_estrellas_opcion1";
	public const string kKeyMessage_Exito_2_Estrellas_Opcion2 = "k_exito_2_estrellas_opcion2";
	public const string kKeyMessage_Exito_3_Estrellas_Opcion1 = "k_exito_3_estrellas_opcion1";
	public const string kKeyMessage_Exito_3_Estrellas_Opcion2 = "k_exito_3_estrellas_opcion2";
    public const string kKeyMessage_Main_Internet = "k_main_internet";
			
	public const string kKeyMessage_Compras_Codigo_Imposible = "k_compras_codigo_imposible";
	public const string kKeyMessage_Compras_Codigo_Valido = "k_compras_codigo_valido";
	public const string kKeyMessage_Compras_Codigo_No_Valido = "k_compras_codigo_no_valido";
	public const string kKeyMessage_Compras_Info = "k_compras_info";
	public const string kKeyMessage_Compras_Codigo = "k_compras_codigo";
	public const string kKeyMessage_Compras_Validar = "k_compras_validar";
	public const string kKeyMessage_Compras_No_Inicializadas = "k_compras_no_inicializadas";
	public const string kKeyMessage_Compras_Fallo_Al_Comprar = "k_compras_fallo_al_comprar";
	public const string kKeyMessage_Compras_Timeout = "k_compras_timeout";

	public const string kKeyMessage_Main_Cuaderno_Completado_Parte1 = "k_main_cuaderno_completado_1";
	public const string kKeyMessage_Main_Cuaderno_Completado_Parte2 = "k_main_cuaderno_completado_2";
	
	public const string kKeyMessage_Main_Cuaderno_Completado_100_Parte1 = "k_main_cuaderno_completado_100_1";
	public const string kKeyMessage_Main_Cuaderno_Completado_100_Parte2 = "k_main_cuaderno_completado_100_2";

	public const string kKeyMessage_Main_Cuaderno_Completado_Todos = "k_main_cuaderno_completado_Todos";
	public const string kKeyMessage_Loading_Cargando = "k_loading_cargando";
	public const string kKeyMessage_Loading_Empezamos = "k_loading_empezamos";

	public const string kKeyMessage_Inicio_Terminos_Legales = "k_inicio_terminos_legales";
	public const string kKeyMessage_Legal_Terminos_Legales = "k_legal_terminos_legales";

	public const int kNumPlayers = 6;

	public static bool IsSummer() {
		bool bIsSummer = false;
		
		string strFormat = @"yyyy##MM##dd HH*mm*ss";
		string strStartDateFormat = DateTime.Now.Year + "##06##21 00*00*00"; 
		string strEndDateFormat = DateTime.Now.Year + "##09##15 00*00*00"; 
		DateTime summerDateStart = DateTime.ParseExact(strStartDateFormat, strFormat, null);
		DateTime summerDateEnd = DateTime.ParseExact(strEndDateFormat, strFormat, null);
		
		DateTime currentDate = DateTime.Now;
		Debug.Log("Ahora: " + currentDate);
		Debug.Log("Inicio verano: " + summerDateStart);
		Debug.Log("Fin verano: " + summerDateEnd);
		
		if (summerDateStart<currentDate && currentDate<summerDateEnd){
			Debug.Log("Estamos en verano.");
			bIsSummer=true;
		}
		
		return bIsSummer;
	}

	public static bool IsChristmas() {
		bool bIsChristmas = false;
		
		string strFormat = @"yyyy##MM##dd HH*mm*ss";
		int startYear = DateTime.Now.Month == 1 ? DateTime.Now.Year - 1 : DateTime.Now.Year;
		string strStartDateFormat = startYear + "##12##01 00*00*00"; 
		string strEndDateFormat = (startYear + 1) + "##01##07 00*00*00"; 
		DateTime christmasDateStart = DateTime.ParseExact(strStartDateFormat, strFormat, null);
		DateTime christmasDateEnd = DateTime.ParseExact(strEndDateFormat, strFormat, null);
		
		DateTime currentDate = DateTime.Now;
		Debug.Log("Ahora: " + currentDate);
		Debug.Log("Inicio navidad: " + christmasDateStart);
		Debug.Log("Fin navidad: " + christmasDateEnd);
		
		if (christmasDateStart<currentDate && currentDate<christmasDateEnd){
			Debug.Log("Estamos en navidad.");
			bIsChristmas=true;
		}

		return bIsChristmas;
	}

	/**
	 * Comprueba si el formato de nombre del cuaderno es o no correcto
	 **/
	public static bool isWorkbookName(string name) {
		if (name.Length == 6) {
			return true;
		} else {
			return false;
		}
	}

	public static bool isSheetName(string name) {
		return true;
	}

	public static string getPersistentDataPath()
	{
			String location=Application.persistentDataPath;
			
			Debug.Log("RutaLocal: " + location);
			
			return location;
	}
	
	public static string getStreamingAssetsPath()
	{
		string location="jar:file:/"+Application.dataPath+"!/assets/Resources";		
		Debug.Log("RutaLocal: " + location);
		return location;
	}
	public static string getWorkbokPlistPath(string workbookId)
	{
		string plistPath=UtilitiesViewers.getPersistentDataPath() +"/" + workbookId + "/" + workbookId + ".plist";
		return plistPath;
	}
	
	public static int getWorkBookVersion(string rutaCompletaPlist)
	{
			PList root = new PList(rutaCompletaPlist);

			Debug.Log("*************** Nuevo parseador: " + root["version"].ToString());
			int workbookVersion=(int)root["version"];
			
			return workbookVersion;
	}
	
	
	public static string HDfilename (string FileName)
	{
		int long0=FileName.Length;
		string extension = FileName.Substring(long0-4,4);
		string restoNombre = FileName.Substring(0,long0-4);
		string doublex = "@2x";
		return restoNombre + doublex +extension;
	}

	public static IEnumerator LoadAudioFromPath(string audioPath, AudioSource audio)
	{
		if (audioPath.Equals(string.Empty))
		{
			yield break;
		}

		//Proceso para transformar los .mp3 en .ogg y asegurar la compatibilidad con todas las plataformas
		audioPath = audioPath.Replace(".mp3", ".ogg");
		audioPath = audioPath.Replace(".MP3", ".ogg");

		//Cargar con el path del WWW
		WWW audioF = new WWW(audioPath);
		yield return audioF;

		AudioType TipoAudio = AudioType.OGGVORBIS;
		
		AudioClip soundToPlay = audioF.GetAudioClip(false,false,TipoAudio);

		if(soundToPlay.isReadyToPlay)
		{
			if(audio.isPlaying){
				audio.Stop();
			}
			Debug.Log(">>>>>> Cargando audio: "+audioPath);

			audio.clip = soundToPlay;		
			audio.Play();
		}
		else
		{
			Debug.Log(">>>>>> Socorro!!! I can't play the audio.");	
		}
		yield return 0;
	}
    
    public static void setDefaultLanguage (string lang){
    	defaultLanguage = lang;
    }
    
    public static string getDefaultLanguage (){
    	return defaultLanguage;
    }
    	
	public static string GetDeviceLanguaje()
	{
		string deviceSystemLanguaje = Application.systemLanguage.ToString();
		
		if (deviceSystemLanguaje.Equals("Spanish")) {
			return "ES";
		} else {
			return "ES";
		}

	}
	
	
	/* Texturas según el formato antiguo de los sprites. */
	public static Texture2D getTexture2DOld(tk2dSprite sourceSprite)
	{
		Texture2D spriteTexture2D = (Texture2D)sourceSprite.GetCurrentSpriteDef().material.mainTexture;
	    Vector2[] uvs = sourceSprite.GetCurrentSpriteDef().uvs;
	    float minX = (spriteTexture2D.width * uvs[0].x);
	    float minY = (spriteTexture2D.height * uvs[2].y);
	    float maxX = (spriteTexture2D.width * uvs[1].x);
	    float maxY = (spriteTexture2D.height * uvs[0].y);
	    float width = maxX - minX;


		float height = maxY - minY; //UVs fail with sprites rotated in the atlas.
		height = -height;
		if (height == 0)
		{
			width = (spriteTexture2D.height * uvs[0].y) - (spriteTexture2D.height * uvs[1].y);
			height = (spriteTexture2D.width * uvs[2].x) - (spriteTexture2D.width * uvs[0].x);
		}
		
		int iMinX = Mathf.RoundToInt(minX);
		int iMinY = Mathf.RoundToInt(minY - height);
		int iWidth = Mathf.RoundToInt(width);
		int iHeight = Mathf.RoundToInt(height);
		Color[] pixelColors = spriteTexture2D.GetPixels(iMinX,
		                                      iMinY,
		                                      Mathf.RoundToInt(width),
		                                      Mathf.RoundToInt(height));
		                                      
		 Texture2D newTexture = new Texture2D(Mathf.RoundToInt(width), Mathf.RoundToInt(height));
         newTexture.SetPixels(pixelColors);
	     newTexture.Apply(); 
		return newTexture;
	}
	
	
	/* Texturas según el formato acordado de los sprites. */
	public static Texture2D getTexture2D(tk2dSprite sourceSprite)
	{
		Texture2D spriteTexture2D = (Texture2D)sourceSprite.GetCurrentSpriteDef().material.mainTexture;
	    Vector2[] uvs = sourceSprite.GetCurrentSpriteDef().uvs;
	    float minX = (spriteTexture2D.width * uvs[0].x);
	    float minY = (spriteTexture2D.height * uvs[2].y);
	    float maxX = (spriteTexture2D.width * uvs[1].x);
	    float maxY = (spriteTexture2D.height * uvs[0].y);
	    float width = maxX - minX;
		float height = maxY - minY; //UVs fail with sprites rotated in the atlas.


		height = -height;

		int iMinX = Mathf.RoundToInt(minX);
		int iMinY = Mathf.RoundToInt(minY - height);
		int iWidth = Mathf.RoundToInt(width);
		int iHeight = Mathf.RoundToInt(height);
		Color[] pixelColors = spriteTexture2D.GetPixels(iMinX,
		                                      iMinY,
		                                      iWidth,
		                                      iHeight);
		                                      
		 Texture2D newTexture = new Texture2D(Mathf.RoundToInt(width), Mathf.RoundToInt(height));
         newTexture.SetPixels(pixelColors);
	     newTexture.Apply(); 

		 Debug.Log ("ha pintado ");
		return newTexture;
	}
	
	
	public static tk2dSpriteCollectionData getAtlasFromPersistentPathFichas(string name, string folder)
	{
		return getAtlasFromPersistentPath(folder, name);
	}
	
	
	
	public static tk2dSpriteCollectionData getAtlasFromPersistentPathAreas(string name)
	{
		return getAtlasFromPersistentPath(Application.streamingAssetsPath+"/atlas", name);
	}
	
	
	private static tk2dSpriteCollectionData getAtlasFromPersistentPath(string folder, string name)
	{

		// checking device
		string textureFile, dataFile;
		tk2dSpriteCollectionSize size;
		if (tk2dSystem.CurrentPlatform.Equals("2x"))
		{
			textureFile = System.IO.Path.Combine(folder, name + "@2x.png");
			dataFile = System.IO.Path.Combine(folder, name + "@2x.bytes");
			size = tk2dSpriteCollectionSize.PixelsPerMeter(2);
		}
		else
		{
			textureFile = folder + "/" + name + ".png";
			dataFile = folder + "/" + name + ".bytes";
			size = tk2dSpriteCollectionSize.PixelsPerMeter(1);
		}
		
		
	    // check if the files exist
		if (!System.IO.File.Exists(textureFile) || !System.IO.File.Exists(dataFile))
		{
			Debug.Log("Texture File or Data file for atlas " + textureFile + " not found.");
			return null;
		}

		tk2dSpriteCollectionData data;


		    byte[] textureBytes = System.IO.File.ReadAllBytes(textureFile);

			Texture2D texture;
			if (tk2dSystem.CurrentPlatform.Equals("2x"))
			{
				texture = new Texture2D(1, 1, TextureFormat.RGB24, false);
			}
			else
			{
				texture = new Texture2D(1, 1, TextureFormat.RGB24, false);
			}
			texture.filterMode = FilterMode.Bilinear;
			texture.LoadImage(textureBytes);
			
	        string dataText = System.IO.File.ReadAllText(dataFile);
	        data = tk2dSpriteCollectionData.CreateFromTexturePacker(size, dataText, texture);

		
		return data;
	}

	private static tk2dSpriteCollectionData getAndroidAtlasFromStreamingAssets(string folder, string name)
	{

		string textureFile, dataFile;
		tk2dSpriteCollectionSize size;
		if (tk2dSystem.CurrentPlatform.Equals("2x"))
		{
			textureFile = System.IO.Path.Combine(folder, name + "@2x.png");
			dataFile = System.IO.Path.Combine(folder, name + "@2x.bytes");
			size = tk2dSpriteCollectionSize.PixelsPerMeter(2);
		}
		else
		{
			textureFile = folder + "/" + name + ".png";
			dataFile = folder + "/" + name + ".bytes";
			size = tk2dSpriteCollectionSize.PixelsPerMeter(1);
		}
		
		tk2dSpriteCollectionData data;
		WWW dataFileURL, textureFileURL;      
		
		dataFileURL = new WWW (dataFile);
		while (!dataFileURL.isDone) {}
		textureFileURL = new WWW (textureFile);
		while (!textureFileURL.isDone) {}
		
		byte[] dataBytes = dataFileURL.bytes;
		
		Texture2D texture = textureFileURL.texture;
		texture.filterMode = FilterMode.Bilinear;
		
		string dataText = dataFileURL.text;

		data = tk2dSpriteCollectionData.CreateFromTexturePacker(size, dataText, texture);
		
		return data;
	}

	public static string stringWithoutExtension(string strInput)
	{
		int lastPeriod=strInput.LastIndexOf(".");
		
		if (lastPeriod>0){
			return strInput.Substring(0,lastPeriod);
		}
		 
		return strInput;
	}
			
    public static float getDesignResolutionHeight() 
	{	        
		return tk2dCamera.Instance.ScreenExtents.yMax;

	}

	public static float getDesignResolutionWidth()
	{
		return tk2dCamera.Instance.ScreenExtents.xMax;
	}
	
	public static IEnumerator waitForDelay(float delay){
		yield return new WaitForSeconds(delay);
	}

	public static bool showInstructions(){
		if (!PlayerPrefs.HasKey(kKeyShowInstructions) || PlayerPrefs.GetInt(kKeyShowInstructions)==1){
			return true;
		}
		
		return false;
	}
	
	public static void setInstructionsShowingState(int state){
		PlayerPrefs.SetInt(kKeyShowInstructions, state);
		PlayerPrefs.Save();
	}
	
	public static List<Card> AgileGetCardsForWorkBook(Notebook notebook)
	{
		Debug.Log("Creando lista de fichas para el cuaderno: " + notebook.NotebookID);
		
		List<Card> listCards = NotebooksController.agileNotebooksInWorkbooks(notebook);
		
		foreach(Card card in listCards)
		{
			card.Available = true;
		}
		return listCards;
	}
	
	public static List<Card> getCardsForWorkBook(Notebook notebook) {
		Debug.Log("Creando lista de fichas para el cuaderno: " + notebook.NotebookID);

		List<Card> cards = NotebooksController.notebooksInWorkbooks(notebook);
				
		foreach(Card card in cards) {
			card.Available = true;
		}

		return cards;
	}
	
	public static Color hexToColor(string hex)
	{
	    hex = hex.Replace ("0x", string.Empty);
	    hex = hex.Replace ("#", string.Empty);
	    byte a = 255;
	    byte r = byte.Parse(hex.Substring(0,2), NumberStyles.HexNumber);
	    byte g = byte.Parse(hex.Substring(2,2), NumberStyles.HexNumber);
	    byte b = byte.Parse (hex.Substring (4, 2), NumberStyles.HexNumber);
	    if(hex.Length == 8){
	       a = byte.Parse(hex.Substring(6,2), NumberStyles.HexNumber);
	    }
	    return new Color32(r,g,b,a);
	}
	
	public static bool hasNotebooks()
	{
		DirectoryInfo dir = new DirectoryInfo(Application.persistentDataPath);
		DirectoryInfo[] directories=dir.GetDirectories("C*");
		if(directories.Length<1)
			return false;
		else
			return true;
	}
	
	public static bool hasNotebook(string notebookId){

		DirectoryInfo dir = new DirectoryInfo(Application.persistentDataPath);
		DirectoryInfo[] directories=dir.GetDirectories(notebookId);
		if(directories.Length<1)
			return false;
		else
			return true;
	}
	
	public static IEnumerator copyLocalizedMessagesToPersistentData(string name)
	{
		Debug.Log("ESTAMOS EN copyNotebooksToPersistentData");
		
		Debug.Log("***** HA TERMINADO DE COPIAR  LOCALIZEDMESSAGES");
		
		yield return 0;
	}
	
	public static IEnumerator copyNotebooksToPersistentData(string name)
	{

		string resourcesPath = Path.Combine(Application.streamingAssetsPath, kCuadernosParentFolder);
		string filePath = "file://" + Path.Combine(resourcesPath, name);

		string cachedAssetBundle = Path.Combine(Application.persistentDataPath, name);

		// A pack "C00001.zip" unpacks into the folder "C00001".
		if (!UtilitiesViewers.hasNotebook(Path.GetFileNameWithoutExtension(name)))
		{
			WWW www = new WWW(filePath);
			yield return www;

			Debug.Log("*****COPIAMOS   " + filePath + ", a " + cachedAssetBundle);
			FileStream cache = new FileStream(cachedAssetBundle, FileMode.Create);

			#if UNITY_IPHONE
				iPhone.SetNoBackupFlag (cachedAssetBundle);
			#endif

			Debug.Log("*****HEMOS COPIADO   " + www.bytes.Length + " bytes");
			cache.Write(www.bytes, 0, www.bytes.Length);
			cache.Close();

            if (name.Contains(".zip")) {

                Zipit.ExtractZipFile(cachedAssetBundle, string.Empty, Application.persistentDataPath);
                Debug.Log("*****HEMOS DESCOMPRIMIDO EN " + Application.persistentDataPath);
            }
		}
		Debug.Log("***** TIENE NOTEBOOKS");
		
		yield return 0;
	}
	
	public static IEnumerator copyNotebooksToPersistentDataOld()
	{
		/**
		 * Copiamos los cuadernos desde el StreamingAssets al Persistent Data. 
		 **/
		string resourcesPath = Path.Combine(Application.streamingAssetsPath, kCuadernosParentFolder);
		string filePath = Path.Combine(resourcesPath, kPackageName);


		string cachedAssetBundle = Path.Combine(Application.persistentDataPath, kPackageName);
		
		if(!UtilitiesViewers.hasNotebooks())
		{	
			WWW www = new WWW("file://" + filePath);
			yield return www;
			
			Debug.Log("*****COPIAMOS   " + filePath + ", a " + cachedAssetBundle);
			FileStream cache = new FileStream(cachedAssetBundle, FileMode.Create);

            #if UNITY_IPHONE
                iPhone.SetNoBackupFlag (cachedAssetBundle);
            #endif

			Debug.Log("*****HEMOS COPIADO   " + www.bytes.Length + " bytes");
			cache.Write(www.bytes, 0, www.bytes.Length);

			cache.Close();

			Zipit.ExtractZipFile(cachedAssetBundle, string.Empty, Application.persistentDataPath);
			Debug.Log("*****HEMOS DESCOMPRIMIDO EN " + Application.persistentDataPath);
            File.Delete(cachedAssetBundle);
		}
		
		yield return 0;
	}
	
	public static string getPathToCuadernos() 
	{	
        string path = Application.persistentDataPath;
        Debug.Log("Ruta de los cuadernos para resto de plataformas: " + path);
		return Application.persistentDataPath + "/" + GameState.Instance.ActiveUserAge + "_" + GameState.Instance.ActiveUserLanguaje;
	}

	public static bool cuadernosInStreamingAssets()
	{
		return getPathToCuadernos().Equals(Application.streamingAssetsPath+"/Resources");
	}
	
	public static string getLocalizedMessage (string keyBuscada) 
	{
		
		string pathToCuaderno = getPathToCuadernos();
		
		FileInfo fileInfo = new FileInfo(kLocalizedMessagesFile);
		
		string path = pathToCuaderno + "/" + fileInfo.Name;

		
		PList root = new PList(path);
		
		List<object> plistMessagesList = (List<object>) root["Messages"];
		
		for (int i=0;i<plistMessagesList.Count;i++){
			
			Dictionary<object, object> messageElement = (Dictionary<object, object>) plistMessagesList[i];				
			if (messageElement.ContainsKey("key")){
				string key= (string) messageElement["key"];
				if (key.Equals(keyBuscada)){
					if (messageElement.ContainsKey(GameState.Instance.ActiveUserLanguaje)){
						return (string) messageElement[GameState.Instance.ActiveUserLanguaje];
					} else {
						Debug.Log("ATENCION!!! Esto es un error: No existe el mensaje con key " + keyBuscada + " localizado al idioma actual.");
						return string.Empty;
					}
				}
			}
		}
		
		Debug.Log("ATENCION!!! Esto es un error: No existe el mensaje con key " + keyBuscada);
		return string.Empty;

	}
	
	
	private static string getLocalizedMessageAndroid (string keyBuscada) {
		
		string pathToCuaderno = getPathToCuadernos();
		
		FileInfo fileInfo = new FileInfo(kLocalizedMessagesFile);
		
		string path = pathToCuaderno + "/" + fileInfo.Name;
		
		WWW plistURL = new WWW (path);
		while (!plistURL.isDone) {}
		
		PList root = new PList();
		root.PListFromString(plistURL.text);
		
		List<object> plistMessagesList = (List<object>) root["Messages"];
		
		for (int i=0;i<plistMessagesList.Count;i++){
			
			Dictionary<object, object> messageElement = (Dictionary<object, object>) plistMessagesList[i];				
			if (messageElement.ContainsKey("key")){
				string key= (string) messageElement["key"];
				if (key.Equals(keyBuscada)){
					if (messageElement.ContainsKey(GameState.Instance.ActiveUserLanguaje)){
						return (string) messageElement[GameState.Instance.ActiveUserLanguaje];
					} else {
						Debug.Log("ATENCION!!! Esto es un error: No existe el mensaje con key " + keyBuscada + " localizado al idioma actual.");
						return string.Empty;
					}
				}
			}
		}
		
		Debug.Log("ATENCION!!! Esto es un error: No existe el mensaje con key " + keyBuscada);
		return string.Empty;
		
	}

	public static int getUnidadForCurrentCuaderno()
	{
		int numCuaderno = Int32.Parse(GameState.Instance.CurrentNotebookCode.Substring(GameState.Instance.CurrentNotebookCode.Length-2));
		
		if (numCuaderno<6)
			return 1;
		if (numCuaderno<11)
			return 2;
		if (numCuaderno<16)
			return 3;
		if (numCuaderno<21)
			return 4;
		if (numCuaderno<26)
			return 5;
		if (numCuaderno<31)
			return 6;
		
		Debug.Log("¡¡¡ATENCION. ESTO ES UN ERROR. NO SE HA ENCONTRADO LA UNIDAD PARA EL CUADERNO ACTUAL.");
		return 0;
	}
	
	private static bool isCuadernoFree(int unidad)
	{
		if (unidad==1)
			return true;
		else
			return false;
	}

	public static bool isCuadernoAvailable(int unidad)
	{
		return true;		
	}
	
	public static int getUnidadForCuaderno(string cuadernoId)
	{
		
		string subs= cuadernoId.Substring(cuadernoId.Length-2);
		
		int numCuaderno = Int32.Parse(subs);
		
		if (numCuaderno==1 || numCuaderno==2 || numCuaderno==3 || numCuaderno==4 || numCuaderno==5)
			return 1;
		
		if (numCuaderno==6 || numCuaderno==7 || numCuaderno==8 || numCuaderno==9 || numCuaderno==10)
			return 2;
		
		if (numCuaderno==11 || numCuaderno==12 || numCuaderno==13 || numCuaderno==14 || numCuaderno==15)
			return 3;
		
		if (numCuaderno==16 || numCuaderno==17 || numCuaderno==18 || numCuaderno==19 || numCuaderno==20)
			return 4;
		
		if (numCuaderno==21 || numCuaderno==22 || numCuaderno==23 || numCuaderno==24 || numCuaderno==25)
			return 5;
		
		if (numCuaderno==26 || numCuaderno==27 || numCuaderno==28 || numCuaderno==29 || numCuaderno==30)
			return 6;
		
		return 0;
	}
		
	public static IEnumerator fadeOutSprite(tk2dSprite sprite,float time){
		
		if(sprite.color.a==0){
			yield return null;
		}
		
		// Ten steps of a tenth of the alpha, each a tenth of the time.
		float value = time / 10.0f;
		Color newColor = sprite.color;
		float alpha = sprite.color.a;
		
		while(sprite.color.a > 0){
			alpha -= 0.1f;
			newColor = new Color(sprite.color.r, sprite.color.g, sprite.color.b, alpha);
			sprite.color = newColor;
			yield return new WaitForSeconds(value);
		}
	}
	
	public static bool checkInternetConnection()
	{
		string uri = "http://google.com";
		string HtmlText="";
		
		HttpWebRequest req;
		req=(HttpWebRequest)HttpWebRequest.Create(uri);
		try{
			using(HttpWebResponse resp = (HttpWebResponse)req.GetResponse()){
				var isSuccess = (int)resp.StatusCode < 299 && (int)resp.StatusCode >= 200;
				if (isSuccess){
					using (StreamReader reader = new StreamReader(resp.GetResponseStream()))
					{
						//We will read data via the response stream
						char[] cs = new char[80];
						reader.Read(cs, 0, cs.Length);
						foreach(char ch in cs)
						{
							HtmlText +=ch;
						}
					}
				}
			}
		}
		catch{
			HtmlText="";
		}
		
		if (HtmlText.Equals(string.Empty)){
			return false;
		}
		
		return true;
	}
}
