using System;
using System.IO;
using System.Text;
using AlbeTix.Tes;
using K4os.Compression.LZ4.Streams;
using Xunit;
using static LazyVoiceFinder.Tests.TesTestData;

namespace LazyVoiceFinder.Tests
{
    /// <summary>
    /// Archives (BSA 104/105, BA2 GNRL) listed and extracted through TesBsaReader, and a .fuz split by
    /// TesFuzUtil.
    /// </summary>
    public class TesArchiveTests : IDisposable
    {
        private const string Folder = @"sound\voice\test.esp\malenord";
        private const string FileName = "test_0001_1.fuz";
        private const string VoicePattern = @"^sound\\voice\\.*\.fuz$";
        private static readonly byte[] Content = Encoding.ASCII.GetBytes("FUZE voice payload, voice payload, voice payload.");

        private readonly string dir = TempDir();

        public void Dispose() { Directory.Delete(dir, true); }

        private static byte[] Lz4Frame(byte[] data)
        {
            var ms = new MemoryStream();
            using (Stream lz4 = LZ4Stream.Encode(ms, leaveOpen: true))
            {
                lz4.Write(data, 0, data.Length);
            }
            return ms.ToArray();
        }

        /// <summary>
        /// One folder holding one compressed file. Version 105 has 24-byte folder records, the
        /// others 16; the stored folder offset counts the file name block as well.
        /// </summary>
        private static byte[] Bsa(uint version, byte[] packed)
        {
            byte[] data = Concat(BitConverter.GetBytes(Content.Length), packed);
            int folderRecLen = version == 105 ? 24 : 16;
            int blockPos = 36 + folderRecLen;
            int blockLen = 1 + Folder.Length + 1 + 16;
            int namesLen = FileName.Length + 1;
            int dataPos = blockPos + blockLen + namesLen;
            return Bytes(bw =>
            {
                bw.Write(Ascii("BSA\0")); bw.Write(version); bw.Write(36);
                bw.Write(0x1 | 0x2 | 0x4); bw.Write(1); bw.Write(1);
                bw.Write(Folder.Length + 1); bw.Write(namesLen); bw.Write(0x10);
                bw.Write(0UL); bw.Write(1);
                if (version == 105) { bw.Write(0); bw.Write((long)(blockPos + namesLen)); }
                else bw.Write(blockPos + namesLen);
                bw.Write((byte)(Folder.Length + 1)); bw.Write(ZString(Folder));
                bw.Write(0UL); bw.Write(data.Length); bw.Write(dataPos);
                bw.Write(ZString(FileName));
                bw.Write(data);
            });
        }

        private static byte[] Ba2Gnrl(string name, byte[] packed)
        {
            const int dataPos = 24 + 36;
            return Bytes(bw =>
            {
                bw.Write(Ascii("BTDX")); bw.Write(1); bw.Write(Ascii("GNRL")); bw.Write(1);
                bw.Write((long)(dataPos + packed.Length));
                bw.Write(0); bw.Write(Ascii("fuz\0")); bw.Write(0); bw.Write(0);
                bw.Write((long)dataPos); bw.Write(packed.Length); bw.Write(Content.Length); bw.Write(0xBAADF00D);
                bw.Write(packed);
                bw.Write((ushort)name.Length); bw.Write(Ascii(name));
            });
        }

        /// <summary>
        /// Lists the voice files of the archive and extracts the only one.
        /// </summary>
        private void AssertListsAndExtracts(string fileName, byte[] archive, string expectedPath)
        {
            string path = Path.Combine(dir, fileName);
            File.WriteAllBytes(path, archive);

            var reader = new TesBsaReader();
            reader.LoadHeader(path, true);
            Assert.Equal(new[] { expectedPath }, reader.GetFileList(VoicePattern, true));

            string outPath = Path.Combine(dir, "out.fuz");
            reader.ExtractFileData(expectedPath, outPath);
            Assert.Equal(Content, File.ReadAllBytes(outPath));
            Assert.Equal(path, reader.FilePath);
        }

        [Fact]
        public void Bsa104ZlibEntryIsListedAndExtracted()
        {
            AssertListsAndExtracts("voices.bsa", Bsa(104, Zlib(Content)), Folder + "\\" + FileName);
        }

        [Fact]
        public void Bsa105Lz4EntryIsListedAndExtracted()
        {
            AssertListsAndExtracts("voices_se.bsa", Bsa(105, Lz4Frame(Content)), Folder + "\\" + FileName);
        }

        [Fact]
        public void Ba2GeneralEntryIsListedAndExtracted()
        {
            string name = Folder + "\\" + FileName;
            AssertListsAndExtracts("voices.ba2", Ba2Gnrl(name, Zlib(Content)), name);
        }

        [Fact]
        public void FuzIsSplitIntoLipAndXwm()
        {
            byte[] lip = Ascii("LIP data"), xwm = Ascii("RIFF....XWMAfmt xwm data");
            string fuzPath = Path.Combine(dir, "a.fuz"), lipPath = Path.Combine(dir, "a.lip"), xwmPath = Path.Combine(dir, "a.xwm");
            File.WriteAllBytes(fuzPath, Concat(Ascii("FUZE"), BitConverter.GetBytes(1), BitConverter.GetBytes(lip.Length), lip, xwm));

            TesFuzUtil.ExtractFuz(fuzPath, xwmPath, lipPath);

            Assert.Equal(lip, File.ReadAllBytes(lipPath));
            Assert.Equal(xwm, File.ReadAllBytes(xwmPath));
        }
    }
}
