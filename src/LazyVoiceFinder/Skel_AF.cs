// TEMPORARY placeholder (removed by the DataGridViewAF / FormEx work)
namespace AlbeTix.DataGridViewAF { public class BxDataGridViewAFColumnHeaderCell : System.Windows.Forms.DataGridViewColumnHeaderCell {} }
