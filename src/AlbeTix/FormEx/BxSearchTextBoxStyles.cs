using System.Windows.Forms;
using AlbeTix.Misc;



namespace AlbeTix.FormEx
{
	/// <summary>
	/// <para>検索以外の用途にもできるTextBoxのスタイル設定し値を表します。</para>
	/// </summary>
	public enum BxSearchTextBoxStyles
	{
		/// <summary>
		/// <para>何もしないスタイルを表します。</para>
		/// </summary>
		None = 0,

		/// <summary>
		/// <para>キャンセルボタンだけのスタイルを表します。</para>
		/// </summary>
		CancelOnly = 0x1,

		/// <summary>
		/// <para>単独ボタン方式のスタイルを表します。</para>
		/// </summary>
		ToggleSearchCancel = 0x2,

		/// <summary>
		/// <para>複数ボタン方式のスタイルを表します。</para>
		/// </summary>
		SeparateSeachCancel = 0x3,
	}
}
