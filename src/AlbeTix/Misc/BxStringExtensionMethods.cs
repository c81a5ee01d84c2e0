/*
 * Provides string edits that count only characters below 256 as whitespace and only ASCII letters
 * as cased: removing chosen characters or whitespace, case mapping, trimming, and shortening to a
 * maximum length with a snip mark. The three trim methods share TrimHelper, which takes a mode
 * constant.
 */
namespace AlbeTix.Misc
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;

	public static class BxStringExtensionMethods
	{
		public static string RemoveChars(this string value, char[] removeChars)
		{
			// https://stackoverflow.com/questions/1143875/how-to-strip-special-characters-from-strings-in-c-sharp
			if (string.IsNullOrEmpty(value))
			{
				return value;
			}

			var sb = new StringBuilder (value);
			// Walks backward so that a removal never shifts positions still to be visited. A
			// forward walk would skip the character after each removal.
			for (int i = sb.Length - 1; i >= 0; i--)
			{
				if (removeChars.Contains (sb[i]))
				{
					sb.Remove (i, 1);
				}
			}
			return sb.ToString ();
		}

		public static string RemoveWhiteSpacesLatin1(this string value)
		{
			// https://stackoverflow.com/questions/1143875/how-to-strip-special-characters-from-strings-in-c-sharp
			if (string.IsNullOrEmpty(value))
			{
				return value;
			}

			var sb = new StringBuilder (value);
			for (int i = sb.Length - 1; i >= 0; i--)
			{
				// The < 256 test keeps whitespace above Latin-1, such as U+2003, while tab,
				// newline, space and U+00A0 are removed.
				if (sb[i] < 256 && Char.IsWhiteSpace(sb[i]))
				{
					sb.Remove (i, 1);
				}
			}
			return sb.ToString ();
		}

		public static string ToLowerLatin1(this string value)
		{
			var sb = new StringBuilder(value);
			for (int i = 0; i < sb.Length; ++i)
			{
				if (sb[i] >= 'A' && sb[i] <= 'Z')
				{
					// Adds 0x20 to ASCII capitals only, so other Latin-1 capitals are kept.
					sb[i] += (char)('a' - 'A');
				}
			}
			return sb.ToString();
		}

		public static string ToUpperLatin1(this string value)
		{
			var sb = new StringBuilder(value);
			for (int i = 0; i < sb.Length; ++i)
			{
				if (sb[i] >= 'a' && sb[i] <= 'z')
				{
					sb[i] -= (char)('a' - 'A');
				}
			}
			return sb.ToString();
		}

		// https://stackoverflow.com/questions/9010188/c-sharp-linq-fastest-way-to-trim-string
		private const int TrimHead = 0;
		private const int TrimTail = 1;
		private const int TrimBoth = 2;

		/// <summary>
		/// Scans inward from the ends chosen by trimType, stopping at the first character that is
		/// at or above 256 or is not whitespace. If the span is unchanged, the same instance is
		/// returned without copying. If no character is kept, string.Empty is returned.
		/// </summary>
		private static string TrimHelper(this string value, int trimType)
		{
			int last = value.Length - 1;
			int first = 0;

			if (trimType != TrimTail)
			{
				first = 0;
				while (first < value.Length)
				{
					if (value[first] >= 256 || !Char.IsWhiteSpace(value[first]))
					{
						break;
					}
					first++;
				}
			}

			if (trimType != TrimHead)
			{
				last = value.Length - 1;
				// The last >= first bound stops the tail scan at the head position. For "  " under
				// TrimBoth, first is 2, the loop never runs, and newLength is 1 - 2 + 1 = 0.
				while (last >= first)
				{
					if (value[last] >= 256 || !Char.IsWhiteSpace(value[last]))
					{
						break;
					}
					last--;
				}
			}

			int newLength = last - first + 1;
			if (newLength == value.Length)
			{
				return value;
			}
			else
			if (newLength == 0)
			{
				return string.Empty;
			}
			else
			{
				return value.Substring(first, newLength);
			}
		}

		public static string TrimLatin1(this string value)
		{
			return value.TrimHelper(TrimBoth);
		}

		public static string TrimStartLatin1(this string value)
		{
			return value.TrimHelper(TrimHead);
		}

		public static string TrimEndLatin1(this string value)
		{
			return value.TrimHelper(TrimTail);
		}

		public static string SnipMiddle(this string value, int maxLength, string snipMark = " ... " )
		{
			// A null mark is treated as empty so that its Length can be used below.
			if (string.IsNullOrEmpty (snipMark))
			{
				snipMark = "";
			}
			// Requiring two characters beyond the mark keeps at least one head character and one
			// tail character. With the default 5-character mark, maxLength must be at least 7.
			if (maxLength < snipMark.Length + 2)
			{
				throw new ArgumentOutOfRangeException ("maxLength");
			}
			if (string.IsNullOrEmpty (value))
			{
				return value;
			}
			// Values within the limit come back unchanged. Longer values come back exactly
			// maxLength long.
			if (value.Length <= maxLength)
			{
				return value;
			}
			int keepLength = maxLength - snipMark.Length;
			// The head gets the odd leftover character; with maxLength 10 and mark " ... " (5),
			// keepLength = 5 keeps 3 head and 2 tail characters.
			int headLength = keepLength / 2 + keepLength % 2;
			int tailLength = keepLength / 2;
			value = value.Substring (0, headLength) + snipMark + value.Substring (value.Length - tailLength);
			return value;
		}

		public static string SnipStart(this string value, int maxLength, string snipMark = "... ")
		{
			if (string.IsNullOrEmpty (snipMark))
			{
				snipMark = "";
			}
			// The default mark has 4 characters, so maxLength must be at least 5, which leaves at
			// least one original character.
			if (maxLength < snipMark.Length + 1)
			{
				throw new ArgumentOutOfRangeException ("maxLength");
			}
			if (string.IsNullOrEmpty (value))
			{
				return value;
			}
			if (value.Length <= maxLength)
			{
				return value;
			}
			int keepLength = maxLength - snipMark.Length;
			// Keeps the last keepLength characters. For "abcdefghijkl" with maxLength 8 and "...
			// ", keepLength is 4, which gives "... ijkl".
			value = snipMark + value.Substring (value.Length - keepLength);
			return value;
		}

		public static string SnipEnd(this string value, int maxLength, string snipMark = " ...")
		{
			if (string.IsNullOrEmpty (snipMark))
			{
				snipMark = "";
			}
			if (maxLength < snipMark.Length + 1)
			{
				throw new ArgumentOutOfRangeException ("maxLength");
			}
			if (string.IsNullOrEmpty (value))
			{
				return value;
			}
			if (value.Length <= maxLength)
			{
				return value;
			}
			int keepLength = maxLength - snipMark.Length;
			// Keeps the first keepLength characters. "abcdefghijkl" with maxLength 8 and " ..."
			// becomes "abcd ...".
			value = value.Substring (0, keepLength) + snipMark;
			return value;
		}
	}

}
