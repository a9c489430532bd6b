/*
 * Plays one of several audio tracks over a background picture that changes with playback time.
 * loadData reads the titles, the time-keyed background files and the track URLs from the game
 * data, builds one tab per track and starts the first track; loadSong fetches the clip and then
 * shows the player controls. Update moves the slider and swaps the background when playback enters
 * a new time range, and revButton rewinds and puts back the first picture. onDown and onUp stop
 * slider updates while the user drags it and seek when it is released.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.IO;
using System.Linq;

public class ImagenPentagramaScript : MonoBehaviour
{
    public Text tituloCancion;
	public Text subTitulo;
    public RawImage fondoImagen;
    public RawImage pestanyaImagen;
    public Image batonPlay;
    public GameObject audioTool;
    public GameObject pestanyaEfecto;
    public GameObject pestanyaPrefab;
	public GameObject pintado;
    public Sprite btnPause, btnPlay;
    public AudioSource audio;

    /// <summary>
    /// One tab per track, filled in loadData in the order the game data lists the tracks.
    /// </summary>
    List<PestanyaImagenPentagramaScript> pestanyas;
    /// <summary>
    /// Background file paths keyed by the start time, in seconds, at which each picture should
    /// appear; Update parses the keys as invariant-culture floats.
    /// </summary>
    Dictionary<string, string> imagenes;

    /// <summary>
    /// Duration in seconds of the panel's grow and shrink animations.
    /// </summary>
    float tiempoMov = 0.5f;
    public Slider slider;
    string preKeu = "0";

    /// <summary>
    /// False while the user holds the slider, so Update doesn't overwrite the position being
    /// dragged.
    /// </summary>
    bool showProgress = true;
    // Use this for initialization
    void Start()
    {
        // The player controls stay hidden until loadSong has a clip, and the panel starts at zero
        // scale so loadData can grow it in.
        audioTool.SetActive(false);
        pestanyaEfecto.transform.localScale = new Vector3(0, 0, 0);
        StartCoroutine(loadData(GameState.Instance.GameData));
        pestanyaImagen.color = IndexesScript.getPestanyaColor();
    }

    public IEnumerator loadData(IDictionary gameData)
    {
        pestanyas = new List<PestanyaImagenPentagramaScript>();
        tituloCancion.text = (string)gameData["titulo"];
		subTitulo.text = (string)gameData["subTitulo"];
		subTitulo.color = tituloCancion.color = Color.white;

        imagenes = new Dictionary<string, string>();

        // Each fondos entry maps a start time to a file under the user's age and language folder.
        foreach (string pista in ((IDictionary)gameData["fondos"]).Keys)
        {
            string urlfondos = Application.persistentDataPath + "/" + GameState.Instance.ActiveUserAge + "_" + GameState.Instance.ActiveUserLanguaje + "/" + ((IDictionary)gameData["fondos"])[pista];
            imagenes.Add(pista, urlfondos);
        }

        if (imagenes.Count > 0)
        {
            // A trailing key larger than any real time gives the last real picture an upper bound
            // in Update's pairwise check; the loop never loads this last key itself.
            imagenes.Add("999999", "urlfondos");
        }
      

        // The game data must hold a "0" background, since this lookup throws otherwise; the file
        // itself may be absent.
        if (File.Exists(imagenes["0"].ToString()))
        {
            Texture2D tex = null;
            byte[] fileData = File.ReadAllBytes(imagenes["0"]);
            tex = new Texture2D(2, 2);
            tex.LoadImage(fileData);
            fondoImagen.texture = tex;

            // The texture name records the current key, so Update can tell whether a swap is
            // needed.
            fondoImagen.texture.name = "0";

            Vector2 yourSizeInPixels = new Vector2(1772, 900);
            Vector2 scaleFinal;
            // Fits the picture inside a 1772 by 900 box, keeping its aspect ratio, by using the
            // smaller of the two ratios. For a 1000 by 500 image, 1.772 is below 1.8, so the size
            // becomes 1772 by 886.
            if (yourSizeInPixels.x / tex.width <yourSizeInPixels.y/tex.height)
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


        foreach (string pista in ((IDictionary)gameData["pistas"]).Keys)
        {
            // Spaces are encoded as %20 so the path works as a file URL.
            string url = ("file:///" + Application.persistentDataPath + "/" + GameState.Instance.ActiveUserAge + "_" + GameState.Instance.ActiveUserLanguaje + "/" + ((IDictionary)gameData["pistas"])[pista]).Replace(" ", "%20");

            PestanyaImagenPentagramaScript clonPestanya = Instantiate(pestanyaPrefab.gameObject).GetComponent<PestanyaImagenPentagramaScript>();
            clonPestanya.transform.SetParent(pestanyaPrefab.transform.parent, false);
            clonPestanya.gameObject.SetActive(true);
            clonPestanya.tituloPestanya.text = pista;
            clonPestanya.urlVideo = url;
            pestanyas.Add(clonPestanya);
        }

        // With a single track its tab is hidden and the clip is loaded directly; otherwise the
        // first tab is selected as if clicked, which also highlights it.
        if (pestanyas.Count < 2)
        {
            pestanyas[0].gameObject.SetActive(false);
            StartCoroutine(loadSong(pestanyas[0].urlVideo));
        }
        else
        {
            pestanyas[0].loadThisSong();
        }

        iTween.ScaleTo(pestanyaEfecto, iTween.Hash("x", 1f, "y", 1f, "time", tiempoMov));
        yield return 0;
    }



    public void desselec()
    {
        foreach (PestanyaImagenPentagramaScript pe in pestanyas)
        {
            pe.desselect();
        }
    }

    /// <summary>
    /// Runs synchronously up to the first yield, so the rewind and the greying of every tab happen
    /// before the calling tab sets its own highlight.
    /// </summary>
    public IEnumerator loadSong(string url)
    {
        revButton();
        desselec();

        audioTool.SetActive(false);
        Debug.Log("URL_ " + url);
        WWW www = new WWW(url);
        yield return www;

        while (!www.isDone)
        {
            yield return 0;
        }
        // After a failed download the controls stay hidden and audio.clip is not replaced.
        if (www.error != null)
        {
            Debug.Log("Error: Can't laod movie! - " + www.error);
            www.Dispose();
            yield break;
        }
        audio.clip = www.GetAudioClip(false);
        www.Dispose();
       
        audioTool.SetActive(true);
    }



    /// <summary>
    /// The button sprite shows the action the next press will perform: pause while playing, play
    /// while paused.
    /// </summary>
    public void tooglePlay()
    {

        if (audio.isPlaying)
        {
            audio.Pause();
            batonPlay.sprite = btnPlay;

        }
        else
        {
            audio.Play();
            batonPlay.sprite = btnPause;
        }
    }

    /// <summary>
    /// Stops playback, rewinds to the start, empties the slider and puts back the "0" background.
    /// </summary>
    public void revButton()
    {
        batonPlay.sprite = btnPlay;
        slider.value = 0;

        if (audio != null)
        {
            audio.Stop();
            loadNewImage("0");
        }
        audio.time = 0;
    }

    public void closeActivityLineat()
    {
        if (audio != null)
            if (audio.isPlaying)
                audio.Stop();

        StartCoroutine(closeActivity());
    }

    /// <summary>
    /// Shrinks the panel, hides pintado, and waits 0.2 s past the 0.5 s animation so it can finish
    /// before the scene is unloaded.
    /// </summary>
    IEnumerator closeActivity()
    {

        iTween.ScaleTo(pestanyaEfecto, iTween.Hash("x", 0f, "y", 0f, "time", tiempoMov));

        pintado.SetActive(false);
        yield return new WaitForSeconds(tiempoMov + 0.2f);
        SceneManager.UnloadScene("ImagenPentagramaScene");
    }

    // The background loaded at run time goes with the screen.
    void OnDestroy()
    {
        Destroy(fondoImagen.texture);
    }

    public void onDown()
    {
       showProgress = false;
    }

    /// <summary>
    /// Seeks to the released slider fraction of the clip; 0.25 on a 120 s clip seeks to 30 s.
    /// </summary>
    public void onUp()
    {
        audio.time = Mathf.Clamp(slider.value , 0f, 1f) * audio.clip.length;
        showProgress = true;
    }
    void Update()
    {
        
        
        if (audio != null && audio.isPlaying)
        {
            if (showProgress)
            {
                // This equals time divided by length, so the slider runs from 0 to 1.
                slider.value = (audio.time * 100) / audio.clip.length / 100;
            }
            // Compares each key with the next one in enumeration order; when the play time lies
            // between them, that key's picture is loaded unless it is already showing.
            for (int i = 0; i < imagenes.Keys.Count - 1; i++)
            {
               

                float valueImg = float.Parse(imagenes.Keys.ToList<string>()[i + 1], System.Globalization.CultureInfo.InvariantCulture);
               
                if (float.Parse(imagenes.Keys.ToList<string>()[i], System.Globalization.CultureInfo.InvariantCulture) <= audio.time && audio.time <= valueImg)
                {
                    Debug.Log("Carga la imagen "+ imagenes.Keys.ToList<string>()[i] + ", time: "+ audio.time);
                    if (!fondoImagen.texture.name.Equals(imagenes.Keys.ToList<string>()[i]))
                    {
                        loadNewImage(imagenes.Keys.ToList<string>()[i]);
                    }
                }
            }
            // Within 0.05 s of the end, playback counts as finished and is reset to the start.
            if (audio.time + 0.05f > audio.clip.length)
            {
                revButton();
            }
        }
    }

    private void loadNewImage(string key)
    {
        if (File.Exists(imagenes[key].ToString()))
        {
            Texture2D tex = null;
            byte[] fileData = File.ReadAllBytes(imagenes[key]);
            tex = new Texture2D(2, 2);
            tex.LoadImage(fileData);
            // The picture it replaces was loaded here or in loadData, and is freed.
            Destroy(fondoImagen.texture);
            fondoImagen.texture = tex;

            fondoImagen.texture.name = key;

            // Same fit as in loadData, but into a 1772 by 856 box.
            Vector2 yourSizeInPixels = new Vector2(1772, 856);
            Vector2 scaleFinal;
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
    }
}
