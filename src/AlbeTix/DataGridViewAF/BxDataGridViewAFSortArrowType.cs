/*
 * Choices for a header's sort arrow: default, hidden, or with text left or right.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;
using AlbeTix.Misc;



namespace AlbeTix.DataGridViewAF
{
	// ヘッダーのソートの矢印のスタイル
	public enum BxDataGridViewAFSortArrowType
	{
		Default,            // 規定値
		Hidden,             // 非表示
		LeftText,           // 左側に文言
		RightText,          // 右側に文言
	}
}
