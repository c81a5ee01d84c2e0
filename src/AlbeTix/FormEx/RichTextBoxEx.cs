/*
 * Adds nested redraw suspension, default tab width setting and colored text appending to the rich
 * text box. BeginUpdate and EndUpdate share a counter, so only the outermost pair turns redraw off
 * and back on through WM_SETREDRAW. The character and pixel tab width methods convert their input
 * to twips and both end in SetDefaultTabWidthByTwips, which edits the box's RTF text. The color
 * AppendText overloads move the caret to the end and set the selection colors before they append.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace AlbeTix.FormEx
{
    using System.Runtime.InteropServices;

    public class RichTextBoxEx : RichTextBox
    {
        int m_updateCount = 0;  // BeginUpdateを実行した回数を保持するカウンタです
        protected const UInt32 WM_SETREDRAW = 0x0B;

        /// <summary>
        /// 描画を止める
        /// </summary>
        public void BeginUpdate()
        {
            // Only the call that raises the count from 0 to 1 sends the message. Nested calls just
            // count, so every call must be paired with an EndUpdate.
            if (m_updateCount++ == 0)
            {
                SendMessage(Handle, WM_SETREDRAW, 0, 0);
            }
        }

        /// <summary>
        /// 描画を再開させる
        /// </summary>
        public void EndUpdate()
        {
            if (m_updateCount == 0)
            {
                // Throws when EndUpdate calls outnumber BeginUpdate calls, so the counter never
                // goes negative.
                throw new InvalidOperationException("Unmatch BeginUpdate/EndUpdate count");
            }

            // Redraw resumes only when the count falls back to 0. For example, after two
            // BeginUpdate calls, the first EndUpdate leaves the count at 1 and changes nothing.
            if (--m_updateCount == 0)
            {
                SendMessage(Handle, WM_SETREDRAW, 1, 0);
            }
        }


        [DllImport("user32.dll")]
        protected static extern System.IntPtr SendMessage(System.IntPtr hWnd, int msg, int wParam, Int32[] lParam);

        [DllImport("user32.dll")]
        protected static extern int SendMessage(System.IntPtr hWnd, UInt32 msg, int wParam, int lParam);

        [Obsolete("旧処理")]
        public void SetTabStop(int tabstop)
        {
            Int32[] tabstops = { tabstop };

            SendMessage(this.Handle, 0xCB, 1, tabstops);
        }

        /// <summary>
        /// (未検証)タブストップを設定する
        /// </summary>
        /// <param name="tabWidths">真ん中に配置したい文字数</param>
        [Obsolete("旧処理")]
        public void SetTabStops(params Int32[] tabWidths)
        {
            Graphics g = this.CreateGraphics();

            String source = "WWWWWWW";
            float  charWidth = g.MeasureString(source, this.Font).Width / source.Length;

            List<int> tabs = new List<int>();

            int tabstop = 0;
            foreach(int tabWidth in tabWidths)
            {
                // Each stop is the running sum of width times average character width, plus 8
                // pixels. For example, widths 4 and 2 at 7 px per character give stops 36 and 58.
                int tabLen = (int)(tabWidth * charWidth) + 8;
                tabstop += tabLen;
                tabs.Add(tabstop);
            }

            this.SelectionTabs = tabs.ToArray();
        }

        /// <summary>
        /// デフォルトのタブストップ幅を文字数で設定する
        /// </summary>
        /// <param name="chars">真ん中に配置したい文字数</param>
        public void SetDefaultTabWidthByChars(int chars)
        {
            int twips = 0;

            // A zero or negative chars value skips measuring and passes 0 twips on.
            if (chars > 0)
            {
                Graphics g = this.CreateGraphics();

                String source = "WWWWWWWWWWWW";
                // Uses the average width of "W" in the current font, and twips = chars × width ×
                // 1440 / DpiX. For example, 4 characters of 8 px at 96 dpi give 4×8×1440/96 = 480.
                double charWidth = g.MeasureString(source, this.Font).Width / (double)source.Length;
                twips = (int)System.Math.Round(chars * charWidth * 1440 / g.DpiX);
                
                g.Dispose();
            }
            
            SetDefaultTabWidthByTwips(twips);
        }

        /// <summary>
        /// デフォルトのタブストップ幅をピクセル数で設定する
        /// </summary>
        /// <param name="pixels">真ん中に配置したいピクセル数</param>
        public void SetDefaultTabWidthByPixels(int pixels)
        {
            Graphics g = this.CreateGraphics();
            int twips = (int)System.Math.Round(pixels * 1440d / g.DpiX);
            g.Dispose();
            
            SetDefaultTabWidthByTwips(twips);
        }
        

        /// <summary>
        /// デフォルトのタブストップ幅をtwipsで設定する
        /// </summary>
        /// <param name="twips">タブストップ幅(twips)</param>
        public void SetDefaultTabWidthByTwips(int twips)
        {
            // Inserts \deftab before every {\fonttbl in the current RTF and reloads the text. If
            // the RTF contains no {\fonttbl, nothing changes. Each call adds a further \deftab
            // next to any earlier one.
            this.Rtf = this.Rtf.Replace(@"{\fonttbl", @"\deftab" + twips.ToString() + @"{\fonttbl");
        }


        public void AppendText(System.Drawing.Color foreColor, string text)
        {
            AppendText(foreColor, System.Drawing.Color.Empty, text);
        }

        public void AppendText(System.Drawing.Color foreColor, System.Drawing.Color backColor, string text)
        {
            // Puts an empty caret at the end of the text so the colors apply only to the text
            // appended next. Color.Empty leaves that color as it is.
            this.Select(this.Text.Length, 0);

            if(foreColor != System.Drawing.Color.Empty)
            {
                this.SelectionColor = foreColor;
            }

            if(backColor != System.Drawing.Color.Empty)
            {
                this.SelectionBackColor = backColor;
            }

            this.AppendText(text);
        }
    }
}
