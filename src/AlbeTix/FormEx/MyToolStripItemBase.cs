/*
 * Declares a separator event delegate, the width styles for resizable tool strip items, and the
 * interface those items implement to carry width bounds and report whether sizing applies.
 */
using System.Drawing.Design;
using System.Windows.Forms;
using AlbeTix.Misc;



namespace AlbeTix.FormEx
{
	// ToolStripItemのカスタムイベントの定義
	public delegate void ToolStripTrackableSeparatorEventHandler(object sender, ToolStripTrackableSeparatorEventArgs e);



	// サイズ変更可能なToolStripItemのスタイル
	public enum ToolStripSizableItemStyles
	{
		Default,    // 既定
		Fixed,      // 固定幅
		Spring,     // 伸縮
	}



	// サイズ変更可能なToolStripItemのインターフェイス
	public interface IToolStripSizableItem
	{
		ToolStripSizableItemStyles CustomStyle { get; set; }

		int CustomMinimumWidth { get; set; }

		int CustomMaximumWidth { get; set; }

		int CustomWidth { get; set; }

		int Width { get; }

		bool IsSizableNow();
	}
}
