/*
 * Shows message boxes by passing every argument unchanged to the WinForms MessageBox.
 */
using System.Windows.Forms;

namespace AlbeTix.FormEx
{
    public static class BxMessageBox
    {
        /// <summary>
        /// The first button is the default when the caller gives none.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1)
        {
            return MessageBox.Show(owner, text, caption, buttons, icon, defaultButton);
        }
    }
}
