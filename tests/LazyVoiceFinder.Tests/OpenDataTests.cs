/*
 * Runs the installed-data open against a throwaway game install. Each test points XDG_DATA_HOME at
 * a fresh folder and writes the game's plugin list files there with Game. It creates the plugins
 * under the install's Data folder and starts the app with that install folder in its ini. The
 * plugin selection dialog is then answered through GameData.OnDialog. The dialog's private
 * controls are read by reflection through F and Listed. xUnit makes a new instance for each test,
 * so the constructor and Dispose set and restore the variable around every test.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AlbeTix.Tes;
using Xunit;

namespace LazyVoiceFinder.Tests
{
    /// <summary>
    /// File > Open... (F5): the installed game's Data folder (ini installFolder), its plugin list files in the
    /// per-user application data folder (XDG_DATA_HOME here) and the plugin selection dialog.
    /// </summary>
    public class OpenDataTests : IDisposable
    {
        /// <summary>
        /// A fresh folder per test instance, used as the per-user application data folder.
        /// </summary>
        private readonly string appData = GameData.NewDir();
        /// <summary>
        /// Saved so Dispose can put back the process-wide value for later tests.
        /// </summary>
        private readonly string oldXdg = Environment.GetEnvironmentVariable("XDG_DATA_HOME");

        public OpenDataTests() { Environment.SetEnvironmentVariable("XDG_DATA_HOME", appData); }

        public void Dispose() { Environment.SetEnvironmentVariable("XDG_DATA_HOME", oldXdg); }

        private static T F<T>(object o, string name)
        {
            // Reads a private instance field by name; a wrong name makes GetField return null, and
            // the call then throws NullReferenceException.
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        private static void Click(Form f, string button) { F<Button>(f, button).PerformClick(); }

        /// <summary>"Name" or "*Name" (ticked) for each row of the dialog's list.</summary>
        private static string[] Listed(Form f)
        {
            var list = F<CheckedListBox>(f, "checkedListPlugins");
            // Each list item is a TesPluginListItem; its check state gives the "*" prefix.
            return Enumerable.Range(0, list.Items.Count)
                .Select(i => (list.GetItemChecked(i) ? "*" : "") + ((TesPluginListItem)list.Items[i]).PluginName).ToArray();
        }

        /// <summary>A game folder holding Data, and the game's plugin list files written to the app data folder.</summary>
        private GameData Game(Game game, string appDataName, params string[] listFiles)
        {
            // Each game gets its own install folder; plugins go to its Data subfolder, which is
            // what g.Dir points at.
            string install = GameData.NewDir();
            var g = new GameData(game, Path.Combine(install, "Data"));
            Directory.CreateDirectory(Path.Combine(appData, appDataName));
            // listFiles holds name and content in turn: ("plugins.txt", "*Test.esp") writes one
            // file with that text.
            for (int i = 0; i < listFiles.Length; i += 2)
                File.WriteAllText(Path.Combine(appData, appDataName, listFiles[i]), listFiles[i + 1]);
            return g;
        }

        private static readonly Line[] Lines = { new Line(0x802, 1, "Hello there."), new Line(0x802, 2, "Farewell.") };

        [Fact]
        public void OpenDataListsTheInstalledPluginsAndLoadsTheChosenOnes()
        {
            // plugins.txt ticks Test.esp and lists Other.esp unticked; the "#" line does not show
            // in the list.
            var g = Game(LazyVoiceFinder.Tests.Game.SkyrimSE, "Skyrim Special Edition", "plugins.txt", "# load order\r\n*Test.esp\r\nOther.esp\r\n");
            g.Plugin("Skyrim.esm", new Line[0], flags: GameData.MasterFlag);
            g.Plugin("ccQDRSSE001-SurvivalMode.esl", new Line[0], flags: GameData.MasterFlag | GameData.LightFlag);
            g.Plugin("Test.esp", Lines, masters: "Skyrim.esm");
            g.Plugin("Other.esp", new[] { new Line(0x802, 1, "Other line.") });
            g.VoiceArchive("Test.esp", Lines);
            // The .esl is named in Skyrim.ccc, beside Data, and shows in the list ticked.
            File.WriteAllText(Path.Combine(g.Dir, "..", "Skyrim.ccc"), "ccQDRSSE001-SurvivalMode.esl\r\n");
            // The ini's install folder is Data's parent.
            using (var app = AppHarness.Start(GameData.Ini(LazyVoiceFinder.Tests.Game.SkyrimSE, Path.GetDirectoryName(g.Dir))))
            {
                string[] shown = null, afterNone = null, afterAll = null, afterInvert = null, afterVanilla = null, afterMasters = null, found = null;
                string info = null;
                // Starts true, so the assert proves that OK was disabled with nothing ticked.
                bool okWithNone = true;
                GameData.OnDialog(f =>
                {
                    shown = Listed(f);
                    Click(f, "btnSelectNone"); afterNone = Listed(f);
                    okWithNone = F<Button>(f, "btnOk").Enabled;
                    // Calls the OK handler directly while nothing is ticked; the steps after it go
                    // on using the same dialog.
                    f.GetType().GetMethod("btnOk_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { null, null });
                    Click(f, "btnSelectAll"); afterAll = Listed(f);
                    // Inverting the all-ticked list leaves nothing ticked.
                    Click(f, "btnInvertSelection"); afterInvert = Listed(f);
                    // Select Vanilla keeps only Skyrim.esm ticked.
                    Click(f, "btnSelectVanilla"); afterVanilla = Listed(f);
                    // Ticks Test.esp (index 2); Select Master keeps its master Skyrim.esm ticked
                    // and leaves the .esl unticked.
                    F<CheckedListBox>(f, "checkedListPlugins").SetItemChecked(2, true);
                    Click(f, "btnSelectMaster"); afterMasters = Listed(f);
                    // The search shows only names containing "oth", without regard to case, and
                    // fills the info box for that plugin.
                    F<TextBox>(f, "textSearch").Text = "oth";
                    found = Listed(f);
                    info = F<RichTextBox>(f, "richPluginInfo").Text;
                    // Cleared before OK, which then loads the ticked plugins and remembers the
                    // choice.
                    F<TextBox>(f, "textSearch").Text = "";
                    F<CheckBox>(f, "chkRememberSelection").Checked = true;
                    Click(f, "btnOk");
                });
                app.Field<ToolStripMenuItem>("mainMenuItem_File_OpenData").PerformClick();
                GameData.WaitLoaded(app);

                Assert.Equal(new[] { "*Skyrim.esm", "*ccQDRSSE001-SurvivalMode.esl", "*Test.esp", "Other.esp" }, shown);
                Assert.Equal(new[] { "Skyrim.esm", "ccQDRSSE001-SurvivalMode.esl", "Test.esp", "Other.esp" }, afterNone);
                Assert.False(okWithNone);
                Assert.Equal(new[] { "*Skyrim.esm", "*ccQDRSSE001-SurvivalMode.esl", "*Test.esp", "*Other.esp" }, afterAll);
                Assert.Equal(afterNone, afterInvert);
                Assert.Equal(new[] { "*Skyrim.esm", "ccQDRSSE001-SurvivalMode.esl", "Test.esp", "Other.esp" }, afterVanilla);
                Assert.Equal(new[] { "*Skyrim.esm", "ccQDRSSE001-SurvivalMode.esl", "*Test.esp", "Other.esp" }, afterMasters);
                Assert.Equal(new[] { "Other.esp" }, found);
                Assert.Contains("Plugin Name: Other.esp", info);
                // Only Test.esp's two lines load, from its archive; the ticked master adds no
                // rows.
                Assert.Equal(new[] { "Hello there.", "Farewell." }, GameData.Rows(app).Select(r => r[ColumnConst.Dialogue1].ToString()));
                Assert.Equal("Test.bsa", GameData.Rows(app)[0][ColumnConst.BsaNameOrLoose]);

                // The toolbar button opens the list again with the remembered choice; Cancel keeps the grid.
                string[] remembered = null;
                GameData.OnDialog(f => { remembered = Listed(f); Click(f, "btnCancel"); });
                app.Field<ToolStripButton>("toolBarItem_OpenData").PerformClick();
                GameData.WaitLoaded(app);
                Assert.Equal(afterMasters, remembered);
                // Cancel leaves the grid as it was.
                Assert.Equal(2, GameData.Rows(app).Count);
            }
        }
    
        [Theory]
        [InlineData(LazyVoiceFinder.Tests.Game.SkyrimLE, "Skyrim", "plugins.txt", "Test.esp", "loadorder.txt", "Skyrim.esm\r\nMid.esp\r\nTest.esp",
            "*Skyrim.esm|Mid.esp|*Test.esp|Other.esp")]
        [InlineData(LazyVoiceFinder.Tests.Game.Fallout4, "Fallout4", "plugins.txt", "*Test.esp", "DLCList.txt", "Mid.esm",
            "*Fallout4.esm|*Mid.esm|*Test.esp|Other.esp")]
        public void EachGameReadsItsOwnPluginListFiles(Game game, string appDataName, string list1, string text1, string list2, string text2, string expected)
        {
            // For SkyrimLE, plugins.txt ticks Test.esp and loadorder.txt sets the order with
            // Mid.esp in between; for Fallout4, DLCList.txt names Mid.esm.
            var g = Game(game, appDataName, list1, text1, list2, text2);
            // Every plugin in expected is created; names ending in .esm get the master flag.
            foreach (string name in expected.Replace("*", "").Split('|'))
                g.Plugin(name, new Line[0], flags: name.EndsWith(".esm") ? GameData.MasterFlag : 0);
            using (var app = AppHarness.Start(GameData.Ini(game, Path.GetDirectoryName(g.Dir))))
            {
                string[] shown = null;
                GameData.OnDialog(f => { shown = Listed(f); Click(f, "btnCancel"); });
                app.Field<ToolStripMenuItem>("mainMenuItem_File_OpenData").PerformClick();
                // For SkyrimLE, Skyrim.esm is ticked though plugins.txt leaves it out, and Mid.esp
                // is unticked; for Fallout4, the base master and the DLCList entry are ticked. In
                // both cases Other.esp, in neither list file, comes last and unticked.
                Assert.Equal(expected.Split('|'), shown);
            }
        }
    }
}
