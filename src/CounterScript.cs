using UnityEngine;

/// <summary>
/// The time counter of a card viewer, in seconds, shown in its text. It runs while started and the
/// game is not paused; a countdown that reaches 0 stops and ends the game.
/// </summary>
public class CounterScript : MonoBehaviour {

	public tk2dTextMesh txtCounter;

	private float counter;
	private bool countDown;
	private bool running;

	void Update() {
		if (!running || GameState.Instance.getGamePaused()) {
			return;
		}
		if (countDown) {
			counter -= Time.deltaTime;
			if (counter <= 0f) {
				counter = 0f;
				running = false;
				GameState.Instance.setGameOver(true);
			}
		} else {
			counter += Time.deltaTime;
		}
		showCounter();
	}

	void showCounter() {
		if (txtCounter != null) {
			txtCounter.text = Mathf.CeilToInt(counter).ToString();
		}
	}

	public void initCounter(float seconds, bool countDown) {
		this.counter = seconds;
		this.countDown = countDown;
		this.running = false;
		showCounter();
	}

	public void startCounter() {
		running = true;
	}

	public float getCounter() {
		return counter;
	}

	public void increaseCounter(float seconds) {
		counter += seconds;
		showCounter();
	}

	public void pauseCounter() {
		running = false;
	}
}
