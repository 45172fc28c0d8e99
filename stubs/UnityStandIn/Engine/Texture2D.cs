// Stand-in for Unity's UnityEngine.Texture2D: keeps its size; encodes as a blank PNG of that size.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		/// <summary>
		/// This does nothing here, as no pixels are kept; in Unity it uploads the changed pixels to
		/// the GPU.
		/// </summary>
		public void Apply() { }

		/// <summary>
		/// This ignores its arguments; Unity copies screen pixels from the source rectangle into
		/// the texture.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }

		// A valid RGBA PNG of the texture's size, all pixels transparent black.
		public byte[] EncodeToPNG()
		{
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Fastest, true))
			{
				byte[] row = new byte[1 + 4 * width];
				for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] ihdr = new byte[13];
			BigEndian(ihdr, 0, width);
			BigEndian(ihdr, 4, height);
			ihdr[8] = 8;
			ihdr[9] = 6;
			Chunk(png, "IHDR", ihdr);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		// The size from a PNG's header; null when the bytes are not a PNG.
		internal static Texture2D FromPng(byte[] png)
		{
			if (png == null || png.Length < 24 || png[0] != 137 || png[1] != 80 || png[2] != 78 || png[3] != 71) return null;
			return new Texture2D(ReadBigEndian(png, 16), ReadBigEndian(png, 20));
		}

		static int ReadBigEndian(byte[] b, int i) { return (b[i] << 24) | (b[i + 1] << 16) | (b[i + 2] << 8) | b[i + 3]; }

		static void BigEndian(byte[] b, int i, int v)
		{
			b[i] = (byte)(v >> 24);
			b[i + 1] = (byte)(v >> 16);
			b[i + 2] = (byte)(v >> 8);
			b[i + 3] = (byte)v;
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] head = new byte[8];
			BigEndian(head, 0, data.Length);
			for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
			s.Write(head, 0, 8);
			s.Write(data, 0, data.Length);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				crc ^= i < 8 ? head[i] : data[i - 8];
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			byte[] c = new byte[4];
			BigEndian(c, 0, (int)~crc);
			s.Write(c, 0, 4);
		}
	}
}
