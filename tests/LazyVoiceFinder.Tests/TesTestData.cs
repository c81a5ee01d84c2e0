/*
 * Static builders that produce byte arrays for the other tests. They write through BinaryWriter,
 * which always writes little-endian. Bytes is the base that every other builder goes through.
 * Concat, Field, Record, Grup and Response compose plugin data, and Zlib and Lz4Frame pack
 * payloads. StringsFile, Bsa and Ba2Gnrl lay out whole files, with every stored offset computed
 * from the lengths of the parts before it. TempDir makes a unique folder that the caller deletes,
 * and Run runs an external program to completion.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace LazyVoiceFinder.Tests
{
    /// <summary>
    /// Tiny builders for binary test data: plugin records, strings tables, archives.
    /// </summary>
    internal static class TesTestData
    {
        public static byte[] Bytes(Action<BinaryWriter> write)
        {
            using (var ms = new MemoryStream())
            {
                // leaveOpen keeps ms usable. ToArray is taken after the writer is disposed, so
                // everything it buffered has reached the stream.
                using (var bw = new BinaryWriter(ms, Encoding.ASCII, true))
                {
                    write(bw);
                }
                return ms.ToArray();
            }
        }

        public static byte[] Concat(params byte[][] parts)
        {
            // With no parts, the result is an empty array, which a Record with no fields relies
            // on.
            return Bytes(bw => { foreach (byte[] p in parts) bw.Write(p); });
        }

        public static byte[] Ascii(string s) { return Encoding.ASCII.GetBytes(s); }

        /// <summary>
        /// ZString("") is a single zero byte.
        /// </summary>
        public static byte[] ZString(string s) { return Encoding.UTF8.GetBytes(s + "\0"); }

        /// <summary>
        /// zlib stream: 2-byte header, deflate data, big-endian Adler-32.
        /// </summary>
        public static byte[] Zlib(byte[] data)
        {
            byte[] deflated;
            using (var ms = new MemoryStream())
            {
                // Disposing the DeflateStream writes its final block. leaveOpen keeps ms open so
                // ToArray can read it afterwards.
                using (var ds = new DeflateStream(ms, CompressionMode.Compress, true))
                {
                    ds.Write(data, 0, data.Length);
                }
                deflated = ms.ToArray();
            }
            // Adler-32 over the uncompressed data. For the single byte 0x41 (65): a = 66 and b =
            // 66, so adler = 0x00420042.
            uint a = 1, b = 0;
            foreach (byte x in data) { a = (a + x) % 65521; b = (b + a) % 65521; }
            uint adler = (b << 16) | a;
            // The zlib header bytes 0x78 0x9C come first, then the raw deflate data, then the
            // checksum, most significant byte first.
            return Concat(new byte[] { 0x78, 0x9C }, deflated,
                new[] { (byte)(adler >> 24), (byte)(adler >> 16), (byte)(adler >> 8), (byte)adler });
        }

        /// <summary>Runs a program of the machine's and waits for it to end.</summary>
        public static void Run(string file, string args)
        {
            // The file is started directly without the shell, and the call waits for it to end.
            // Its exit code is not checked.
            using (var p = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(file, args) { UseShellExecute = false })) p.WaitForExit();
        }

        public static string TempDir()
        {
            // The "N" format is 32 hex digits without hyphens, so each call gets a new folder.
            string dir = Path.Combine(Path.GetTempPath(), "lvf-tes-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static byte[] Field(string type, byte[] data)
        {
            // The length is cast to ushort, so a field can only describe data up to 65535 bytes.
            return Bytes(bw => { bw.Write(Ascii(type)); bw.Write((ushort)data.Length); bw.Write(data); });
        }

        /// <summary>
        /// Record with a 24-byte header; a compressed record stores its size and the zlib data.
        /// </summary>
        public static byte[] Record(string type, uint flags, int formId, params byte[][] fields)
        {
            byte[] data = Concat(fields);
            // The flag bit matches TesReaderTests.Compressed. The body becomes the 4-byte unpacked
            // size followed by the zlib stream, and the size written into the header is the packed
            // one.
            if ((flags & 0x40000) != 0)
                data = Concat(BitConverter.GetBytes(data.Length), Zlib(data));
            return Bytes(bw =>
            {
                bw.Write(Ascii(type)); bw.Write(data.Length); bw.Write(flags); bw.Write(formId);
                // Header: type, size, flags and form id (16 bytes), then a zero int and two
                // ushorts, for 24 bytes in all.
                bw.Write(0); bw.Write((ushort)44); bw.Write((ushort)0); bw.Write(data);
            });
        }

        public static byte[] Grup(int label, int groupType, params byte[][] records)
        {
            byte[] data = Concat(records);
            return Bytes(bw =>
            {
                // Unlike a record, a group's size includes its own 24-byte header: type, size,
                // label and group type (4 bytes each), then 8 zero bytes.
                bw.Write(Ascii("GRUP")); bw.Write(24 + data.Length); bw.Write(label); bw.Write(groupType);
                bw.Write(0L); bw.Write(data);
            });
        }

        public static byte[] Response(byte num, byte[] text)
        {
            // TRDT is 4+4+4+1+11 = 24 bytes, with the response number at byte 12.
            byte[] trdt = Bytes(bw => { bw.Write(4); bw.Write(50); bw.Write(0); bw.Write(num); bw.Write(new byte[11]); });
            return Concat(Field("TRDT", trdt), Field("NAM1", text), Field("NAM2", ZString("")), Field("NAM3", ZString("")));
        }

        /// <summary>
        /// .strings holds zero-terminated texts; .dlstrings/.ilstrings hold length-prefixed ones.
        /// </summary>
        public static byte[] StringsFile(bool lengthPrefixed, params System.Collections.Generic.KeyValuePair<int, string>[] entries)
        {
            // The directory pairs each id with the pool offset at which its text starts. That
            // offset is taken before the text is written. With a length prefix, "Local two." takes
            // 4+11 = 15 bytes, so the next entry's offset is 15.
            var pool = new MemoryStream();
            byte[] directory = Bytes(bw =>
            {
                foreach (var e in entries)
                {
                    bw.Write(e.Key); bw.Write((int)pool.Length);
                    byte[] text = ZString(e.Value);
                    if (lengthPrefixed) pool.Write(BitConverter.GetBytes(text.Length), 0, 4);
                    pool.Write(text, 0, text.Length);
                }
            });
            // The file is the entry count, the pool size, the directory, then the pool. The Bytes
            // lambda runs at once, so the pool is complete before its length and bytes are read
            // here.
            return Concat(BitConverter.GetBytes(entries.Length), BitConverter.GetBytes((int)pool.Length), directory, pool.ToArray());
        }

        public static byte[] Lz4Frame(byte[] data)
        {
            var ms = new MemoryStream();
            // Disposing the encoder finishes the frame, and leaveOpen keeps ms readable
            // afterwards.
            using (Stream lz4 = K4os.Compression.LZ4.Streams.LZ4Stream.Encode(ms, leaveOpen: true))
            {
                lz4.Write(data, 0, data.Length);
            }
            return ms.ToArray();
        }

        /// <summary>
        /// One folder holding one compressed file (packed from content). Version 105 has 24-byte
        /// folder records, the others 16; the stored folder offset counts the file name block as well.
        /// </summary>
        public static byte[] Bsa(uint version, string Folder, string FileName, byte[] content, byte[] packed)
        {
            // The stored file data is the 4-byte original size followed by the packed bytes, and
            // the file record's size counts both.
            byte[] data = Concat(BitConverter.GetBytes(content.Length), packed);
            // Worked with the test names: Folder has 29 characters and FileName 15. So blockLen is
            // 1+29+1+16 = 47 and namesLen is 16. For version 105, blockPos is 60 and dataPos is
            // 60+47+16 = 123. For version 104 they are 52 and 115.
            int folderRecLen = version == 105 ? 24 : 16;
            int blockPos = 36 + folderRecLen;
            int blockLen = 1 + Folder.Length + 1 + 16;
            int namesLen = FileName.Length + 1;
            int dataPos = blockPos + blockLen + namesLen;
            return Bytes(bw =>
            {
                // The header is nine 4-byte values, 36 bytes, and the offset written after the
                // version equals that length.
                bw.Write(Ascii("BSA\0")); bw.Write(version); bw.Write(36);
                bw.Write(0x1 | 0x2 | 0x4); bw.Write(1); bw.Write(1);
                bw.Write(Folder.Length + 1); bw.Write(namesLen); bw.Write(0x10);
                // Folder record: an 8-byte zero hash, the file count, then the offset. That is 24
                // bytes for version 105, where the offset is 8 bytes after 4 zero bytes, and 16
                // bytes otherwise, matching folderRecLen.
                bw.Write(0UL); bw.Write(1);
                if (version == 105) { bw.Write(0); bw.Write((long)(blockPos + namesLen)); }
                else bw.Write(blockPos + namesLen);
                // The folder block is a length byte that includes the terminator, the folder name,
                // then a 16-byte file record (hash, size, offset). Those are the 47 bytes of
                // blockLen.
                bw.Write((byte)(Folder.Length + 1)); bw.Write(ZString(Folder));
                bw.Write(0UL); bw.Write(data.Length); bw.Write(dataPos);
                // The file name block follows the folder blocks, so the data starts right after
                // it, at dataPos.
                bw.Write(ZString(FileName));
                bw.Write(data);
            });
        }

        public static byte[] Ba2Gnrl(string name, byte[] content, byte[] packed)
        {
            // 24 header bytes (magic, version, type, count, 8-byte name table offset) plus one
            // 36-byte file record.
            const int dataPos = 24 + 36;
            return Bytes(bw =>
            {
                bw.Write(Ascii("BTDX")); bw.Write(1); bw.Write(Ascii("GNRL")); bw.Write(1);
                // The name table comes after the packed data.
                bw.Write((long)(dataPos + packed.Length));
                bw.Write(0); bw.Write(Ascii("fuz\0")); bw.Write(0); bw.Write(0);
                bw.Write((long)dataPos); bw.Write(packed.Length); bw.Write(content.Length); bw.Write(0xBAADF00D);
                bw.Write(packed);
                // A name table entry is a ushort length followed by the name, with no terminator.
                bw.Write((ushort)name.Length); bw.Write(Ascii(name));
            });
        }
    }
}
