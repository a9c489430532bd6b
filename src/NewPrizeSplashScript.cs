/*
 * Shows a new-prize splash. Start puts Spanish texts in place only when the default language is
 * "ES", leaving the set texts otherwise, and plays the show sound. onClick plays the hide sound,
 * then closeScreen removes the splash.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NewPrizeSplashScript : MonoBehaviour {
    const string msgDescriptionEs = "Nueva prenda de ropa desbloqueada.";
    const string msgDescription2Es = "¡Corre a probártela!";
    const string msgTitleEs = "¡Nuevo premio!";
    public AudioSource audioSourceShow;
    public AudioSource audioSourceHide;
    public tk2dTextMesh txtTitle;
    public tk2dTextMesh txtDescription;
    public tk2dTextMesh txtDescription2;

    void Start() {
        if (UtilitiesViewers.getDefaultLanguage().Equals("ES")) {
            txtDescription.text = msgDescriptionEs;
            txtDescription2.text = msgDescription2Es;
            txtTitle.text = msgTitleEs;
        }

        playShowSound();
    }

    void Update() {
    }

    void playShowSound() {
        audioSourceShow.Play();
    }

    void playHideSound() {
        audioSourceHide.Play();
    }

    public void onClick() {
        playHideSound();
        StartCoroutine(closeScreen());
    }

    public IEnumerator closeScreen() {
        // Zero scale hides the box and background at once; the 0.25 s wait delays destroying the
        // object while the hide sound starts.
        gameObject.transform.Find("sprCaja").transform.localScale = new Vector3(0, 0, 0);
        gameObject.transform.Find("backgroundLayer").transform.localScale = new Vector3(0, 0, 0);
        yield return new WaitForSeconds(0.25f);
        Destroy(gameObject);
    }
}
