/*
 * Tests the auto-filter column header cells on a real WinForms grid. xUnit creates a new instance
 * for each test, so every test starts with a fresh form holding a five-row DataTable behind a
 * BindingSource. Filter conditions are set through the columns or by simulated header clicks, and
 * the rows the BindingSource then exposes are checked. Shown reads values in the BindingSource's
 * current order, so its result reflects both filtering and sorting. The dialog test finds the open
 * filter list form and reaches its private controls by reflection, pumping messages between steps.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AlbeTix.DataGridViewAF;
using Xunit;

namespace LazyVoiceFinder.Tests
{
    /// <summary>
    /// Column auto-filter header cell on a real grid (run under Xvfb): a DataTable behind a
    /// BindingSource, as the main list is bound.
    /// </summary>
    public class DataGridViewAFTests : IDisposable
    {
        /// <summary>
        /// Exposes the protected OnColumnHeaderMouseClick so a test can fire a header click without
        /// a mouse; row index -1 marks the header row.
        /// </summary>
        private class TestGrid : DataGridView
        {
            // The grid raises this from a mouse click on a column header.
            public void ClickHeader(int col, Point pt) =>
                OnColumnHeaderMouseClick(new DataGridViewCellMouseEventArgs(col, -1, pt.X, pt.Y, new MouseEventArgs(MouseButtons.Left, 1, pt.X, pt.Y, 0)));
        }

        private readonly Form m_form = new Form();
        /// <summary>
        /// AutoGenerateColumns is off, so the only columns are the auto-filter columns added in the
        /// constructor.
        /// </summary>
        private readonly TestGrid m_grid = new TestGrid { Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false };
        private readonly BindingSource m_source = new BindingSource();

        public DataGridViewAFTests()
        {
            var table = new DataTable();
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Num", typeof(int));
            table.Columns.Add("Tags", typeof(string));
            // The rows cover the cases the tests use: an empty and a null Name (both count as
            // blank), a quote in O'Neil, a % in Tags, a Tags part "ab" that contains "a", and Num
            // 2 twice.
            table.Rows.Add("beta", 2, "a, b");
            table.Rows.Add("alpha", 10, "b");
            table.Rows.Add("", 1, "c, a");
            table.Rows.Add("O'Neil", 3, "ab, 50%");
            table.Rows.Add(DBNull.Value, 2, DBNull.Value);
            foreach (DataColumn dc in table.Columns)
            {
                m_grid.Columns.Add(new BxDataGridViewAFTextBoxColumn { Name = dc.ColumnName, HeaderText = dc.ColumnName, DataPropertyName = dc.ColumnName, Width = 150 });
            }
            // Partial filtering splits each Tags value on ", " into parts, so "a, b" has the parts
            // "a" and "b".
            Col("Tags").FilterOptions = BxDataGridViewAFFilterOptions.Partial;
            Col("Tags").PartialFilterSeparator = ", ";
            m_source.DataSource = table;
            m_grid.DataSource = m_source;
            m_form.Controls.Add(m_grid);
            // Showing the form and pumping messages creates and lays out the grid before a test
            // clicks its headers.
            m_form.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            m_form.Dispose();
        }

        private BxDataGridViewAFTextBoxColumn Col(string name) => (BxDataGridViewAFTextBoxColumn)m_grid.Columns[name];

        private static BxDataGridViewAFFilterCondition Cond(BxDataGridViewAFFilterType type, params string[] items) =>
            new BxDataGridViewAFFilterCondition { Type = type, Items = new HashSet<string>(items) };

        /// <summary>
        /// With and set to true a row must contain every item as a part; with false, any one item
        /// is enough.
        /// </summary>
        private static BxDataGridViewAFFilterCondition Partial(bool and, params string[] items)
        {
            var cond = Cond(BxDataGridViewAFFilterType.Selected, items);
            cond.PartialSelected = true;
            cond.PartialAnd = and;
            return cond;
        }

        /// <summary>
        /// Convert.ToString turns DBNull into "", so null and empty cells both read back as "".
        /// </summary>
        private List<string> Shown(string column) =>
            m_source.Cast<DataRowView>().Select(row => Convert.ToString(row[column])).ToList();

        [Fact]
        public void DropDownButtonOpensValueListAndOkFiltersTheGrid()
        {
            // NonBlanks on Name leaves beta, alpha and O'Neil, so the Tags list offers only their
            // values and no blank entry.
            Col("Name").SetFilterCondition(Cond(BxDataGridViewAFFilterType.NonBlanks));
            // A click on the drop-down button at the right edge of the header cell.
            m_grid.ClickHeader(2, new Point(150 - 10, m_grid.ColumnHeadersHeight / 2));
            Application.DoEvents();
            // Single fails if the click opened no list or more than one.
            var form = Application.OpenForms.OfType<BxFilterListForm>().Single();
            var list = (CheckedListBox)typeof(BxFilterListForm).GetField("checkedListBox1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            var ok = (Button)typeof(BxFilterListForm).GetField("btnOk", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

            // Distinct values in order, from the rows the Name filter leaves; no blank Tags there.
            Assert.Equal(new[] { "a, b", "ab, 50%", "b" }, list.Items.Cast<object>().Select(item => item.ToString()));
            // Opening the drop-down must not sort the column.
            Assert.Null(m_grid.SortedColumn);

            // Item 2 is "b"; OK may take a moment to become enabled, so the loop waits up to about
            // 500 ms.
            list.SetItemChecked(2, true);
            for (int i = 0; i < 50 && !ok.Enabled; i++) { Thread.Sleep(10); Application.DoEvents(); }
            ok.PerformClick();
            Application.DoEvents();

            // Only alpha is left: its Name is not blank and its Tags are exactly "b".
            Assert.Equal(new[] { "b" }, Shown("Tags"));
            Assert.Empty(Application.OpenForms.OfType<BxFilterListForm>());

            // Typed text narrows the list and hides the ticked "b"; a double click picks only the item clicked.
            m_grid.ClickHeader(2, new Point(150 - 10, m_grid.ColumnHeadersHeight / 2));
            Application.DoEvents();
            form = Application.OpenForms.OfType<BxFilterListForm>().Single();
            list = (CheckedListBox)typeof(BxFilterListForm).GetField("checkedListBox1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            ((TextBox)typeof(BxFilterListForm).GetField("textSearch", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).Text = "50";
            // The search narrows the list after a delay, so this waits up to about 3 s for the
            // single "ab, 50%" item.
            for (int i = 0; i < 300 && list.Items.Count != 1; i++) { Thread.Sleep(10); Application.DoEvents(); }
            list.SelectedIndex = 0;
            // Calls the protected OnDoubleClick through reflection, as a double click on the
            // selected item would.
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });
            Application.DoEvents();

            // The double click replaces the ticked "b" with "ab, 50%"; the Name filter still holds
            // and O'Neil passes it.
            Assert.Equal(new[] { "ab, 50%" }, Shown("Tags"));
        }

        [Fact]
        public void ColumnFiltersCombineReportStatusAndAreRemoved()
        {
            Assert.False(BxDataGridViewAFColumnHeaderCell.GetIsFiltered(m_grid));
            Assert.Equal("", BxDataGridViewAFColumnHeaderCell.GetFilterStatus(m_grid));

            // Quotes in values are escaped; the int column is compared as text.
            Col("Name").SetFilterCondition(Cond(BxDataGridViewAFFilterType.Selected, "O'Neil", "beta"));
            // Rows keep table order: beta comes before O'Neil.
            Assert.Equal(new[] { "beta", "O'Neil" }, Shown("Name"));
            // Conditions on different columns combine: of beta (2) and O'Neil (3), only beta has
            // Num 2.
            Col("Num").SetFilterCondition(Cond(BxDataGridViewAFFilterType.Selected, "2"));
            Assert.Equal(new[] { "beta" }, Shown("Name"));
            Assert.True(BxDataGridViewAFColumnHeaderCell.GetIsFiltered(m_grid));
            Assert.Equal("1 of 5 records found", BxDataGridViewAFColumnHeaderCell.GetFilterStatus(m_grid));

            // Clears the conditions on all columns, so the count returns to the five rows and the
            // source Filter is empty.
            BxDataGridViewAFColumnHeaderCell.RemoveFilter(m_grid);
            Assert.Equal(5, m_source.Count);
            Assert.True(string.IsNullOrEmpty(m_source.Filter));
            Assert.False(BxDataGridViewAFColumnHeaderCell.GetIsFiltered(m_grid));
        }

        [Fact]
        public void BlanksNonBlanksAndValuesWithBlanks()
        {
            Col("Name").SetFilterCondition(Cond(BxDataGridViewAFFilterType.Blanks));
            // The empty string and the DBNull row both pass as blank, and both read as "".
            Assert.Equal(new[] { "", "" }, Shown("Name"));
            Col("Name").SetFilterCondition(Cond(BxDataGridViewAFFilterType.NonBlanks));
            Assert.Equal(3, m_source.Count);
            var cond = Cond(BxDataGridViewAFFilterType.Selected, "alpha");
            // Adds the blank rows to the selected values, giving alpha and the two blank rows in
            // table order.
            cond.ItemsWithBlanks = true;
            Col("Name").SetFilterCondition(cond);
            Assert.Equal(new[] { "alpha", "", "" }, Shown("Name"));
        }

        [Fact]
        public void PartialFilterMatchesSeparatedParts()
        {
            // Exact match of a part: "a" is not found inside "ab".
            Col("Tags").SetFilterCondition(Partial(false, "a"));
            // "c, a" matches through its part "a", while "ab, 50%" does not, because its part is
            // "ab".
            Assert.Equal(new[] { "a, b", "c, a" }, Shown("Tags"));
            Col("Tags").SetFilterCondition(Partial(true, "a", "b"));
            Assert.Equal(new[] { "a, b" }, Shown("Tags"));
            Col("Tags").SetFilterCondition(Partial(false, "a", "ab"));
            // "a" or "ab" matches "a, b", "c, a" and "ab, 50%", leaving 3 rows.
            Assert.Equal(3, m_source.Count);

            // Partial match; "%" is a LIKE wildcard and must match only itself.
            Col("Tags").PartialFilterMatchingMode = BxDataGridViewAFPartialFilterMatchingMode.PartialMatch;
            Col("Tags").SetFilterCondition(Partial(false, "%"));
            // Only "ab, 50%" contains "%", so the character must be searched for literally.
            Assert.Equal(new[] { "ab, 50%" }, Shown("Tags"));

            // A column's own builder replaces the exact match.
            Col("Tags").PartialFilterMatchingMode = BxDataGridViewAFPartialFilterMatchingMode.ExactMatch;
            // The builder receives the cell, the property name and the value, and returns a filter
            // expression. Here it tests the whole Tags value for the prefix "a", so "c, a" now
            // fails while "ab, 50%" passes.
            Col("Tags").EventBuildSqlPartialFilterExactMatch = (cell, prop, value) => "[" + prop + "] LIKE '" + value + "*'";
            Col("Tags").SetFilterCondition(Partial(false, "a"));
            Assert.Equal(new[] { "a, b", "ab, 50%" }, Shown("Tags"));
        }

        [Fact]
        public void HeaderClickSortsAscendingThenDescending()
        {
            // x = 20 lands on the header text, away from the drop-down button at the right edge,
            // so the click sorts instead of opening the list.
            var text = new Point(20, m_grid.ColumnHeadersHeight / 2);
            m_grid.ClickHeader(1, text);
            // Num is an int column, so it sorts numerically and 10 comes last, not second.
            Assert.Equal(new[] { "1", "2", "2", "3", "10" }, Shown("Num"));
            m_grid.ClickHeader(1, text);
            Assert.Equal(new[] { "10", "3", "2", "2", "1" }, Shown("Num"));
            Assert.Equal(SortOrder.Descending, m_grid.Columns["Num"].HeaderCell.SortGlyphDirection);

            // With automatic sorting off on Num, the Num click leaves the sort that the Name click
            // set.
            Col("Num").AutomaticSortingEnabled = false;
            m_grid.ClickHeader(0, text);
            m_grid.ClickHeader(1, text);
            Assert.Equal(m_grid.Columns["Name"], m_grid.SortedColumn);
        }
    }
}
