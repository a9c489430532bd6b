using UnityEngine;

/// <summary>
/// Asked by the screens for the tab colours and the listening game's colours and number of
/// answers; the book viewer asks it for the unit of a page.
/// </summary>
public class IndexesScript : MonoBehaviour {

	public static Color getPenstanyaColor() {
		return Color.white;
	}

	public static Color getPenstanyaColor2() {
		return Color.white;
	}

	public static Color getColorJuego1() {
		return Color.white;
	}

	public static Color getColorJuego2() {
		return Color.white;
	}

	public static int numRespuestas() {
		return 0;
	}

	public void getUnitForPage(int page) {
	}
}
