// TEMPORARY placeholder (removed by the DataGridViewAF / FormEx work)
namespace AlbeTix.FormEx { public class BxCheckedListBoxEx : System.Windows.Forms.CheckedListBox {} }
