/*
 * Fades a full-screen image: beginFade sets a direction, and Update moves alpha toward 0 or 1
 * until it reaches either end, hiding the image once it is transparent. Each loaded scene fades
 * in, and goToScene fades out before loading.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PanelFade : MonoBehaviour {

    public Image fadeImage;
    bool canFade = false;
    float alpha = 1f;
    int fadeDir = 1;
    float fadeTime = 0.5f;

	void Awake(){
		fadeImage.color = new Color(1f,1f,1f,1f);
		fadeImage.gameObject.SetActive(true);
	}//END Awake

    void OnLevelWasLoaded(int level)
    {

        alpha = 1f;
        beginFade(-1);
    }

    public void beginFade(int direction)
    {
        fadeImage.gameObject.SetActive(true);
        fadeDir = direction;
        canFade = true;
    }

    /// <summary>
    /// Must be started as a coroutine; it waits exactly fadeTime, the length of one full 0-to-1
    /// fade.
    /// </summary>
    public IEnumerator goToScene(string sceneName)
    {
        alpha = 0f;
        beginFade(1);
        yield return new WaitForSeconds(fadeTime);
        SceneManager.LoadScene(sceneName);
    }


    void Update()
    {
        if (canFade)
        {
            if (GetComponentInChildren<RawImage>() != null)
            {
                GetComponentInChildren<RawImage>().gameObject.SetActive(true);
            }
            // With fadeTime 0.5 a full fade takes half a second; at 60 frames per second each
            // frame moves alpha by about 0.033.
            alpha += fadeDir * Time.deltaTime / fadeTime;
            alpha = Mathf.Clamp01(alpha);

            fadeImage.color = new Color(fadeImage.color.r, fadeImage.color.g, fadeImage.color.b, alpha);

            if (fadeImage.color.a <= 0f || fadeImage.color.a >= 1f)
            {  
                canFade = false;
            }
            if (fadeImage.color.a <= 0f)
            {
                fadeImage.gameObject.SetActive(false);
            }
        }
    }
}
