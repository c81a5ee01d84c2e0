/*
 * Chooses whether the search box uses one toggling search/cancel button or two separate buttons.
 */
using System.Drawing.Design;
using System.Windows.Forms;
using AlbeTix.Misc;



namespace AlbeTix.FormEx
{
	// ToolStripSearchTextBoxの部品のスタイル設定値
	public enum ToolStripSearchTextBoxStyles
	{
		ToggleSearchCancel,     // 検索と取消のボタンをボタン1つで切り替える方式
		SeparateSeachCancel,    // 検索と取消のそれぞれのボタンを持たせる方式
	}
}
