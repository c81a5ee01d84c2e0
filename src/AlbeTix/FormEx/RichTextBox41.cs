/*
 * Makes the rich text box create its window from the newer rich edit class in Msftedit.dll when
 * that library loads, and falls back to the base class's window otherwise. CreateParams loads the
 * library once per instance and caches the handle for later window creations. It picks the ANSI or
 * Unicode class name from the system character size and adds the scroll bar and border styles to
 * the parameters. The finalizer frees the cached handle.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace AlbeTix.FormEx
{
    /// <summary>
    /// 4.1対応リッチテキストボックス
    /// </summary>
    public class RichTextBox41 : RichTextBoxEx
    {
        /// <summary>
        /// Set only in the constructor; when false, CreateParams returns the base parameters and
        /// loads nothing.
        /// </summary>
        bool  m_useRichEdit41;

        public RichTextBox41(bool useRichEdit41 = true)
        {
            m_useRichEdit41 = useRichEdit41;
        }

        private const string RichEditDllV41   = "Msftedit.dll";
        private const string RichEditClassV41A = "RICHEDIT50A";
        private const string RichEditClassV41W = "RICHEDIT50W";

        private const RichTextBoxScrollBars RTB_FORCE = (RichTextBoxScrollBars)0x10;

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern System.IntPtr LoadLibrary(string lpFileName);
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool FreeLibrary(System.IntPtr hModule);
        
        private System.IntPtr m_dllHandle = System.IntPtr.Zero;
        protected override CreateParams CreateParams
        {
            get
            {
                if(!m_useRichEdit41)  { return base.CreateParams; }

                if (m_dllHandle == System.IntPtr.Zero)
                {
                    System.IntPtr hModule = LoadLibrary(RichEditDllV41);
                    // A handle below 32 counts as failure. Nothing is cached, so the next
                    // CreateParams call tries the load again, and this call falls back to the
                    // stock class.
                    if ((long)hModule < 32)
                    {
                        return base.CreateParams;
                    }
                    m_dllHandle = hModule;
                }

                CreateParams cp = base.CreateParams;

                if (Marshal.SystemDefaultCharSize == 1)
                {
                    cp.ClassName = RichEditClassV41A;
                }
                else
                {
                    cp.ClassName = RichEditClassV41W;
                }

                // Scroll bar styles are added only for multiline boxes, and a horizontal bar also
                // needs WordWrap off. When RTB_FORCE is set in ScrollBars, ES_DISABLENOSCROLL is
                // added as well.
                if (Multiline)
                {
                	if ((ScrollBars & RichTextBoxScrollBars.Horizontal) != 0 && !WordWrap)
					{
						cp.Style |= 0x00100000; // 0x00100000 = WS_HSCROLL since System.Windows.Forms.Native.Methods is internal and I cannot use it.
						if ((ScrollBars & RTB_FORCE) != 0)
							cp.Style |= 0x00002000; // ES_DISABLENOSCROLL
					}
					if ((ScrollBars & RichTextBoxScrollBars.Vertical) != 0)
					{
						cp.Style |= 0x00200000; // 0x00200000 = WS_VSCROLL since System.Windows.Forms.Native.Methods is internal and I cannot use it.
						if ((ScrollBars & RTB_FORCE) != 0)
							cp.Style |= 0x00002000; // ES_DISABLENOSCROLL
					}
                }

                // RichEdit40 erzeugt Fehler wenn BorderStyle = FixedSingle,
                // so wir stellen auf FixedSingle EX WS_EX_CLIENTEDGE um.
				if (BorderStyle.FixedSingle == BorderStyle && (cp.Style & 0x00800000) != 0)
				{
					// Applies only when FixedSingle has produced WS_BORDER: that style is swapped
					// for the client-edge extended style, so the box still gets a frame.
					cp.Style &= ~0x00800000; // WS_BORDER
					cp.ExStyle |= 512; // WS_EX_CLIENTEDGE;
				}

                return cp;
            }
        }

		~RichTextBox41()
		{
			// The library stays loaded for the life of the instance and is released only here,
			// when the finalizer runs.
			if (m_dllHandle != System.IntPtr.Zero)
			{
				FreeLibrary(m_dllHandle);
			}
		}
    }
}
