using UnityEngine;

/// <summary>
/// The time counter of a card viewer, in seconds.
/// </summary>
public class CounterScript : MonoBehaviour {

	public float getCounter() {
		return 0f;
	}

	public void increaseCounter(float seconds) {
	}

	public void pauseCounter() {
	}
}
