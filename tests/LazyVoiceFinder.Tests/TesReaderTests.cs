/*
 * Writes a minimal plugin into a temp folder with the TesTestData builders, lets TesEspStrReader
 * load it, and collects what its events report, in the order they are raised. There are three
 * cases. Plain zero-terminated texts, an INFO record flagged as compressed (Record then zlib-packs
 * its fields), and a localized plugin. In the localized plugin the text fields hold 4-byte ids,
 * and handlers resolve them through strings tables loaded from files. Each test class instance
 * owns one temp folder, which Dispose removes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using AlbeTix.Tes;
using Xunit;
using static LazyVoiceFinder.Tests.TesTestData;

namespace LazyVoiceFinder.Tests
{
    /// <summary>
    /// Plugins (Skyrim SE form: TES4 header, DIAL topic, INFO with two responses) read by TesEspStrReader.
    /// </summary>
    public class TesReaderTests : IDisposable
    {
        /// <summary>
        /// Record flags: Localized goes on the TES4 header, and Compressed on the INFO record,
        /// where it also makes TesTestData.Record zlib-pack the fields.
        /// </summary>
        private const uint Localized = 0x80, Compressed = 0x40000;
        /// <summary>
        /// TopicId is the DIAL form id and also the label of the child group that holds the INFO
        /// record. ReadDialog expects every response to report it as its ParentTopicId.
        /// </summary>
        private const int TopicId = 0x800, InfoId = 0x801;

        private readonly string dir = TempDir();

        public void Dispose() { Directory.Delete(dir, true); }

        /// <summary>
        /// Texts are zstrings, or string ids when the plugin is localized.
        /// </summary>
        private string WritePlugin(uint tes4Flags, uint infoFlags, byte[] topic, byte[] line1, byte[] line2)
        {
            byte[] hedr = Bytes(bw => { bw.Write(1.71f); bw.Write(2); bw.Write(0x802u); });
            // Nesting: the TES4 record, then a top-level group holding the DIAL record and a child
            // group labelled TopicId, which holds the INFO record with its two responses.
            byte[] plugin = Concat(
                Record("TES4", tes4Flags, 0, Field("HEDR", hedr)),
                Grup(0x4C414944, 0,
                    Record("DIAL", 0, TopicId, Field("EDID", ZString("TestTopic")), Field("FULL", topic)),
                    Grup(TopicId, 7,
                        Record("INFO", infoFlags, InfoId, Response(1, line1), Response(2, line2)))));
            // The base name Test matches the Test_English strings files the localized test writes
            // into the same folder.
            string path = Path.Combine(dir, "Test.esp");
            File.WriteAllBytes(path, plugin);
            return path;
        }

        /// <summary>
        /// Loads the plugin and returns the topic text followed by "num:text" of each response.
        /// </summary>
        private static List<string> ReadDialog(TesEspStrReader reader, string path)
        {
            var got = new List<string>();
            // The handlers are attached before Load, and got is returned right after it, so the
            // assertions rely on every event having been raised during Load.
            reader.DialogTopicEvent += (s, e) => got.Add(e.Text.Text);
            reader.DialogResponseEvent += (s, e) =>
            {
                Assert.Equal(TopicId, e.ParentTopicId);
                got.Add(e.ResponseNum + ":" + e.Text.Text);
            };
            reader.Load(path, new TesEnvSkyrimSE());
            return got;
        }

        [Fact]
        public void PlainPluginGivesTopicAndBothResponses()
        {
            string path = WritePlugin(0, 0, ZString("Greetings"), ZString("Hello there."), ZString("Farewell."));

            var reader = new TesEspStrReader();
            List<string> got = ReadDialog(reader, path);

            Assert.Equal(new[] { "Greetings", "1:Hello there.", "2:Farewell." }, got);
            Assert.Equal(TesPluginVersion.SkyrimSE, reader.PluginVersion);
        }

        [Fact]
        public void CompressedInfoRecordIsInflated()
        {
            string path = WritePlugin(0, Compressed, ZString("Greetings"), ZString("Packed one."), ZString("Packed two."));

            List<string> got = ReadDialog(new TesEspStrReader(), path);

            Assert.Equal(new[] { "Greetings", "1:Packed one.", "2:Packed two." }, got);
        }

        [Fact]
        public void LocalizedPluginResolvesIdsThroughStringsFiles()
        {
            // With the Localized flag set, each text field is a 4-byte id instead of a zstring: 1
            // for the topic, 2 and 3 for the responses.
            string path = WritePlugin(Localized, 0, BitConverter.GetBytes(1), BitConverter.GetBytes(2), BitConverter.GetBytes(3));
            // The topic id 1 lives in the zero-terminated .strings file, and the response ids in
            // the length-prefixed .ilstrings file. The .dlstrings file is empty.
            File.WriteAllBytes(Path.Combine(dir, "Test_English.strings"), StringsFile(false, new KeyValuePair<int, string>(1, "Local topic")));
            File.WriteAllBytes(Path.Combine(dir, "Test_English.dlstrings"), StringsFile(true));
            // The entries are written in reverse id order, so the expected "Local one." before
            // "Local two." only comes out if texts are looked up by id, not by position.
            File.WriteAllBytes(Path.Combine(dir, "Test_English.ilstrings"), StringsFile(true,
                new KeyValuePair<int, string>(3, "Local two."), new KeyValuePair<int, string>(2, "Local one.")));

            var reader = new TesEspStrReader();
            TesIdStringsDict dict = null;
            // dict is filled here and read by the resolve handler. If a resolve came before this
            // event, dict would still be null and the lookup would throw.
            reader.PrepareStringTableEvent += (s, e) => dict = TesStringsFileReader.LoadAll(Path.Combine(dir, "Test_English"));
            // Marking each id resolved is what keeps UnresolvedCount at 0.
            reader.ResolveStringEvent += (s, e) => { e.Text = dict[e.Id]; e.Resolved = true; };
            List<string> got = ReadDialog(reader, path);

            Assert.True(reader.Localized);
            Assert.Equal(new[] { "Local topic", "1:Local one.", "2:Local two." }, got);
            Assert.Equal(0, reader.UnresolvedCount);
        }
    }
}
