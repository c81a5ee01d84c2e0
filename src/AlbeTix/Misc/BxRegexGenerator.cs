/*
 * Turns a search pattern and its options into a .NET Regex through shared generator objects. The
 * base class keeps one instance of each generator kind behind static properties and gives
 * subclasses helpers. The Escape methods build the regex text from BxSearchEnv.MigemoObj's
 * TweakedQuery when Migemo applies, or from Regex.Escape otherwise, and then may add \b at the
 * ends. NewRegOptions maps the case and newline flags, and SeparateTokens splits a query into
 * whitespace- or quote-delimited tokens. Each Escape helper writes the Migemo mode into the shared
 * Migemo object just before its query, so the query uses the mode from its own options.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace AlbeTix.Misc
{
	/// <summary>カスタム正規表現生成クラス。基底クラス</summary>
	abstract class BxRegexGenerator
	{
		public static BxRegexGenerator NormalGenerator
		{
			get { return _normalGenerator; }
		}
		public static BxRegexGenerator CustomGenerator
		{
			get { return _customGenerator; }
		}
		public static BxRegexGenerator AndGenerator
		{
			get { return _andGenerator; }
		}
		public static BxRegexGenerator OrGenerator
		{
			get { return _orGenerator; }
		}
		public static BxRegexGenerator PrefixGenerator
		{
			get { return _prefixGenerator; }
		}
		public static BxRegexGenerator SuffixGenerator
		{
			get { return _suffixGenerator; }
		}
		public static BxRegexGenerator ExactGenerator
		{
			get { return _exactGenerator; }
		}

		/// <summary>
		/// One shared instance per generator kind, built during the base class's static
		/// initialization and returned by the properties above.
		/// </summary>
		private static readonly BxRegexGenerator _normalGenerator = new BxRegexNormalGenerator();
		private static readonly BxRegexCustomGenerator _customGenerator = new BxRegexCustomGenerator();
		private static readonly BxRegexAndGenerator _andGenerator = new BxRegexAndGenerator();
		private static readonly BxRegexOrGenerator _orGenerator = new BxRegexOrGenerator();
		private static readonly BxRegexPrefixGenerator _prefixGenerator = new BxRegexPrefixGenerator();
		private static readonly BxRegexSuffixGenerator _suffixGenerator = new BxRegexSuffixGenerator();
		private static readonly BxRegexExactGenerator _exactGenerator = new BxRegexExactGenerator();

		/// <summary>
		/// Tests a single character against \w, so letters, digits, underscore and Unicode letters
		/// such as kana count as word characters.
		/// </summary>
		private static Regex m_regexIsWordChar = new Regex(@"\w", RegexOptions.IgnoreCase | RegexOptions.Singleline);
		private static bool IsWordChar(char testChar)
		{
			return m_regexIsWordChar.IsMatch(testChar.ToString());
		}

		/// <summary>
		/// Standard mode clears the SeparatedQuery flag on the shared Migemo object and any other
		/// mode sets it; the change stays in place until the next call.
		/// </summary>
		private static void ApplyMigemoMode(BxSearchMigemoMode migemoMode)
		{
			if (migemoMode == BxSearchMigemoMode.Standard)
			{
				BxSearchEnv.MigemoObj.QueryTweaks &= ~BxMigemoQueryTweaks.SeparatedQuery;
			}
			else
			{
				BxSearchEnv.MigemoObj.QueryTweaks |= BxMigemoQueryTweaks.SeparatedQuery;
			}
		}
		/// <summary>
		/// Example with MatchWord on and Migemo not used: "foo." escapes to "foo\.". Its first
		/// character f is a word character, so "\bfoo\." results. The last character '.' is not, so
		/// no trailing \b is added; a \b next to a non-word character would demand a word character
		/// beside it and would lose matches such as "foo." followed by a space.
		/// </summary>
		protected static string EscapeWithMatchWord(string pattern, BxSearchOptions searchOptions)
		{
			string escapedString;
			// Migemo is used only when a Migemo object exists and reports enabled, the options ask
			// for it, and the pattern has at least MatchMigemoMinimumLength characters; since that
			// minimum is at least 1, an empty pattern always goes to Regex.Escape.
			if (BxSearchEnv.MigemoEnabled && searchOptions.MatchMigemo && pattern.Length >= BxSearchEnv.MatchMigemoMinimumLength)
			{
				ApplyMigemoMode(searchOptions.MigemoMode);
				escapedString = BxSearchEnv.MigemoObj.TweakedQuery(pattern);
			}
			else
			{
				escapedString = Regex.Escape(pattern);
			}
			// The word-boundary checks look at the raw pattern's end characters, not at the
			// escaped or Migemo text.
			if (pattern.Length > 0 && searchOptions.MatchWord)
			{
				if (IsWordChar(pattern[0]))
				{
					escapedString = @"\b" + escapedString;
				}
				if (IsWordChar(pattern[pattern.Length - 1]))
				{
					escapedString = escapedString + @"\b";
				}
			}

			return escapedString;
		}
		/// <summary>
		/// Same conversion as EscapeWithMatchWord, but MatchWord is ignored and no \b is ever
		/// added.
		/// </summary>
		protected static string EscapeWithoutMatchWord(string pattern, BxSearchOptions searchOptions)
		{
			string escapedString;
			if (BxSearchEnv.MigemoEnabled && searchOptions.MatchMigemo && pattern.Length >= BxSearchEnv.MatchMigemoMinimumLength)
			{
				ApplyMigemoMode(searchOptions.MigemoMode);
				escapedString = BxSearchEnv.MigemoObj.TweakedQuery(pattern);
			}
			else
			{
				escapedString = Regex.Escape(pattern);
			}

			return escapedString;
		}
		/// <summary>
		/// Adds only the leading \b: with MatchWord, "abc" becomes "\babc", which may end in the
		/// middle of a word.
		/// </summary>
		protected static string EscapeWithMatchWordPrefix(string pattern, BxSearchOptions searchOptions)
		{
			string escapedString;
			if (BxSearchEnv.MigemoEnabled && searchOptions.MatchMigemo && pattern.Length >= BxSearchEnv.MatchMigemoMinimumLength)
			{
				ApplyMigemoMode(searchOptions.MigemoMode);
				escapedString = BxSearchEnv.MigemoObj.TweakedQuery(pattern);
			}
			else
			{
				escapedString = Regex.Escape(pattern);
			}
			if (pattern.Length > 0 && searchOptions.MatchWord)
			{
				if (IsWordChar(pattern[0]))
				{
					escapedString = @"\b" + escapedString;
				}
			}

			return escapedString;
		}
		/// <summary>
		/// Adds only the trailing \b: "abc" becomes "abc\b", which may start in the middle of a
		/// word.
		/// </summary>
		protected static string EscapeWithMatchWordSuffix(string pattern, BxSearchOptions searchOptions)
		{
			string escapedString;
			if (BxSearchEnv.MigemoEnabled && searchOptions.MatchMigemo && pattern.Length >= BxSearchEnv.MatchMigemoMinimumLength)
			{
				ApplyMigemoMode(searchOptions.MigemoMode);
				escapedString = BxSearchEnv.MigemoObj.TweakedQuery(pattern);
			}
			else
			{
				escapedString = Regex.Escape(pattern);
			}
			if (pattern.Length > 0 && searchOptions.MatchWord)
			{
				if (IsWordChar(pattern[pattern.Length - 1]))
				{
					escapedString = escapedString + @"\b";
				}
			}

			return escapedString;
		}

		/// <summary>
		/// Case-insensitive unless MatchCase is set. NewlineAsText picks Singleline so that . also
		/// matches \n; otherwise Multiline makes ^ and $ match at each line break.
		/// </summary>
		protected static RegexOptions NewRegOptions(BxSearchOptions searchOptions)
		{
			RegexOptions regOptions = RegexOptions.None;
			if (!searchOptions.MatchCase)
			{
				regOptions |= RegexOptions.IgnoreCase;
			}
			// 改行は文字。
			// .は改行を含む。
			regOptions |= searchOptions.NewlineAsText ? RegexOptions.Singleline : RegexOptions.Multiline;
			return regOptions;
		}

		/// <summary>文字列を空白文字で分割する。</summary>
		/// <param name="text">文字列。</param>
		/// <returns>分割済みトークンのリスト。</returns>
		protected static List<string> SeparateTokens(string text)
		{
			// Trace of abc "x y" d: abc ends at the space at index 3. The quote then moves p past
			// itself, and the search for a quote followed by whitespace or the end finds index 8,
			// giving x y; d runs to the end. Tokens go into a HashSet, so repeats collapse and the
			// list follows the set's enumeration order.
			HashSet<string> tokens = new HashSet<string>();

			//キーワードの前後空白を除去
			text = text.Trim();
			if (string.IsNullOrEmpty(text)) {
				return tokens.ToList<string>();
			}

			Regex spaceReg = new Regex(@"\s", RegexOptions.Singleline | RegexOptions.IgnoreCase);
			int p = 0;
			while (p < text.Length) {
				//前処理
				char c = text[p];

				//空白は無視
				if (char.IsWhiteSpace(c)) {
					p++;
					continue;
				}

				string t = "";
				Match spaceMc;
				// A token that opens with a quote ends only at a quote followed by whitespace or
				// the end of the text. An unclosed quote takes the rest of the text, and a quote
				// inside a token that did not start with one stays in that token.
				if (QuoteChars.Contains(c)) {
					p++;
					Regex qEndReg = new Regex(string.Format(@"{0}\s|{0}$", c), RegexOptions.Singleline | RegexOptions.IgnoreCase);
					spaceMc = qEndReg.Match(text, p);
				} else {
					spaceMc = spaceReg.Match(text, p);
				}

				if (spaceMc.Success) {
					// The token excludes its delimiter and p skips past it, so a quoted token
					// loses both of its quotes.
					t = text.Substring(p, spaceMc.Index - p);
					p = spaceMc.Index + spaceMc.Length;
				} else {
					t = text.Substring(p);
					p = text.Length;
				}
				// An empty pair of quotes gives an empty token, which is dropped.
				if (t.Length > 0) {
					tokens.Add(t);
				}
			}
			
			return tokens.ToList<string>();
		}

		private static char[] QuoteChars = new char[] { '"' };

		/// <summary>カスタム正規表現生成の primary メソッド。</summary>
		/// <param name="text">正規表現文字列を生成するパターン文字列。</param>
		/// <param name="searchOptions">正規表現生成オプション。</param>
		/// <returns>生成された正規表現ワード。</returns>
		public abstract Regex Generate(string text, BxSearchOptions searchOptions);
	}

	/// <summary>カスタム正規表現生成クラス。通常タイプ</summary>
	sealed class BxRegexNormalGenerator : BxRegexGenerator
	{
		/// <summary>正規表現生成メソッド。パターン文字列を解釈せず、そのまま検索する。<para/>
		/// スペースが含まれてても、単語区切りとはみなされず検索対象になる。<para/>
		/// ダブルクォーテーション(")も1文字として扱われるので、検索対象となる。</summary>
		/// <param name="pattern">パターン文字列。</param>
		/// <param name="searchOptions">正規表現オプション。</param>
		/// <returns>生成された正規表現ワード。</returns>
		public override Regex Generate(string pattern, BxSearchOptions searchOptions)
		{
			// The pattern is taken literally, spaces and quotes included; an empty pattern yields
			// an empty regex that matches at every position.
			return new Regex(
				EscapeWithMatchWord(pattern, searchOptions),
				NewRegOptions(searchOptions)
				);
		}
	}
}
