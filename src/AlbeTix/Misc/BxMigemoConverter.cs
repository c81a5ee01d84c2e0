using System;



namespace AlbeTix.Misc
{
	// カスタムMigemo辞書の前処理オプションの値
	[Flags]
	public enum BxMigemoDictTweaks : uint
	{
		/// <summary>
		/// Flags may be combined; None means no preprocessing of dictionary keys.
		/// </summary>
		None = 0u,                      // 未指定
		RemoveDictKeyBlanks = 0x1u,     // 辞書検索キーの空白除去
		EditDictKey = 0x2u,             // 辞書検索キーの編集
		/// <summary>
		/// The top bit alone marks an unknown, invalid value; it is never a real option.
		/// </summary>
		Unknown = uint.MaxValue / 2 + 1,// 不明な無効値
	}



	// lazy_voice_finder用のMigemo前処理オプションの値
	[Flags]
	public enum BxMigemoQueryTweaks : uint
	{
		None = 0u,                  // 未指定
		/// <summary>
		/// Flags; None leaves the query as typed.
		/// </summary>
		SeparatedQuery = 0x1u,      // 分割クエリ
	}



	// Migemo検索のモード
	public enum BxSearchMigemoMode
	{
		Standard,   // 標準
		Extended,   // 拡張
	}
}
