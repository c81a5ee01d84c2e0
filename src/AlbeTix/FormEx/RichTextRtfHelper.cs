/*
 * Builds an RTF document as text by taking an existing RTF string as a header and appending
 * escaped, colored and styled runs to it. SetHeader comes first: it resets the buffer, takes out
 * the source's color table and rebuilds it with the extra colors after the existing ones. It also
 * strips the closing paragraph text so that appended runs land inside the document. Append calls
 * write a color switch only when the color index has changed, GetRtf closes the document again,
 * and SaveFile writes that result in the system default encoding.
 */
using System;
using System.Text;
using System.IO;
using System.Drawing;

namespace AlbeTix.FormEx
{
    /// <summary>
    /// These flags style a single Append call, while the Bold, Italic and Underline properties stay
    /// in effect until they are changed.
    /// </summary>
    [Flags]
    public enum RichTextRtfStyles
    {
        None = 0,
        Bold = 1,
        Italic = 2,
        Underline = 4,
    }

    public class RichTextRtfHelper
    {
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public bool Underline { get; set; }

        private const string TagEndOfText = @"\par" + "\r\n" + @"}" + "\r\n";

        StringBuilder m_sb = new StringBuilder();

        /// <summary>
        /// Index of the last color written; -1 forces the first append after SetHeader to write a
        /// \cf tag.
        /// </summary>
        int m_lastColorIndex    = -1;
        int m_curColorIndex     = 0;


        int m_preDefColorCount  = 0;    // 元のrtfで定義されている色テーブルの個数
        string m_preDefColorStr = "";   // 元のrtfで定義されている色テーブルの文字列

        /// <summary>
        /// A 0-based index into the colors passed to SetHeader, not an RTF color table number.
        /// </summary>
        public int ColorIndex
        {
            get { return m_curColorIndex; }
            set { SetColor(value); }
        }
        public void ClearStyles()
        {
            Italic = Underline = Bold = false;
        }

        public void SetHeader(string srcRtf, params Color[] colors)
        {
            m_sb.Clear();
            m_lastColorIndex    = -1;
            m_preDefColorCount  = 0;
            m_preDefColorStr    = "";

            m_sb.Append(srcRtf);

            {
                //既存のリッチテキストの\colortblエリアからデフォルトで定義されている色を取得する
                System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(
                                                                srcRtf,
                                                                @"({\\colortbl ;)(([^;]+;)*?)(}(\r\n)?)"
                                                            );

                // Group 3 captures each "entry;" of a table that starts with "{\colortbl ;", so
                // its count is the number of predefined colors. Group 2 keeps those entries as one
                // string for MakeColorTable to write back.
                if (m.Success)
                {
                    m_preDefColorCount  = m.Groups[3].Captures.Count;       //色テーブルの個数
                    m_preDefColorStr    = m.Groups[2].Value;                //色テーブル文字列

                    // 既存設定されている色テーブルは削除しておく
                    m_sb = m_sb.Replace(
                                        m.Value,
                                        "",
                                        m.Index,
                                        m.Length
                                    );
                }


                string colorTable = MakeColorTable(colors);
                if (colorTable.Length > 0)
                {
                    // The rebuilt table goes in front of every \viewkind; if the source has no
                    // \viewkind, the table is not written back.
                    m_sb = m_sb.Replace("\\viewkind", colorTable + "\\viewkind");
                }
            }

            // The ranged StringBuilder.Replace changes text only when the last TagEndOfText.Length
            // characters equal TagEndOfText exactly.
            if (m_sb.Length >= TagEndOfText.Length)
            {
                // 最後の余計なタグは消しておく
                m_sb = m_sb.Replace(
                                    TagEndOfText,
                                    "",
                                    m_sb.Length - TagEndOfText.Length,
                                    TagEndOfText.Length
                                );
            }
        }
        /// <summary>
        /// Order matters. Backslashes are doubled before braces get their escaping backslash;
        /// otherwise those added backslashes would be doubled too. CRLF is folded to LF first so
        /// each line break becomes exactly one \par.
        /// </summary>
        private string Escape(string value)
        {
            // {,},\の３つの文字はrtf上で意味があるので、\でエスケープする
            value = value.Replace("\r\n", "\n");
            value = value.Replace(@"\", @"\\");
            value = value.Replace("{", @"\{");
            value = value.Replace("}", @"\}");
            // tabをrtf上で置き換え
            value = value.Replace("\t", @"\tab ");
            // 「改行」をエスケープ
            value = value.Replace("\n", @"\par" + "\r\n");
            return value;
        }

        private string Styling(string value)
        {
            if (Bold)
            {
                // The toggles nest with Bold innermost. For example, Bold plus Italic turns "x"
                // into \i \b x\b0 \i0.
                value = @"\b " + value + @"\b0 ";
            }
            if (Italic)
            {
                value = @"\i " + value + @"\i0 ";
            }
            if (Underline)
            {
                value = @"\ul " + value + @"\ul0 ";
            }

            return value;
        }

        private string StylingTemporary(RichTextRtfStyles styles, string value)
        {
            if (styles.HasFlag(RichTextRtfStyles.Bold))
            {
                value = @"\b " + value + @"\b0 ";
            }
            if (styles.HasFlag(RichTextRtfStyles.Italic))
            {
                value = @"\i " + value + @"\i0 ";
            }
            if (styles.HasFlag(RichTextRtfStyles.Underline))
            {
                value = @"\ul " + value + @"\ul0 ";
            }

            return value;
        }
        public void SetColor(int colorIndex)
        {
            m_curColorIndex = colorIndex;
        }
        private string MakeColorTag()
        {
            if (m_lastColorIndex != m_curColorIndex)
            {
                //変わってたら
                m_lastColorIndex = m_curColorIndex;
                // Color numbers skip the blank first table entry and the source's colors. For
                // example, with 2 predefined colors, index 0 writes \cf3.
                return @"\cf" + (m_curColorIndex + 1 + m_preDefColorCount).ToString() + ' ';
            }
            return "";
        }
        public void Append(string value)
        {
            m_sb.Append(MakeColorTag() + Styling(Escape(value)));
        }
        /// <summary>
        /// Raw text skips escaping and styling, so the caller must supply valid RTF.
        /// </summary>
        public void AppendRaw(string value)
        {
            m_sb.Append(MakeColorTag() + value);
        }
        public void Append(int colorIndex, string value)
        {
            SetColor(colorIndex);
            Append(value);
        }
        public void AppendRaw(int colorIndex, string value)
        {
            SetColor(colorIndex);
            AppendRaw(value);
        }
        public void Append(int colorIndex, RichTextRtfStyles styles, string value)
        {
            SetColor(colorIndex);
            m_sb.Append(MakeColorTag() + StylingTemporary(styles, Escape(value)));
        }
        public string GetRtf()
        {
            // Adds back \cf0, a last \par and the closing brace, followed by a trailing NUL
            // character.
            return m_sb.ToString() + @"\cf0" + @"\par" + "\r\n" + @"}" + "\r\n" + "\0";
        }
        public override string ToString()
        {
            return GetRtf();
        }
        public void SaveFile(string fileName)
        {
            using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.Read))
            using (StreamWriter writer = new StreamWriter(stream, Encoding.Default))
            {
                writer.Write(GetRtf());
            }
        }

        private string MakeColorTable(Color[] colors)
        {
            string colorTable = "";
            if ((colors.Length != 0) || (m_preDefColorStr.Length > 0))
            {
                //rtf上で定義されている色テーブルの最後には";"が必ずあるので、
                //既存色テーブルの末尾からさらに追加する場合には先頭に";"は不要
                colorTable = "{\\colortbl ;" + m_preDefColorStr;

                foreach(Color color in colors)
                {
                    // Appended after the source's entries, which is why MakeColorTag offsets
                    // indexes by m_preDefColorCount.
                    colorTable += string.Format(@"\red{0}\green{1}\blue{2};", color.R, color.G, color.B);
                }
                colorTable += @"}" + "\r\n";
            }
            return colorTable;
        }
    }

}
