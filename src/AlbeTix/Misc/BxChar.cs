/*
 * Classifies and case-maps characters only within the Latin-1 range U+0000 to U+00FF, wrapping the
 * char classification methods so that any character at or above 0x100 gives false. Each test has a
 * char form and a string-and-index form. The string-and-index form validates its arguments and
 * forwards the indexed character.
 */
namespace AlbeTix.Misc
{
	using System;

	public static class BxChar
	{
		public static bool IsLatin1(char ch)
		{
			// 0x100 is 256, so the accepted range is ASCII plus the Latin-1 supplement.
			return ch < 0x100;
		}

		public static bool IsLatin1(string s, int index)
		{
			if (s == null)
			{
				throw new ArgumentNullException("s");
			}
			// Casting to uint turns a negative index into a value above any string length, so one
			// comparison rejects both negative and too-large indices. For "ab", index -1 becomes
			// 4294967295 and index 2 equals Length, and both throw.
			if ((uint)index >= (uint)s.Length)
			{
				throw new ArgumentOutOfRangeException("index");
			}
			return IsLatin1(s[index]);
		}

		public static bool IsControlLatin1(char ch)
		{
			// Inside this range, the control characters are U+0000 to U+001F and U+007F to U+009F.
			return IsLatin1(ch) && char.IsControl (ch);
		}

		public static bool IsControlLatin1(string s, int index)
		{
			if (s == null)
			{
				throw new ArgumentNullException("s");
			}
			if ((uint)index >= (uint)s.Length)
			{
				throw new ArgumentOutOfRangeException("index");
			}
			return IsControlLatin1(s[index]);
		}

		public static bool IsDigitLatin1(char ch)
		{
			// char.IsDigit alone also accepts digits of other scripts, such as U+0660. The Latin-1
			// guard limits the result to '0' through '9'.
			return IsLatin1(ch) && char.IsDigit (ch);
		}

		public static bool IsDigitLatin1(string s, int index)
		{
			if (s == null)
			{
				throw new ArgumentNullException("s");
			}
			if ((uint)index >= (uint)s.Length)
			{
				throw new ArgumentOutOfRangeException("index");
			}
			return IsDigitLatin1(s[index]);
		}

		public static bool IsLetterLatin1(char ch)
		{
			// This accepts accented letters such as 'é', not just A to Z.
			return IsLatin1(ch) && char.IsLetter (ch);
		}

		public static bool IsLetterLatin1(string s, int index)
		{
			if (s == null)
			{
				throw new ArgumentNullException("s");
			}
			if ((uint)index >= (uint)s.Length)
			{
				throw new ArgumentOutOfRangeException("index");
			}
			return IsLetterLatin1(s[index]);
		}

		public static bool IsLetterOrDigitLatin1(char ch)
		{
			return IsLatin1(ch) && char.IsLetterOrDigit (ch);
		}

		public static bool IsLetterOrDigitLatin1(string s, int index)
		{
			if (s == null)
			{
				throw new ArgumentNullException("s");
			}
			if ((uint)index >= (uint)s.Length)
			{
				throw new ArgumentOutOfRangeException("index");
			}
			return IsLetterOrDigitLatin1(s[index]);
		}

		public static bool IsLowerLatin1(char ch)
		{
			// Lowercase letters here include 'ß' and 'ÿ', which have no uppercase partner in this
			// range.
			return IsLatin1(ch) && char.IsLower (ch);
		}

		public static bool IsLowerLatin1(string s, int index)
		{
			if (s == null)
			{
				throw new ArgumentNullException("s");
			}
			if ((uint)index >= (uint)s.Length)
			{
				throw new ArgumentOutOfRangeException("index");
			}
			return IsLowerLatin1(s[index]);
		}

		public static bool IsNumberLatin1(char ch)
		{
			// Unlike IsDigitLatin1, this also accepts superscripts such as '²' and fractions such
			// as '½'.
			return IsLatin1(ch) && char.IsNumber (ch);
		}

		public static bool IsNumberLatin1(string s, int index)
		{
			if (s == null)
			{
				throw new ArgumentNullException("s");
			}
			if ((uint)index >= (uint)s.Length)
			{
				throw new ArgumentOutOfRangeException("index");
			}
			return IsNumberLatin1(s[index]);
		}

		public static bool IsPunctuationLatin1(char ch)
		{
			return IsLatin1(ch) && char.IsPunctuation (ch);
		}

		public static bool IsPunctuationLatin1(string s, int index)
		{
			if (s == null)
			{
				throw new ArgumentNullException("s");
			}
			if ((uint)index >= (uint)s.Length)
			{
				throw new ArgumentOutOfRangeException("index");
			}
			return IsPunctuationLatin1(s[index]);
		}

		public static bool IsSeparatorLatin1(char ch)
		{
			// Only the space U+0020 and the no-break space U+00A0 qualify here. Tab and newline
			// are whitespace but not separators.
			return IsLatin1(ch) && char.IsSeparator (ch);
		}

		public static bool IsSeparatorLatin1(string s, int index)
		{
			if (s == null)
			{
				throw new ArgumentNullException("s");
			}
			if ((uint)index >= (uint)s.Length)
			{
				throw new ArgumentOutOfRangeException("index");
			}
			return IsSeparatorLatin1(s[index]);
		}

		public static bool IsSymbolLatin1(char ch)
		{
			return IsLatin1(ch) && char.IsSymbol (ch);
		}

		public static bool IsSymbolLatin1(string s, int index)
		{
			if (s == null)
			{
				throw new ArgumentNullException("s");
			}
			if ((uint)index >= (uint)s.Length)
			{
				throw new ArgumentOutOfRangeException("index");
			}
			return IsSymbolLatin1(s[index]);
		}

		public static bool IsUpperLatin1(char ch)
		{
			return IsLatin1(ch) && char.IsUpper (ch);
		}

		public static bool IsUpperLatin1(string s, int index)
		{
			if (s == null)
			{
				throw new ArgumentNullException("s");
			}
			if ((uint)index >= (uint)s.Length)
			{
				throw new ArgumentOutOfRangeException("index");
			}
			return IsUpperLatin1(s[index]);
		}

		public static bool IsWhiteSpaceLatin1(char ch)
		{
			// This also accepts tab, line feed, carriage return, U+0085 and U+00A0.
			return IsLatin1(ch) && char.IsWhiteSpace (ch);
		}

		public static bool IsWhiteSpaceLatin1(string s, int index)
		{
			if (s == null)
			{
				throw new ArgumentNullException("s");
			}
			if ((uint)index >= (uint)s.Length)
			{
				throw new ArgumentOutOfRangeException("index");
			}
			return IsWhiteSpaceLatin1(s[index]);
		}

		/// <summary>
		/// Only ASCII A to Z are mapped, by adding 0x20 ('a' - 'A'). 'B' (0x42) becomes 'b' (0x62),
		/// while Latin-1 capitals such as 'À' stay unchanged even though IsUpperLatin1 accepts
		/// them.
		/// </summary>
		public static char ToLowerLatin1(char ch)
		{
			if (ch >= 'A' && ch <= 'Z')
			{
				ch += (char)('a' - 'A');
			}
			return ch;
		}

		/// <summary>
		/// Subtracts 0x20 for a to z only, so 'é' and 'ß' are returned unchanged.
		/// </summary>
		public static char ToUpperLatin1(char ch)
		{
			if (ch >= 'a' && ch <= 'z')
			{
				ch -= (char)('a' - 'A');
			}
			return ch;
		}
	}
}
