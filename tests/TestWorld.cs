using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/** A data folder made for one test from the sample under data/, with PERSISTENT_DATA_PATH pointing at it. */
public sealed class TestWorld : IDisposable
{
	public readonly string DataPath = Path.Combine(Path.GetTempPath(), "player-test-" + Guid.NewGuid().ToString("N"));

	public TestWorld()
	{
		CopyData("sample");
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", DataPath);
	}

	/** Copies data/<name> into the data folder, over what is there. */
	public void CopyData(string name)
	{
		CopyFolder(Path.Combine(AppContext.BaseDirectory, "data", name), DataPath);
	}

	static void CopyFolder(string from, string to)
	{
		Directory.CreateDirectory(to);
		foreach (string file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)), true);
		foreach (string dir in Directory.GetDirectories(from)) CopyFolder(dir, Path.Combine(to, Path.GetFileName(dir)));
	}

	public void Dispose()
	{
		Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
		try { Directory.Delete(DataPath, true); } catch (IOException) { }
	}

	/** A PNG of that size (a new texture's pixels). */
	public static byte[] Png(int w, int h)
	{
		return new Texture2D(w, h).EncodeToPNG();
	}

	/** A silent 8-bit mono WAV at 8000 Hz of that length. */
	public static byte[] Wav(float seconds)
	{
		int n = (int)(8000 * seconds);
		var m = new MemoryStream();
		var w = new BinaryWriter(m);
		w.Write(Encoding.ASCII.GetBytes("RIFF")); w.Write(36 + n); w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
		w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(8000); w.Write((short)1); w.Write((short)8);
		w.Write(Encoding.ASCII.GetBytes("data")); w.Write(n); w.Write(Enumerable.Repeat((byte)128, n).ToArray());
		return m.ToArray();
	}

	/** What the run writes to the log. */
	public static string Logged(Action run)
	{
		TextWriter console = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try { run(); }
		finally { Console.SetOut(console); }
		return log.ToString();
	}

	/** Runs under a locale that writes decimals with a comma and groups thousands with a dot. */
	public static void WithCommaDecimals(Action run)
	{
		var comma = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.InvariantCulture.Clone();
		comma.NumberFormat.NumberDecimalSeparator = ",";
		comma.NumberFormat.NumberGroupSeparator = ".";
		System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
		System.Globalization.CultureInfo.CurrentCulture = comma;
		try { run(); }
		finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
	}

	/** The success splash shows that many of its three stars. */
	public static void AssertStars(int stars)
	{
		GameObject splash = Player.Find("ExitoSplashPrefab(Clone)");
		for (int i = 1; i <= 3; i++) Assert.Equal(i <= stars, splash.transform.Find("Estrella" + i).gameObject.activeSelf);
	}
}
