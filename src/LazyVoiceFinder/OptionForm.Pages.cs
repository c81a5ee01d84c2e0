/*
 * Nested helpers for the options dialog: a choice of which page to open first, fixed page name
 * strings, and a list entry that wraps a TabPage so a list shows the page's caption while keeping
 * a reference to the page itself.
 */
using System;
using System.Windows.Forms;
using AlbeTix.Misc;

namespace LazyVoiceFinder {
    public partial class OptionForm : Form {

        public enum InitialPage {
            LastOpened,
            General,
            GameSpecific
        }
        public class PageName {
            public static String General      = "pageGeneral";
            public static String Oblivion     = "pageOblivion";
            public static String Fallout3     = "pageFallout3";
            public static String FalloutNV    = "pageFalloutNV";
            public static String SkyrimLE     = "pageSkyrimLE";
            public static String SkyrimSE     = "pageSkyrimSE";
            public static String Fallout4     = "pageFallout4";
            public static String Fallout76    = "pageFallout76";
        }
        public class PageListItem {
            public TabPage TabPage;
            public PageListItem(TabPage tabPage) {
                this.TabPage = tabPage;
            }
            public String Name {
                get { return TabPage.Name; }
            }
            public String Text {
                get { return TabPage.Text; }
            }
            /// <summary>
            /// List controls such as a ListBox use ToString for an item's display text, so the
            /// entry appears under its tab caption.
            /// </summary>
            override public String ToString() {
                return Text;
            }
        }
    }
}
