using System;
using System.Windows.Forms;

namespace AlbeTix.FormEx
{
    public static class BxComboBoxExtender
    {
        /// <summary>
        /// Widens the drop-down list to its widest item; it never gets narrower than the box.
        /// </summary>
        public static void AdjustDropDownWidth(ComboBox comboBox)
        {
            // The scroll bar takes room from the list when there are more items than it shows.
            int scrollBarWidth = (comboBox.Items.Count > comboBox.MaxDropDownItems) ? SystemInformation.VerticalScrollBarWidth : 0;
            int width = comboBox.Width;
            foreach (object item in comboBox.Items)
            {
                width = Math.Max(width, TextRenderer.MeasureText(comboBox.GetItemText(item), comboBox.Font).Width + scrollBarWidth);
            }
            comboBox.DropDownWidth = width;
        }
    }
}
