using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AlbeTix.DataGridViewAF;
using Xunit;

namespace LazyVoiceFinder.Tests
{
    public class GridTests
    {
        /// <summary>Alt+Down on a cell of the column opens its header's filter menu; returns the value list.</summary>
        private static BxFilterListForm OpenFilter(AppHarness app, string column)
        {
            var grid = app.Field<DataGridView>("dataGridView1");
            grid.CurrentCell = grid.Rows[0].Cells[column];
            SearchData.Member(grid, "OnKeyDown", new KeyEventArgs(Keys.Alt | Keys.Down));
            app.Pump(50);
            return Application.OpenForms.OfType<BxFilterListForm>().Single();
        }

        private static void Pick(AppHarness app, BxFilterListForm form, string value)
        {
            var list = Modal.Get<CheckedListBox>(form, "checkedListBox1");
            var ok = Modal.Get<Button>(form, "btnOk");
            list.SetItemChecked(list.Items.Cast<object>().Select(i => i.ToString()).ToList().IndexOf(value), true);
            app.PumpUntil(() => ok.Enabled, 2000);
            ok.PerformClick();
            app.Pump(50);
        }

        [Fact]
        public void HeaderFiltersAndSortAreSetFromTheCellsAndRemovedFromTheCorner()
        {
            var data = new SearchData();
            using (var app = data.Start("[Columns]\r\ncolumn_Conditions_Visible=True\r\n"))
            {
                var grid = app.Field<DataGridView>("dataGridView1");
                // The Conditions column lists each condition of a cell without its "( " and " or".
                var form = OpenFilter(app, "Conditions");
                Assert.Equal(new[] { "GetPCIsSex: Female", "GetPCIsSex: Male" },
                    Modal.Get<CheckedListBox>(form, "checkedListBox1").Items.Cast<object>().Select(i => i.ToString()));
                Pick(app, form, "GetPCIsSex: Male");
                Assert.Equal("ABC", SearchData.Shown(app));
                Assert.Equal("3 / 4 items", SearchData.Status(app));

                // The same menu sorts; a search keeps the sort and the filter.
                form = OpenFilter(app, "Dialogue1");
                ((ToolStrip)form.Parent).Items[0].PerformClick();
                Assert.Equal("CBA", SearchData.Shown(app));
                Assert.Equal("CA", SearchData.Search(app, SearchTarget.Dialogue1, SearchMode.Or, "dragon dog"));
                Assert.Equal(SortOrder.Ascending, grid.SortOrder);

                // The top-left cell's menu removes the filters, then the sort.
                var corner = app.Field<ContextMenuStrip>("listTopLeftMenu");
                app.Call("MainList_ShowContextMenu", -1, -1, Point.Empty, false);
                Assert.True(corner.Visible);
                var removeFilters = app.Field<ToolStripMenuItem>("listTopLeftMenu_RemoveAllFilters");
                var resetSort = app.Field<ToolStripMenuItem>("listTopLeftMenu_ResetSort");
                Assert.True(removeFilters.Enabled && resetSort.Enabled);
                SearchData.Click(removeFilters);
                Assert.Equal("CBAD", SearchData.Search(app, SearchTarget.Dialogue1, SearchMode.Partial, ""));
                app.Call("MainList_ShowContextMenu", -1, -1, Point.Empty, false);
                Assert.False(removeFilters.Enabled);
                SearchData.Click(resetSort);
                Assert.Equal("ABCD", SearchData.Shown(app));
                Assert.Equal("ABC", SearchData.Search(app, SearchTarget.Dialogue1, SearchMode.Partial, "the"));
            }
        }

        [Fact]
        public void ColumnsAndRowHeightsAreSavedRestoredAndReset()
        {
            var data = new SearchData();
            using (var app = data.Start())
            {
                var grid = app.Field<DataGridView>("dataGridView1");
                app.Field<ToolStripMenuItem>("mainMenuItem_Options_RowsHeight_Line3").PerformClick();
                GameData.WaitLoaded(app);
                Assert.Equal(DataGridViewAutoSizeRowsMode.None, grid.AutoSizeRowsMode);
                Assert.Equal(AppOptions.rowsHeightPixels, grid.Rows[0].Height);
                Assert.True(grid.Rows[0].Height > 40, AppOptions.rowsHeightParam1 + " " + AppOptions.rowsHeightParam2 + " " + AppOptions.rowsHeightParam3Inc);

                Assert.Equal(DataGridViewAutoSizeColumnMode.Fill, grid.Columns["Dialogue1"].AutoSizeMode);
                app.Field<ToolStripMenuItem>("mainMenuItem_Options_FitColumnsToWindow").PerformClick();
                Assert.Equal(DataGridViewAutoSizeColumnMode.NotSet, grid.Columns["Dialogue1"].AutoSizeMode);
                // Moved and widened as by the mouse.
                grid.Columns["VoiceType"].DisplayIndex = 1;
                grid.Columns["VoiceType"].Width = 222;
            }
            string ini = File.ReadAllText(Path.Combine(AppHarness.ExeFolder, "LazyVoiceFinder.ini"));
            Assert.Contains("column_VoiceType_Width=222", ini);
            using (var app = AppHarness.Start(ini))
            {
                var grid = app.Field<DataGridView>("dataGridView1");
                Assert.Equal(1, grid.Columns["VoiceType"].DisplayIndex);
                Assert.Equal(222, grid.Columns["VoiceType"].Width);
                Assert.Equal(DataGridViewAutoSizeColumnMode.NotSet, grid.Columns["Dialogue1"].AutoSizeMode);
                Assert.Equal(3, AppOptions.rowsHeight);

                app.Field<ToolStripMenuItem>("mainMenuItem_Options_RowsHeight_Auto").PerformClick();
                Assert.Equal(DataGridViewAutoSizeRowsMode.DisplayedCellsExceptHeaders, grid.AutoSizeRowsMode);
                app.Field<ToolStripMenuItem>("mainMenuItem_Options_ResetColumns").PerformClick();
                Assert.Equal(120, grid.Columns["VoiceType"].Width);
                Assert.True(grid.Columns["VoiceType"].DisplayIndex > grid.Columns["FileName"].DisplayIndex);
            }
        }

        [Fact]
        public void LogPaneCopiesClearsWrapsAndWhileHiddenShowsTheWorstLevel()
        {
            using (var app = AppHarness.Start())
            {
                var log = app.Field<AlbeTix.FormEx.RichTextBoxEx>("textLog");
                var menu = app.Field<ContextMenuStrip>("logMenu");
                var copy = app.Field<ToolStripMenuItem>("logMenuItem_Copy");
                menu.Show(log, Point.Empty);
                Assert.False(copy.Enabled);
                Assert.True(app.Field<ToolStripMenuItem>("logMenuItem_ClearAll").Enabled);
                menu.Close();
                log.Select(log.Text.IndexOf("Initialized."), "Initialized.".Length);
                menu.Show(log, Point.Empty);
                copy.PerformClick();
                Assert.Equal("Initialized.", Clipboard.GetText());
                app.Field<ToolStripMenuItem>("logMenuItem_WordWrap").PerformClick();
                Assert.True(log.WordWrap);
                app.Field<ToolStripMenuItem>("logMenuItem_ClearAll").PerformClick();
                Assert.Equal("", log.Text);

                // Hidden, the log's button shows the worst level written since.
                var manager = app.Field<object>("m_logWindowManager");
                var button = (ToolStripButton)SearchData.Member(manager, "m_logButtonItem");
                Func<string, object> icon = name => SearchData.Member(manager, name);
                app.Field<ToolStripMenuItem>("mainMenuItem_Options_ShowLogWindow").PerformClick();
                Assert.True(app.Field<SplitContainer>("splitContainer2").Panel2Collapsed);
                Assert.Same(icon("m_bmpOpenNone"), button.Image);
                MainForm.LogWrite("fine\r\n");
                Assert.Same(icon("m_bmpOpenOk"), button.Image);
                MainForm.LogErrExpWrite(new InvalidOperationException("bad"));
                MainForm.LogWarnWrite("careful\r\n");
                Assert.Same(icon("m_bmpOpenError"), button.Image);
                button.PerformClick();
                Assert.False(app.Field<SplitContainer>("splitContainer2").Panel2Collapsed);
                Assert.Same(icon("m_bmpClose"), button.Image);
                Assert.Contains("Error: bad (InvalidOperationException)", log.Text);
            }
            Assert.Contains("wordWrapLog=True", File.ReadAllText(Path.Combine(AppHarness.ExeFolder, "LazyVoiceFinder.ini")));
        }
    }
}
