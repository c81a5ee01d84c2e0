using System.Windows.Forms;

namespace AlbeTix.FormEx
{
    /// <summary>
    /// CheckedListBox used by the plugin and filter lists.
    /// </summary>
    public class BxCheckedListBoxEx : CheckedListBox
    {
    }
}
