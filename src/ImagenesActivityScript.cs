/*
 * Shows a series of background pictures with previous and next buttons and an "n de N" counter.
 * loadData reads the titles and the pictures, keyed "0", "1" and so on, and shows the first one;
 * goNext and goPrev step the index, load that picture and set which buttons are visible. Closing
 * shrinks the panel and destroys this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.IO;

public class ImagenesActivityScript : MonoBehaviour
{
    public Text tituloCancion;
    public Text subTitulo;
    public Text indicador;
    public RawImage pestanyaImagen;
    public RawImage fondoImagen;
    public GameObject pestanyaEfecto;


    public GameObject botonePre, botonNext;

    /// <summary>
    /// Position of the shown picture; goNext and goPrev turn it into the dictionary key, so keys
    /// must be consecutive integers starting at "0".
    /// </summary>
    int index;

    Dictionary<string, string> imagenes;
    float tiempoMov = 0.5f;
    // Use this for initialization
    void Start()
    {

        pestanyaEfecto.transform.localScale = new Vector3(0, 0, 0);
        pestanyaImagen.color = IndexesScript.getPestanyaColor();
        StartCoroutine(loadData(GameState.Instance.GameData));
    }


    public IEnumerator loadData(IDictionary gameData)
    {
        tituloCancion.text = (string)gameData["titulo"];
        subTitulo.text = (string)gameData["subTitulo"];
        imagenes = new Dictionary<string, string>();
        foreach (string pista in ((IDictionary)gameData["fondos"]).Keys)
        {
            string urlfondos = Application.persistentDataPath + "/" + GameState.Instance.ActiveUserAge + "_" + GameState.Instance.ActiveUserLanguaje + "/" + ((IDictionary)gameData["fondos"])[pista];
            imagenes.Add(pista, urlfondos);
        }

        // With fewer than two pictures both buttons and the counter are hidden; otherwise only
        // Next shows at the start.
        if (((IDictionary)gameData["fondos"]).Keys.Count < 2)
        {
            botonePre.SetActive(false);
            botonNext.SetActive(false);
            indicador.text = string.Empty;
        }
        else
        {
            botonePre.SetActive(false);
            botonNext.SetActive(true);
            indicador.text = "1 de " + imagenes.Keys.Count;
        }


        // Key "0" must exist; index is still at its default of 0 here, so the counter reads "1 de
        // N".
        loadImage(imagenes["0"]);
        index = 0;

        iTween.ScaleTo(pestanyaEfecto, iTween.Hash("x", 1f, "y", 1f, "time", tiempoMov));
        yield return 0;
    }


    public void loadImage(string filePath)
    {
        Texture2D tex = null;
        if (File.Exists(filePath))
        {
            byte[] fileData = File.ReadAllBytes(filePath);
            tex = new Texture2D(2, 2);
            tex.LoadImage(fileData);
            fondoImagen.texture = tex;
            // Fits the picture into a 1706 by 1116 box, keeping its aspect ratio, by scaling with
            // the smaller of the width and height ratios.
            Vector2 yourSizeInPixels = new Vector2(1706, 1116);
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

        if (imagenes.Keys.Count > 1)
        {
            indicador.text = (index + 1) + " de " + imagenes.Keys.Count;
        }
    }
    public void goNext()
    {
        index++;
        botonePre.SetActive(true);
        loadImage(imagenes[index + ""]);

        // Next hides on the last picture; with 3 pictures that is index 2.
        if (index >= imagenes.Keys.Count - 1)
        {
            botonNext.SetActive(false);

        }
    }

    public void goPrev()
    {
        index--;
        botonNext.SetActive(true);
        loadImage(imagenes[index + ""]);

        if (index <= 0)
        {
            botonePre.SetActive(false);
        }
    }




    //-----------------------------------------------------------
    public void closeActivityLineat()
    {
        StartCoroutine(closeActivity());
    }
    /// <summary>
    /// Waits out the 0.5 s shrink plus 0.2 s, then destroys the whole object instead of unloading a
    /// scene.
    /// </summary>
    IEnumerator closeActivity()
    {
        iTween.ScaleTo(pestanyaEfecto, iTween.Hash("x", 0f, "y", 0f, "time", tiempoMov));
        yield return new WaitForSeconds(tiempoMov + 0.2f);
        Destroy(gameObject);
    }
}
