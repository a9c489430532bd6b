using System;
using UnityEngine;

/// <summary>
/// One card of the listening game: its picture and its sound, set in the inspector.
/// </summary>
[Serializable]
public class cartaJuego {
	public Sprite img;
	public AudioClip sndClip;
}
