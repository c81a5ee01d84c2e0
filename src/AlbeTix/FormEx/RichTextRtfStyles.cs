namespace AlbeTix.FormEx
{
	// RTFの文字スタイル
	public enum RichTextRtfStyles
	{
		/// <summary>
		/// Values are single bits so several styles can be combined in one value.
		/// </summary>
		Bold = 0x1,         // 太字
		Italic = 0x2,       // 斜体
		Underline = 0x4,    // 下線
	}
}
