/// <summary>
/// Where the workbook downloads are registered: each Download passes itself to AddItem. One
/// instance, reached through Instance.
/// </summary>
public class DownloadsManager {

	private static DownloadsManager instance;

	public static DownloadsManager Instance {
		get {
			if (instance == null) {
				instance = new DownloadsManager();
			}
			return instance;
		}
	}

	public void AddItem(Download d) {
	}
}
