// A blank PNG frame, for the stand-ins that save pictures (there is no renderer).
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	internal static class BlankImage
	{
		/// <summary>
		/// Every pixel comes out black, whatever the scene holds; Unity's capture saves the
		/// rendered frame.
		/// </summary>
		internal static byte[] Png(int width, int height)
		{
			var raw = new MemoryStream();
			using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
				for (int y = 0; y < height; y++) z.Write(new byte[1 + width * 3], 0, 1 + width * 3);
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			Chunk(png, "IHDR", Be(width), Be(height), new byte[] { 8, 2, 0, 0, 0 });
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND");
			return png.ToArray();
		}

		static byte[] Be(int v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }

		static void Chunk(Stream s, string type, params byte[][] parts)
		{
			var data = new MemoryStream();
			foreach (byte[] p in parts) data.Write(p, 0, p.Length);
			byte[] body = data.ToArray();
			s.Write(Be(body.Length), 0, 4);
			byte[] tagged = new byte[4 + body.Length];
			for (int i = 0; i < 4; i++) tagged[i] = (byte)type[i];
			body.CopyTo(tagged, 4);
			s.Write(tagged, 0, tagged.Length);
			uint crc = 0xFFFFFFFF;
			foreach (byte b in tagged)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
			}
			s.Write(Be((int)~crc), 0, 4);
		}
	}
}
