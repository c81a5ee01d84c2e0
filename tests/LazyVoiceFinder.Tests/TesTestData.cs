using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace LazyVoiceFinder.Tests
{
    /// <summary>
    /// Tiny builders for the binary test data of the Tes reader tests.
    /// </summary>
    internal static class TesTestData
    {
        public static byte[] Bytes(Action<BinaryWriter> write)
        {
            using (var ms = new MemoryStream())
            {
                using (var bw = new BinaryWriter(ms, Encoding.ASCII, true))
                {
                    write(bw);
                }
                return ms.ToArray();
            }
        }

        public static byte[] Concat(params byte[][] parts)
        {
            return Bytes(bw => { foreach (byte[] p in parts) bw.Write(p); });
        }

        public static byte[] Ascii(string s) { return Encoding.ASCII.GetBytes(s); }

        public static byte[] ZString(string s) { return Ascii(s + "\0"); }

        /// <summary>
        /// zlib stream: 2-byte header, deflate data, big-endian Adler-32.
        /// </summary>
        public static byte[] Zlib(byte[] data)
        {
            byte[] deflated;
            using (var ms = new MemoryStream())
            {
                using (var ds = new DeflateStream(ms, CompressionMode.Compress, true))
                {
                    ds.Write(data, 0, data.Length);
                }
                deflated = ms.ToArray();
            }
            uint a = 1, b = 0;
            foreach (byte x in data) { a = (a + x) % 65521; b = (b + a) % 65521; }
            uint adler = (b << 16) | a;
            return Concat(new byte[] { 0x78, 0x9C }, deflated,
                new[] { (byte)(adler >> 24), (byte)(adler >> 16), (byte)(adler >> 8), (byte)adler });
        }

        public static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "lvf-tes-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
