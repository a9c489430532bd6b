/*
 * Builds a screen of instrument tabs whose tracks play separately over a background picture.
 * loadData sets the titles and loads the "fondo" picture; when the data has a "fondos" map, that
 * map's "0" picture replaces it. It then creates one tab per track and starts each tab's loadTrack
 * coroutine with the instrument name from "nombres". desselec stops every tab's audio, and closing
 * also stops it before shrinking the panel and unloading the scene. OnDestroy frees whichever
 * background texture is left.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.IO;
using System.Linq;

public class OrquestaScript : MonoBehaviour
{
    public Text tituloCancion;
	public Text subTitulo;
    public RawImage fondoImagen;
    public RawImage pestanya;
    public RawImage pestanyacolor;
    public Image batonPlay;
    public GameObject pestanyaEfecto;
    public GameObject pestanyaPrefab;
	public GameObject pintado;
    public Sprite btnPause, btnPlay;
    public float timeLine;

    Dictionary<string, string> imagenes;
    /// <summary>
    /// One tab per track, in the order the game data lists them; each has its own audio source.
    /// </summary>
    List<PestanyaOrquestaScript> pestanyas;
    public bool playing;
    public Slider slider;
    /// <summary>
    /// Duration in seconds of the panel's grow and shrink animations.
    /// </summary>
    float tiempoMov = 0.5f;
    string preKeu = "0";
    // Use this for initialization
    void Start()
    {
        // The panel starts at zero scale, and loadData grows it to full size over tiempoMov.
        pestanyaEfecto.transform.localScale = new Vector3(0, 0, 0);
        pestanyacolor.color = IndexesScript.getPestanyaColor();
        StartCoroutine(loadData(GameState.Instance.GameData));
    }

    public IEnumerator loadData(IDictionary gameData)
    {
        pestanyas = new List<PestanyaOrquestaScript>();
        tituloCancion.text = (string)gameData["titulo"];
		subTitulo.text = (string)gameData["subTitulo"];
        // The "fondo" key is required; a missing file only leaves the background empty.
        string filePath = Application.persistentDataPath + "/" + GameState.Instance.ActiveUserAge + "_" + GameState.Instance.ActiveUserLanguaje + "/" + (string)gameData["fondo"];
        Texture2D tex = null;
        if (File.Exists(filePath))
        {
            byte[] fileData = File.ReadAllBytes(filePath);
            tex = new Texture2D(2, 2);
            tex.LoadImage(fileData);
            fondoImagen.texture = tex;
            Vector2 yourSizeInPixels = new Vector2(1690, 880);
            Vector2 scaleFinal;
            // Fits the picture into a 1690 by 880 box, keeping its aspect ratio. For a 2000 by
            // 1000 picture, 0.845 is below 0.88, so the size becomes 1690 by 845.
            if (yourSizeInPixels.x / tex.width < yourSizeInPixels.y / tex.height)
            {
                scaleFinal = new Vector2(yourSizeInPixels.x / (float)tex.width, yourSizeInPixels.x / (float)tex.width);
            }
            else
            {
                scaleFinal = new Vector2(yourSizeInPixels.y / (float)tex.height, yourSizeInPixels.y / (float)tex.height);
            }

            RectTransform rt = fondoImagen.GetComponent<RectTransform>();
            rt.sizeDelta = new Vector2(tex.width * scaleFinal.x, tex.height * scaleFinal.y);
        }
        imagenes = new Dictionary<string, string>();

        // "fondos" is optional; when present it must contain key "0", since that lookup throws
        // otherwise.
        if (gameData.Contains("fondos"))
        {
            foreach (string pista in ((IDictionary)gameData["fondos"]).Keys)
            {
                string urlfondos = Application.persistentDataPath + "/" + GameState.Instance.ActiveUserAge + "_" + GameState.Instance.ActiveUserLanguaje + "/" + ((IDictionary)gameData["fondos"])[pista];
                imagenes.Add(pista, urlfondos);
            }

            if (imagenes.Count > 0)
            {
                // A trailing key is added after the real entries whenever there is at least one.
                imagenes.Add("999999", "urlfondos");
            }


            if (File.Exists(imagenes["0"].ToString()))
            {
                Texture2D texFondo = null;
                byte[] fileData = File.ReadAllBytes(imagenes["0"]);
                texFondo = new Texture2D(2, 2);
                texFondo.LoadImage(fileData);
                // The single background it replaces is freed.
                Destroy(tex);
                fondoImagen.texture = texFondo;

                fondoImagen.texture.name = "0";

                // The "fondos" picture uses a 1706 by 856 box, not the box of the single
                // background.
                Vector2 yourSizeInPixels = new Vector2(1706, 856);
                Vector2 scaleFinal2;
                if (yourSizeInPixels.x / texFondo.width < yourSizeInPixels.y / texFondo.height)
                {
                    scaleFinal2 = new Vector2(yourSizeInPixels.x / (float)texFondo.width, yourSizeInPixels.x / (float)texFondo.width);
                }
                else
                {
                    scaleFinal2 = new Vector2(yourSizeInPixels.y / (float)texFondo.height, yourSizeInPixels.y / (float)texFondo.height);
                }

                RectTransform rt = fondoImagen.GetComponent<RectTransform>();
                rt.sizeDelta = new Vector2(texFondo.width * scaleFinal2.x, texFondo.height * scaleFinal2.y);
            }
        }

        foreach (string pista in ((IDictionary)gameData["pistas"]).Keys)
        {
            string url = ("file:///" + Application.persistentDataPath + "/" + GameState.Instance.ActiveUserAge + "_" + GameState.Instance.ActiveUserLanguaje + "/" + ((IDictionary)gameData["pistas"])[pista]).Replace(" ", "%20");
            // Concatenating with the empty string turns the looked-up name into a string and gives
            // an empty name for a null value.
            string nameInstrumento = "" + ((IDictionary)gameData["nombres"])[pista];
            PestanyaOrquestaScript clonPestanya = Instantiate(pestanyaPrefab.gameObject).GetComponent<PestanyaOrquestaScript>();
            clonPestanya.transform.SetParent(pestanyaPrefab.transform.parent, false);
            clonPestanya.gameObject.SetActive(true);
            clonPestanya.tituloPestanya.text = pista;
            clonPestanya.urlVideo = url;
            // Each tab loads its own track as a coroutine owned by this screen, so destroying this
            // object stops those loads.
            StartCoroutine(clonPestanya.loadTrack(pista, nameInstrumento));
            pestanyas.Add(clonPestanya);
        }

        iTween.ScaleTo(pestanyaEfecto, iTween.Hash("x", 1f, "y", 1f, "time", tiempoMov));
        yield return 0;
    }



    /// <summary>
    /// Stops the audio of every tab; the tabs stay in the list.
    /// </summary>
    public void desselec()
    {
        foreach (PestanyaOrquestaScript pe in pestanyas)
        {
            pe.audioSrc.Stop();
        }
    }

    public void closeActivityLineat()
    {
        foreach (PestanyaOrquestaScript pe in pestanyas)
        {
            pe.audioSrc.Stop();
        }
        StartCoroutine(closeActivity());
    }

    /// <summary>
    /// Shrinks the panel, hides pintado, and waits 0.2 s beyond the animation before unloading the
    /// scene.
    /// </summary>
    IEnumerator closeActivity()
    {
        iTween.ScaleTo(pestanyaEfecto, iTween.Hash("x", 0f, "y", 0f, "time", tiempoMov));
        pintado.SetActive(false);
        yield return new WaitForSeconds(tiempoMov + 0.2f);
        SceneManager.UnloadScene("Tipo5Scene");
    }

    // The background loaded at run time goes with the screen.
    void OnDestroy()
    {
        Destroy(fondoImagen.texture);
    }

    /// <summary>
    /// Loads the picture for a key into the background, names the texture after the key and fits it
    /// into a 1706 by 856 box; the key must be in imagenes.
    /// </summary>
    private void loadNewImage(string key)
    {
        if (File.Exists(imagenes[key].ToString()))
        {
            Texture2D texMin = null;
            byte[] fileData = File.ReadAllBytes(imagenes[key]);
            texMin = new Texture2D(2, 2);
            texMin.LoadImage(fileData);
            fondoImagen.texture = texMin;

            fondoImagen.texture.name = key;

            Vector2 yourSizeInPixels = new Vector2(1706, 856);
            Vector2 scaleFinal;
            if (yourSizeInPixels.x / texMin.width < yourSizeInPixels.y / texMin.height)
            {
                scaleFinal = new Vector2(yourSizeInPixels.x / (float)texMin.width, yourSizeInPixels.x / (float)texMin.width);
            }
            else
            {
                scaleFinal = new Vector2(yourSizeInPixels.y / (float)texMin.height, yourSizeInPixels.y / (float)texMin.height);
            }

            RectTransform rt = fondoImagen.GetComponent<RectTransform>();
            rt.sizeDelta = new Vector2(texMin.width * scaleFinal.x, texMin.height * scaleFinal.y);
        }
    }
}
