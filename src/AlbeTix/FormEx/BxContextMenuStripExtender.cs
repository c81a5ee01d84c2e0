using System.Windows.Forms;

namespace AlbeTix.FormEx
{
    public static class BxContextMenuStripExtender
    {
        /// <summary>
        /// Underlines the mnemonics of the menu even when it is opened with the mouse.
        /// </summary>
        public static void SetAlwaysShowMnemonic(ContextMenuStrip menu, bool show)
        {
            if (show)
            {
                menu.Renderer = new MnemonicRenderer();
            }
            else
            {
                menu.RenderMode = ToolStripRenderMode.ManagerRenderMode;
            }
        }

        /// <summary>
        /// Items ask to hide the prefix while keyboard cues are off; the flag is dropped before
        /// the text is drawn.
        /// </summary>
        private class MnemonicRenderer : ToolStripProfessionalRenderer
        {
            protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
            {
                e.TextFormat &= ~TextFormatFlags.HidePrefix;
                base.OnRenderItemText(e);
            }
        }
    }
}
