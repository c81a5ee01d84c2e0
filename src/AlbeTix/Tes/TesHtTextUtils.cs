/*
 * Static helpers for classifying and normalising text. A heuristic detects book-like text by line
 * count or markup, DetectTrnsType maps record and field codes to an HtTrnsType value, and the
 * Normalize methods turn control characters into visible placeholders.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace AlbeTix.Tes {
  public class TesHtTextUtils {
    private const int m_booksMinRows = 22;
    private static Regex m_regexDetectBook =
      new Regex(
        @"\[[ ]*pagebreak[ ]*\]|<font [^\t\r\n>]*?face\s*=|<img \s*src\s*=|<p>|</p>|<b>|</b>|<i>|</i>|<br>|<br/>", 
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline
        );

    /// <summary>
    /// Text with 22 or more '\n' characters counts as a book without running the regex. Shorter
    /// text needs a case-insensitive markup match, such as "&lt;B&gt;" or "[ pagebreak ]".
    /// </summary>
    public static bool IsBookText(string text, int startIndex = 0) {
      var lines = 0;

      foreach (var c in text) {
        if (c == '\n') {
          if (++lines >= m_booksMinRows) {
            return true;
          }
        }
      }

      return m_regexDetectBook.IsMatch(text, 0);
    }

    /// <summary>
    /// Codes are upper-cased first, so "book"/"desc" matches. The order of checks matters: any TERM
    /// record gives Terminal whatever the field. For the generic pairs, a listIndex of 0 or 2 and
    /// above gives Normal. A listIndex of -1 or 1 goes on to test each text, giving Books on the
    /// first book-like text and PotentBooks otherwise.
    /// </summary>
    public static string DetectTrnsType(string rec, string fld, int listIndex = -1, params string[] texts) {
      rec = rec.ToUpper();
      fld = fld.ToUpper();

      if (rec == "BOOK" && fld == "DESC") {
        return HtTrnsType.Books;
      } else if (rec == "TERM") {
        return HtTrnsType.Terminal;
      } else if (rec == "WOOP" && fld == "FULL") {
        return HtTrnsType.DragonFont;
      } else if ((rec == "" && fld == "") || (rec == "" && fld == "DESC") || (rec == "****" && fld == "****") || (rec == "DLST" && fld == "DLST")) {
        if (listIndex >= 0 && listIndex != 1) {
          return HtTrnsType.Normal;
        }

        foreach (var t in texts) {
          if (IsBookText(t)) {
            return HtTrnsType.Books;
          }
        }

        return HtTrnsType.PotentBooks;
      } else {
        return HtTrnsType.Normal;
      }
    }

    public static string NormalizeString(string value) {
      value = value.Replace("\r\n", "\n");
      return value;
    }

    public static string NormalizeStringNoLineBreak(string value) {
      // Replacing CRLF first keeps the pair as a single {CRLF} token instead of {CR}{LF}. For
      // example, "a\r\nb\n" gives "a{CRLF}b{LF}".
      value = value.Replace("\r\n", "{CRLF}");

      var sb = new StringBuilder();

      foreach (var c in value) {
        if (c == '\t') {
          sb.Append("{TAB}");
        } else if (c == '\r') {
          sb.Append("{CR}");
        } else if (c == '\n') {
          sb.Append("{LF}");
        } else {
          sb.Append(c);
        }
      }

      return sb.ToString();
    }

    public static string NormalizeXmlString(string value) {
      return NormalizeString(value);
    }

    public static string NormalizeXmlStringNoLineBreak(string value) {
      return NormalizeStringNoLineBreak(value);
    }

    /// <summary>
    /// Only NUL, tab, CR, LF and space count as blank; null and "" return true.
    /// </summary>
    public static bool IsEmptyOrAllBlankString(string value) {
      if (string.IsNullOrEmpty(value)) {
        return true;
      }

      var blankChars = "\0\t\r\n ";

      foreach (var c in value) {
        if (!blankChars.Contains(c)) {
          return false;
        }
      }

      return true;
    }

    public static string NormalizeBlankString(string value) {
      value = value.Replace("\r\n", "{CRLF}");

      var sb = new StringBuilder();

      foreach (var c in value) {
        if (c == '\t') {
          sb.Append("{TAB}");
        } else if (c == '\r') {
          sb.Append("{CR}");
        } else if (c == '\n') {
          sb.Append("{LF}");
        } else if (c == ' ') {
          sb.Append("{SPACE}");
        } else if (c == '\0') {
          sb.Append("{NULL}");
        } else {
          sb.Append(c);
        }
      }

      return sb.ToString();
    }

    /// <summary>
    /// Counts '\n' only, so a final line without one is not counted: "a\nb" gives 1.
    /// </summary>
    public static int GetLineCount(string value) {
      var count = 0;

      foreach (var c in value) {
        if (c == '\n') {
          ++count;
        }
      }

      return count;
    }

    public static int GetCharCount(string value, char[] chars) {
      var count = 0;

      foreach (var c in value) {
        if (chars.Contains(c)) {
          ++count;
        }
      }

      return count;
    }
  }
}
