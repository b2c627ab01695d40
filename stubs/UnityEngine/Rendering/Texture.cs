// Stand-in for UnityEngine.Texture, Texture2D and TextureFormat: pixels stored as colours (8-bit formats rounded to whole bytes), read back, and encoded to a real PNG file by EncodeToPNG. Nothing is uploaded or drawn.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum TextureFormat
	{
		Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, RGBA4444 = 13, BGRA32 = 14,
		RGBAHalf = 17, RGBAFloat = 20
	}

	public class Texture : Object
	{
		internal int m_Width, m_Height;
		public virtual int width { get { return m_Width; } }
		public virtual int height { get { return m_Height; } }
	}

	public class Texture2D : Texture
	{
		TextureFormat m_Format;
		bool m_MipMaps;
		Color[] m_Pixels;

		Texture2D() : this(0, 0) { }
		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height, format, mipmap, false) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear)
		{
			m_Width = Math.Max(0, width); m_Height = Math.Max(0, height);
			m_Format = format; m_MipMaps = mipmap;
			m_Pixels = new Color[m_Width * m_Height];
			// A new texture's contents are not set by the caller; Unity shows them as a flat grey.
			var fill = Store(new Color(0.804f, 0.804f, 0.804f, 0.804f));
			for(int i = 0; i < m_Pixels.Length; i++) m_Pixels[i] = fill;
		}

		public TextureFormat format { get { return m_Format; } }
		public int mipmapCount { get { return m_MipMaps ? 1 + (int)Math.Floor(Math.Log(Math.Max(1, Math.Max(m_Width, m_Height)), 2)) : 1; } }

		bool HasAlpha { get { return m_Format != TextureFormat.RGB24 && m_Format != TextureFormat.RGB565 && m_Format != TextureFormat.DXT1; } }
		bool IsFloat { get { return m_Format == TextureFormat.RGBAHalf || m_Format == TextureFormat.RGBAFloat; } }

		static float Byte(float v) { return (float)Math.Round(Mathf.Clamp01(v) * 255f) / 255f; }

		// What the texture keeps of a colour in its format.
		Color Store(Color c)
		{
			if(m_Format == TextureFormat.Alpha8) c = new Color(1f, 1f, 1f, c.a);
			if(!HasAlpha) c.a = 1f;
			return IsFloat ? c : new Color(Byte(c.r), Byte(c.g), Byte(c.b), Byte(c.a));
		}

		static int Wrap(int v, int size) { int m = v % size; return m < 0 ? m + size : m; }

		public void SetPixel(int x, int y, Color color)
		{
			if(x < 0 || y < 0 || x >= m_Width || y >= m_Height) return;
			m_Pixels[y * m_Width + x] = Store(color);
		}
		/// <summary>
		/// Coordinates outside the texture always wrap around in this stub, as Unity's Repeat wrap
		/// mode does; Unity clamps them instead when the texture's wrap mode is Clamp.
		/// </summary>
		public Color GetPixel(int x, int y)
		{
			if(m_Width == 0 || m_Height == 0) return Color.clear;
			return m_Pixels[Wrap(y, m_Height) * m_Width + Wrap(x, m_Width)];
		}

		public Color[] GetPixels() { return (Color[])m_Pixels.Clone(); }
		/// <summary>
		/// The mip level is ignored in this stub and the full-size pixels are returned, unlike
		/// Unity, which returns that level's smaller array.
		/// </summary>
		public Color[] GetPixels(int miplevel) { return GetPixels(); }
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			if(x < 0 || y < 0 || blockWidth < 0 || blockHeight < 0 || x + blockWidth > m_Width || y + blockHeight > m_Height)
				throw new ArgumentException("Texture rectangle is out of bounds");
			var result = new Color[blockWidth * blockHeight];
			for(int j = 0; j < blockHeight; j++) Array.Copy(m_Pixels, (y + j) * m_Width + x, result, j * blockWidth, blockWidth);
			return result;
		}

		public void SetPixels(Color[] colors) { SetPixels(0, 0, m_Width, m_Height, colors); }
		/// <summary>
		/// The mip level is ignored here as well and level 0 is written.
		/// </summary>
		public void SetPixels(Color[] colors, int miplevel) { SetPixels(colors); }
		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			if(colors == null) throw new ArgumentNullException("colors");
			if(colors.Length < blockWidth * blockHeight) { Debug.LogError("SetPixels called with invalid number of pixels in the array"); return; }
			if(x < 0 || y < 0 || blockWidth < 0 || blockHeight < 0 || x + blockWidth > m_Width || y + blockHeight > m_Height)
			{ Debug.LogError("Texture rectangle is out of bounds"); return; }
			for(int j = 0; j < blockHeight; j++)
				for(int i = 0; i < blockWidth; i++) m_Pixels[(y + j) * m_Width + x + i] = Store(colors[j * blockWidth + i]);
		}

		/// <summary>
		/// Apply does nothing in this stub; pixel writes are readable at once whether or not Apply
		/// is called.
		/// </summary>
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }

		// Copies from the screen, on which the stand-in draws nothing: the area read becomes opaque black.
		public void ReadPixels(Rect source, int destX, int destY) { ReadPixels(source, destX, destY, true); }
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
			int w = (int)source.width, h = (int)source.height;
			for(int j = 0; j < h; j++)
				for(int i = 0; i < w; i++) SetPixel(destX + i, destY + j, Color.black);
		}

		// 8-bit RGB (formats without alpha) or RGBA PNG; the texture's bottom row (y = 0) is the image's last row.
		public byte[] EncodeToPNG()
		{
			if(m_Width == 0 || m_Height == 0) return null;
			int channels = HasAlpha ? 4 : 3;
			int stride = m_Width * channels + 1;
			var raw = new byte[stride * m_Height];
			for(int row = 0; row < m_Height; row++)
			{
				int o = row * stride + 1;   // filter byte 0 (none) at the start of each row
				int y = m_Height - 1 - row;
				for(int x = 0; x < m_Width; x++)
				{
					Color c = m_Pixels[y * m_Width + x];
					raw[o++] = ToByte(c.r); raw[o++] = ToByte(c.g); raw[o++] = ToByte(c.b);
					if(channels == 4) raw[o++] = ToByte(c.a);
				}
			}
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			var header = new byte[13];
			PutInt(header, 0, m_Width); PutInt(header, 4, m_Height);
			header[8] = 8; header[9] = (byte)(channels == 4 ? 6 : 2);   // bit depth, colour type; compression, filter, interlace 0
			WriteChunk(png, "IHDR", header);
			var z = new MemoryStream();
			using(var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) zs.Write(raw, 0, raw.Length);
			WriteChunk(png, "IDAT", z.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static byte ToByte(float v) { return (byte)Math.Round(Mathf.Clamp01(v) * 255f); }
		static void PutInt(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

		static void WriteChunk(Stream s, string type, byte[] data)
		{
			var head = new byte[8];
			PutInt(head, 0, data.Length);
			for(int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
			s.Write(head, 0, 8);
			s.Write(data, 0, data.Length);
			uint crc = Crc32.Update(Crc32.Update(0xFFFFFFFFu, head, 4, 4), data, 0, data.Length) ^ 0xFFFFFFFFu;
			var tail = new byte[4];
			PutInt(tail, 0, (int)crc);
			s.Write(tail, 0, 4);
		}

		static class Crc32
		{
			static readonly uint[] Table = MakeTable();
			static uint[] MakeTable()
			{
				var t = new uint[256];
				for(uint n = 0; n < 256; n++)
				{
					uint c = n;
					for(int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
					t[n] = c;
				}
				return t;
			}
			internal static uint Update(uint crc, byte[] data, int offset, int count)
			{
				for(int i = offset; i < offset + count; i++) crc = Table[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
				return crc;
			}
		}
	}
}
