/*
 * CBItem is a combo box entry that shows Text and carries two payload objects. FindCBItemTag finds
 * the first entry in a ComboBox whose Tag equals a given value.
 */
using System;
using System.Windows.Forms;

namespace LazyVoiceFinder
{
    public class CBItem
    {
        public string Text { get; set; }
        public Object Tag { get; set; }
        public Object Tag2 { get; set; }

        public CBItem()
        {
            Text = "";
            Tag = Tag2 = null;
        }

        public CBItem(string text, Object tag = null, Object tag2 = null) : this()
        {
            Text = text;
            Tag = tag;
            Tag2 = tag2;
        }

        /// <summary>
        /// Tag and Tag2 are copied by reference, so both items share the same payload objects.
        /// </summary>
        public CBItem(CBItem src)
        {
            Text = src.Text;
            Tag = src.Tag;
            Tag2 = src.Tag2;
        }

        public override string ToString()
        {
            return Text;
        }
    }

    public static class CBItemExtender
    {
        /// <summary>
        /// Returns the index of the first non-null item whose Tag.Equals(tag), or -1 if no item
        /// matches. Each item is cast to CBItem.
        /// </summary>
        public static int FindCBItemTag(this ComboBox cb, Object tag)
        {
            for (int i = 0; i < cb.Items.Count; i++)
            {
                if (cb.Items[i] != null)
                {
                    if (((CBItem)cb.Items[i]).Tag.Equals(tag))
                    {
                        return i;
                    }
                }
            }
            return -1;
        }
    }
}
