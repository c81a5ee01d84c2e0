namespace AlbeTix.Misc
{
	// 検索モードを表す
	public enum BxSearchMode
	{
		/// <summary>
		/// Partial is the first value and so the default of a zero-initialised field.
		/// </summary>
		Partial,    // 部分一致検索
		Regex,      // 正規表現検索
		And,        // AND検索
		Or,         // OR検索
		Prefix,     // 前方一致検索
		Suffix,     // 後方一致検索
		Exact,      // 完全一致検索
	}

}
