/*
 * Runs a drop-down filter panel for one grid column. ColumnHeaderCell, FilterItems,
 * FiltersWithBlanks and InitialCondition must be set before InitData. InitData resets state, sizes
 * the panel from the cell's saved width and builds two lists: whole values, led by a blanks row
 * when asked, and sorted, de-duplicated parts split on the cell's separator. UpdateFilter picks
 * one list, narrows it by the search text (off the UI thread when called from a search, with a
 * token and a result cache) and fills the checked list. Ticks are written into FilterItem.Checked
 * and a short timer refreshes the counts. OK turns the ticks into FilterCondition and raises
 * FilterChanged; OK and Cancel both end with Cleanup.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Threading;
using System.Threading.Tasks;

using AlbeTix.Misc;
using AlbeTix.FormEx;

namespace AlbeTix.DataGridViewAF
{
    // ------------------------------------------------------------------
    public partial class BxFilterListForm : Form
    {
        #region Property

    	/// <summary>
    	/// Source of the partial options, partial separator, normalizing regex and saved menu
    	/// width; it is read in InitData and written when the width slider moves.
    	/// </summary>
    	public BxDataGridViewAFColumnHeaderCell ColumnHeaderCell {
    		get;
    		set;
    	}
    	
    	/// <summary>
    	/// Only the keys are read here; each key becomes one whole-value row and, in partial mode,
    	/// is split into parts.
    	/// </summary>
    	public Dictionary<string,string> FilterItems {
    		get;
    		set;
    	}

    	/// <summary>
    	/// When true, InitDataTable puts a blanks row first in the full list, and btnOk_Click
    	/// relies on that position to choose the Blanks and NonBlanks types.
    	/// </summary>
    	public bool FiltersWithBlanks {
    		get;
    		set;
    	}

    	/// <summary>
    	/// Read by InitData and InitDataTable to preset the partial check box, the AND/OR choice
    	/// and which rows start ticked.
    	/// </summary>
    	public BxDataGridViewAFFilterCondition InitialCondition {
    		get;
    		set;
    	}

    	/// <summary>
    	/// Filled by btnOk_Click after Clear, then reported through FilterChanged.
    	/// </summary>
    	public BxDataGridViewAFFilterCondition FilterCondition {
    		get;
    		set;
    	}

    	#endregion

        #region  Local Variable

        /// <summary>
        /// Whichever of the full or partial list is on show; UpdateFilter sets it only after a
        /// result is ready, and most handlers do nothing while it is null, as it is after Cleanup.
        /// </summary>
        private List<FilterItem> m_dataList = null;					// filter data
        /// <summary>
        /// Whole values in FilterItems order, with the blanks row at index 0 when FiltersWithBlanks
        /// is set.
        /// </summary>
        private List<FilterItem> m_dataList_Full = null;			// full selection filter data
        /// <summary>
        /// Parts of all values, sorted and with duplicates dropped by FilterItemValueComparar.
        /// </summary>
        private List<FilterItem> m_dataList_Partial = null;			// partial selection filter data
        private List<FilterItem> m_dataList_Empty = new List<FilterItem>();		// empty filter data

        /// <summary>
        /// List index of the row whose tooltip was set last; -1 means none, so the first hover
        /// always sets it.
        /// </summary>
        private int m_lastToolTipIndex = -1;
		/// <summary>
		/// Pixels per slider tick, used both to build the slider range and to turn a tick back into
		/// a width.
		/// </summary>
		private int m_menuWidthStep = BxDataGridViewAFOptions.FilterFormWidthStep;

        /// <summary>
        /// Postpones UpdateSelCount after item checks so it runs once the list box has applied the
        /// new state.
        /// </summary>
        private System.Windows.Forms.Timer m_selCountUpdateTimer = null;

    	/// <summary>
    	/// Keeps earlier search results per search text, in two sets: 0 for the full list and 1 for
    	/// the partial list.
    	/// </summary>
    	private BxFilterCache<List<FilterItem>> m_filterCache = new BxFilterCache<List<FilterItem>>(5, 2);
		/// <summary>
		/// Token source of the search that is still running, if any; a new search or Cleanup
		/// cancels it.
		/// </summary>
		private CancellationTokenSource m_cts = null;

        /// <summary>
        /// Set while UpdateSelCount runs, so the select-all state it writes does not re-enter the
        /// select-all handler.
        /// </summary>
        private bool m_updateSelCount_Lock = false;
        /// <summary>
        /// Guard read by the select-all handler.
        /// </summary>
        private bool m_checkSelectAll_CheckStateChanged_Lock = false;

    	#endregion

        // ------------------------------------------------------------------

        #region  Event

    	public event EventHandler FilterChanged = null;

    	/// <summary>
    	/// Raised after the width slider has stored a new width in ColumnHeaderCell.
    	/// </summary>
    	public event EventHandler MenuWidthChanged = null;

        #endregion

        // ------------------------------------------------------------------

        #region  Public Method

    	public BxFilterListForm()
        {
            //---------------------
            this.TopLevel = false;
            // A form can be added as a child control only when TopLevel is false, so this comes
            // before anything places it inside its parent.
            InitializeComponent();
            //---------------------
            this.SetDoubleBuffering(true);
            // Double buffering on the form and the list cuts flicker when the list is cleared and
            // refilled.
            this.checkedListBox1.SetDoubleBuffering(true);
            //---------------------
            this.DoLocalize();
            //---------------------
            this.m_selCountUpdateTimer = new System.Windows.Forms.Timer(this.components);
            // The timer is only started by ReservationUpdateSelCount.
            this.m_selCountUpdateTimer.Stop();
            // 50 ms is the quiet time after the last check before the counts are redrawn.
            this.m_selCountUpdateTimer.Interval = 50;
            // The tick handler stops the timer first, so each burst of checks gives one update.
            this.m_selCountUpdateTimer.Tick += new EventHandler(this.SelCountUpdateTimer_Tick);
            //---------------------
            this.FilterCondition = new BxDataGridViewAFFilterCondition();
            this.InitialCondition = new BxDataGridViewAFFilterCondition();
            //---------------------
            this.textSearch.AllowAutoSearchStart = true;
            // With narrowing off, a search only highlights and selects the first match, so the
            // automatic search start is delayed to 500.
            if (BxDataGridViewAFOptions.AllowFilterListNarrowing == false)
            {
                this.textSearch.AutoSearchStartDelay = 500;
            }
            //---------------------
            int width = BxDataGridViewAFOptions.DefaultFilterFormWidth;
            int height = BxDataGridViewAFOptions.DefaultFilterListFormHeight;
            // Builds a slider of whole steps between the minimum and maximum widths, widened to
            // include the default width.
            if (BxDataGridViewAFOptions.AllowResizeFilterMenu == true)
            {
	            // Example: min 200, max 520, default 350, step 50 gives steps = 320 / 50 = 6, max
	            // trimmed to 500, tick 3 and width 350.
	            int minW = BxDataGridViewAFOptions.FilterFormMinimumWidth;
	            int maxW = BxDataGridViewAFOptions.FilterFormMaximumWidth;

				// Reads the step again here because the field initializer ran before this point;
				// the two reads give the same option value.
				m_menuWidthStep = BxDataGridViewAFOptions.FilterFormWidthStep;
	            // Widening the range keeps the default width reachable even when it falls outside
	            // the configured limits.
	            minW = Math.Min(minW, width);
	            maxW = Math.Max(maxW, width);
	            // Integer division drops the part of the range smaller than one step.
	            int steps = (maxW - minW) / m_menuWidthStep;
	            // Moves the maximum down to the last whole step, so every tick maps exactly to a
	            // reachable width.
	            maxW = minW + (steps * m_menuWidthStep);
	            
	            this.tbMenuWidth.Minimum = 0;
	            this.tbMenuWidth.Maximum = steps;
	            // Clamped to steps, so the slider value never exceeds its maximum.
	            this.tbMenuWidth.Value = Math.Min(steps, (width - minW) / m_menuWidthStep);
	            // Snaps the start width onto a tick, e.g. default 370 with min 200 and step 50
	            // gives tick 3 and width 350.
	            width = minW + (this.tbMenuWidth.Value * m_menuWidthStep);
	            
	            // Minimum and maximum sizes share one height, so the panel can change only in
	            // width.
	            this.MinimumSize = new System.Drawing.Size(minW, height);
	            this.MaximumSize = new System.Drawing.Size(maxW, height);

	            // With no whole step in range, the slider could not move, so it and its label are
	            // hidden.
	            if (steps <= 0) {
		            this.labelMenuWidth.Visible = false;
		            this.tbMenuWidth.Visible = false;
	            }
            }
            else
            {
	            // Resizing is off: the width stays at the default and the slider is hidden.
	            this.labelMenuWidth.Visible = false;
	            this.tbMenuWidth.Visible = false;
	        }
            //---------------------
            this.Size = new System.Drawing.Size(width, height);
        }

        // ------------------------------------------------------------------

        private void DoLocalize()
        {
            // local language
            this.Font = Trns.GetFont("$AlbeTix.DataGridViewAF.FilterMenu.Font", "MS Sans Serif,8");
            // Each caption comes from the translation table, with the text after the key as the
            // fallback.
            this.checkSelectAll.Text = Trns.Get("$AlbeTix.DataGridViewAF.FilterMenu.SelectAll,Select All");
            this.checkPartialFilter.Text = Trns.Get("$AlbeTix.DataGridViewAF.FilterMenu.PartialFilter,Partial Filter");
            this.labelSearch.Text = Trns.Get("$AlbeTix.DataGridViewAF.FilterMenu.SearchItems,Search Items:");
            this.labelMenuWidth.Text = Trns.Get("$AlbeTix.DataGridViewAF.FilterMenu.MenuWidth,Menu Width:");
            this.btnOk.Text = Trns.Get("$AlbeTix.DataGridViewAF.FilterMenu.OK,OK");
            this.btnCancel.Text = Trns.Get("$AlbeTix.DataGridViewAF.FilterMenu.Cancel,Cancel");
        }

        // ------------------------------------------------------------------

        public void InitData()
        {
            // Cleanup runs first, so m_dataList is null while the controls below are set; handlers
            // fired by those changes return early.
            using (new BxWaitCursor())
            {
                // clear
                this.Cleanup();

                // menu width
                int menuWidth = this.ColumnHeaderCell.FilterMenuWidth;
                // Clamps the saved width into the allowed range and snaps it down to a tick, e.g.
                // min 200, step 50, saved 375 gives tick 3 and width 350.
                if (BxDataGridViewAFOptions.AllowResizeFilterMenu == true)
                {
                    // Clamping first keeps the tick computed below from going negative.
                    menuWidth = Math.Min(Math.Max(menuWidth, this.MinimumSize.Width), this.MaximumSize.Width);
                    // Setting the slider value raises tbMenuWidth_ValueChanged when the value
                    // changes, which writes the snapped width back to the cell and raises
                    // MenuWidthChanged.
                    this.tbMenuWidth.Value = Math.Min(this.tbMenuWidth.Maximum, (menuWidth - this.MinimumSize.Width) / m_menuWidthStep);
                    // Recomputed from the tick so the width matches a slider position exactly.
                    menuWidth = this.CalcMenuWidth(this.tbMenuWidth.Value);
                }
                else
                {
                    this.labelMenuWidth.Visible = false;
                    this.tbMenuWidth.Visible = false;
                }
                // Without resizing the saved width is used as it is.
                this.Width = menuWidth;

                // partial filter
                this.checkPartialFilter.Visible = this.ColumnHeaderCell.FilterOptions.IsPartial();
                this.comboPartialCond.Visible = this.ColumnHeaderCell.FilterOptions.IsPartial();

                // Setting Checked below raises the partial handler, which returns at once because
                // m_dataList is null after Cleanup.
                if (this.ColumnHeaderCell.FilterOptions.IsPartial())
                {
                    // Combo index 1 is AND and 0 is OR, matching the item order set in the
                    // designer.
                    this.comboPartialCond.SelectedIndex = this.InitialCondition.PartialAnd ? 1 : 0;
                    // With no initial items, the column's partial default decides the start state;
                    // otherwise the state saved in InitialCondition is restored.
                    this.checkPartialFilter.Checked = (this.InitialCondition.Items.Count > 0) ? this.InitialCondition.PartialSelected : this.ColumnHeaderCell.FilterOptions.IsPartialDefaultEnabled();
                    this.comboPartialCond.Enabled = this.checkPartialFilter.Checked;
                }
                else
                {
                    // Partial filtering off: reset to OR and unticked so btnOk_Click never records
                    // a partial condition.
                    this.comboPartialCond.SelectedIndex = 0;
                    this.checkPartialFilter.Checked = false;
                    this.comboPartialCond.Enabled = false;
                }

                // search text box
                this.textSearch.Text = "";

                // data table
                this.InitDataTable();

                // filter
                UpdateFilter();

                // count up
                this.UpdateSelCount();
            }
        }

        // ------------------------------------------------------------------

        private void InitDataTable()
        {
            // Counts the system rows put before the values: 1 when the blanks row is added, else
            // 0.
            int numStartItems = 0;
            // Rows start unticked unless InitialCondition names them.
            bool isChecked_Default = false;

            // full selection list
            this.m_dataList_Full = new List<FilterItem>();
            // A SortedSet keyed on Value drops repeated parts; when a part repeats, the item added
            // first keeps its tick state.
            var partialList = new SortedSet<FilterItem>(new FilterItemValueComparar());

            // A separator is used only for partial columns; null leaves Display building in
            // FilterItem without the separator step.
            var sep = this.ColumnHeaderCell.FilterOptions.IsPartial() ? this.ColumnHeaderCell.PartialFilterSeparator : null;

            // The blanks row carries the translated label as its Value and is flagged as a system
            // value so btnOk_Click can tell it apart.
            if (this.FiltersWithBlanks)
            {
                // Ticked when the initial condition included blanks.
                bool isChecked = isChecked_Default || InitialCondition.ItemsWithBlanks;
                var blankItem = Trns.Get("$AlbeTix.DataGridViewAF.FilterMenu.BlankItem,(Blanks)");
                this.m_dataList_Full.Add(new FilterItem(blankItem, isChecked, null, true));
                ++numStartItems;
            }

            // Each key gives one whole-value row and, in partial mode, one candidate per part.
            foreach (var row in this.FilterItems)
            {
                bool isChecked = isChecked_Default;
                // Whole rows take their ticks from InitialCondition only when the earlier filter
                // was not a partial one.
                if (InitialCondition.PartialSelected == false) {
                    if (InitialCondition.Items != null)
                    {
                        // The ticks are read only when the saved item count is at least the number
                        // of system rows.
                        if (InitialCondition.Items.Count >= numStartItems)
                        {
                            isChecked = InitialCondition.Items.Contains(row.Key);
                        }
                    }
                }

                // The separator passed here controls only how the value is displayed; Value keeps
                // the raw key.
                this.m_dataList_Full.Add(new FilterItem(row.Key, isChecked, sep));

                // Splits the key into parts for the partial list.
                if (this.ColumnHeaderCell.FilterOptions.IsPartial() == true)
                {
                    // Replacing the separator with a null char turns a multi-char separator into a
                    // single split char, e.g. "a; b;;c" with ";" gives "a", " b", "c", empty
                    // pieces dropped.
                    var valuesOrigin = row.Key.Replace(sep, "\0").Split(new char[]{'\0'}, StringSplitOptions.RemoveEmptyEntries);
                    foreach (var valueOrigin in valuesOrigin)
                    {
                        // Parts are trimmed, and those left empty are skipped.
                        var value = valueOrigin.Trim();
                        if (value.Length > 0)
                        {
                            // The optional regex rewrites each part before it is compared, so
                            // spellings it maps together become one entry in the sorted set.
                            if (this.ColumnHeaderCell.PartialFilterNormalizeRegex != null) {
                                value = this.ColumnHeaderCell.PartialFilterNormalizeRegex.Replace(
                                    value, this.ColumnHeaderCell.PartialFilterNormalizeReplacement);
                            }

                            // Reset per part, since isChecked still holds the whole row's state.
                            isChecked = isChecked_Default;
                            // Parts take their ticks from InitialCondition only when the earlier
                            // filter was partial, mirroring the whole-value rule above.
                            if (InitialCondition.PartialSelected == true) {
                                if (InitialCondition.Items != null)
                                {
                                    if (InitialCondition.Items.Count >= numStartItems)
                                    {
                                        isChecked = InitialCondition.Items.Contains(value);
                                    }
                                }
                            }

                            // Adding a part that is already in the set leaves the earlier item in
                            // place.
                            partialList.Add(new FilterItem(value, isChecked));
                        }
                    }
                }
            }

            // partial selection list
            this.m_dataList_Partial = partialList.ToList();
        }

        // ------------------------------------------------------------------

        private void Cleanup()
        {
            // Cancelling stops a running search so its result is thrown away when it returns.
            if (m_cts != null)
            {
                m_cts.Cancel();
                m_cts = null;
            }

            // A pending count update would otherwise fire after the lists are dropped.
            if (this.m_selCountUpdateTimer != null)
            {
                this.m_selCountUpdateTimer.Stop();
            }

            // Cached results point into the old lists, so they must go with them.
            this.m_filterCache.Clear();

            // A null m_dataList is what makes most handlers do nothing until InitData runs again.
            this.m_dataList = null;
            this.m_dataList_Full = null;
            this.m_dataList_Partial = null;
        }

        #endregion

        // ------------------------------------------------------------------

        #region  Private Method

        private void ReservationUpdateSelCount()
        {
            // Stopping then starting restarts the 50 ms wait, so only the last of many quick
            // checks leads to an update.
            if (this.m_selCountUpdateTimer != null)
            {
                this.m_selCountUpdateTimer.Stop();
                this.m_selCountUpdateTimer.Start();
            }
        }

        /// <summary>
        /// Stops first so the timer fires once per reservation.
        /// </summary>
        private void SelCountUpdateTimer_Tick(object sender, EventArgs e)
        {
            this.m_selCountUpdateTimer.Stop();
            this.UpdateSelCount();
        }

        /// <summary>
        /// async void: callers do not wait, and the list is refilled later on the UI thread once
        /// the search returns.
        /// </summary>
        private async void UpdateFilter(bool asyncMode = false)
        {
            // ------------------------------------------------------------------

           	if (m_cts != null)
           	{
				// Any search still running is cancelled, so only the newest call fills the list.
				m_cts.Cancel();
				m_cts = null;
           	}

            // Only asynchronous calls get a token source; synchronous calls leave m_cts null.
            CancellationTokenSource newCTS = null;
            if (asyncMode == true)
            {
	            newCTS = new CancellationTokenSource();
				m_cts = newCTS;
		    }

           	// ------------------------------------------------------------------

            using (var waitCursor = new BxWaitCursor(asyncMode ? Cursors.AppStarting : null))
            {
            	try {
					// The partial check box decides which of the two prepared lists is searched
					// and shown.
					var nextList = checkPartialFilter.Checked == false ? this.m_dataList_Full : this.m_dataList_Partial;
					List<FilterItem> filteredList = null;

					if (asyncMode == true) {
						// Control values are read on the UI thread here, since the task cannot
						// touch controls.
						var searchText = this.textSearch.Text;
						var partialChecked = this.checkPartialFilter.Checked;
						// The await returns to the UI thread, where the list box can be filled.
						filteredList = await Task.Run(() => {
							// The search text and partial state are read before the task starts; the
							// token is the one created for this call only.
							return this.UpdateFilter_Core(nextList, searchText, partialChecked, newCTS.Token);
						});
						// A search cancelled while the task ran is dropped here, before it can
						// overwrite a newer result.
						newCTS.Token.ThrowIfCancellationRequested();
					}
					else {
						// The synchronous path passes a token that never cancels.
						filteredList = this.UpdateFilter_Core(nextList, this.textSearch.Text, this.checkPartialFilter.Checked, default(CancellationToken));
					}
						
					// m_dataList switches to the chosen list only when a result was produced.
					if (filteredList != null) {
				        // Counts and OK use the whole chosen list, not just the rows the search
				        // left.
				        this.m_dataList = nextList;
		
				        // BeginUpdate and EndUpdate hold off redraws while the rows are refilled.
				        this.checkedListBox1.BeginUpdate();
				        this.checkedListBox1.Items.Clear();
			            foreach (var item in filteredList) {
			                // Each row is added with its stored tick, so ticks hidden by an
			                // earlier search come back.
			                this.checkedListBox1.Items.Add(item, item.Checked);
			            }
				        this.checkedListBox1.EndUpdate();
		            }

		            // Called directly since no check events were raised while filling.
		            this.UpdateSelCount();
		
		            // Selecting the first row gives the keyboard a starting point.
		            if (this.checkedListBox1.Items.Count > 0) {
		                this.checkedListBox1.SelectedIndex = 0;
		            }
		        }
		        catch (OperationCanceledException) {
		        }
		        catch (AggregateException ex) {
		            // Cancellation raised inside the parallel query can arrive wrapped in
		            // AggregateException; this catch, like the one above, ends the call without
		            // touching the list.
		            foreach (var inner in ex.Flatten().InnerExceptions) {
		                var tce = inner as TaskCanceledException;
		                if (tce != null) {
						}
		            }
		        }
		        finally {
					// Clears m_cts only if no newer call has replaced it, so a newer search keeps
					// its token source.
					if (m_cts == newCTS) {
						m_cts = null;
					}
				}
	        }
        }

        /// <summary>
        /// Keeps the rows whose Display contains the text, ignoring case, e.g. "ab" over "Abc",
        /// "xyz", "cab" gives "Abc", "cab" in that order; empty text returns the list itself.
        /// </summary>
        private List<FilterItem> UpdateFilter_Core(List<FilterItem> dataList, string text, bool partial, CancellationToken ct)
        {
        	List<FilterItem> filteredList = null;

            // Runs on a worker thread in async mode, so it reads only its arguments and the cache.
            if (text.Length > 0)
            {
            	bool isPartialMatch;
            	var cacheSet = partial ? 1 : 0;
            	// A cached list found for this text becomes the starting point instead of the
            	// whole list.
            	var filterCachedList = this.m_filterCache.Find(text, out isPartialMatch, cacheSet);
            	if (filterCachedList == null) {
            		filterCachedList = dataList;
				}
				
                // AsOrdered keeps the source order, so the visible rows stay in list order.
                filteredList = filterCachedList
                    .AsParallel()
                    .AsOrdered()
                    .Where(row => { ct.ThrowIfCancellationRequested(); return row.Display.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0; })
                    .ToList();

                // A result is stored only when the cache had no partial match for this text.
                if (isPartialMatch == false) {
                	this.m_filterCache.Add(text, filteredList, cacheSet);
                }
            }
            else
            {
                filteredList = dataList;
            }
            
            return filteredList;
        }

        /// <summary>
        /// Updates OK, the select-all state, the AND/OR enablement, the count label and its
        /// tooltip.
        /// </summary>
        private void UpdateSelCount()
        {
            // Writing checkSelectAll.CheckState below raises its handler; the lock makes that
            // handler return instead of re-ticking rows.
            if (this.m_updateSelCount_Lock == true) return;
            if (this.m_dataList == null) return;

            try {
                this.m_updateSelCount_Lock = true;

	            // seled is a deferred query and runs again for each Count, Take, Skip and Join
	            // below.
	            var seled = this.m_dataList
	                .AsParallel()
	                .AsOrdered()
	                .Where(row => row.Checked == true)
	                .Select(row => row.Display);

	            // Selected counts cover the whole list, hidden rows included, while the select-all
	            // state uses only the visible rows, e.g. 10 rows with 3 ticked, searched down to 2
	            // ticked rows, show "3/10" and a ticked Select All.
	            int countSeled = seled.Count();
	            int countItems = this.m_dataList.Count;
	            int countChecked = this.checkedListBox1.CheckedItems.Count;
	            int countCheckedListView = this.checkedListBox1.Items.Count;

	            // OK stays disabled until at least one row anywhere in the list is ticked.
	            this.btnOk.Enabled = (countSeled > 0);
	            if (countChecked == 0) {
	                this.checkSelectAll.CheckState = CheckState.Unchecked;
	            }
	            else if (countChecked == countCheckedListView) {
	                this.checkSelectAll.CheckState = CheckState.Checked;
	            }
	            else {
	                this.checkSelectAll.CheckState = CheckState.Indeterminate;
	            }

	            this.comboPartialCond.Enabled = this.checkPartialFilter.Checked;
	            this.labelCount.Text = string.Format("{0}/{1}", countSeled, countItems);
	            // Over 40 selections the tooltip shows the first 20, "(...)" and the last 20, e.g.
	            // 50 selected gives rows 1 to 20 and Skip(30) gives rows 31 to 50.
	            if (countSeled > 40) {
	                this.toolTip1.SetToolTip(this.labelCount,
	                    string.Join("\r\n", seled.Take(20)) + "\r\n(...)\r\n" + string.Join("\r\n", seled.Skip(countSeled - 20)));
	            }
	            else if (countSeled > 0) {
	                this.toolTip1.SetToolTip(this.labelCount,
	                    string.Join("\r\n", seled));
	            }
	            else {
	                this.toolTip1.SetToolTip(this.labelCount,
	                    "");
	            }
	        }
            finally {
                this.m_updateSelCount_Lock = false;
            }
        }

        // ------------------------------------------------------------------

        private void ShowToolTip(MouseEventArgs e = null)
        {
            // Keeps the previous index so the tooltip is set only when the pointer moves onto
            // another row.
            int saveLastIndex = this.m_lastToolTipIndex;

			// Mouse event positions are already in list coordinates; otherwise the cursor's screen
			// position is mapped into the list.
			Point pos = (e != null) ? e.Location : this.checkedListBox1.PointToClient(Cursor.Position);
            this.m_lastToolTipIndex = this.checkedListBox1.IndexFromPoint(pos);

            // IndexFromPoint returns -1 off any row, and then the old tooltip stays.
            if ((this.m_lastToolTipIndex != saveLastIndex) && (this.m_lastToolTipIndex > -1))
            {
                var targetItem = (FilterItem) this.checkedListBox1.Items[this.m_lastToolTipIndex];
                // The tooltip shows the raw Value, while the row shows Display with control chars
                // replaced.
                this.toolTip1.SetToolTip(this.checkedListBox1, targetItem.Value);
            }
        }

        // ------------------------------------------------------------------

        public void ScrollCheckedList(bool direction, int lines)
        {
			// true moves the top row down by lines, false moves it up.
			this.checkedListBox1.TopIndex += direction ? lines : -lines;
		}

        #endregion

        // ------------------------------------------------------------------

        #region  Private Event Handler

        private void FilterListForm_Load(object sender, EventArgs e)
        {
            // Repeats designer settings and adds a horizontal scrollbar for long values.
            this.checkedListBox1.IntegralHeight = false;
            this.checkedListBox1.HorizontalScrollbar = true;
            this.checkedListBox1.CheckOnClick = true;

            // Owner drawing adds the yellow checked rows and grey non-matching rows painted by
            // checkedListBox1_DrawItem.
            this.checkedListBox1.DrawItem += checkedListBox1_DrawItem;
        }

        private void FilterListForm_Shown(object sender, EventArgs e)
        {
        }

        private void FilterListForm_VisibleChanged(object sender, EventArgs e)
        {
        }

        // ------------------------------------------------------------------

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Nothing to confirm before InitData or after Cleanup.
            if (this.m_dataList == null) return;

            // Counts use the whole current list, hidden rows included.
            bool isPartial = this.checkPartialFilter.Checked;

            var seled = this.m_dataList
                .AsParallel()
                .AsOrdered()
                .Where(row => row.Checked == true);

            // seled is deferred, so the loop further down runs the query again.
            int countSeled = seled.Count();
            int countItems = this.m_dataList.Count;

            // too many filter selected
            int filterMaxSelectCount = BxDataGridViewAFOptions.FilterMaxSelectCount;
            // Above the configured limit the user must answer Yes to go on; No is the default
            // button.
            if (countSeled > filterMaxSelectCount)
            {
            	string message = string.Format(
            	    Trns.Get("$AlbeTix.DataGridViewAF.Msg.TooManyFilterSelected,Too many filter item has been selected. Performance of filtering will dramatically slow. Please the number of filter item be {0} or less.\r\nDo you wish to continue?"),
					filterMaxSelectCount);
            	DialogResult ret = BxMessageBox.Show(this, message, Application.ProductName,
            		MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
            	if (ret != DialogResult.Yes) {
            		return;
            	}
            }

            // nothing has been selected
            if (countSeled == 0) return;

            // ------------------------

            this.FilterCondition.Clear();

            // The AND/OR choice is stored only for partial filters; Clear sets the rest.
            this.FilterCondition.PartialSelected = isPartial;
            if (isPartial) {
                if (this.comboPartialCond.SelectedIndex == 1) {
                    this.FilterCondition.PartialAnd = true;
                } else {
                    this.FilterCondition.PartialAnd = false;
                }
            }
			// Everything ticked on the full list means no filter, so the type is None.
			if ((isPartial == false && countSeled == countItems)
			|| (countSeled == 0))
            {
                this.FilterCondition.Type = BxDataGridViewAFFilterType.None;
            }
			else
            if ((FiltersWithBlanks == true && isPartial == false) && countItems > 1 && countSeled == 1 && m_dataList[0].Checked == true)
            {
                this.FilterCondition.Type = BxDataGridViewAFFilterType.Blanks;
            }
			else
            if ((FiltersWithBlanks == true && isPartial == false) && countItems > 1 && countSeled == countItems - 1 && m_dataList[0].Checked == false)
            {
                this.FilterCondition.Type = BxDataGridViewAFFilterType.NonBlanks;
            }
            else
            {
                // Any other mix lists the ticked values; the blanks row is recorded as a flag
                // instead of a value.
                this.FilterCondition.Type = BxDataGridViewAFFilterType.Selected;

                // seled items
                foreach (var row in seled)
                {
                    // SysValue marks the blanks row, so its translated label never enters Items.
                    if (FiltersWithBlanks == true && isPartial == false && row.SysValue == true)
                    {
                        this.FilterCondition.ItemsWithBlanks = true;
                    }
                    else
                    {
                        this.FilterCondition.Items.Add(row.Value);
                    }
                }
            }
            
            // Lists and cache are dropped before the event, so handlers fired while the menu
            // closes find m_dataList null and return.
            this.Cleanup();

            // The parent ContextMenuStrip is closed here only when a FilterChanged handler is
            // attached.
            if (this.FilterChanged != null) {
                this.FilterChanged(this, new EventArgs());
                ((this.Parent as ContextMenuStrip)).Close(ToolStripDropDownCloseReason.ItemClicked);
            }
        }

        /// <summary>
        /// Drops the lists without touching FilterCondition, then closes the parent menu.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Cleanup();
			((this.Parent as ContextMenuStrip)).Close(ToolStripDropDownCloseReason.CloseCalled);
        }

        /// <summary>
        /// Ticks or unticks every visible row to match Select All; the indeterminate state, set by
        /// UpdateSelCount, changes nothing.
        /// </summary>
        private void checkSelectAll_CheckStateChanged(object sender, EventArgs e)
        {
            // Returns while UpdateSelCount is writing the state, which would otherwise re-tick
            // rows.
            if (this.m_checkSelectAll_CheckStateChanged_Lock == true) return;
            if (this.m_updateSelCount_Lock == true) return;
            if (this.m_dataList == null) return;

            if (this.checkSelectAll.CheckState != CheckState.Indeterminate)
            {
                using (new BxWaitCursor())
                {
                    try {
                        this.checkedListBox1.BeginUpdate();
                        
                        for (int i = 0; i < this.checkedListBox1.Items.Count; i++)
                        {
                            // Only rows whose state differs are set, so fewer ItemCheck events are
                            // raised.
                            var chk = this.checkedListBox1.GetItemChecked(i);
                            if (chk != this.checkSelectAll.Checked)
                            {
                                // Each change raises ItemCheck, which stores the tick in the row's
                                // FilterItem and restarts the count timer.
                                this.checkedListBox1.SetItemChecked(i, this.checkSelectAll.Checked);
                            }
                        }

                        // Immediate refresh; the timer started by ItemCheck later refreshes once
                        // more.
                        this.UpdateSelCount();
                    }
                    finally {
                        this.checkedListBox1.EndUpdate();
                        // Clears the guard on every path out.
                        this.m_checkSelectAll_CheckStateChanged_Lock = false;
                    }
                }
            }
        }

        /// <summary>
        /// Switching between whole values and parts unticks everything first, since ticks on one
        /// list have no meaning on the other.
        /// </summary>
        private void checkPartialSelect_CheckStateChanged(object sender, EventArgs e)
        {
            if (this.m_dataList == null) return;

            using (new BxWaitCursor())
            {
            	try {
					this.checkedListBox1.BeginUpdate();

					// Unticks the list being left; each row is touched by one thread.
					this.m_dataList
						.AsParallel()
						.Where(row => row.Checked == true)
						.ForAll(row => row.Checked = false);

					// The synchronous call shows the other list straight away.
					this.UpdateFilter();
				}
				finally {
					this.checkedListBox1.EndUpdate();
				}
            }
        }

        // ------------------------------------------------------------------

        private void checkedListBox1_DoubleClick(object sender, EventArgs e)
        {
            // Needs a selected row to act on.
            if (this.m_dataList == null) return;
           	if (this.checkedListBox1.SelectedIndex < 0) return;
            
			// This raises the select-all handler, which unticks all visible rows before the
			// ForEach below.
			this.checkSelectAll.CheckState = CheckState.Unchecked;
			// Items hidden by the search are unticked as well, so the double-clicked item is the
			// only choice.
			this.m_dataList.ForEach(row => row.Checked = false);
            ((FilterItem) this.checkedListBox1.Items[this.checkedListBox1.SelectedIndex]).Checked = true;
			// The FilterItem was set directly, so counts are refreshed by hand before OK reads
			// them.
			this.UpdateSelCount();
            // Confirms at once, so a double click filters on that one value.
            this.btnOk_Click(sender, e);
        }

        private void checkedListBox1_MouseMove(object sender, MouseEventArgs e)
        {
            // Moving the pointer over the rows updates the tooltip when it crosses onto another
            // row.
            this.ShowToolTip(e);
        }

        private void checkedListBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Keyboard or search selection can move rows under a still pointer.
            this.ShowToolTip(null);

        }
        /// <summary>
        /// Enter confirms the same way as the OK button and is marked handled.
        /// </summary>
        private void checkedListBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r') {
                btnOk_Click(sender, e);
                e.Handled = true;
            }
        }

        /// <summary>
        /// ItemCheck fires before the list box applies the new state, so NewValue is stored in the
        /// FilterItem and the counts are deferred to the timer.
        /// </summary>
        private void checkedListBox1_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Checks made while the list is rebuilt after Cleanup are ignored.
            if (this.m_dataList == null) return;

            if (e.Index >= 0)
            {
                ((FilterItem) this.checkedListBox1.Items[e.Index]).Checked = (e.NewValue == CheckState.Checked);
            }

            // Running the count now would read the old CheckedItems.
            this.ReservationUpdateSelCount();
        }

        // ------------------------------------------------------------------

        private void textSearch_StartSearch(object sender, EventArgs e)
        {
            // A search before InitData or after Cleanup has no list to act on.
            if (this.m_dataList == null) return;

            // Narrowing mode hides non-matching rows through the asynchronous filter; otherwise
            // all rows stay.
            if (BxDataGridViewAFOptions.AllowFilterListNarrowing == true)
            {
				this.UpdateFilter(true);
			}
			else
			{
				// Redraws so DrawItem greys the rows that do not match.
				this.checkedListBox1.Invalidate();
				if (this.textSearch.Text.Length > 0)
				{
					// Selects the first matching row, ignoring case, leaving the selection as it
					// was when none matches.
					for (int i = 0; i < this.checkedListBox1.Items.Count; i++)
					{
						if (this.checkedListBox1.Items[i].ToString().IndexOf(textSearch.Text, StringComparison.OrdinalIgnoreCase) >= 0)
						{
							this.checkedListBox1.SelectedIndex = i;
							break;
						}
					}
				}
			}
        }

        /// <summary>
        /// Searches start from the StartSearch event instead of each text change.
        /// </summary>
        private void textSearch_TextChanged(object sender, EventArgs e)
        {
        }

        // ------------------------------------------------------------------

        private void checkedListBox1_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Draws one row: background by state, a check box glyph, then the text to its right.
            if (e.Index >= 0)
            {
            	// Draw calls can come while the list is empty, e.g. during a refill.
            	if (this.checkedListBox1.Items.Count == 0) return;
                // The glyph size centres it in the row, e.g. row height 17 and glyph width 13 give
                // an inset of 2.
                var cbSize = CheckBoxRenderer.GetGlyphSize(e.Graphics, System.Windows.Forms.VisualStyles.CheckBoxState.MixedNormal);
                var glyphInset = (e.Bounds.Height - cbSize.Width) / 2;
                // The tick comes from the list box state, which matches FilterItem.Checked after
                // ItemCheck.
                bool check = checkedListBox1.GetItemChecked(e.Index);
                string listStr = checkedListBox1.Items[e.Index].ToString();
				bool isSearchUnmatched = false;
				// Greying applies only when non-matching rows stay visible.
				if (BxDataGridViewAFOptions.AllowFilterListNarrowing == false)
				{
					if (this.textSearch.Text.Length > 0 && listStr.IndexOf(textSearch.Text, StringComparison.OrdinalIgnoreCase) < 0) {
						isSearchUnmatched = true;
					}
				}
                var state = e.State;

				// Selected rows keep the normal selection look even when they do not match.
				if (isSearchUnmatched == true && state.HasFlag(DrawItemState.Selected) == false)
                {
                    // Grey marks rows that do not match the search.
                    using (Brush brush = new SolidBrush(SystemColors.Control))
                    {
                        e.Graphics.FillRectangle(brush, e.Bounds);
                    }
                }
                else if (check == true && state.HasFlag(DrawItemState.Selected) == false)
                {
                    // Light yellow marks ticked rows.
                    using (Brush brush = new SolidBrush(Color.LightYellow))
                    {
                        e.Graphics.FillRectangle(brush, e.Bounds);
                    }
                }
                else
                {
                    // Selected and plain rows use the default background and focus rectangle.
                    e.DrawBackground();
                    e.DrawFocusRectangle();
                }

                // The glyph's x is the inset alone, not added to the row's left edge.
                CheckBoxRenderer.DrawCheckBox(e.Graphics, new Point(glyphInset, e.Bounds.Top + glyphInset), check ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal);
                // Text is centred vertically and starts one row height in from the left, past the
                // glyph.
                var stringFormat = new StringFormat() { LineAlignment = StringAlignment.Center };
                using (var sf = stringFormat)
                {
                    using (var brush = new SolidBrush(e.ForeColor))
                    {
                        e.Graphics.DrawString(listStr, e.Font, brush, new Rectangle(e.Bounds.Height, e.Bounds.Top, e.Bounds.Width - e.Bounds.Height, e.Bounds.Height), sf);
                    }
                }
            }
        }
        
        /// <summary>
        /// Turns a slider tick into pixels, e.g. min 200, step 50, tick 3 gives 350.
        /// </summary>
        private int CalcMenuWidth(int tickValue)
        {
            return this.MinimumSize.Width + (tickValue * m_menuWidthStep);
		}

        private void tbMenuWidth_ValueChanged(object sender, EventArgs e)
        {
            // Stores the width on the header cell, so InitData opens the next menu at this width.
            this.ColumnHeaderCell.FilterMenuWidth = this.CalcMenuWidth(this.tbMenuWidth.Value);
            this.Width = this.ColumnHeaderCell.FilterMenuWidth;
            // The tooltip shows the width in pixels.
            this.toolTip1.SetToolTip(this.tbMenuWidth, this.Width.ToString());

            if (this.MenuWidthChanged != null) {
                this.MenuWidthChanged(this, e);
            }
        }

        // ------------------------------------------------------------------

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref Message m)
        {
            // The two messages handled here refresh the list tooltip from the cursor position
            // before the normal processing.
            switch (m.Msg)
            {
                case 0x0114:
                    this.ShowToolTip(null);
                    break;

                case 0x0115:
                    this.ShowToolTip(null);
                    break;
            }

            base.WndProc(ref m);
        }

        #endregion

        // ------------------------------------------------------------------

        #region  Class FilterItem

        private class FilterItem
        {
            /// <summary>
            /// Raw text used for the filter condition, the tooltip and sorting.
            /// </summary>
            public string Value { get; private set; }
            /// <summary>
            /// Text shown in the list and searched; control chars are replaced.
            /// </summary>
            public string Display { get; private set; }
            /// <summary>
            /// The tick of record; UpdateFilter reloads it into the list box, so ticks on hidden
            /// rows are kept.
            /// </summary>
            public bool Checked { get; set; }
            /// <summary>
            /// True only for the blanks row added by InitDataTable.
            /// </summary>
            public bool SysValue { get; set; }

            /// <summary>
            /// Builds Display from Value: a separator holding a control char becomes ", ", then any
            /// char below 0x20 becomes a space, e.g. "A\nB" with "\n" gives "A, B" and "A\tB" with
            /// no separator gives "A B".
            /// </summary>
            public FilterItem(string value, bool isChecked, string separator = null, bool sysValue = false)
            {
                this.Value = value;
                this.Checked = isChecked;
                this.SysValue = sysValue;

                var sb = new StringBuilder(this.Value);
                if (separator != null)
                {
           			// A separator made of printable chars stays as it is in the display.
           			if (separator.Any(ch => ch < 0x20)) {
						sb.Replace(separator, ", ");
					}
                }
				for (int i = 0; i < sb.Length; i++) {
					if (sb[i] < 0x20) {
						sb[i] = (char) 0x20;
					}
				}
                this.Display = sb.ToString();
            }

            /// <summary>
            /// The list box shows and draws this text.
            /// </summary>
            public override string ToString()
            {
                return this.Display;
            }
        }

        // ------------------------------------------------------------------

        private class FilterItemValueComparar : IComparer<FilterItem>
        {
            /// <summary>
            /// Orders by Value with string.CompareTo, which is culture-aware; a result of 0 is what
            /// makes the SortedSet drop a repeated part.
            /// </summary>
            public int Compare(FilterItem x, FilterItem y)
            {
                return x.Value.CompareTo(y.Value);
            }
        }

        // ------------------------------------------------------------------

        #endregion
    }
}
