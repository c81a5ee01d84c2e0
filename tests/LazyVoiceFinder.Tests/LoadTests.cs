using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LazyVoiceFinder.Tests
{
    /// <summary>
    /// Plugins, archives, strings tables and loose voice files made for each test, loaded into the
    /// grid through the main window's own ways in.
    /// </summary>
    public class LoadTests
    {
        private static readonly Line[] Lines =
        {
            new Line(0x802, 1, "Hello there."), new Line(0x802, 2, "Farewell."),
            new Line(0x803, 1, "Textured."), new Line(0x804, 1, "Elsewhere.")
        };

        private static string Cell(System.Data.DataRowView row, string column) { return row[column].ToString(); }

        private static System.Data.DataRowView Row(AppHarness app, string text)
        {
            return GameData.Rows(app).Single(r => Cell(r, ColumnConst.Dialogue1) == text);
        }

        [Fact]
        public void OpenFromFileFindsMastersArchivesAndLooseFilesBesideThePlugin()
        {
            var g = new GameData(Game.SkyrimSE);
            g.Plugin("Base.esm", new[] { new Line(0x900, 1, "Master line.") }, flags: GameData.MasterFlag);
            string esp = g.Plugin("Test.esp", Lines, masters: "Base.esm");
            g.VoiceArchive("Test.esp", Lines.Take(1));
            g.VoiceArchive("Test.esp", Lines.Skip(2).Take(1), archiveName: "Test - Textures.bsa");
            g.VoiceArchive("Test.esp", Lines.Skip(3), archiveName: "Other.bsa");
            g.LooseVoices("Test.esp", Lines.Skip(1).Take(1));
            using (var app = AppHarness.Start(GameData.Ini(Game.SkyrimSE)))
            {
                GameData.OnDialog(f => GameData.PickFile(f, esp));
                app.Field<ToolStripMenuItem>("mainMenuItem_File_OpenFile").PerformClick();
                GameData.WaitLoaded(app);

                var hello = Row(app, "Hello there.");
                Assert.Equal(new[] { "", "test.esp", "01000802", "1", "TestTopic", "Test Topic", "TestQuest", "Test Quest", "malenord", "Test.bsa", "testquest_testtopic_00000802_1.fuz" },
                    new[] { ColumnConst.State, ColumnConst.PluginName, ColumnConst.FormId, ColumnConst.ResponseNum, ColumnConst.TopicEdid, ColumnConst.TopicText,
                        ColumnConst.QuestEdid, ColumnConst.QuestName, ColumnConst.VoiceType, ColumnConst.BsaNameOrLoose, ColumnConst.FileName }.Select(c => Cell(hello, c)));
                Assert.Equal("Loose", Cell(Row(app, "Farewell."), ColumnConst.BsaNameOrLoose));
                Assert.True(File.Exists(Cell(Row(app, "Farewell."), ColumnConst.FullPath)));
                // Other.bsa follows no archive name rule of the plugin, and master lines are not missing voices.
                Assert.Equal("NoVoiceFile", Cell(Row(app, "Elsewhere."), ColumnConst.State));
                Assert.Equal(4, GameData.Rows(app).Count);

                string log = app.Log;
                Assert.Contains("Loading plugin file " + Path.Combine(g.Dir, "Base.esm"), log);
                Assert.Contains("Game Type: Skyrim Special Edition, Header Version: 1.71, Form Version: 44, Master File: Yes, Localized: No", log);
                Assert.Contains("Master File: No, Localized: No", log);
                Assert.Contains("Loading Finished. 4 items.", log);
                Assert.Equal("4 / 4 items", app.Field<ToolStripItem>("statusBarItem_Message").Text);
                Assert.Equal("0 :  Base.esm | " + g.Dir + "/\r\n1 : * Test.esp | " + g.Dir + "/", app.Field<ToolStripItem>("statusBarItem_LoadingFileIcon").ToolTipText);
            }
        }
    }
}
