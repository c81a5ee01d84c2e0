/*
 * Escapes text placed inside a quoted filter literal: quotes are doubled, and LIKE wildcard and
 * bracket characters are wrapped in brackets so they match literally.
 */
using System.Text;

namespace AlbeTix.Misc
{
	#region 静的ユーティリティクラス

	/// <summary>
	/// BindingSource用の各種アシストメソッドを提供する静的クラスです。
	/// </summary>
	public class BxBindingSourceUtils
	{
		#region 公開メソッド

		/// <summary>
		/// SQL文字列のエスケープ処理を行います。
		/// </summary>
		/// <param name="s_">エスケープを行う文字列</param>
		/// <returns>エスケープ後の文字列</returns>
		public static string EscapeSqlValue(string s_)
		{
			return s_.Replace("'", "''");
		}

		/// <summary>
		/// SQL LIKE文用の文字列エスケープ処理を行います。
		/// </summary>
		/// <param name="s_">エスケープを行う文字列</param>
		/// <returns>エスケープ後の文字列</returns>
		public static string EscapeSqlLikeValue(string s_)
		{
			StringBuilder s = new StringBuilder(s_);
			for (int i = 0; i < s.Length; ++i)
			{
				if (s[i] == '\'')
				{
					s.Insert(i++, '\'');
				}
				else if (s[i] == '[' || s[i] == '*' || s[i] == '?' || s[i] == '%')
				{
					// Each insert shifts the string, so i moves past the inserted '[' and then
					// past the original character before ']' goes in. Example: "50%" becomes
					// "50[%]", and "a'b" becomes "a''b", with the loop resuming after both quotes.
					s.Insert(i++, '['); s.Insert(++i, ']');
				}
			}
			return s.ToString();
		}

		#endregion
	}

	#endregion
}
