using System;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace AlbeTix.DataGridViewAF
{
	/// <summary>
	/// Column class with autofilter and automatic sorting functionality.
	/// </summary>
	public class BxDataGridViewAFTextBoxColumn : DataGridViewTextBoxColumn
	{
		/// <summary>
		/// Constructor initializes DefaultHeaderCellType to BxDataGridViewAFColumnHeaderCell
		/// and sets SortMode to Programmatic.
		/// </summary>
		public BxDataGridViewAFTextBoxColumn()
		{
			// The header cell type has to be set before anything reads HeaderCell. Every wrapper
			// property below casts HeaderCell to BxDataGridViewAFColumnHeaderCell, and that cast
			// throws if a plain header cell was created first.
			base.DefaultHeaderCellType = typeof(BxDataGridViewAFColumnHeaderCell);
			// Mono creates a plain header cell in the base constructor and never reads
			// DefaultHeaderCellType, so the cell is also set directly.
			HeaderCell = new BxDataGridViewAFColumnHeaderCell();
			// This goes through the new SortMode setter, so it runs the same Automatic check.
			// Programmatic lets the header cell decide when and how to sort.
			SortMode = DataGridViewColumnSortMode.Programmatic;
		}

		///<summary>
		/// The HeaderCell used to represent this column by default. (Hidden)
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Type DefaultHeaderCellType
		{
			// This hides the base property with a read-only one that always reports the custom
			// header cell type. The constructor writes through base, so callers cannot replace the
			// type through this column.
			get { return typeof(BxDataGridViewAFColumnHeaderCell); }
		}

		/// <summary>
		/// SortMode = Programmatic is always used to do, automatically or not, sorting on a BxDataGridViewAFTextBoxColumn (Hidden)
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		[DefaultValue(DataGridViewColumnSortMode.Programmatic)]
		public new DataGridViewColumnSortMode SortMode
		{
			get { return base.SortMode; }
			set
			{
				{
					if (value == DataGridViewColumnSortMode.Automatic)
					{
						// Automatic is rejected because the grid would then sort by itself on a
						// header click and bypass the header cell's own sorting. Programmatic and
						// NotSortable are accepted.
						throw new InvalidOperationException("Invalid SortMode");
					}
					base.SortMode = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating how the user is allowed to select a filter in the dropdown list (Hidden)
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		[DefaultValue(BxDataGridViewAFFilterOptions.None)]
		public BxDataGridViewAFFilterOptions FilterOptions
		{
			// All properties from here down forward to the header cell, which owns the state. If
			// HeaderCell is replaced with another type, every one of them throws
			// InvalidCastException.
			get { return ((BxDataGridViewAFColumnHeaderCell)HeaderCell).FilterOptions; }
			set { ((BxDataGridViewAFColumnHeaderCell)HeaderCell).FilterOptions = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the user may filter on the contents of the column (Hidden)
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		[DefaultValue(true)]
		public bool FilteringEnabled
		{
			get { return ((BxDataGridViewAFColumnHeaderCell)HeaderCell).FilteringEnabled; }
			set { ((BxDataGridViewAFColumnHeaderCell)HeaderCell).FilteringEnabled = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the user may automatic sort on the contents of the column (Hidden)
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		[DefaultValue(true)]
		public bool AutomaticSortingEnabled
		{
			get { return ((BxDataGridViewAFColumnHeaderCell)HeaderCell).AutomaticSortingEnabled; }
			set { ((BxDataGridViewAFColumnHeaderCell)HeaderCell).AutomaticSortingEnabled = value; }
		}

		/// <summary>
		/// Gets or sets a value which is used to separate filter strings. Only relevant if FilterOptions is set to FilterPartialMatch (Hidden)
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		[DefaultValue(",")]
		public string PartialFilterSeparator
		{
			get { return ((BxDataGridViewAFColumnHeaderCell)HeaderCell).PartialFilterSeparator; }
			set { ((BxDataGridViewAFColumnHeaderCell)HeaderCell).PartialFilterSeparator = value; }
		}

		/// <summary>
		/// Gets or sets the sort arrow strings type to 
		/// be used at the edge of the column header cell  (Hidden)
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		[DefaultValue(BxDataGridViewAFSortArrowType.Default)]
		public BxDataGridViewAFSortArrowType SortArrowType
		{
			get { return ((BxDataGridViewAFColumnHeaderCell)HeaderCell).SortArrowType; }
			set { ((BxDataGridViewAFColumnHeaderCell)HeaderCell).SortArrowType = value; }
		}

		/// <summary>
		/// Gets or sets the string to use as an ascending sort arrow at the edge 
		/// of the column header cell. Only relevant if SortArrowType to UserChoice (Hidden)
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		[DefaultValue("▲")]
		public string SortArrowAscending
		{
			get { return ((BxDataGridViewAFColumnHeaderCell)HeaderCell).SortArrowAscending; }
			set { ((BxDataGridViewAFColumnHeaderCell)HeaderCell).SortArrowAscending = value; }
		}

		/// <summary>
		/// Gets or sets the string to use as an descending sort arrow at the edge 
		/// of the column header cell. Only relevant if SortArrowType to UserChoice (Hidden)
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		[DefaultValue("▼")]
		public string SortArrowDescending
		{
			get { return ((BxDataGridViewAFColumnHeaderCell)HeaderCell).SortArrowDescending; }
			set { ((BxDataGridViewAFColumnHeaderCell)HeaderCell).SortArrowDescending = value; }
		}

		/// <summary>
		/// Gets or sets the mode of matching rows. (Hidden)
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		[DefaultValue(BxDataGridViewAFPartialFilterMatchingMode.ExactMatch)]
		public BxDataGridViewAFPartialFilterMatchingMode PartialFilterMatchingMode
		{
			get { return ((BxDataGridViewAFColumnHeaderCell)HeaderCell).PartialFilterMatchingMode; }
			set { ((BxDataGridViewAFColumnHeaderCell)HeaderCell).PartialFilterMatchingMode = value; }
		}

		/// <summary>
		/// Gets a pattern string used in Regex to normalize cell values before matching (Hidden)
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		[DefaultValue("")]
		public string PartialFilterNormalizePattern
		{
			// There is no setter, because the pattern only changes through
			// SetPartialFilterNormalizePattern, which also rebuilds the Regex.
			get { return ((BxDataGridViewAFColumnHeaderCell)HeaderCell).PartialFilterNormalizePattern; }
		}

		/// <summary>
		/// Gets a replacement string used in Regex to normalize cell values before matching (Hidden)
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		[DefaultValue("")]
		public string PartialFilterNormalizeReplacement
		{
			get { return ((BxDataGridViewAFColumnHeaderCell)HeaderCell).PartialFilterNormalizeReplacement; }
		}

		/// <summary>
		/// Gets a Regex instance used to normalize cell values before matching (Hidden)
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		[DefaultValue(null)]
		public Regex PartialFilterNormalizeRegex
		{
			// This returns null by default, until SetPartialFilterNormalizePattern has been
			// called.
			get { return ((BxDataGridViewAFColumnHeaderCell)HeaderCell).PartialFilterNormalizeRegex; }
		}

		/// <summary>
		/// Sets a pattern string and a replacement string used to create a Regex instance (Hidden)
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public Regex SetPartialFilterNormalizePattern(string pattern, string replacement, RegexOptions regOpts = RegexOptions.IgnoreCase | RegexOptions.Singleline)
		{
			// The default options make matching case-insensitive and let '.' also match newlines.
			// The compiled Regex is returned to the caller.
			return ((BxDataGridViewAFColumnHeaderCell)HeaderCell).SetPartialFilterNormalizePattern(pattern, replacement, regOpts);
		}

		/// <summary>
		/// Gets or sets the minimum Width of the filter menu.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		[DefaultValue(350)]
		public int FilterMenuWidth
		{
			get { return ((BxDataGridViewAFColumnHeaderCell)HeaderCell).FilterMenuWidth; }
			set { ((BxDataGridViewAFColumnHeaderCell)HeaderCell).FilterMenuWidth = value; }
		}

		/// <summary>
		/// Event handler for preparing sql statement for FilterMode FilterPartialMatch and PartialFilterMatchingMode ExactMatch (Hidden)
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public BxDataGridViewAFBuildSqlHandler EventBuildSqlPartialFilterExactMatch
		{
			get
			{
				return ((BxDataGridViewAFColumnHeaderCell)HeaderCell).EventBuildSqlPartialFilterExactMatch;
			}
			set
			{
				((BxDataGridViewAFColumnHeaderCell)HeaderCell).EventBuildSqlPartialFilterExactMatch = value;
			}
		}

		/// <summary>
		/// Removes filter from the column and hide the filter icon (Hidden)
		/// </summary>
		public static void RemoveFilter(DataGridView dataGridView)
		{
			// This is static because filter state belongs to the whole grid rather than to one
			// column.
			BxDataGridViewAFColumnHeaderCell.RemoveFilter(dataGridView);
		}

		/// <summary>
		/// Gets a string informing the filter status (Hidden)
		/// </summary>
		public static string GetFilterStatus(DataGridView dataGridView)
		{
			// This is static and works per grid, so it reports on all filtered columns, not only
			// this one.
			return BxDataGridViewAFColumnHeaderCell.GetFilterStatus(dataGridView);
		}

		/// <summary>
		/// Set filter condition for a specified column and shows the filter icon (Hidden)
		/// </summary>
		public void SetFilterCondition(BxDataGridViewAFFilterCondition filterCond)
		{
			((BxDataGridViewAFColumnHeaderCell)HeaderCell).SetFilterCondition(filterCond);
		}
	}

	/// <summary>
	/// Column class with autofilter and automatic sorting functionality.
	/// </summary>
	public class BxDataGridViewAFImageColumn : DataGridViewImageColumn
	{
		///<summary>
		/// Constructor initializes DefaultHeaderCellType to BxDataGridViewAFColumnHeaderCell,
		/// sets SortMode to Programmatic and uses BxDataGridViewAFImageCell as cell template.
		///</summary>
		public BxDataGridViewAFImageColumn()
		{
			// This is set first for the same reason as in the text column, because the casts on
			// HeaderCell below depend on it.
			base.DefaultHeaderCellType = typeof(BxDataGridViewAFColumnHeaderCell);
			// Mono creates a plain header cell in the base constructor and never reads
			// DefaultHeaderCellType, so the cell is also set directly.
			HeaderCell = new BxDataGridViewAFColumnHeaderCell();
			SortMode = DataGridViewColumnSortMode.Programmatic;
			// The template cell stores an int rather than an Image, so new cells of this column
			// hold a numeric value.
			CellTemplate = new BxDataGridViewAFImageCell();
			// This keeps the column's ValueType in step with the template. After the template
			// swap, ValueType follows the template, which is int.
			ValueType = CellTemplate.ValueType;
		}

		///<summary>
		/// The HeaderCell used to represent this column by default. (Hidden)
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Type DefaultHeaderCellType
		{
			// This is read-only and always returns the custom header cell type, as in the text
			// column. The constructor sets the real value through base.
			get { return typeof(BxDataGridViewAFColumnHeaderCell); }
		}

		/// <summary>
		/// SortMode = Programmatic is always used to do, automatically or not, sorting on a BxDataGridViewAFImageColumn (Hidden)
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		[DefaultValue(DataGridViewColumnSortMode.Programmatic)]
		public new DataGridViewColumnSortMode SortMode
		{
			get { return base.SortMode; }
			set
			{
				{
					if (value == DataGridViewColumnSortMode.Automatic)
					{
						// Automatic is rejected here as in the text column, so that sorting always
						// goes through the header cell. Programmatic and NotSortable pass through
						// to the base.
						throw new InvalidOperationException("Invalid SortMode");
					}
					base.SortMode = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating how the user is allowed to select a filter in the dropdown list (Hidden)
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		[DefaultValue(BxDataGridViewAFFilterOptions.None)]
		public BxDataGridViewAFFilterOptions FilterOptions
		{
			// The same forwarding as in the text column applies here. A header cell of a different
			// type makes these casts throw.
			get { return ((BxDataGridViewAFColumnHeaderCell)HeaderCell).FilterOptions; }
			set { ((BxDataGridViewAFColumnHeaderCell)HeaderCell).FilterOptions = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the user may filter on the contents of the column (Hidden)
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		[DefaultValue(true)]
		public bool FilteringEnabled
		{
			get { return ((BxDataGridViewAFColumnHeaderCell)HeaderCell).FilteringEnabled; }
			set { ((BxDataGridViewAFColumnHeaderCell)HeaderCell).FilteringEnabled = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the user may automatic sort on the contents of the column (Hidden)
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		[DefaultValue(true)]
		public bool AutomaticSortingEnabled
		{
			get { return ((BxDataGridViewAFColumnHeaderCell)HeaderCell).AutomaticSortingEnabled; }
			set { ((BxDataGridViewAFColumnHeaderCell)HeaderCell).AutomaticSortingEnabled = value; }
		}

		/// <summary>
		/// Gets or sets a value which is used to separate filter strings. Only relevant if FilterOptions is set to FilterPartialMatch (Hidden)
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		[DefaultValue(",")]
		public string PartialFilterSeparator
		{
			get { return ((BxDataGridViewAFColumnHeaderCell)HeaderCell).PartialFilterSeparator; }
			set { ((BxDataGridViewAFColumnHeaderCell)HeaderCell).PartialFilterSeparator = value; }
		}

		/// <summary>
		/// Gets or sets the sort arrow strings type to 
		/// be used at the edge of the column header cell  (Hidden)
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		[DefaultValue(BxDataGridViewAFSortArrowType.Default)]
		public BxDataGridViewAFSortArrowType SortArrowType
		{
			get { return ((BxDataGridViewAFColumnHeaderCell)HeaderCell).SortArrowType; }
			set { ((BxDataGridViewAFColumnHeaderCell)HeaderCell).SortArrowType = value; }
		}

		/// <summary>
		/// Gets or sets the string to use as an ascending sort arrow at the edge 
		/// of the column header cell. Only relevant if SortArrowType to UserChoice (Hidden)
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		[DefaultValue("▲")]
		public string SortArrowAscending
		{
			get { return ((BxDataGridViewAFColumnHeaderCell)HeaderCell).SortArrowAscending; }
			set { ((BxDataGridViewAFColumnHeaderCell)HeaderCell).SortArrowAscending = value; }
		}

		/// <summary>
		/// Gets or sets the string to use as an descending sort arrow at the edge 
		/// of the column header cell. Only relevant if SortArrowType to UserChoice (Hidden)
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		[DefaultValue("▼")]
		public string SortArrowDescending
		{
			get { return ((BxDataGridViewAFColumnHeaderCell)HeaderCell).SortArrowDescending; }
			set { ((BxDataGridViewAFColumnHeaderCell)HeaderCell).SortArrowDescending = value; }
		}

		/// <summary>
		/// Gets or sets the mode of matching rows. (Hidden)
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		[DefaultValue(BxDataGridViewAFPartialFilterMatchingMode.ExactMatch)]
		public BxDataGridViewAFPartialFilterMatchingMode PartialFilterMatchingMode
		{
			get { return ((BxDataGridViewAFColumnHeaderCell)HeaderCell).PartialFilterMatchingMode; }
			set { ((BxDataGridViewAFColumnHeaderCell)HeaderCell).PartialFilterMatchingMode = value; }
		}

		/// <summary>
		/// Gets a pattern string used in Regex to normalize cell values before matching (Hidden)
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		[DefaultValue("")]
		public string PartialFilterNormalizePattern
		{
			get { return ((BxDataGridViewAFColumnHeaderCell)HeaderCell).PartialFilterNormalizePattern; }
		}

		/// <summary>
		/// Gets a replacement string used in Regex to normalize cell values before matching (Hidden)
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		[DefaultValue("")]
		public string PartialFilterNormalizeReplacement
		{
			get { return ((BxDataGridViewAFColumnHeaderCell)HeaderCell).PartialFilterNormalizeReplacement; }
		}

		/// <summary>
		/// Gets a Regex instance used to normalize cell values before matching (Hidden)
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		[DefaultValue(null)]
		public Regex PartialFilterNormalizeRegex
		{
			get { return ((BxDataGridViewAFColumnHeaderCell)HeaderCell).PartialFilterNormalizeRegex; }
		}

		/// <summary>
		/// Sets a pattern string and a replacement string used to create a Regex instance (Hidden)
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public Regex SetPartialFilterNormalizePattern(string pattern, string replacement, RegexOptions regOpts = RegexOptions.IgnoreCase | RegexOptions.Singleline)
		{
			// This uses the same defaults as in the text column: case-insensitive matching, and
			// '.' matching newlines as well.
			return ((BxDataGridViewAFColumnHeaderCell)HeaderCell).SetPartialFilterNormalizePattern(pattern, replacement, regOpts);
		}

		/// <summary>
		/// Gets or sets the minimum Width of the filter menu.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		[DefaultValue(350)]
		public int FilterMenuWidth
		{
			get { return ((BxDataGridViewAFColumnHeaderCell)HeaderCell).FilterMenuWidth; }
			set { ((BxDataGridViewAFColumnHeaderCell)HeaderCell).FilterMenuWidth = value; }
		}

		/// <summary>
		/// Gets a string informing the filter status (Hidden)
		/// </summary>
		public static string GetFilterStatus(DataGridView dataGridView)
		{
			// This is static and per grid, the same as the call on the text column.
			return BxDataGridViewAFColumnHeaderCell.GetFilterStatus(dataGridView);
		}

		/// <summary>
		/// Set filter condition for a specified column and shows the filter icon (Hidden)
		/// </summary>
		public void SetFilterCondition(BxDataGridViewAFFilterCondition filterCond)
		{
			((BxDataGridViewAFColumnHeaderCell)HeaderCell).SetFilterCondition(filterCond);
		}
	}

	/// <summary>
	/// Cell class for BxDataGridViewAFImageColumn
	/// </summary>
	public class BxDataGridViewAFImageCell : DataGridViewImageCell
	{
		///<summary>
		/// Constructor sets the value type of the cell to int.
		///</summary>
		public BxDataGridViewAFImageCell()
		{
			// An int value type lets the column be filtered and sorted on numbers. Formatting that
			// int into a picture is not done in this class.
			ValueType = typeof(int);
		}

		/// <summary>
		/// Default new row value for BxDataGridViewAFImageCell
		/// </summary>
		public override object DefaultNewRowValue
		{
			get
			{
				// New rows start at 0, matching the int ValueType. A null or Image default would
				// not fit the declared type.
				return 0;
			}
		}
	}

	/// <summary>
	/// Row header cell without the current row arrow
	/// </summary>
	public class BxDataGridViewRowHeaderCellNoArrow : DataGridViewRowHeaderCell
	{
		/// <summary>
		/// Paints this cell with all parts except the content background, which holds the current row arrow.
		/// </summary>
		protected override void Paint(System.Drawing.Graphics graphics, System.Drawing.Rectangle clipBounds, System.Drawing.Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
		{
			// Passes every paint part except ContentBackground instead of the caller's paintParts,
			// because the row header draws the current-row arrow as content background. The cost
			// is that parts the grid asked to skip are still painted here.
			base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, ~DataGridViewPaintParts.ContentBackground);
		}
	}
}
