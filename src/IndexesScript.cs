using UnityEngine;

/// <summary>
/// Asked by the screens for the tab colours and the listening game's colours and number of
/// answers; the book viewer asks it for the unit of a page.
/// </summary>
public class IndexesScript : MonoBehaviour {

	// First page of each unit of the book (document pages, 0-based), in order: unit 1 starts at
	// paginasUnidades[0]. Set in the scene.
	public int[] paginasUnidades;

	// Tab colours by unit (upper tab, lower tab); entry 0 is for pages before the first unit
	// (ActiveUserUnit -1 or 0).
	static string[] coloresPestanya = { "#fbc317", "#e94e1b", "#0096d6", "#95c11f", "#a3529c", "#f39200", "#009b8e", "#d6006f", "#5b6fb6" };
	static string[] coloresPestanya2 = { "#fde08a", "#f4a68d", "#80cbeb", "#cae08f", "#d1a9ce", "#f9c980", "#80cdc7", "#eb80b7", "#adb7db" };

	static int unidadActiva() {
		return Mathf.Clamp (GameState.Instance.ActiveUserUnit, 0, coloresPestanya.Length - 1);
	}

	public static Color getPestanyaColor() {
		return UtilitiesViewers.hexToColor (coloresPestanya [unidadActiva ()]);
	}

	public static Color getPestanyaColor2() {
		return UtilitiesViewers.hexToColor (coloresPestanya2 [unidadActiva ()]);
	}

	// The listening game's colours follow the unit's tabs: the strong one for the empty slots and
	// the play button, the light one for the filled slots and the options.
	public static Color getColorJuego1() {
		return getPestanyaColor ();
	}

	public static Color getColorJuego2() {
		return getPestanyaColor2 ();
	}

	// Cards dealt in a round of the listening game, all of them offered as options: five for the
	// youngest (the hard level fills five slots), six from age 3, eight (two rows) from age 5.
	public static int numRespuestas() {
		if (GameState.Instance.ActiveUserAge >= 5)
			return 8;
		if (GameState.Instance.ActiveUserAge >= 3)
			return 6;
		return 5;
	}

	/// <summary>
	/// Sets the active unit to the one the page belongs to: the last unit whose first page is not
	/// after it (0 before the first unit).
	/// </summary>
	public void getUnitForPage(int page) {
		int unidad = 0;
		for (int i = 0; paginasUnidades != null && i < paginasUnidades.Length; i++) {
			if (paginasUnidades [i] <= page)
				unidad = i + 1;
		}
		GameState.Instance.ActiveUserUnit = unidad;
	}
}
