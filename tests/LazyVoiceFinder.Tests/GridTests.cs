/*
 * Drives the main window's grid and log pane and checks what they show: header filter menus, sort,
 * the top-left menu, the row-height and column options, and the log's menu and button. Most steps
 * call the form's members directly on the test thread. The harness pumps messages between those
 * steps. The first test instead runs a real message loop through RunLoop and sends keyboard and
 * mouse input with xdotool, so typed text and clicks take the normal input path. HeaderImage
 * compares rendered header bitmaps to tell whether a sort arrow is drawn. The ini checks read the
 * file only after the using block has closed the window.
 */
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
            // Alt+Down acts on the current cell's column, so the current cell is set first; row 0
            // means the grid must already hold at least one row.
            grid.CurrentCell = grid.Rows[0].Cells[column];
            // OnKeyDown is protected, so it is invoked by name through SearchData.Member rather
            // than by sending a real key.
            SearchData.Member(grid, "OnKeyDown", new KeyEventArgs(Keys.Alt | Keys.Down));
            app.Pump(50);
            // The short pump lets the menu's form open and appear in Application.OpenForms; Single
            // throws if no filter form or more than one is open.
            return Application.OpenForms.OfType<BxFilterListForm>().Single();
        }

        /// <summary>
        /// Ticks the list item whose text equals value, then confirms with OK; IndexOf gives -1 for
        /// an absent value, and SetItemChecked throws on that index.
        /// </summary>
        private static void Pick(AppHarness app, BxFilterListForm form, string value)
        {
            var list = Modal.Get<CheckedListBox>(form, "checkedListBox1");
            var ok = Modal.Get<Button>(form, "btnOk");
            list.SetItemChecked(list.Items.Cast<object>().Select(i => i.ToString()).ToList().IndexOf(value), true);
            // OK may not be enabled as soon as an item is ticked, so this waits up to 2000 ms
            // before clicking it.
            app.PumpUntil(() => ok.Enabled, 2000);
            ok.PerformClick();
            app.Pump(50);
        }

        /// <summary>Real input, on the display the tests run on.</summary>
        private static void Xdotool(string args)
        {
            TesTestData.Run("xdotool", args);
        }

        private static void Click(Control control, int x, int y)
        {
            // xdotool takes screen coordinates, so the control-relative point is converted first:
            // (10, 5) in a box whose top-left is at screen (300, 200) becomes "mousemove 310 205
            // click 1".
            Point at = control.PointToScreen(new Point(x, y));
            Xdotool("mousemove " + at.X + " " + at.Y + " click 1");
        }

        /// <summary>
        /// Wraps an action as a step that always returns true, so RunLoop runs it exactly once;
        /// steps that must wait for a state are written as plain predicates instead.
        /// </summary>
        private static Func<bool> Do(Action action) { return () => { action(); return true; }; }

        /// <summary>
        /// Runs the program's message loop, as Program.Main does, and the steps in turn, each once the
        /// loop has handled the input of the one before; a step that returns false is run again, up
        /// to 10 s. The window is closed at the end.
        /// </summary>
        private static void RunLoop(AppHarness app, params Func<bool>[] steps)
        {
            // next is the index of the step to run; tries counts failed runs of that step and goes
            // back to 0 when a step succeeds.
            int next = 0, tries = 0;
            // 300 ms ticks give the loop time to handle input sent by the step before; 31 failing
            // ticks at this interval come to roughly the 10 s limit.
            var timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                if (next < steps.Length)
                {
                    if (steps[next]()) { next++; tries = 0; }
                    else if (++tries > 30) throw new TimeoutException("Step " + next);
                    return;
                }
                // The timer is disposed before the form closes, so no further tick runs against a
                // closed window; closing the main form ends Application.Run.
                timer.Dispose();
                app.Form.Close();
            };
            timer.Start();
            // Blocks until the form closes, so the asserts after RunLoop read values that the
            // steps captured.
            Application.Run(app.Form);
        }

        /// <summary>The header cell's drawing, to see its sort arrow.</summary>
        private static byte[] HeaderImage(DataGridView grid, string column)
        {
            // Renders the whole grid, crops the column's header cell (row index -1 is the header
            // row) and returns it as BMP bytes, so two renderings can be compared byte by byte.
            using (var bitmap = new Bitmap(grid.Width, grid.Height))
            using (var stream = new MemoryStream())
            {
                grid.DrawToBitmap(bitmap, new Rectangle(Point.Empty, grid.Size));
                // Passing false for cutOverflow gives the whole cell rectangle, not just its
                // visible part.
                using (var header = bitmap.Clone(grid.GetCellDisplayRectangle(grid.Columns[column].Index, -1, false), bitmap.PixelFormat)) header.Save(stream, System.Drawing.Imaging.ImageFormat.Bmp);
                return stream.ToArray();
            }
        }

        [Fact]
        public void FilterDropDownSearchesTypedTextAndHandsTheInputBackToTheGrid()
        {
            var data = new SearchData();
            using (var app = data.Start())
            {
                var grid = app.Field<DataGridView>("dataGridView1");
                // Captured by the steps and read only after RunLoop returns; the steps run in
                // order, so form and list are set before the predicate that reads list.
                BxFilterListForm form = null;
                CheckedListBox list = null;
                string shown = null;
                // -1 shows that a step never ran.
                int rowAfterKey = -1, rowAfterClick = -1;
                // Typed into Search Items, "ma" leaves the voice types that have it; one is picked.
                RunLoop(app,
                    Do(() => ((BxDataGridViewAFColumnHeaderCell)grid.Columns[ColumnConst.VoiceType].HeaderCell).ShowFilterMenu()),
                    Do(() =>
                    {
                        // The filter menu is its own form, found in Application.OpenForms on the
                        // tick after ShowFilterMenu.
                        form = Application.OpenForms.OfType<BxFilterListForm>().Single();
                        list = Modal.Get<CheckedListBox>(form, "checkedListBox1");
                        // A real click in the search box gives it the focus, so the xdotool typing
                        // in the next step goes there.
                        Click(Modal.Get<Control>(form, "textSearch"), 10, 5);
                    }),
                    Do(() => Xdotool("type --delay 50 ma")),
                    () => list.Items.Count == 2 && list.Items[0].ToString() == "femaleelfhaughty",
                    Do(() => list.SetItemChecked(1, true)),
                    Do(() => Click(Modal.Get<Button>(form, "btnOk"), 5, 5)),
                    // Then the grid takes the keys and clicks again.
                    Do(() => { shown = SearchData.Shown(app); Xdotool("key Down"); }),
                    Do(() =>
                    {
                        // Taken after the Down key of the previous step; the expected 1 shows the
                        // grid got keyboard input again once the menu closed.
                        rowAfterKey = grid.CurrentCell.RowIndex;
                        // Row 0's Dialogue1 cell; a click 5 px inside its corner should put the
                        // current cell back on row 0.
                        Rectangle cell = grid.GetCellDisplayRectangle(grid.Columns[ColumnConst.Dialogue1].Index, 0, false);
                        Click(grid, cell.X + 5, cell.Y + 5);
                    }),
                    Do(() => rowAfterClick = grid.CurrentCell.RowIndex));
                // Compared with what SearchData.Shown returns for the visible rows after the pick.
                Assert.Equal("AB", shown);
                Assert.Equal(1, rowAfterKey);
                Assert.Equal(0, rowAfterClick);
            }
        }

        [Fact]
        public void HeaderFiltersAndSortAreSetFromTheCellsAndRemovedFromTheCorner()
        {
            var data = new SearchData();
            // The extra ini section makes the Conditions column visible, so a cell of it can open
            // its filter menu.
            using (var app = data.Start("[Columns]\r\ncolumn_Conditions_Visible=True\r\n"))
            {
                var grid = app.Field<DataGridView>("dataGridView1");
                // The Conditions column lists each condition of a cell without its "( " and " or".
                var form = OpenFilter(app, "Conditions");
                Assert.Equal(new[] { "GetPCIsSex: Female", "GetPCIsSex: Male" },
                    Modal.Get<CheckedListBox>(form, "checkedListBox1").Items.Cast<object>().Select(i => i.ToString()));
                // Taken before any sort, as the header drawing without an arrow to compare against
                // later.
                byte[] unsorted = HeaderImage(grid, "Dialogue1");
                Pick(app, form, "GetPCIsSex: Male");
                // Filtering on one value leaves three of the four rows; the status shows visible /
                // total.
                Assert.Equal("ABC", SearchData.Shown(app));
                Assert.Equal("3 / 4 items", SearchData.Status(app));

                // The same menu sorts; a search keeps the sort and the filter.
                form = OpenFilter(app, "Dialogue1");
                ((ToolStrip)form.Parent).Items[0].PerformClick();
                // The first item of the menu's ToolStrip sorts Dialogue1; the three filtered rows
                // now appear in the order CBA.
                Assert.Equal("CBA", SearchData.Shown(app));
                // An Or search for either word runs within the filtered rows and keeps the sorted
                // order, so C still comes before A.
                Assert.Equal("CA", SearchData.Search(app, SearchTarget.Dialogue1, SearchMode.Or, "dragon dog"));
                Assert.Equal(SortOrder.Ascending, grid.SortOrder);
                // A header bitmap that differs from the unsorted one is taken to mean the arrow is
                // drawn.
                Assert.False(unsorted.SequenceEqual(HeaderImage(grid, "Dialogue1")), "No sort arrow");

                // The top-left cell's menu, from a right click on it, removes the filters, then the sort.
                var corner = app.Field<ContextMenuStrip>("listTopLeftMenu");
                // A right click at (5, 5) in grid coordinates, the top-left cell where the row and
                // column headers meet.
                var rightClick = new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0);
                // OnMouseClick is protected; invoking it by name makes the grid show
                // listTopLeftMenu without real input.
                SearchData.Member(grid, "OnMouseClick", rightClick);
                Assert.True(corner.Visible);
                var removeFilters = app.Field<ToolStripMenuItem>("listTopLeftMenu_RemoveAllFilters");
                var resetSort = app.Field<ToolStripMenuItem>("listTopLeftMenu_ResetSort");
                // Both items are enabled because a filter and a sort are active.
                Assert.True(removeFilters.Enabled && resetSort.Enabled);
                SearchData.Click(removeFilters);
                // An empty partial search shows all four rows, still in sorted order, so only the
                // filter was removed.
                Assert.Equal("CBAD", SearchData.Search(app, SearchTarget.Dialogue1, SearchMode.Partial, ""));
                SearchData.Member(grid, "OnMouseClick", rightClick);
                // With no filter left, Remove All Filters is disabled when the menu opens again.
                Assert.False(removeFilters.Enabled);
                SearchData.Click(resetSort);
                Assert.Equal("ABCD", SearchData.Shown(app));
                // After Reset Sort the header renders byte-identical to the unsorted capture.
                Assert.True(unsorted.SequenceEqual(HeaderImage(grid, "Dialogue1")), "The sort arrow is left after Reset Sort");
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
                // Chooses the third fixed row height, which turns row auto-size off; WaitLoaded
                // waits for the grid to be ready again before heights are read.
                app.Field<ToolStripMenuItem>("mainMenuItem_Options_RowsHeight_Line3").PerformClick();
                GameData.WaitLoaded(app);
                Assert.Equal(DataGridViewAutoSizeRowsMode.None, grid.AutoSizeRowsMode);
                Assert.Equal(AppOptions.rowsHeightPixels, grid.Rows[0].Height);
                // On failure, the message shows the three parameters the height is computed from.
                Assert.True(grid.Rows[0].Height > 40, AppOptions.rowsHeightParam1 + " " + AppOptions.rowsHeightParam2 + " " + AppOptions.rowsHeightParam3Inc);

                // Dialogue1 fills the remaining width by default; Fit Columns To Window switches
                // that off.
                Assert.Equal(DataGridViewAutoSizeColumnMode.Fill, grid.Columns["Dialogue1"].AutoSizeMode);
                app.Field<ToolStripMenuItem>("mainMenuItem_Options_FitColumnsToWindow").PerformClick();
                Assert.Equal(DataGridViewAutoSizeColumnMode.NotSet, grid.Columns["Dialogue1"].AutoSizeMode);
                // Moved and widened as by the mouse.
                grid.Columns["VoiceType"].DisplayIndex = 1;
                grid.Columns["VoiceType"].Width = 222;
            }
            string ini = File.ReadAllText(Path.Combine(AppHarness.ExeFolder, "LazyVoiceFinder.ini"));
            Assert.Contains("column_VoiceType_Width=222", ini);
            // A second start from the saved ini text must restore the order, width, fill mode and
            // row-height choice 3.
            using (var app = AppHarness.Start(ini))
            {
                var grid = app.Field<DataGridView>("dataGridView1");
                Assert.Equal(1, grid.Columns["VoiceType"].DisplayIndex);
                Assert.Equal(222, grid.Columns["VoiceType"].Width);
                Assert.Equal(DataGridViewAutoSizeColumnMode.NotSet, grid.Columns["Dialogue1"].AutoSizeMode);
                Assert.Equal(3, AppOptions.rowsHeight);

                app.Field<ToolStripMenuItem>("mainMenuItem_Options_RowsHeight_Auto").PerformClick();
                Assert.Equal(DataGridViewAutoSizeRowsMode.DisplayedCellsExceptHeaders, grid.AutoSizeRowsMode);
                // Reset Columns gives VoiceType back its width of 120 and a place after FileName.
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
                // With nothing selected, Copy is disabled while Clear All stays enabled.
                menu.Show(log, Point.Empty);
                Assert.False(copy.Enabled);
                Assert.True(app.Field<ToolStripMenuItem>("logMenuItem_ClearAll").Enabled);
                menu.Close();
                // Selects the startup message so that Copy has text to put on the clipboard.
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
                // The button and its icons are private members of the log window manager, read by
                // name.
                var button = (ToolStripButton)SearchData.Member(manager, "m_logButtonItem");
                Func<string, object> icon = name => SearchData.Member(manager, name);
                // Hides the log pane; the collapsed Panel2 confirms it.
                app.Field<ToolStripMenuItem>("mainMenuItem_Options_ShowLogWindow").PerformClick();
                Assert.True(app.Field<SplitContainer>("splitContainer2").Panel2Collapsed);
                Assert.Same(icon("m_bmpOpenNone"), button.Image);
                MainForm.LogWrite("fine\r\n");
                // A plain write moves the button from the none icon to the ok icon.
                Assert.Same(icon("m_bmpOpenOk"), button.Image);
                MainForm.LogErrExpWrite(new InvalidOperationException("bad"));
                MainForm.LogWarnWrite("careful\r\n");
                // A warning written after an error leaves the error icon: the button keeps the
                // worst level, not the latest.
                Assert.Same(icon("m_bmpOpenError"), button.Image);
                // Clicking the button shows the pane again and switches to the close icon; the
                // error text stayed in the log meanwhile.
                button.PerformClick();
                Assert.False(app.Field<SplitContainer>("splitContainer2").Panel2Collapsed);
                Assert.Same(icon("m_bmpClose"), button.Image);
                Assert.Contains("Error: bad (InvalidOperationException)", log.Text);
            }
            // Word wrap, turned on above, is found in the ini saved when the window closed.
            Assert.Contains("wordWrapLog=True", File.ReadAllText(Path.Combine(AppHarness.ExeFolder, "LazyVoiceFinder.ini")));
        }
    }
}
