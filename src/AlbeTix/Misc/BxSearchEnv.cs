/*
 * Holds the process-wide search settings, which are the Migemo object and the minimum pattern
 * length that enables it, plus the per-search option flags. BxSearchCondition pairs a mode and a
 * pattern with options and hands them to the matching shared generator from BxRegexGenerator to
 * build a Regex. Options and conditions compare by value, field by field, with hash codes that
 * agree with Equals.
 */
using System;

namespace AlbeTix.Misc
{
	/// <summary>検索の環境設定。</summary>
	public class BxSearchEnv
	{
		private static BxMigemo m_migemo = null;
		/// <summary>使用する Migemo オブジェクト。</summary>
		public static BxMigemo MigemoObj
		{
			get { return m_migemo; }
			set { m_migemo = value; }
		}
		/// <summary>Migemo が有効化どうか。</summary>
		public static bool MigemoEnabled
		{
			// Both checks must pass: the object must be set and its own IsEnabled must report
			// true. A null MigemoObj simply disables Migemo.
			get { return (m_migemo != null && m_migemo.IsEnabled()); }
		}
		/// <summary>Migemo を有効化するパターンの最小文字。</summary>
		public static int MatchMigemoMinimumLength
		{
			get { return m_matchMigemoMinimumLength; }
			// Clamped to at least 1: setting 0 or -5 stores 1, so an empty pattern never reaches
			// Migemo.
			set { m_matchMigemoMinimumLength = Math.Max(1, value); }
		}
		private static int m_matchMigemoMinimumLength = 1;
	}

	/// <summary>検索オプション。</summary>
	public class BxSearchOptions
	{
		/// <summary>大文字と小文字を区別するかどうか。</summary>
		public bool MatchCase { get; set; }
		/// <summary>単語単位で検索するかどうか。</summary>
		public bool MatchWord { get; set; }
		/// <summary>改行をテキストとして扱うかどうか。</summary>
		public bool NewlineAsText { get; set; }
		/// <summary>Migemo を使用するかどうか。</summary>
		public bool MatchMigemo { get; set; }
		/// <summary>Migemo の動作モード。</summary>
		public BxSearchMigemoMode MigemoMode { get; set; }

		/// <summary>検索オプションオブジェクトを初期化する (既定設定)。</summary>
		public BxSearchOptions()
		{
			// new BxSearchOptions() binds to this parameterless overload rather than the one whose
			// parameters are all optional; both give the same defaults.
			MatchCase = false;
			MatchWord = false;
			NewlineAsText = true;
			MatchMigemo = false;
			MigemoMode = BxSearchMigemoMode.Standard;
		}
		/// <summary>検索オプションオブジェクトを初期化する。</summary>
		/// <param name="matchCase">大文字と小文字を区別するかどうか。</param>
		/// <param name="matchWord">単語単位で検索するかどうか。</param>
		/// <param name="newlineAsText">改行をテキストとして扱う場合は true。行末なしとして扱う場合は false。</param>
		/// <param name="matchMigemo">Migemo を使用するかどうか。</param>
		/// <param name="migemoMode">Migemo の動作モード。</param>
		public BxSearchOptions(
			bool matchCase = false,
			bool matchWord = false,
			bool newlineAsText = true,
			bool matchMigemo = false,
			BxSearchMigemoMode migemoMode = BxSearchMigemoMode.Standard)
		{
			MatchCase = matchCase;
			MatchWord = matchWord;
			NewlineAsText = newlineAsText;
			MatchMigemo = matchMigemo;
			MigemoMode = migemoMode;
		}
		/// <summary>検索オプションオブジェクトをコピー初期化する。</summary>
		public BxSearchOptions(BxSearchOptions src)
		{
			MatchCase = src.MatchCase;
			MatchWord = src.MatchWord;
			NewlineAsText = src.NewlineAsText;
			MatchMigemo = src.MatchMigemo;
			MigemoMode = src.MigemoMode;
		}
		/// <summary>比較</summary>
		public override bool Equals(object obj)
		{
			// Requires exactly the same runtime type, so an instance of a derived type never
			// equals a base instance.
			if (obj == null || GetType() != obj.GetType())
			{
				return false;
			}
			BxSearchOptions src = (BxSearchOptions)obj;
			return MatchCase == src.MatchCase
				&& MatchWord == src.MatchWord
				&& NewlineAsText == src.NewlineAsText
				&& MatchMigemo == src.MatchMigemo
				&& MigemoMode == src.MigemoMode;
		}
		/// <summary>ハッシュ値生成。</summary>
		public override int GetHashCode()
		{
			// XOR of the five field hashes, which agrees with Equals. Because a true bool hashes
			// to 1, having MatchCase and MatchWord both true cancels to the same value as having
			// both false.
			return
				MatchCase.GetHashCode()
				^ MatchWord.GetHashCode()
				^ NewlineAsText.GetHashCode()
				^ MatchMigemo.GetHashCode()
				^ MigemoMode.GetHashCode();
		}
	}

	/// <summary>検索条件。検索モードと検索ワードおよび検索オプションを含む。<para/>
	/// 正規表現を生成する機能 (GenerateRegex) を持つ。</summary>
	public class BxSearchCondition
	{
		/// <summary>検索モード</summary>
		public BxSearchMode SearchMode { get; set; }
		/// <summary>検索ワード</summary>
		public string Pattern { get; set; }
		/// <summary>検索オプション</summary>
		public BxSearchOptions SearchOptions { get; set; }

		/// <summary>検索条件オブジェクトを初期化する (既定設定)。</summary>
		public BxSearchCondition()
		{
			SearchMode = BxSearchMode.Partial;
			Pattern = "";
			SearchOptions = new BxSearchOptions();
		}
		/// <summary>とりあえずEquals実装。</summary>
		public override bool Equals(object obj)
		{
			if (obj == null || GetType() != obj.GetType())
			{
				return false;
			}
			BxSearchCondition src = (BxSearchCondition)obj;
			// object.Equals handles a null SearchOptions on either side. GetHashCode below does
			// not, and needs Pattern and SearchOptions to be non-null, as the default constructor
			// leaves them.
			return SearchMode == src.SearchMode
				&& Pattern == src.Pattern
				&& object.Equals(SearchOptions, src.SearchOptions);
		}
		/// <summary>ハッシュ値生成。</summary>
		public override int GetHashCode()
		{
			// 複数のハッシュ値を生成して、それらの排他的論理和をハッシュ値として生成するやり方らしい。
			return SearchMode.GetHashCode()
				^ Pattern.GetHashCode()
				^ SearchOptions.GetHashCode();
		}
		/// <summary>検索条件に従った正規表現オブジェクトを生成する。</summary>
		/// <returns>正規表現オブジェクト</returns>
		public System.Text.RegularExpressions.Regex GenerateRegex()
		{
			// Each mode selects one shared generator; any other value, such as an undefined cast,
			// throws ArgumentException naming SearchMode.
			BxRegexGenerator generator = null;
			if (SearchMode == BxSearchMode.Partial)
			{
				generator = BxRegexGenerator.NormalGenerator;
			}
			else if (SearchMode == BxSearchMode.Regex)
			{
				generator = BxRegexGenerator.CustomGenerator;
			}
			else if (SearchMode == BxSearchMode.And)
			{
				generator = BxRegexGenerator.AndGenerator;
			}
			else if (SearchMode == BxSearchMode.Or)
			{
				generator = BxRegexGenerator.OrGenerator;
			}
			else if (SearchMode == BxSearchMode.Prefix)
			{
				generator = BxRegexGenerator.PrefixGenerator;
			}
			else if (SearchMode == BxSearchMode.Suffix)
			{
				generator = BxRegexGenerator.SuffixGenerator;
			}
			else if (SearchMode == BxSearchMode.Exact)
			{
				generator = BxRegexGenerator.ExactGenerator;
			}
			else
			{
				throw new ArgumentException("SearchMode");
			}
			return generator.Generate(this.Pattern, this.SearchOptions);
		}
	}
}
