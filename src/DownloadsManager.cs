using System.Collections.Generic;

/// <summary>
/// Where the workbook downloads are registered: each Download passes itself to AddItem, so that a
/// list screen can show the progress of the downloads under way. One instance, reached through
/// Instance.
/// </summary>
public class DownloadsManager {

	private static DownloadsManager instance;

	public List<Download> downloads = new List<Download>();

	public static DownloadsManager Instance {
		get {
			if (instance == null) {
				instance = new DownloadsManager();
			}
			return instance;
		}
	}

	public void AddItem(Download d) {
		downloads.Add(d);
	}
}
