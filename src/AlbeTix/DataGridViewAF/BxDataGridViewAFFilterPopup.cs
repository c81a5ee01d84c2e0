/*
 * Defines the SQL-building callback type and the enums for filter item kinds, popup option bits
 * and exact-versus-partial matching.
 */
using System.Windows.Forms;
using AlbeTix.Misc;



namespace AlbeTix.DataGridViewAF
{
	public delegate string BxDataGridViewAFBuildSqlHandler(
		BxDataGridViewAFColumnHeaderCell headerCell, string propName, string searchValue);


	// どういうアイテムの情報かを表す
	public enum BxDataGridViewAFFilterType
	{
		None,       // なし
		Blanks,     // 空白
		NonBlanks,  // 非空白
		FindText,   // 検索文字
		Selected,   // 選択が変更されたアイテム
	}



	// フィルタポップアップで使うオプション
	public enum BxDataGridViewAFFilterOptions
	{
		None = 0,
		Partial = 0x1,
		PartialDefaultEnabled = 0x2,
		/// <summary>
		/// Default is the same value as None, so no option bit is set.
		/// </summary>
		Default = None,
	}



	// 部分一致の条件を表す
	public enum BxDataGridViewAFPartialFilterMatchingMode
	{
		ExactMatch,     // 完全一致
		PartialMatch,   // 部分一致
	}
}
