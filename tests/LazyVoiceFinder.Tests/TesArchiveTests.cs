/*
 * Builds small game archives in memory with the TesTestData builders, writes each into this test's
 * own temp folder, and checks that TesBsaReader lists the one voice entry and extracts it back to
 * the original bytes. The three archive tests share AssertListsAndExtracts and differ only in
 * layout and packing: zlib for BSA 104 and BA2, an LZ4 frame for BSA 105. The last test
 * hand-builds a .fuz and checks that TesFuzUtil splits it. xUnit makes a new instance for each
 * test, so each test gets a fresh folder, which Dispose deletes.
 */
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
        /// <summary>
        /// A regex, so the backslashes are escaped: it matches paths under sound\voice\ that end in
        /// .fuz, which Folder + "\\" + FileName does.
        /// </summary>
        private const string VoicePattern = @"^sound\\voice\\.*\.fuz$";
        /// <summary>
        /// These bytes are both the original size recorded in the archive and the input to the
        /// packer, so extraction has to undo the compression exactly.
        /// </summary>
        private static readonly byte[] Content = Encoding.ASCII.GetBytes("FUZE voice payload, voice payload, voice payload.");

        private readonly string dir = TempDir();

        public void Dispose() { Directory.Delete(dir, true); }

        /// <summary>
        /// Lists the voice files of the archive and extracts the only one.
        /// </summary>
        private void AssertListsAndExtracts(string fileName, byte[] archive, string expectedPath)
        {
            string path = Path.Combine(dir, fileName);
            File.WriteAllBytes(path, archive);

            var reader = new TesBsaReader();
            // The header is loaded first, and the listing and extraction below go through this
            // same reader.
            reader.LoadHeader(path, true);
            Assert.Equal(new[] { expectedPath }, reader.GetFileList(VoicePattern, true));

            string outPath = Path.Combine(dir, "out.fuz");
            reader.ExtractFileData(expectedPath, outPath);
            Assert.Equal(Content, File.ReadAllBytes(outPath));
            // FilePath is expected to report the archive path given to LoadHeader.
            Assert.Equal(path, reader.FilePath);
        }

        [Fact]
        public void Bsa104ZlibEntryIsListedAndExtracted()
        {
            AssertListsAndExtracts("voices.bsa", Bsa(104, Folder, FileName, Content, Zlib(Content)), Folder + "\\" + FileName);
        }

        [Fact]
        public void Bsa105Lz4EntryIsListedAndExtracted()
        {
            AssertListsAndExtracts("voices_se.bsa", Bsa(105, Folder, FileName, Content, Lz4Frame(Content)), Folder + "\\" + FileName);
        }

        [Fact]
        public void Ba2GeneralEntryIsListedAndExtracted()
        {
            string name = Folder + "\\" + FileName;
            AssertListsAndExtracts("voices.ba2", Ba2Gnrl(name, Content, Zlib(Content)), name);
        }

        [Fact]
        public void FuzIsSplitIntoLipAndXwm()
        {
            byte[] lip = Ascii("LIP data"), xwm = Ascii("RIFF....XWMAfmt xwm data");
            string fuzPath = Path.Combine(dir, "a.fuz"), lipPath = Path.Combine(dir, "a.lip"), xwmPath = Path.Combine(dir, "a.xwm");
            // Layout: "FUZE", the int 1, the lip length, the lip bytes, then the xwm bytes up to
            // the end. With the 8-byte lip, the xwm part starts at offset 4+4+4+8 = 20, so the
            // split depends on the stored length.
            File.WriteAllBytes(fuzPath, Concat(Ascii("FUZE"), BitConverter.GetBytes(1), BitConverter.GetBytes(lip.Length), lip, xwm));

            TesFuzUtil.ExtractFuz(fuzPath, xwmPath, lipPath);

            Assert.Equal(lip, File.ReadAllBytes(lipPath));
            Assert.Equal(xwm, File.ReadAllBytes(xwmPath));
        }
    }
}
