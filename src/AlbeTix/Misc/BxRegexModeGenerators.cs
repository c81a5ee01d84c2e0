/*
 * Turns a user search pattern into a Regex for each search mode by overriding the base Generate.
 * Base helpers split tokens, escape text and map options; the classes differ only in how they
 * combine the result: raw pattern, ANDed lookaheads, | alternation, or ^ and $ anchors.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;



namespace AlbeTix.Misc
{
	// Regex文字列のジェネレータのクラス
	internal sealed class BxRegexCustomGenerator : BxRegexGenerator
	{

		// Regexの文字列を生成
		public override Regex Generate(string pattern, BxSearchOptions searchOptions)
		{
			// そのまま返す
			return new Regex(pattern, NewRegOptions(searchOptions));
		}
	}



	// Regexの文字列を生成するクラス
	internal sealed class BxRegexAndGenerator : BxRegexGenerator
	{

		// Regexの文字列を生成
		public override Regex Generate(string pattern, BxSearchOptions searchOptions)
		{
			// 空白や記号でキーワードを分割した文字列リストに変換
			string s = "";
			List<string> tokens = SeparateTokens(pattern);

			// With no tokens s stays empty, and an empty Regex matches any input.
			if (tokens.Count == 1)
			{
				// 1個だけならそのままセット
				s = EscapeWithMatchWord(tokens[0], searchOptions);
			}
			else if (tokens.Count > 1)
			{
				// 分割したそれぞれが行に含まれるか調べる式にセットする
				for (int i = 0; i < tokens.Count; i++)
				{
					// 各トークンをエスケープして先読みの式にセット
					string sub = EscapeWithMatchWord(tokens[i], searchOptions);

					// Only the first lookahead carries ^; tokens foo and bar, if escaping leaves
					// them unchanged, give ^(?=.*foo)(?=.*bar), matching a line that holds both in
					// either order.
					if (i == 0)
					{
						tokens[i] = "^(?=.*" + sub + ")";
					}
					else
					{
						tokens[i] = "(?=.*" + sub + ")";
					}
				}

				// セットした各式をつなげる
				s = string.Join("", tokens);
			}


			// Regexにして返す
			return new Regex(s, NewRegOptions(searchOptions));
		}
	}



	// Regexの文字列を生成するクラス
	internal sealed class BxRegexOrGenerator : BxRegexGenerator
	{

		// Regexの文字列を生成
		public override Regex Generate(string pattern, BxSearchOptions searchOptions)
		{
			// 空白や記号でキーワードを分割した文字列リストに変換
			List<string> tokens = SeparateTokens(pattern);

			// 分割したそれぞれをエスケープし、|で区切った式にセットする
			for (int i = 0; i < tokens.Count; i++)
			{
				// Tokens a and b give a|b; no tokens give an empty pattern, which matches
				// anything.
				tokens[i] = EscapeWithMatchWord(tokens[i], searchOptions);
			}

			// 配列を|でつなげる
			return new Regex(string.Join("|", tokens), NewRegOptions(searchOptions));
		}
	}



	// Regexの文字列を生成するクラス
	internal sealed class BxRegexPrefixGenerator : BxRegexGenerator
	{

		// Regexの文字列を生成
		public override Regex Generate(string pattern, BxSearchOptions searchOptions)
		{
			// エスケープ処理して先頭一致のプレフィックスを追加
			string s = EscapeWithMatchWordSuffix(pattern, searchOptions);
			// The pattern is escaped whole rather than split into tokens, so it must appear as one
			// run at the start.
			s = "^" + s;

			// 文字列をRegexにして返す
			return new Regex(s, NewRegOptions(searchOptions));
		}
	}



	// Regexの文字列を生成するクラス
	internal sealed class BxRegexSuffixGenerator : BxRegexGenerator
	{

		// Regexの文字列を生成
		public override Regex Generate(string pattern, BxSearchOptions searchOptions)
		{
			// エスケープ処理して末尾一致のサフィックスを付加して返す
			return new Regex(EscapeWithMatchWordPrefix(pattern, searchOptions) + "$", NewRegOptions(searchOptions));
		}
	}



	// Regexの文字列を生成するクラス
	internal sealed class BxRegexExactGenerator : BxRegexGenerator
	{

		// Regexの文字列を生成
		public override Regex Generate(string pattern, BxSearchOptions searchOptions)
		{
			// エスケープ処理を行い、プレフィックスとサフィックスを加えて返す
			string s = EscapeWithoutMatchWord(pattern, searchOptions);
			// Anchored at both ends, the escaped text must equal the whole input: abc matches abc
			// but not abcd.
			s = "^" + s + "$";
			return new Regex(s, NewRegOptions(searchOptions));
		}
	}
}
