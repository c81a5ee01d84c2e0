using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace AlbeTix.FormEx
{
    public static class BxTextBoxExtender
    {
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, string lp);

        private const int EM_SETCUEBANNER = 0x1501;

        /// <summary>
        /// Shows the text greyed in the empty box; it disappears when the box gets focus.
        /// </summary>
        public static void SetCueBannerText(TextBox textBox, string text)
        {
            SendMessage(textBox.Handle, EM_SETCUEBANNER, IntPtr.Zero, text);
        }
    }
}
