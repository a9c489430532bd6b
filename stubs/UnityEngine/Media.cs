// Stand-in for the Unity engine's media: textures that keep real pixels (PNG/JPEG decoded with
// StbImageSharp, PNG encoded with zlib from System.IO.Compression), sprites, materials and renderers as plain holders, colliders with bounds, a
// camera that maps screen pixels to world units 1:1, Graphics/RenderTexture as plain stand-ins
// (nothing is drawn), audio clips whose length comes from the file (WAV header), an AudioSource
// that stands in for the sound device (its time runs with the player loop), and WWW.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using StbImageSharp;

namespace UnityEngine
{
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureFormat { Alpha8, RGB24, RGBA32, ARGB32 }
	public enum RenderTextureFormat { ARGB32, Default }
	public enum AudioType { UNKNOWN, WAV, MPEG, OGGVORBIS }

	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public int anisoLevel { get; set; } = 1;
	}

	/** Keeps its pixels, row 0 at the bottom as in Unity. */
	public class Texture2D : Texture
	{
		Color[] pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			Resize(width, height);
			for (int i = 0; i < pixels.Length; i++) pixels[i] = new Color(0.804f, 0.804f, 0.804f, 0.804f);
		}
		void Resize(int w, int h) { width = w; height = h; pixels = new Color[w * h]; }

		public Color GetPixel(int x, int y)
		{
			x = Mathf.Clamp(x, 0, width - 1); y = Mathf.Clamp(y, 0, height - 1);
			return pixels[y * width + x];
		}
		public void SetPixel(int x, int y, Color color)
		{
			if (x < 0 || y < 0 || x >= width || y >= height) return;
			pixels[y * width + x] = color;
		}
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			var block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++) block[j * blockWidth + i] = GetPixel(x + i, y + j);
			return block;
		}
		public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length)); }
		public Color32[] GetPixels32() { return pixels.Select(c => (Color32)c).ToArray(); }
		public void SetPixels32(Color32[] colors) { for (int i = 0; i < Math.Min(colors.Length, pixels.Length); i++) pixels[i] = colors[i]; }
		public void Apply() { }
		/** Plain stand-in: nothing is rendered, so there is nothing to read back. */
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }

		/** Decodes a PNG or JPEG; the texture takes the image's size. */
		public bool LoadImage(byte[] data)
		{
			ImageResult image;
			try { image = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha); }
			catch (Exception) { return false; }
			Resize(image.Width, image.Height);
			for (int y = 0; y < image.Height; y++)
				for (int x = 0; x < image.Width; x++)
				{
					int s = ((image.Height - 1 - y) * image.Width + x) * 4;
					pixels[y * width + x] = new Color32(image.Data[s], image.Data[s + 1], image.Data[s + 2], image.Data[s + 3]);
				}
			return true;
		}

		/** An 8-bit RGBA PNG of the pixels (top row first), its data compressed with zlib. */
		public byte[] EncodeToPNG()
		{
			var data = new MemoryStream();
			using (var z = new ZLibStream(data, CompressionLevel.Optimal, true))
				for (int y = height - 1; y >= 0; y--)
				{
					z.WriteByte(0);
					for (int x = 0; x < width; x++)
					{
						Color32 c = pixels[y * width + x];
						z.Write(new[] { c.r, c.g, c.b, c.a }, 0, 4);
					}
				}
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			var header = new byte[13];
			System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(header, width);
			System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
			header[8] = 8; header[9] = 6;
			PngChunk(png, "IHDR", header);
			PngChunk(png, "IDAT", data.ToArray());
			PngChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void PngChunk(Stream png, string type, byte[] data)
		{
			byte[] body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			var number = new byte[4];
			System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(number, data.Length);
			png.Write(number, 0, 4);
			png.Write(body, 0, body.Length);
			uint crc = 0xFFFFFFFF;
			foreach (byte b in body)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320u & (0u - (crc & 1)));
			}
			System.Buffers.Binary.BinaryPrimitives.WriteUInt32BigEndian(number, ~crc);
			png.Write(number, 0, 4);
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active { get; set; }
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
		public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format)
		{
			return new RenderTexture(width, height, depthBuffer);
		}
		public void Release() { }
		public static void ReleaseTemporary(RenderTexture temp) { temp.Release(); }
	}

	/** Plain stand-in: nothing is drawn. */
	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest) { }
		public static void DrawTexture(Rect screenRect, Texture texture) { }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect };
		}
	}

	public class Material : Object
	{
		public Texture mainTexture { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class Renderer : Component
	{
		Material instance;
		public bool enabled { get; set; } = true;
		public Material sharedMaterial { get; set; }
		public Material material
		{
			get { return instance ?? (instance = new Material { mainTexture = sharedMaterial?.mainTexture }); }
			set { instance = value; }
		}
	}
	public class MeshRenderer : Renderer { }

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}
	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
		public Vector3 center { get; set; }
		public override Bounds bounds
		{
			get { return new Bounds(transform.position + Vector3.Scale(center, transform.lossyScale), Vector3.Scale(size, transform.lossyScale)); }
		}
	}

	/** Maps screen pixels to world units 1:1. */
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				Camera found = null;
				foreach (GameObject go in GameObject.all.ToList())
					if (go.activeInHierarchy && go.GetComponent<Camera>() != null)
					{
						if (go.tag == "MainCamera") return go.GetComponent<Camera>();
						if (found == null) found = go.GetComponent<Camera>();
					}
				return found;
			}
		}
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(position, new Vector3(0, 0, 1)); }
	}

	public class AudioClip : Object
	{
		public float length { get; internal set; }
		public bool isReadyToPlay { get; internal set; } = true;

		/** A clip of lengthSamples samples at frequency Hz (its samples are not kept). */
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}

		/** Reads a WAV file's header; a clip that is not ready to play when the data is not a sound that can be read. */
		internal static AudioClip FromData(string name, byte[] data)
		{
			if (data == null || data.Length < 12 || System.Text.Encoding.ASCII.GetString(data, 0, 4) != "RIFF"
				|| System.Text.Encoding.ASCII.GetString(data, 8, 4) != "WAVE") return new AudioClip { name = name, isReadyToPlay = false };
			int byteRate = 0;
			long dataSize = -1;
			for (int i = 12; i + 8 <= data.Length; )
			{
				string id = System.Text.Encoding.ASCII.GetString(data, i, 4);
				int size = BitConverter.ToInt32(data, i + 4);
				if (id == "fmt " && i + 20 <= data.Length) byteRate = BitConverter.ToInt32(data, i + 16);
				if (id == "data") { dataSize = Math.Min(size, data.Length - i - 8); break; }
				i += 8 + size + (size & 1);
			}
			if (byteRate <= 0 || dataSize < 0) return new AudioClip { name = name, isReadyToPlay = false };
			return new AudioClip { name = name, length = (float)dataSize / byteRate };
		}
	}

	/** Stands in for the sound device: nothing is heard; time runs with the player loop. */
	public class AudioSource : Behaviour
	{
		float position;
		public AudioClip clip { get; set; }
		public bool isPlaying { get; private set; }
		public bool loop { get; set; }
		public float time
		{
			get { return position; }
			set { position = clip == null ? 0 : Mathf.Clamp(value, 0, clip.length); }
		}
		public void Play()
		{
			if (clip == null || !clip.isReadyToPlay) return;
			if (position >= clip.length) position = 0;
			isPlaying = true;
		}
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; position = 0; }
		internal override void EngineStep(float dt)
		{
			if (!isPlaying || clip == null) return;
			position += dt;
			if (position < clip.length) return;
			if (loop) position -= clip.length;
			else Stop();
		}
	}

	/**
	 * file:// URLs and plain paths are read from disk; http://localhost and 127.0.0.1 URLs are
	 * fetched for real; any other host ends at once with an error and opens no connection.
	 */
	public class WWW : YieldInstruction, IDisposable
	{
		static readonly HttpClient client = new HttpClient();
		byte[] data;
		public string url { get; private set; }
		public string error { get; private set; }
		public bool isDone { get; private set; }
		public float progress { get { return isDone ? 1f : 0f; } }
		public byte[] bytes { get { return data ?? new byte[0]; } }
		public string text { get { return data == null ? "" : System.Text.Encoding.UTF8.GetString(data); } }
		/** Lets go of the downloaded bytes (the engine's native buffers). */
		public void Dispose() { data = null; }

		public WWW(string url)
		{
			this.url = url;
			try
			{
				Uri uri;
				if (!url.Contains("://")) data = File.ReadAllBytes(url);
				else if (!Uri.TryCreate(url, UriKind.Absolute, out uri)) error = "malformed URL";
				else if (uri.IsFile) data = File.ReadAllBytes(uri.IsUnc ? Uri.UnescapeDataString(url.Substring(7)) : uri.LocalPath);	// "file:///" + "/abs/path" reads as UNC
				else if ((uri.Scheme == "http" || uri.Scheme == "https") && (uri.Host == "localhost" || uri.Host == "127.0.0.1"))
				{
					using (HttpResponseMessage response = client.GetAsync(uri).GetAwaiter().GetResult())
					{
						if (response.IsSuccessStatusCode) data = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
						else error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
				else error = "Cannot resolve destination host: no network";
			}
			catch (Exception e) { error = e.Message; data = null; }
			isDone = true;
		}

		public Texture2D texture
		{
			get
			{
				var tex = new Texture2D(8, 8);
				if (data != null) tex.LoadImage(data);
				return tex;
			}
		}
		public AudioClip GetAudioClip(bool threeD) { return GetAudioClip(threeD, false, AudioType.UNKNOWN); }
		public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType)
		{
			return AudioClip.FromData(Path.GetFileNameWithoutExtension(Uri.UnescapeDataString(url)), data);
		}
	}
}
