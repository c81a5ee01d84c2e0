/*
 * Escapes text for quoted filter expressions: EscapeSqlValue doubles single quotes, and
 * EscapeSqlLike also wraps each wildcard character in brackets.
 */
using System;
using System.Data.Odbc;
using System.Text;

namespace AlbeTix.DataGridViewAF {
    public class BxDataGridViewAFUtil {
        public static string EscapeSqlValue(string s_) {
            return s_.Replace("'", "''");
        }
        public static string EscapeSqlLike(string s_) {
            StringBuilder b = new StringBuilder(s_);
            for (int i = 0; i < b.Length; i++) {
                if (b[i] == '\'') {
                    b.Insert(i++, '\'');
                }
                else if (b[i] == '[' || b[i] == '*' || b[i] == '?' || b[i] == '%') {
                    // For "5%", '[' goes in at 1 and ']' at 3, giving "5[%]"; i ends past the
                    // bracket, so the loop does not scan it again.
                    b.Insert(i++, '[');
                    b.Insert(++i, ']');
                }
            }
            return b.ToString();
        }
    }
}
