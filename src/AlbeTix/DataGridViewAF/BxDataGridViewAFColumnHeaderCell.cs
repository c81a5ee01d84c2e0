using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using AlbeTix.Misc;

namespace AlbeTix.DataGridViewAF
{
	/// <summary>
	/// Column header cell with a drop-down filter button and automatic sorting. The filters of all
	/// columns of a grid are combined into the row filter of its BindingSource or DataView.
	/// </summary>
	public class BxDataGridViewAFColumnHeaderCell : DataGridViewColumnHeaderCell
	{
		#region Property

		public BxDataGridViewAFFilterOptions FilterOptions { get; set; }
		public int FilterMenuWidth { get; set; }
		public bool FilteringEnabled { get; set; }
		public bool AutomaticSortingEnabled { get; set; }
		public BxDataGridViewAFSortArrowType SortArrowType { get; set; }
		public string SortArrowAscending { get; set; }
		public string SortArrowDescending { get; set; }
		public string PartialFilterSeparator { get; set; }
		public BxDataGridViewAFPartialFilterMatchingMode PartialFilterMatchingMode { get; set; }
		public string PartialFilterNormalizePattern { get; private set; }
		public string PartialFilterNormalizeReplacement { get; private set; }
		public Regex PartialFilterNormalizeRegex { get; private set; }
		public BxDataGridViewAFBuildSqlHandler EventBuildSqlPartialFilterExactMatch { get; set; }

		#endregion

		#region Local Variable

		private BxDataGridViewAFFilterCondition m_filterCond = new BxDataGridViewAFFilterCondition();
		// The grid whose header click event is hooked, kept to unhook it when the cell moves.
		private DataGridView m_dataGridView = null;

		#endregion

		#region Public Method

		public BxDataGridViewAFColumnHeaderCell()
		{
			// Start from the process-wide defaults, so options set before the columns are
			// created apply to every new column.
			FilterOptions = BxDataGridViewAFFilterOptions.Default;
			FilterMenuWidth = BxDataGridViewAFOptions.DefaultFilterFormWidth;
			FilteringEnabled = true;
			AutomaticSortingEnabled = true;
			SortArrowType = BxDataGridViewAFOptions.DefaultSortArrowType;
			SortArrowAscending = BxDataGridViewAFOptions.DefaultSortArrowAscending;
			SortArrowDescending = BxDataGridViewAFOptions.DefaultSortArrowDescending;
			PartialFilterSeparator = BxDataGridViewAFOptions.DefaultPartialFilterSeparator;
			PartialFilterMatchingMode = BxDataGridViewAFPartialFilterMatchingMode.ExactMatch;
			PartialFilterNormalizePattern = "";
			PartialFilterNormalizeReplacement = "";
		}

		public Regex SetPartialFilterNormalizePattern(string pattern, string replacement, RegexOptions regOpts)
		{
			PartialFilterNormalizePattern = pattern;
			PartialFilterNormalizeReplacement = replacement;
			PartialFilterNormalizeRegex = string.IsNullOrEmpty(pattern) ? null : new Regex(pattern, regOpts);
			return PartialFilterNormalizeRegex;
		}

		/// <summary>
		/// Keeps a copy of the condition and applies the filters of all columns to the grid.
		/// </summary>
		public void SetFilterCondition(BxDataGridViewAFFilterCondition filterCond)
		{
			m_filterCond = new BxDataGridViewAFFilterCondition(filterCond);
			if (DataGridView != null)
			{
				ApplyFilter(DataGridView);
			}
		}

		/// <summary>
		/// Opens the filter menu under the header, with the sort items and the value list.
		/// </summary>
		public void ShowFilterMenu()
		{
			if (DataGridView == null || FilteringEnabled == false) return;
			DataView view = GetDataView(DataGridView);
			if (view == null) return;

			bool withBlanks;
			BxFilterListForm form = new FilterListForm();
			form.ColumnHeaderCell = this;
			form.FilterItems = GetFilterItems(view.Table, out withBlanks);
			form.FiltersWithBlanks = withBlanks;
			form.InitialCondition = new BxDataGridViewAFFilterCondition(m_filterCond);
			form.InitData();
			// A form that is not top level stays hidden until it is shown; the host places it.
			form.Show();

			ContextMenuStrip menu = new FilterMenu();
			AddSortMenuItems(menu);
			ToolStripControlHost host = new ToolStripControlHost(form);
			host.AutoSize = false;
			host.Margin = Padding.Empty;
			// Mono sizes the host from the form's preferred size; top-left keeps the form inside it.
			host.ControlAlign = ContentAlignment.TopLeft;
			host.Size = form.Size;
			menu.Items.Add(host);

			form.FilterChanged += (s, e) => SetFilterCondition(form.FilterCondition);
			form.MenuWidthChanged += (s, e) => host.Size = form.Size;
			// The menu takes the wheel while it is open; it is passed on to the value list.
			menu.MouseWheel += (s, e) => form.ScrollCheckedList(e.Delta < 0, SystemInformation.MouseWheelScrollLines);
			menu.Closing += (s, e) =>
			{
				if (e.CloseReason == ToolStripDropDownCloseReason.Keyboard && BxDataGridViewAFOptions.AllowAltKeyMenuClose == false && (Control.ModifierKeys & Keys.Alt) != 0)
				{
					e.Cancel = true;
				}
			};
			// Disposed after the close has finished; this also disposes the hosted form. The focus
			// goes back to the grid, as Mono leaves it on the closed drop-down.
			DataGridView grid = DataGridView;
			menu.Closed += (s, e) =>
			{
				grid.Focus();
				grid.BeginInvoke(new MethodInvoker(menu.Dispose));
			};

			Rectangle rect = grid.GetCellDisplayRectangle(ColumnIndex, -1, false);
			menu.Show(grid, new Point(rect.Left, rect.Bottom));
		}

		/// <summary>
		/// Removes the filters of all columns of the grid.
		/// </summary>
		public static void RemoveFilter(DataGridView dataGridView)
		{
			foreach (BxDataGridViewAFColumnHeaderCell cell in GetHeaderCells(dataGridView))
			{
				cell.m_filterCond.Clear();
			}
			ApplyFilter(dataGridView);
		}

		/// <summary>
		/// Gets "shown / total" rows while any column is filtered, or "" otherwise.
		/// </summary>
		public static string GetFilterStatus(DataGridView dataGridView)
		{
			DataView view = GetDataView(dataGridView);
			if (view == null || GetIsFiltered(dataGridView) == false) return "";
			return Trns.GetFormat("$AlbeTix.DataGridViewAF.Msg.FilterStatus,{0} of {1} records found", view.Count, view.Table.Rows.Count);
		}

		public static bool GetIsFiltered(DataGridView dataGridView)
		{
			return GetHeaderCells(dataGridView).Any(cell => cell.m_filterCond.Type != BxDataGridViewAFFilterType.None);
		}

		public static void InvalidateHeaderCells(DataGridView dataGridView)
		{
			if (dataGridView.ColumnHeadersVisible)
			{
				dataGridView.Invalidate(new Rectangle(0, 0, dataGridView.Width, dataGridView.ColumnHeadersHeight));
			}
		}

		#endregion

		#region Protected Method

		protected override void OnDataGridViewChanged()
		{
			// The header click is taken from the grid's event: not every WinForms implementation
			// passes header mouse events on to the header cell.
			if (m_dataGridView != null)
			{
				m_dataGridView.ColumnHeaderMouseClick -= DataGridView_ColumnHeaderMouseClick;
			}
			m_dataGridView = DataGridView;
			if (m_dataGridView != null)
			{
				m_dataGridView.ColumnHeaderMouseClick += DataGridView_ColumnHeaderMouseClick;
			}
			base.OnDataGridViewChanged();
		}

		protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
		{
			// The base paints only background and border. Text, sort arrow and button are drawn
			// here, so the base's own sort glyph never overlaps the button.
			base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle,
				paintParts & ~(DataGridViewPaintParts.ContentForeground | DataGridViewPaintParts.ContentBackground));
			if ((paintParts & DataGridViewPaintParts.ContentForeground) == 0) return;

			Color foreColor = (cellState & DataGridViewElementStates.Selected) != 0 ? cellStyle.SelectionForeColor : cellStyle.ForeColor;
			Rectangle textRect = new Rectangle(cellBounds.Left + 3, cellBounds.Top, cellBounds.Width - 6, cellBounds.Height);
			if (FilteringEnabled)
			{
				Rectangle button = GetDropDownButtonBounds(cellBounds.Size);
				button.Offset(cellBounds.Location);
				DrawDropDownButton(graphics, button);
				textRect.Width = button.Left - textRect.Left - 2;
			}

			string text = Convert.ToString(formattedValue);
			SortOrder sortOrder = GetSortOrder();
			if (sortOrder != SortOrder.None)
			{
				bool asc = sortOrder == SortOrder.Ascending;
				switch (SortArrowType)
				{
					case BxDataGridViewAFSortArrowType.LeftText:
						text = (asc ? SortArrowAscending : SortArrowDescending) + " " + text;
						break;
					case BxDataGridViewAFSortArrowType.RightText:
						text = text + " " + (asc ? SortArrowAscending : SortArrowDescending);
						break;
					case BxDataGridViewAFSortArrowType.Default:
						// A small triangle at the right end of the text area, pointing up when
						// ascending.
						int x = textRect.Right - 5, y = textRect.Top + textRect.Height / 2;
						using (Brush brush = new SolidBrush(foreColor))
						{
							graphics.FillPolygon(brush, asc
								? new Point[] { new Point(x - 4, y + 2), new Point(x + 4, y + 2), new Point(x, y - 2) }
								: new Point[] { new Point(x - 4, y - 2), new Point(x + 4, y - 2), new Point(x, y + 2) });
						}
						textRect.Width -= 12;
						break;
				}
			}
			TextRenderer.DrawText(graphics, text, cellStyle.Font, textRect, foreColor,
				TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix);
		}

		#endregion

		#region Private Method

		/// <summary>
		/// This column's sort as the bound list has it: Mono's grid keeps the glyph when the
		/// binding source drops its sort.
		/// </summary>
		private SortOrder GetSortOrder()
		{
			IBindingList list = DataGridView == null ? null : DataGridView.DataSource as IBindingList;
			if (list == null) return SortGlyphDirection;
			if (list.IsSorted == false || list.SortProperty == null || list.SortProperty.Name != OwningColumn.DataPropertyName) return SortOrder.None;
			return list.SortDirection == ListSortDirection.Ascending ? SortOrder.Ascending : SortOrder.Descending;
		}

		private void DataGridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			if (e.ColumnIndex != ColumnIndex || e.Button != MouseButtons.Left) return;

			// The event location is relative to the cell.
			if (FilteringEnabled && GetDropDownButtonBounds(new Size(OwningColumn.Width, DataGridView.ColumnHeadersHeight)).Contains(e.Location))
			{
				ShowFilterMenu();
			}
			else if (AutomaticSortingEnabled && OwningColumn.SortMode != DataGridViewColumnSortMode.NotSortable)
			{
				SortByColumn(OwningColumn);
			}
		}

		/// <summary>
		/// Sorts ascending, or descending when the column is already sorted ascending.
		/// </summary>
		private static void SortByColumn(DataGridViewColumn column)
		{
			DataGridView grid = column.DataGridView;
			bool desc = grid.SortedColumn == column && grid.SortOrder == SortOrder.Ascending;
			grid.Sort(column, desc ? ListSortDirection.Descending : ListSortDirection.Ascending);
		}

		private void AddSortMenuItems(ContextMenuStrip menu)
		{
			if (AutomaticSortingEnabled == false || OwningColumn.SortMode == DataGridViewColumnSortMode.NotSortable) return;

			DataGridView grid = DataGridView;
			DataGridViewColumn column = OwningColumn;
			menu.Items.Add(Trns.Get("$AlbeTix.DataGridViewAF.FilterMenu.SortAscending,Sort Ascending"), null, (s, e) => grid.Sort(column, ListSortDirection.Ascending));
			menu.Items.Add(Trns.Get("$AlbeTix.DataGridViewAF.FilterMenu.SortDescending,Sort Descending"), null, (s, e) => grid.Sort(column, ListSortDirection.Descending));

			// The visible columns, by position or by name; system columns only when they are not
			// treated as such.
			var columns = grid.Columns.Cast<DataGridViewColumn>()
				.Where(col => col.Visible && col.SortMode != DataGridViewColumnSortMode.NotSortable)
				.Where(col => BxDataGridViewAFOptions.UseSystemColumn == false || col.Name.StartsWith(BxDataGridViewAFOptions.SystemColumnNamePrefix) == false);
			columns = BxDataGridViewAFOptions.SortHeaderMenuColumnsList ? columns.OrderBy(col => col.HeaderText) : columns.OrderBy(col => col.DisplayIndex);
			ToolStripMenuItem sortBy = new ToolStripMenuItem(Trns.Get("$AlbeTix.DataGridViewAF.FilterMenu.SortByColumn,Sort by Column"));
			foreach (DataGridViewColumn col in columns)
			{
				DataGridViewColumn target = col;
				((ToolStripMenuItem)sortBy.DropDownItems.Add(col.HeaderText, null, (s, e) => SortByColumn(target))).Checked = (grid.SortedColumn == col);
			}
			menu.Items.Add(sortBy);
			menu.Items.Add(new ToolStripSeparator());
		}

		/// <summary>
		/// Distinct non-blank values of this column, in order, among the rows left by the filters
		/// of the other columns. withBlanks tells whether blank values are among them.
		/// </summary>
		private Dictionary<string, string> GetFilterItems(DataTable table, out bool withBlanks)
		{
			string prop = OwningColumn.DataPropertyName;
			DataView rows = new DataView(table, BuildRowFilter(DataGridView, table, this), null, DataViewRowState.CurrentRows);
			List<object> values = rows.Cast<DataRowView>().Select(row => row[prop]).ToList();
			withBlanks = values.Any(val => Convert.ToString(val).Length == 0);
			return values.Where(val => Convert.ToString(val).Length > 0)
				.OrderBy(val => val)
				.Select(val => val.ToString())
				.Distinct()
				.ToDictionary(val => val, val => val);
		}

		/// <summary>
		/// This column's part of the row filter, or null when it is not filtered.
		/// </summary>
		private string BuildFilterSql(DataTable table)
		{
			string prop = OwningColumn.DataPropertyName;
			// Values are compared as text, as they appear in the value list.
			string col = table.Columns[prop].DataType == typeof(string) ? "[" + prop + "]" : "CONVERT([" + prop + "], 'System.String')";
			string blanks = "ISNULL(" + col + ", '') = ''";
			switch (m_filterCond.Type)
			{
				case BxDataGridViewAFFilterType.Blanks:
					return blanks;
				case BxDataGridViewAFFilterType.NonBlanks:
					return "NOT (" + blanks + ")";
				case BxDataGridViewAFFilterType.FindText:
					return col + " LIKE '*" + BxDataGridViewAFUtil.EscapeSqlLike(m_filterCond.Text) + "*'";
				case BxDataGridViewAFFilterType.Selected:
					if (m_filterCond.PartialSelected)
					{
						return string.Join(m_filterCond.PartialAnd ? " AND " : " OR ",
							m_filterCond.Items.Select(item => "(" + BuildPartialFilterSql(col, prop, item) + ")"));
					}
					List<string> terms = new List<string>();
					if (m_filterCond.Items.Count > 0)
					{
						terms.Add(col + " IN (" + string.Join(", ", m_filterCond.Items.Select(item => "'" + BxDataGridViewAFUtil.EscapeSqlValue(item) + "'")) + ")");
					}
					if (m_filterCond.ItemsWithBlanks)
					{
						terms.Add(blanks);
					}
					return string.Join(" OR ", terms);
			}
			return null;
		}

		private string BuildPartialFilterSql(string col, string prop, string value)
		{
			if (PartialFilterMatchingMode == BxDataGridViewAFPartialFilterMatchingMode.PartialMatch)
			{
				return col + " LIKE '*" + BxDataGridViewAFUtil.EscapeSqlLike(value) + "*'";
			}
			if (EventBuildSqlPartialFilterExactMatch != null)
			{
				return EventBuildSqlPartialFilterExactMatch(this, prop, value);
			}
			// The value is the whole cell, or one of its separated parts at the start, in the
			// middle or at the end.
			string sep = PartialFilterSeparator;
			return string.Format("{0} = '{1}' OR {0} LIKE '{2}*' OR {0} LIKE '*{3}*' OR {0} LIKE '*{4}'", col,
				BxDataGridViewAFUtil.EscapeSqlValue(value),
				BxDataGridViewAFUtil.EscapeSqlLike(value + sep),
				BxDataGridViewAFUtil.EscapeSqlLike(sep + value + sep),
				BxDataGridViewAFUtil.EscapeSqlLike(sep + value));
		}

		/// <summary>
		/// The filters of all filtered columns joined with AND, leaving out one cell if given.
		/// </summary>
		private static string BuildRowFilter(DataGridView grid, DataTable table, BxDataGridViewAFColumnHeaderCell except)
		{
			return string.Join(" AND ", GetHeaderCells(grid)
				.Where(cell => cell != except)
				.Select(cell => cell.BuildFilterSql(table))
				.Where(sql => string.IsNullOrEmpty(sql) == false)
				.Select(sql => "(" + sql + ")"));
		}

		private static void ApplyFilter(DataGridView grid)
		{
			IBindingListView list = grid.DataSource as IBindingListView;
			DataView view = GetDataView(grid);
			if (list != null && view != null)
			{
				string filter = BuildRowFilter(grid, view.Table, null);
				list.Filter = filter.Length > 0 ? filter : null;
			}
			InvalidateHeaderCells(grid);
		}

		private static DataView GetDataView(DataGridView grid)
		{
			BindingSource source = grid.DataSource as BindingSource;
			return (source != null ? source.List : grid.DataSource) as DataView;
		}

		private static IEnumerable<BxDataGridViewAFColumnHeaderCell> GetHeaderCells(DataGridView grid)
		{
			return grid.Columns.Cast<DataGridViewColumn>()
				.Select(col => col.HeaderCell as BxDataGridViewAFColumnHeaderCell)
				.Where(cell => cell != null);
		}

		/// <summary>
		/// Button bounds relative to the cell: a square at the right edge, centered vertically.
		/// </summary>
		private static Rectangle GetDropDownButtonBounds(Size cellSize)
		{
			int size = Math.Min(16, cellSize.Height - 4);
			return new Rectangle(cellSize.Width - size - 3, (cellSize.Height - size) / 2, size, size);
		}

		/// <summary>
		/// Draws the button with a down arrow, or with a funnel while this column is filtered.
		/// </summary>
		private void DrawDropDownButton(Graphics graphics, Rectangle rect)
		{
			ControlPaint.DrawButton(graphics, rect, ButtonState.Normal);
			int x = rect.Left + rect.Width / 2, y = rect.Top + rect.Height / 2;
			Point[] glyph = m_filterCond.Type != BxDataGridViewAFFilterType.None
				? new Point[] { new Point(x - 4, y - 4), new Point(x + 4, y - 4), new Point(x + 1, y), new Point(x + 1, y + 4), new Point(x - 1, y + 4), new Point(x - 1, y) }
				: new Point[] { new Point(x - 4, y - 2), new Point(x + 4, y - 2), new Point(x, y + 2) };
			graphics.FillPolygon(SystemBrushes.ControlText, glyph);
		}

		#endregion

		#region Filter Menu

		/// <summary>
		/// The drop-down of the filter menu. Under Mono, a drop-down closed by Close(), as the
		/// hosted form closes it, keeps the keyboard, and the message loop sends it the next
		/// input; its dismissal, which Escape starts, gives the keyboard back.
		/// </summary>
		private sealed class FilterMenu : ContextMenuStrip
		{
			protected override void OnClosed(ToolStripDropDownClosedEventArgs e)
			{
				ProcessDialogKey(Keys.Escape);
				base.OnClosed(e);
			}
		}

		/// <summary>
		/// The hosted form. Under Mono a form offers its command keys to every menu item with
		/// shortcut keys, which casts the top-level window of the key's control to a form; in the
		/// drop-down that window is the drop-down. No shortcut applies in the drop-down.
		/// </summary>
		private sealed class FilterListForm : BxFilterListForm
		{
			protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
			{
				return false;
			}
		}

		#endregion
	}
}
