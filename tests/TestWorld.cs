using System;
using System.IO;
using System.IO.Compression;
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
		CopyFolder(Path.Combine(AppContext.BaseDirectory, "data", "sample"), DataPath);
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", DataPath);
	}

	static void CopyFolder(string from, string to)
	{
		Directory.CreateDirectory(to);
		foreach (string file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
		foreach (string dir in Directory.GetDirectories(from)) CopyFolder(dir, Path.Combine(to, Path.GetFileName(dir)));
	}

	public void Dispose()
	{
		Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
		try { Directory.Delete(DataPath, true); } catch (IOException) { }
	}

	/** A white PNG of that size. */
	public static byte[] Png(int w, int h)
	{
		var raw = new MemoryStream();
		using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true))
			for (int y = 0; y < h; y++) { z.WriteByte(0); z.Write(Enumerable.Repeat((byte)255, w * 3).ToArray(), 0, w * 3); }
		var png = new MemoryStream();
		png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
		Chunk(png, "IHDR", Be(w).Concat(Be(h)).Concat(new byte[] { 8, 2, 0, 0, 0 }).ToArray());
		Chunk(png, "IDAT", raw.ToArray());
		Chunk(png, "IEND", new byte[0]);
		return png.ToArray();
	}

	static byte[] Be(int v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }

	static void Chunk(Stream s, string type, byte[] data)
	{
		byte[] body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
		uint crc = 0xffffffff;
		foreach (byte b in body)
		{
			crc ^= b;
			for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xedb88320 & (uint)-(int)(crc & 1));
		}
		s.Write(Be(data.Length), 0, 4);
		s.Write(body, 0, body.Length);
		s.Write(Be((int)~crc), 0, 4);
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
}
