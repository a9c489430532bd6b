/*
 * Exposes goCandado, goPrize and audioSourceShow as fields; Start and Update are empty.
 */
using UnityEngine;

public class PrizeItemScript : MonoBehaviour {
    public GameObject goCandado;
    public GameObject goPrize;
    public AudioSource audioSourceShow;

    void Start() {
    }

    void Update() {
    }
}
