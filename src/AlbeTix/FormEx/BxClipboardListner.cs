using System;
using System.Windows.Forms;

namespace AlbeTix.FormEx
{
    /// <summary>
    /// Raises ClipboardUpdate when the text on the clipboard changes. The clipboard is polled by a
    /// timer on the UI thread while there are subscribers, so it works without clipboard
    /// notification messages.
    /// </summary>
    public static class BxClipboardListner
    {
        private const int PollingInterval = 500;

        private static EventHandler s_clipboardUpdate = null;
        private static Timer s_timer = null;
        private static string s_lastText = null;

        /// <summary>
        /// Subscribe on the UI thread; the first subscriber starts the polling and the last one
        /// to leave stops it.
        /// </summary>
        public static event EventHandler ClipboardUpdate
        {
            add
            {
                if (s_clipboardUpdate == null)
                {
                    // The text present now is the starting point, so only later copies are
                    // reported.
                    s_lastText = GetClipboardText();
                    s_timer = new Timer();
                    s_timer.Interval = PollingInterval;
                    s_timer.Tick += Timer_Tick;
                    s_timer.Start();
                }
                s_clipboardUpdate += value;
            }
            remove
            {
                s_clipboardUpdate -= value;
                if (s_clipboardUpdate == null && s_timer != null)
                {
                    s_timer.Dispose();
                    s_timer = null;
                }
            }
        }

        private static string GetClipboardText()
        {
            try
            {
                return Clipboard.GetText(TextDataFormat.UnicodeText);
            }
            catch (Exception)
            {
                // Another program holds the clipboard, or offers data that can't be read (under
                // Mono, one that answers every format); it is read again on the next tick.
                return s_lastText;
            }
        }

        private static void Timer_Tick(object sender, EventArgs e)
        {
            string text = GetClipboardText();
            if (text != s_lastText)
            {
                s_lastText = text;
                s_clipboardUpdate?.Invoke(null, EventArgs.Empty);
            }
        }
    }
}
