/*
 * A track tab: loadThisSong asks the parent screen to load the tab's URL and lights the tab white,
 * and desselect greys it out.
 */
using UnityEngine;
using UnityEngine.UI;

public class PestanyaImagenPentagramaScript : MonoBehaviour
{

    public Text tituloPestanya;
    public Image pestanyaImg;
	public string urlVideo;
    public ImagenPentagramaScript parent;

    public void loadThisSong()
    {
        StartCoroutine(parent.loadSong(urlVideo));
		pestanyaImg.color = new Color(1f, 1f, 1f, 1f);
    }

    public void desselect()
    {
		pestanyaImg.color = new Color(0.46666666f, 0.46666666f, 0.46666666f, 1f);
    }
}
