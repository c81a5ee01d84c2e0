/*
 * Builds game files on disk for each test through GameData: plugins, voice archives, strings
 * tables and loose voice files. It starts the app with an ini for the game, loads the files
 * through the main window (open dialog, drag and drop, recent files, reload), then checks the grid
 * rows, the log and the status bar. Row finds each row by its Dialogue1 text, so every line text
 * must be unique among the loaded rows. Lines holds two responses of form ID 0x802 and one each of
 * 0x803 and 0x804. Most tests load a prefix of it, choosing which of those lines the plugin
 * contains.
 */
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

        /// <summary>
        /// Reads a cell as text; a DBNull value becomes an empty string through ToString.
        /// </summary>
        private static string Cell(System.Data.DataRowView row, string column) { return row[column].ToString(); }

        private static System.Data.DataRowView Row(AppHarness app, string text)
        {
            // Single throws when no row or more than one row has that text, so a duplicated row
            // also fails the test.
            return GameData.Rows(app).Single(r => Cell(r, ColumnConst.Dialogue1) == text);
        }

        [Fact]
        public void OpenFromFileFindsMastersArchivesAndLooseFilesBesideThePlugin()
        {
            var g = new GameData(Game.SkyrimSE);
            // A light master with one line, made Test.esp's master so that its load, header and
            // index show in the log and the tooltip.
            g.Plugin("Base.esm", new[] { new Line(0x900, 1, "Master line.") }, flags: GameData.MasterFlag | GameData.LightFlag);
            string esp = g.Plugin("Test.esp", Lines, masters: "Base.esm");
            // Hello goes into the archive named after the plugin, Textured into "Test -
            // Textures.bsa", Elsewhere into Other.bsa, and Farewell is written loose.
            g.VoiceArchive("Test.esp", Lines.Take(1));
            g.VoiceArchive("Test.esp", Lines.Skip(2).Take(1), archiveName: "Test - Textures.bsa");
            g.VoiceArchive("Test.esp", Lines.Skip(3), archiveName: "Other.bsa");
            g.LooseVoices("Test.esp", Lines.Skip(1).Take(1));
            using (var app = AppHarness.Start(GameData.Ini(Game.SkyrimSE)))
            {
                AppOptions.openFileLastFolder = g.Dir; // the dialog opens in the last folder
                // Registers a handler that answers the file dialog with the plugin's path when the
                // dialog opens.
                GameData.OnDialog(f => GameData.PickFile(f, esp));
                app.Field<ToolStripMenuItem>("mainMenuItem_File_OpenFile").PerformClick();
                GameData.WaitLoaded(app);

                var hello = Row(app, "Hello there.");
                // The form ID's high byte 01 matches Test.esp's load index 1 in the tooltip below;
                // the archive column names the archive the voice was found in.
                Assert.Equal(new[] { "", "test.esp", "01000802", "1", "TestTopic", "Test Topic", "TestQuest", "Test Quest", "malenord", "Test.bsa", "testquest_testtopic_00000802_1.fuz" },
                    new[] { ColumnConst.State, ColumnConst.PluginName, ColumnConst.FormId, ColumnConst.ResponseNum, ColumnConst.TopicEdid, ColumnConst.TopicText,
                        ColumnConst.QuestEdid, ColumnConst.QuestName, ColumnConst.VoiceType, ColumnConst.BsaNameOrLoose, ColumnConst.FileName }.Select(c => Cell(hello, c)));
                Assert.Equal("Loose", Cell(Row(app, "Farewell."), ColumnConst.BsaNameOrLoose));
                // For a loose voice, the FullPath column points at the file on disk.
                Assert.True(File.Exists(Cell(Row(app, "Farewell."), ColumnConst.FullPath)));
                // Other.bsa follows no archive name rule of the plugin, and master lines are not missing voices.
                Assert.Equal("NoVoiceFile", Cell(Row(app, "Elsewhere."), ColumnConst.State));
                // Four rows, one for each line of Test.esp; the master's line adds none.
                Assert.Equal(4, GameData.Rows(app).Count);

                string log = app.Log;
                Assert.Contains("Loading plugin file " + Path.Combine(g.Dir, "Base.esm"), log);
                // The master's header values are logged with the Light Master flag it was built
                // with.
                Assert.Contains("Game Type: Skyrim Special Edition, Header Version: 1.71, Form Version: 44, Master File: Yes, Localized: No, Light Master", log);
                Assert.Contains("Master File: No, Localized: No", log);
                Assert.Contains("Loading Finished. 4 items.", log);
                Assert.Equal("4 / 4 items", app.Field<ToolStripItem>("statusBarItem_Message").Text);
                // One tooltip line per plugin: load index, "*" on Test.esp (the file opened, not
                // the master loaded for it), name and folder.
                Assert.Equal("0 :  Base.esm | " + g.Dir + "/\r\n1 : * Test.esp | " + g.Dir + "/", app.Field<ToolStripItem>("statusBarItem_LoadingFileIcon").ToolTipText);
            }
        }
    
        [Theory]
        [InlineData(Game.Oblivion, "imperial male", ".mp3", "Test.bsa")]
        [InlineData(Game.Fallout3, "maleadult01", ".ogg", "Test.bsa")]
        [InlineData(Game.FalloutNV, "maleadult01", ".ogg", "Test.bsa")]
        [InlineData(Game.SkyrimLE, "malenord", ".xwm", "Test.bsa")]
        [InlineData(Game.SkyrimSE, "malenord", ".wav", "Test.bsa")]
        [InlineData(Game.Fallout4, "npcmboston", ".fuz", "Test.ba2")]
        [InlineData(Game.Fallout76, "npcmboston", ".fuz", "Test.ba2")]
        public void EveryGameModeLoadsItsOwnFormat(Game game, string voiceType, string looseExt, string archive)
        {
            var g = new GameData(game);
            // Only the first three lines, so Elsewhere is absent; Hello is archived, Farewell
            // loose with the game's own extension, and Textured gets no voice.
            string esp = g.Plugin("Test.esp", Lines.Take(3));
            g.VoiceArchive("Test.esp", Lines.Take(1));
            g.LooseVoices("Test.esp", Lines.Skip(1).Take(1), ext: looseExt);
            using (var app = AppHarness.Start(GameData.Ini(game)))
            {
                GameData.Open(app, esp);
                // An archived row shows the archive format and voice extension that GameData uses
                // for that game; the loose row shows the InlineData values.
                Assert.Equal(new[] { archive, voiceType, g.VoiceExt, "Hello there.", "1", "TestTopic", "Test Quest" },
                    new[] { ColumnConst.BsaNameOrLoose, ColumnConst.VoiceType, ColumnConst.FileExts, ColumnConst.Dialogue2, ColumnConst.ResponseNum, ColumnConst.TopicEdid, ColumnConst.QuestName }
                        .Select(c => Cell(Row(app, "Hello there."), c)));
                Assert.Equal(new[] { "Loose", looseExt, "2" },
                    new[] { ColumnConst.BsaNameOrLoose, ColumnConst.FileExts, ColumnConst.ResponseNum }.Select(c => Cell(Row(app, "Farewell."), c)));
                Assert.Equal("NoVoiceFile", Cell(Row(app, "Textured."), ColumnConst.State));
                Assert.Contains("Game Mode : " + AppOptions.gameMode.GetLongName(), app.Log);
                // The mode's key name equals the Game enum name, e.g. "SkyrimSE".
                Assert.Equal(game.ToString(), AppOptions.gameMode.KeyName);
            }
        }
    
        [Fact]
        public void LocalizedPluginsTakeTheirTextsFromStringsTablesLooseOrInTheArchive()
        {
            var g = new GameData(Game.SkyrimSE);
            // A localized plugin with strings tables in two languages, whose voices are both in
            // its archive.
            string esp = g.Plugin("Test.esp", Lines.Take(2), localized: true, langs: new[] { "english", "french" });
            g.VoiceArchive("Test.esp", Lines.Take(2));
            var le = new GameData(Game.SkyrimLE);
            string lePlugin = le.Plugin("Old.esm", Lines.Take(1), localized: true, flags: GameData.MasterFlag);
            // The loose strings folder is removed, so Old.esm's texts can come only from the
            // tables packed into Old.bsa next to its voice file.
            Directory.Delete(Path.Combine(le.Dir, "strings"), true);
            le.Archive("Old.bsa", GameData.StringsTables(Lines.Take(1).ToList(), "Old")
                .Select(t => new KeyValuePair<string, byte[]>("strings\\old_english" + t.Key, t.Value))
                .Concat(new[] { new KeyValuePair<string, byte[]>(le.VoicePath("Old.esm", Lines[0]), new byte[4]) }));
            // dialogueLanguage1 and dialogueLanguage2 choose the languages of the Dialogue1 and
            // Dialogue2 columns.
            using (var app = AppHarness.Start(GameData.Ini(Game.SkyrimSE, more: "[SkyrimSE]\r\ndialogueLanguage1=English\r\ndialogueLanguage2=French\r\n")))
            {
                GameData.Open(app, esp);
                var row = Row(app, "Hello there.");
                // Dialogue2 holds the French table's text, topic and quest names are resolved
                // through the tables, and the state is empty because a voice exists.
                Assert.Equal(new[] { "french:Hello there.", "Test Topic", "Test Quest", "" },
                    new[] { ColumnConst.Dialogue2, ColumnConst.TopicText, ColumnConst.QuestName, ColumnConst.State }.Select(c => Cell(row, c)));
                Assert.Equal("french:Farewell.", Cell(Row(app, "Farewell."), ColumnConst.Dialogue2));
                Assert.Contains("Master File: No, Localized: Yes", app.Log);
                // The log names the loose .ilstrings file used and how many entries it gave.
                Assert.Contains("French .ilstrings = " + Path.Combine(g.Dir, "strings", "test_french.ilstrings") + " (Loose) - 2 items", app.Log);

                // Opening the older master switches the game mode, and its text, topic and voice
                // all come from Old.bsa.
                GameData.Open(app, lePlugin);
                Assert.Equal("SkyrimLE", AppOptions.gameMode.KeyName);
                Assert.Equal(new[] { "Hello there.", "Old Topic", "Old.bsa" },
                    new[] { ColumnConst.Dialogue1, ColumnConst.TopicText, ColumnConst.BsaNameOrLoose }.Select(c => Cell(GameData.Rows(app).Single(), c)));
                Assert.Contains(Path.Combine(le.Dir, "Old.bsa") + "\\strings\\old_english.ilstrings (BSA) - 1 items", app.Log);
            }
        }
    
        [Fact]
        public void DroppedPluginsLoadAndComeBackThroughRecentFilesAndReload()
        {
            var g = new GameData(Game.SkyrimSE);
            string esp = g.Plugin("Test.esp", Lines.Take(2));
            using (var app = AppHarness.Start(GameData.Ini(Game.SkyrimSE)))
            {
                // A text file and a plugin, each as a FileDrop payload, to see which one DragEnter
                // accepts.
                var text = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { Path.Combine(g.Dir, "notes.txt") }), 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
                var plugin = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { esp }), 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
                // The drag handlers are private and are invoked by name through the harness.
                app.Call("MainForm_DragEnter", app.Form, text);
                app.Call("MainForm_DragEnter", app.Form, plugin);
                Assert.Equal(DragDropEffects.None, text.Effect);
                Assert.Equal(DragDropEffects.Copy, plugin.Effect);
                app.Call("MainForm_DragDrop", app.Form, plugin);
                // Dropping starts the load; the test waits for the log line, then for the grid.
                app.PumpUntil(() => app.Log.Contains("Loading Finished."));
                GameData.WaitLoaded(app);
                Assert.Equal(2, GameData.Rows(app).Count);
                // The first recent-files entry shows a game tag, the file name and its folder.
                Assert.Equal("[Skyrim SE] Test.esp | " + g.Dir + "/", app.Field<ToolStripMenuItem>("mainMenuItem_File_RecentFiles").DropDownItems[0].Text);
            }
            // Closing saved the entry in the ini; the next start lists it again.
            string ini = File.ReadAllText(Path.Combine(AppHarness.ExeFolder, "LazyVoiceFinder.ini"));
            Assert.Contains("[RecentFiles]", ini);
            // Test.esp is rewritten with three lines, so a load through the recent entry shows in
            // the row count.
            g.Plugin("Test.esp", Lines.Take(3));
            using (var app = AppHarness.Start(ini))
            {
                var recent = app.Field<ToolStripMenuItem>("mainMenuItem_File_RecentFiles");
                Assert.Equal(1, recent.DropDownItems.Count);
                recent.DropDownItems[0].PerformClick();
                GameData.WaitLoaded(app);
                Assert.Equal(3, GameData.Rows(app).Count);

                // Rewritten again with all four lines; reloading reads the same files and adds no
                // second recent entry.
                g.Plugin("Test.esp", Lines);
                app.Field<ToolStripMenuItem>("mainMenuItem_File_ReloadCurrentFiles").PerformClick();
                GameData.WaitLoaded(app);
                Assert.Equal(4, GameData.Rows(app).Count);
                Assert.Equal(1, recent.DropDownItems.Count);
            }
        }

        [Fact]
        public void GameModeFollowsThePluginTypeUnlessAutoSelectionIsOff()
        {
            string oblivion = new GameData(Game.Oblivion).Plugin("Old.esp", Lines.Take(1));
            using (var app = AppHarness.Start(GameData.Ini(Game.SkyrimSE)))
            {
                // Opening an Oblivion plugin while SkyrimSE is selected switches the mode, the
                // toolbar check and the window title.
                GameData.Open(app, oblivion);
                Assert.Equal("Oblivion", AppOptions.gameMode.KeyName);
                Assert.True(AppOptions.gameModeOblivion.ToolButtonItem.Checked);
                Assert.False(AppOptions.gameModeSE.ToolButtonItem.Checked);
                Assert.EndsWith(" - Oblivion", app.Form.Text);

                // Clicking this item turns auto selection off; the toolbar then picks Fallout4,
                // and opening the Oblivion plugin again keeps that mode.
                app.Field<ToolStripMenuItem>("mainMenuItem_GameMode_AutoSelectionByPluginType").PerformClick();
                AppOptions.gameModeFO4.ToolButtonItem.PerformClick();
                GameData.Open(app, oblivion);
                Assert.Equal("Fallout4", AppOptions.gameMode.KeyName);
                // Instead of switching, the app logs a warning that the plugin may not read
                // correctly.
                Assert.Contains("This plugin may not be able to read correctly in the current game mode.", app.Log);
                Assert.EndsWith(" - Fallout 4", app.Form.Text);

                // The main menu item and the toolbar button of a mode stay in step.
                AppOptions.gameModeSE.MainMenuItem.PerformClick();
                Assert.Equal("SkyrimSE", AppOptions.gameMode.KeyName);
                Assert.True(AppOptions.gameModeSE.ToolButtonItem.Checked);
            }
        }

        [Fact]
        public void MissingMasterCorruptArchiveAndBrokenPluginAreReportedAndTheRestLoads()
        {
            var g = new GameData(Game.SkyrimSE);
            // Test.esp names a master that is never written.
            string esp = g.Plugin("Test.esp", Lines.Take(2), masters: "Missing.esm");
            // A Test.bsa that starts with the archive tag but holds nothing valid.
            File.WriteAllBytes(Path.Combine(g.Dir, "Test.bsa"), TesTestData.Ascii("BSA\0 not really an archive"));
            // Hello's voice is also written loose, so it is still found after the archive fails.
            g.LooseVoices("Test.esp", Lines.Take(1));
            string broken = Path.Combine(g.Dir, "Broken.esp");
            // Broken.esp starts with the plugin record tag and then stops.
            File.WriteAllBytes(broken, TesTestData.Ascii("TES4 and then nothing"));
            using (var app = AppHarness.Start(GameData.Ini(Game.SkyrimSE)))
            {
                // Both plugins are opened together; each problem is logged and the loading goes
                // on.
                GameData.Open(app, esp, broken);
                string log = app.Log;
                Assert.Contains("Master plugin file 'Missing.esm' not found.", log);
                Assert.Contains("Loading voice files '" + Path.Combine(g.Dir, "Test.bsa") + "'...", log);
                Assert.Contains("Invalid bsa", log);
                Assert.Contains("Invalid esm/esp format.", log);
                // Two items, both lines of Test.esp; Broken.esp adds none.
                Assert.Contains("Loading Finished. 2 items.", log);
                Assert.Equal("Loose", Cell(Row(app, "Hello there."), ColumnConst.BsaNameOrLoose));
                // The missing master still takes index 0, shown in lower case and marked as not
                // found.
                Assert.StartsWith("0 :  missing.esm | Not found", app.Field<ToolStripItem>("statusBarItem_LoadingFileIcon").ToolTipText);
            }
        }

        /// <summary>
        /// Rows as "text|archive|state": the loose copy of a voice overrides the archive's unless duplicates are
        /// kept apart; a voice file of no response and a response with no voice file show as the options ask.
        /// </summary>
        [Theory]
        [InlineData("", "Hello there.|Loose|Overridden;Farewell.||NoVoiceFile;|Loose|NoDialogue")]
        [InlineData("overrideDupVoiceFiles=false\r\n", "Hello there.|Loose|;Hello there.|Test.bsa|;Farewell.||NoVoiceFile;|Loose|NoDialogue")]
        [InlineData("showDialoguesWithoutVoice=false\r\nshowVoicesWithoutDialogue=false\r\n", "Hello there.|Loose|Overridden")]
        public void DuplicateVoicesAndRowsWithoutVoiceOrDialogueFollowTheOptions(string options, string expected)
        {
            var g = new GameData(Game.SkyrimSE);
            string esp = g.Plugin("Test.esp", Lines.Take(2));
            g.VoiceArchive("Test.esp", Lines.Take(1));
            // Hello is both in Test.bsa and loose; the extra loose voice of 0x999 matches no
            // response, which gives a row with empty text.
            g.LooseVoices("Test.esp", Lines.Take(1).Concat(new[] { new Line(0x999, 1, "") }));
            using (var app = AppHarness.Start(GameData.Ini(Game.SkyrimSE, more: options)))
            {
                GameData.Open(app, esp);
                // With the defaults, the loose Hello replaces the archived one and is marked
                // Overridden; with overrideDupVoiceFiles=false both rows stay, each with an empty
                // state.
                Assert.Equal(expected, string.Join(";", GameData.Rows(app).Select(r =>
                    Cell(r, ColumnConst.Dialogue1) + "|" + Cell(r, ColumnConst.BsaNameOrLoose) + "|" + Cell(r, ColumnConst.State))));
            }
        }
    }
}
