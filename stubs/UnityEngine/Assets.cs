// Stand-ins for Unity's texture and sprite assets: a texture is its size and name (nothing is drawn);
// ReadPixels/EncodeToPNG make a real (blank) PNG of the texture's size.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
	public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
	public enum TextureWrapMode { Repeat = 0, Clamp = 1 }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode { get; set; }
		public TextureWrapMode wrapMode { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		internal static Texture2D FromPng(byte[] png, string name)
		{
			int w = 1, h = 1;
			if (png.Length >= 24) { w = BigEndian(png, 16); h = BigEndian(png, 20); }
			return new Texture2D(w, h) { name = name };
		}
		static int BigEndian(byte[] b, int i) { return b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3]; }

		public bool LoadImage(byte[] data)
		{
			// Only PNG data passes, and only the size in its header is taken; Unity also loads JPG
			// data and keeps the image's pixels.
			if (data == null || data.Length < 24 || data[1] != (byte)'P') return false;
			width = BigEndian(data, 16); height = BigEndian(data, 20);
			return true;
		}
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
		public void SetPixel(int x, int y, Color c) { }
		/// <summary>
		/// Every pixel reads as white, whatever SetPixel was given; in Unity this returns the
		/// stored colour.
		/// </summary>
		public Color GetPixel(int x, int y) { return Color.white; }

		// A blank RGB PNG of the texture's size.
		public byte[] EncodeToPNG()
		{
			var raw = new MemoryStream();
			var row = new byte[1 + width * 3];
			for (int y = 0; y < height; y++) raw.Write(row, 0, row.Length);
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			var ihdr = new byte[13];
			Put(ihdr, 0, width); Put(ihdr, 4, height); ihdr[8] = 8; ihdr[9] = 2;
			Chunk(png, "IHDR", ihdr);
			var z = new MemoryStream();
			using (var zl = new ZLibStream(z, CompressionLevel.Fastest, true)) raw.WriteTo(zl);
			Chunk(png, "IDAT", z.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}
		static void Put(byte[] b, int i, int v) { b[i] = (byte)(v >> 24); b[i + 1] = (byte)(v >> 16); b[i + 2] = (byte)(v >> 8); b[i + 3] = (byte)v; }
		static void Chunk(Stream s, string type, byte[] data)
		{
			var head = new byte[8];
			Put(head, 0, data.Length);
			for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
			s.Write(head, 0, 8);
			s.Write(data, 0, data.Length);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				crc ^= i < 8 ? head[i] : data[i - 8];
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			var tail = new byte[4];
			Put(tail, 0, (int)~crc);
			s.Write(tail, 0, 4);
		}
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
		public static RenderTexture active { get; set; }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture?.name }; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return Create(texture, rect, pivot); }
	}
}
