/*
 * Drives File > Export CSV through its real menu item and save dialog and checks the bytes written
 * to disk. The plugin has three lines, and only the first has a voice file in the archive. The
 * first export runs while a search filters the grid to one row, with the dialogue column moved to
 * the front. The second runs with no filter, a two-line limit and filter 2, which splits the
 * output into a second file. Both check the file header, the quoting and the status or log text.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace LazyVoiceFinder.Tests
{
    /// <summary>File > Export CSV...: the rows and visible columns the grid shows, in display order, as UTF-8.</summary>
    public class ExportCsvTests
    {
        /// <summary>
        /// Picks the path in the save dialog, checks the three-byte UTF-8 BOM, then returns the
        /// text after it as CRLF-separated lines with empty ones dropped.
        /// </summary>
        private static string[] Export(AppHarness app, string path)
        {
            // OnDialog must be set up before the click, because PerformClick blocks inside the
            // modal dialog's own message loop until it closes.
            GameData.OnDialog(f => GameData.PickFile(f, path));
            app.Field<ToolStripMenuItem>("mainMenuItem_File_ExportCsv").PerformClick();
            byte[] bytes = File.ReadAllBytes(path);
            Assert.Equal(new byte[] { 0xEF, 0xBB, 0xBF }, bytes.Take(3));
            return Encoding.UTF8.GetString(bytes, 3, bytes.Length - 3).Split(new[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);
        }

        [Fact]
        public void ExportWritesWhatTheGridShowsSplitByTheLineLimit()
        {
            var g = new GameData(Game.SkyrimSE);
            var lines = new[] { new Line(0x802, 1, "Hello, \"friend\"."), new Line(0x802, 2, "Farewell."), new Line(0x803, 1, "Later.") };
            string esp = g.Plugin("Test.esp", lines);
            g.VoiceArchive("Test.esp", lines.Take(1));
            using (var app = AppHarness.Start(GameData.Ini(Game.SkyrimSE)))
            {
                GameData.Open(app, esp);
                // Filter the view as a search does.
                app.Field<ToolStripItem>("toolBarItem_SearchTextBox").Text = "Hello";
                object search = app.Field<object>("m_searchManager");
                search.GetType().GetMethod("StartSearch").Invoke(search, new object[] { false });
                GameData.WaitLoaded(app);
                Assert.Single(GameData.Rows(app));
                // The status reads shown / total, so only one of the three loaded lines passes the
                // "Hello" filter.
                Assert.Equal("1 / 3 items", app.Field<ToolStripItem>("statusBarItem_Message").Text);
                var grid = app.Field<DataGridView>("dataGridView1");
                // Moved before the others (Mono places it second, after State): the CSV follows the display order.
                grid.Columns[ColumnConst.Dialogue1].DisplayIndex = 0;

                string out1 = Path.Combine(g.Dir, "out.csv");
                // Under Mono the dialog refuses the typed path unless its starting folder exists,
                // so it is pointed at the test folder here.
                AppOptions.lastExportedCsvPath = Path.Combine(g.Dir, "last.csv"); // the dialog opens in the last export's folder
                Assert.Equal(new[] { "\"State\",\"Dialogue1 - english\",\"PluginName\",\"FileName\",\"VoiceType\"",
                    ",\"Hello, \"\"friend\"\".\",\"test.esp\",\"testquest_testtopic_00000802_1.fuz\",\"malenord\"" }, Export(app, out1));
                Assert.Contains("CSV file exported to '" + out1 + "'. 1 lines.", app.Log);

                app.Field<ToolStripItem>("toolBarItem_SearchTextBox").Text = "";
                search.GetType().GetMethod("StartSearch").Invoke(search, new object[] { false });
                GameData.WaitLoaded(app);
                // With a limit of two, the three unfiltered rows become a header plus two rows
                // here and a header plus one row in google_1.csv.
                AppOptions.exportCsvMaxLineCount = 2;
                AppOptions.lastExportedCsvFilter = 2;
                string out2 = Path.Combine(g.Dir, "google.csv");
                string[] part1 = Export(app, out2);
                Assert.Equal(3, part1.Length);
                // Under filter 2, each quoted cell starts with an apostrophe, and the header does
                // too.
                Assert.StartsWith("\"'State\",\"'Dialogue1 - english\"", part1[0]);
                // Farewell has no voice file in the archive, so its State reads NoVoiceFile.
                Assert.StartsWith("\"'NoVoiceFile\",\"'Farewell.\"", part1[2]);
                Assert.Equal(2, File.ReadAllLines(Path.Combine(g.Dir, "google_1.csv")).Length);
                // The export keeps the filter choice that was set before it.
                Assert.Equal(2, AppOptions.lastExportedCsvFilter);
            }
        }
    }
}
