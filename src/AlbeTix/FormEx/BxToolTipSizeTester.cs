namespace AlbeTix.FormEx
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Threading;
    using System.Linq;

    /// <summary>
    /// Calculate the size of the tooltip. We need to do so because the algorithm for 
    /// calculating the height of the tooltip is unknown. Arbitrary heights we had tried before are
    /// resized by the tooltip into smaller ones. Binary search one by one doesn't work because
    /// the layout is not continuous for creating a monotonic difference function. We fixed our 
    /// implementation of ToolTip to display texts in multi-lines, but the height is undesirable.
    /// </summary>
    public class BxToolTipSizeTester
    {
        /// <summary>
        /// Number of show attempts per sample; the tooltip may not paint on the first show.
        /// </summary>
        const int testRetryCount = 5;
        const int testShowDuration = 80;

        public int OverallMargin = 5;
        public int HeightPerLine = 15;

        /// <summary>
        /// Constructor
        /// </summary>
        public BxToolTipSizeTester()
        {
            // The default line height is 15/12 of the default font height; with a 13-pixel font
            // this gives 16 and a margin of 5.
            HeightPerLine = Control.DefaultFont.Height * 15 / 12;
            OverallMargin = HeightPerLine / 3;
        }

        /// <summary>
        /// Calculate the tooltip height based on the number of lines. Pretty stable except AutoTooltip.
        /// </summary>
        /// <param name="lines"></param>
        /// <returns></returns>
        public int CalcToolTipHeight(int lines)
        {
            // Zero or negative counts are treated as one line, so an empty tooltip still gets a
            // single line height.
            lines = Math.Max(1, lines);
            return lines * HeightPerLine + OverallMargin;
        }

        /// <summary>
        /// Calculate the tooltip height based on the strings in the tooltip by counting the number of
        /// lines.
        /// </summary>
        /// <param name="toolTipText"></param>
        /// <returns></returns>
        public int CalcToolTipHeight(string toolTipText)
        {
            int lines = 1;
            if (!String.IsNullOrEmpty(toolTipText)) {
                // Only '\n' is counted, so both "\r\n" and bare "\n" breaks add one line.
                lines = toolTipText.Where((ch) => ch == '\n').Count() + 1;
            }
            return CalcToolTipHeight(lines);
        }

        private Rectangle TestToolTipSize(IWin32Window window, string text)
        {
            Rectangle lastBounds = Rectangle.Empty;

            ToolTip toolTip = null;

            try {
                toolTip = new ToolTip();
                toolTip.ShowAlways = true;
                toolTip.AutomaticDelay = 0;
                toolTip.AutoPopDelay = 300;
                toolTip.InitialDelay = 0;
                toolTip.ReshowDelay = 0;
                toolTip.Active = true;
                // Owner draw is turned on only so the Draw event reports the bounds the tooltip
                // chose; nothing is painted.
                toolTip.OwnerDraw = true;
                toolTip.Draw += new DrawToolTipEventHandler((sender, ev) => {
                    lastBounds = ev.Bounds;
                });

                for (int i = 0; i < testRetryCount; i++) {
                    toolTip.Show(text, window, testShowDuration);
                    // Messages are pumped so the tooltip gets a chance to paint and raise Draw
                    // before it is hidden.
                    Application.DoEvents();
                    Thread.Sleep(testShowDuration);
                    toolTip.Hide(window);

                    // Stops retrying once any Draw call has recorded bounds; empty bounds after
                    // every try means the size could not be measured.
                    if (lastBounds != Rectangle.Empty) break;
                }
            } finally {
                if (toolTip != null) {
                    toolTip.Dispose();
                    toolTip = null;
                }
            }

            return lastBounds;
        }

        public void Test(IWin32Window window)
        {
            // One-line and two-line samples; their difference gives the height per line.
            Rectangle firstBounds = TestToolTipSize(window, " ");
            Rectangle secondBounds = TestToolTipSize(window, " \r\n ");

            if (firstBounds != Rectangle.Empty && secondBounds != Rectangle.Empty) {
                int firstHeight = firstBounds.Height;
                int secondHeight = secondBounds.Height - firstHeight;
                // Margin is the one-line height minus one line; for example, heights 21 and 37
                // give 16 per line and a margin of 5.
                int overallMargins = firstHeight - secondHeight;

                // Measured values are used only if they make sense; otherwise the font-based
                // defaults from the constructor stay.
                if (secondHeight > 0 && overallMargins >= 0) {
                    HeightPerLine = secondHeight;
                    OverallMargin = overallMargins;
                }
            }
        }
    }
}
