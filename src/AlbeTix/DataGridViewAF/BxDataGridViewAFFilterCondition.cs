/*
 * Holds one column's filter state: a filter type with free text, a set of selected item strings
 * with a flag for blank items, and two Partial flags. The copy constructor builds its own set, so
 * later edits to the copy leave the source untouched. Equals compares the sets by contents and
 * every other field by value. Clear resets every field while keeping the same set instance.
 */
using System;
using System.Collections.Generic;

namespace AlbeTix.DataGridViewAF {
    [Serializable]
    public class BxDataGridViewAFFilterCondition {

        public BxDataGridViewAFFilterType Type { get; set; }
        public string Text { get; set; }
        public HashSet<string> Items { get; set; }
        public bool ItemsWithBlanks { get; set; }

        public bool PartialSelected { get; set; }

        public bool PartialAnd { get; set; }


        public BxDataGridViewAFFilterCondition() {
            Items = new HashSet<string>();
        }

        public BxDataGridViewAFFilterCondition(BxDataGridViewAFFilterCondition src) {
            Type = src.Type;
            Text = src.Text;
            // Copying the set keeps the two conditions independent; adding to one does not change
            // the other.
            Items = new HashSet<string>(src.Items);
            ItemsWithBlanks = src.ItemsWithBlanks;
            PartialSelected = src.PartialSelected;
            PartialAnd = src.PartialAnd;
        }

        public override bool Equals(object obj) {
            if ((obj == null) || GetType() != obj.GetType()) {
                return false;
            }

            BxDataGridViewAFFilterCondition value = (BxDataGridViewAFFilterCondition)obj;
            return (Type == value.Type)
                && (Text == value.Text)
                && Items.SetEquals(value.Items)
                && (ItemsWithBlanks == value.ItemsWithBlanks)
                && (PartialSelected == value.PartialSelected)
                && (PartialAnd == value.PartialAnd);
        }
        /// <summary>
        /// Items adds only its Count, which stays consistent with SetEquals because equal sets have
        /// equal counts; {"a","b"} and {"b","a"} hash alike. Every field is mutable, so the hash
        /// changes whenever the condition is edited.
        /// </summary>
        public override int GetHashCode() {
            return (int)Type ^ (Text?.GetHashCode() ?? 0) ^ Items.Count ^ ItemsWithBlanks.GetHashCode() ^ PartialSelected.GetHashCode() ^ PartialAnd.GetHashCode();
        }
        public void Clear() {
            Type = BxDataGridViewAFFilterType.None;
            Text = "";
            Items.Clear();
            ItemsWithBlanks = false;
            PartialSelected = false;
            PartialAnd = false;
        }
    }
}
