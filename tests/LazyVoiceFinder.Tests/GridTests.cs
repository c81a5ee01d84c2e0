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
            using (var app = data.Start(game: "[Columns]\r\ncolumn_Conditions_Visible=True\r\n"))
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
    }
}
