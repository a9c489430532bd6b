// Stands in for 2D Toolkit's sprite collections (tk2dSpriteCollectionData, tk2dSpriteDefinition,
// tk2dSpriteCollectionSize), built at run time from a TexturePacker atlas.
//
// CreateFromTexturePacker reads the atlas text line by line; a line is a keyword and its values,
// separated by spaces:
//   name NAME        starts a sprite; the rest of the line is its name, looked up as written
//   frame X Y W H    its rectangle in the atlas, in pixels from the atlas's top-left corner;
//                    W and H are the sprite's own width and height
//   size W H         the atlas size in pixels, used only when there is no texture
// Every other line (version, format, texture, "~" separators) is skipped. Sizes in world units
// are the pixel sizes divided by the collection size's pixels per meter.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class tk2dSpriteDefinition
{
	public string name;
	public Material material;
	/** Texture coordinates of the corners: bottom-left, bottom-right, top-left, top-right of the sprite. */
	public Vector2[] uvs;
	/** The sprite's size in world units. */
	public Vector3 size;
}

public class tk2dSpriteCollectionSize
{
	public float pixelsPerMeter = 1;

	public static tk2dSpriteCollectionSize PixelsPerMeter(float pixelsPerMeter)
	{
		tk2dSpriteCollectionSize size = new tk2dSpriteCollectionSize();
		size.pixelsPerMeter = pixelsPerMeter;
		return size;
	}
}

public class tk2dSpriteCollectionData : UnityEngine.Object
{
	public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];

	public int GetSpriteIdByName(string spriteName)
	{
		for (int i = 0; i < spriteDefinitions.Length; i++)
			if (spriteDefinitions[i].name == spriteName)
				return i;
		return -1;
	}

	class Frame
	{
		public string name;
		public float x, y, w, h;
	}

	public static tk2dSpriteCollectionData CreateFromTexturePacker(tk2dSpriteCollectionSize size, string texturePackerData, Texture texture)
	{
		float atlasW = 0, atlasH = 0;
		List<Frame> frames = new List<Frame>();
		Frame f = null;
		foreach (string raw in texturePackerData.Split('\n')) {
			string line = raw.Trim();
			int space = line.IndexOf(' ');
			if (space < 0)
				continue;
			string key = line.Substring(0, space);
			string rest = line.Substring(space + 1).Trim();
			float[] v = Numbers(rest);
			if (key == "name") {
				f = new Frame();
				f.name = rest;
				frames.Add(f);
			} else if (key == "size" && v.Length >= 2) {
				atlasW = v[0];
				atlasH = v[1];
			} else if (f == null) {
				continue;
			} else if (key == "frame" && v.Length >= 4) {
				f.x = v[0]; f.y = v[1]; f.w = v[2]; f.h = v[3];
			}
		}
		if (texture != null) {
			atlasW = texture.width;
			atlasH = texture.height;
		}

		tk2dSpriteCollectionData data = new tk2dSpriteCollectionData();
		Material material = new Material();
		material.mainTexture = texture;
		data.spriteDefinitions = new tk2dSpriteDefinition[frames.Count];
		float ppm = size.pixelsPerMeter;
		for (int i = 0; i < frames.Count; i++) {
			f = frames[i];
			tk2dSpriteDefinition def = new tk2dSpriteDefinition();
			def.name = f.name;
			def.material = material;
			def.size = new Vector3(f.w / ppm, f.h / ppm, 0);
			// The region in the atlas and its texture coordinates (v grows upwards).
			float u0 = 0, u1 = 0, v0 = 0, v1 = 0;
			if (atlasW > 0 && atlasH > 0) {
				u0 = f.x / atlasW;
				u1 = (f.x + f.w) / atlasW;
				v0 = 1 - (f.y + f.h) / atlasH;
				v1 = 1 - f.y / atlasH;
			}
			def.uvs = new Vector2[] { new Vector2(u0, v0), new Vector2(u1, v0), new Vector2(u0, v1), new Vector2(u1, v1) };
			data.spriteDefinitions[i] = def;
		}
		return data;
	}

	static float[] Numbers(string text)
	{
		List<float> list = new List<float>();
		foreach (string part in text.Split(new char[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries)) {
			float f;
			if (float.TryParse(part, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
				list.Add(f);
		}
		return list.ToArray();
	}
}
