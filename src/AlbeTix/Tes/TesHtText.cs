/*
 * Builds a text buffer together with a list of tagged ranges that point into it. The text is held
 * either as a string or as a StringBuilder and converts lazily between the two. The Append family
 * sets each range's Position and Length from the buffer length before and after the write.
 * Flatten2 turns overlapping ranges into a non-overlapping sequence in which the range added
 * latest wins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace AlbeTix.Tes {
  public class TesHtText {
    /// <summary>
    /// When m_sb is non-null it holds the current text, and m_text may be stale.
    /// </summary>
    private string m_text;
    private StringBuilder m_sb;
    private List<TesHtTextRange> m_list;

    public List<TesHtTextRange> Items {
      get { return m_list; }
    }

    public HtSyntaxType SyntaxType {
      get; set;
    }

    public string Text {
      get {
        // Reading Text collapses a pending builder into the string and drops it, so the next Sb
        // access copies the string into a new builder.
        if (m_sb != null) {
          m_text = m_sb.ToString();
          m_sb = null;
        }

        return m_text;
      }
      set {
        m_text = value;
        m_sb = null;
      }
    }

    public int Length {
      get {
        if (m_sb != null) {
          return m_sb.Length;
        }

        return m_text.Length;
      }
    }

    public StringBuilder Sb {
      get {
        if (m_sb == null) {
          m_sb = new StringBuilder(m_text);
        }

        return m_sb;
      }
    }

    public TesHtText() {
      m_text = "";
      m_list = new List<TesHtTextRange>();
      SyntaxType = HtSyntaxType.None;
    }

    /// <summary>
    /// The range list is a new list, but it holds the same TesHtTextRange objects as src, so edits
    /// to a range show in both instances.
    /// </summary>
    public TesHtText(TesHtText src) {
      Text = src.Text;
      SyntaxType = src.SyntaxType;
      m_list = new List<TesHtTextRange>(src.m_list);
    }

    public void Clear() {
      Items.Clear();
      m_text = "";
      m_sb = null;
    }

    /// <summary>
    /// Unlike the Append overloads, these add ranges without setting Position or Length. A range
    /// made with a tag-only constructor keeps -1 for both.
    /// </summary>
    public TesHtTextRange AddRange(TesHtTextRange range) {
      Items.Add(range);
      return range;
    }

    public List<TesHtTextRange> AddRangeRange(IEnumerable<TesHtTextRange> ranges) {
      Items.AddRange(ranges);
      return Items;
    }

    public TesHtTextRange AddFirstRange(TesHtTextRange range) {
      Items.Insert(0, range);
      return range;
    }

    public TesHtTextRange InsertRange(int index, TesHtTextRange range) {
      Items.Insert(index, range);
      return range;
    }

    /// <summary>
    /// Position is the buffer length before the write and Length is the number of characters
    /// written. For example, with 5 characters already present, appending "abc" gives Position 5
    /// and Length 3.
    /// </summary>
    public TesHtText Append(TesHtTextRange range, string value) {
      range.Position = Sb.Length;
      Sb.Append(value);
      range.Length = Sb.Length - range.Position;

      Items.Add(range);
      return this;
    }

    public TesHtText Append(string value) {
      Sb.Append(value);
      return this;
    }

    /// <summary>
    /// The trailing '\n' is counted inside the range, so "ab" gives Length 3.
    /// </summary>
    public TesHtText AppendLine(TesHtTextRange range, string value) {
      range.Position = Sb.Length;
      Sb.Append(value);
      Sb.Append('\n');
      range.Length = Sb.Length - range.Position;

      Items.Add(range);
      return this;
    }

    public TesHtText AppendLine(string value = null) {
      if (value != null) {
        Sb.Append(value);
      }

      Sb.Append('\n');
      return this;
    }

    public TesHtText AppendFormat(TesHtTextRange range, string format, params object[] args) {
      range.Position = Sb.Length;
      Sb.AppendFormat(format, args);
      range.Length = Sb.Length - range.Position;

      Items.Add(range);
      return this;
    }

    public TesHtText AppendFormat(string format, params object[] args) {
      Sb.AppendFormat(format, args);
      return this;
    }

    public TesHtText AppendFormatLine(TesHtTextRange range, string format, params object[] args) {
      range.Position = Sb.Length;
      Sb.AppendFormat(format, args);
      Sb.Append('\n');
      range.Length = Sb.Length - range.Position;

      Items.Add(range);
      return this;
    }

    public TesHtText AppendFormatLine(string format, params object[] args) {
      Sb.AppendFormat(format, args);
      Sb.Append('\n');
      return this;
    }

    /// <summary>
    /// The offset is taken after the separator, so src's ranges line up with src's text. With 5
    /// characters here and separator "\n", a src range at 2 becomes 8. Ranges are copied, and src
    /// is left unchanged.
    /// </summary>
    public void AppendWith(TesHtText src, string separator = null) {
      if (!string.IsNullOrEmpty(separator)) {
        Sb.Append(separator);
      }

      var ofs = Length;
      Sb.Append(src.Text);

      m_list.AddRange(
        from item in src.Items select new TesHtTextRange(item){ Position = item.Position + ofs });
    }

    public void MergeTextRangeWith(TesHtText src) {
      m_list.AddRange(src.m_list);
    }

    /// <summary>
    /// Sweeps the sorted begin and end offsets of all non-empty ranges, keeping the active ones in
    /// a set whose first element has the highest list index. Whenever that top range changes, the
    /// current piece is cut at the offset and a new piece starts. For example, A at 0 with length
    /// 10 and a later B at 3 with length 4 give A(0,3), B(3,4), A(7,3).
    /// </summary>
    public void Flatten2() {
      if (m_list.Count == 0) {
        return;
      }

      // Maps each offset to the begin and end events that occur there. An end event sits at
      // EndPosition, one past the last character.
      var kt = new Dictionary<int, List<PosInfo>>();
      var items = m_list.ToList();

      for (var i = 0; i < items.Count; i++) {
        if (items[i].Length == 0) {
          continue;
        }

        if (!kt.ContainsKey(items[i].Position)) {
          kt[items[i].Position] = new List<PosInfo>();
        }

        kt[items[i].Position].Add(new PosInfo(true, i, items[i]));

        if (!kt.ContainsKey(items[i].EndPosition)) {
          kt[items[i].EndPosition] = new List<PosInfo>();
        }

        kt[items[i].EndPosition].Add(new PosInfo(false, i, items[i]));
      }

      var nItems = new List<TesHtTextRange>();
      var st = new SortedSet<PosInfo>();

      TesHtTextRange prevItem = null;
      PosInfo prevSpos = null;

      foreach (var ofs in kt.Keys.ToList().OrderBy(item => item)) {
        foreach (var spos in kt[ofs]) {
          if (spos.Begin) {
            st.Add(spos);
          } else {
            // Removal works even though the end event is a different object, because the set
            // compares only Index and so matches the begin event of the same range.
            st.Remove(spos);
          }
        }

        var curSpos = st.FirstOrDefault();

        if (PosInfo.Compare(prevSpos, curSpos) != 0) {
          if (prevItem != null) {
            var maxLen = ofs - prevItem.Position;
            if (prevItem.Length > maxLen) {
              prevItem.Length = maxLen;
            }

            if (prevItem.Length > 0) {
              nItems.Add(prevItem);
            }

            prevItem = null;
            prevSpos = null;
          }

          if (curSpos != null) {
            // EndPos is inclusive, so this is the number of characters left in the top range from
            // ofs onward.
            var len = curSpos.EndPos - ofs + 1;

            if (len > 0) {
              prevItem = new TesHtTextRange(ofs, len, curSpos.Tag, curSpos.Esc, curSpos.TagParam, curSpos.TagParam2);

              prevSpos = curSpos;
            }
          }
        }
      }

      if (prevItem != null) {
        if (prevItem.EndPosition > Text.Length) {
          prevItem.Length = Text.Length - prevItem.Position;
        }

        if (prevItem.Length > 0) {
          nItems.Add(prevItem);
        }
      }

      m_list = nItems;
    }

    /// <summary>
    /// A sweep event. In the SortedSet, its ordering and equality come from CompareTo, which looks
    /// only at Index and sorts higher indexes first.
    /// </summary>
    private class PosInfo : IEquatable<PosInfo>, IComparable<PosInfo> {
      public bool Begin;
      public int Index;
      public int EndPos;
      public HtTag Tag;
      public HtEsc Esc;
      public string TagParam;
      public string TagParam2;

      public PosInfo(bool begin, int index, TesHtTextRange range) {
        Begin = begin;
        Index = index;
        EndPos = range.Position + range.Length - 1;
        Tag = range.Tag;
        Esc = range.Esc;
        TagParam = range.TagParam;
        TagParam2 = range.TagParam2;
      }

      public override string ToString() {
        return string.Format("({0} : #{1} {2} (... {3}) : {4} : {5})", Begin ? "Begin" : "End", Index, Tag.Name, EndPos, Esc.ToString(), TagParam);
      }

      public bool Equals(PosInfo obj) {
        if (obj == null) return false;
        return Begin == obj.Begin && Index == obj.Index && EndPos == obj.EndPos && Tag == obj.Tag && Esc == obj.Esc && TagParam == obj.TagParam;
      }

      public override bool Equals(object obj) {
        if (obj == null) {
          return false;
        }

        if (obj.GetType() != this.GetType()) {
          return false;
        }

        return Equals((PosInfo)obj);
      }

      public override int GetHashCode() {
        unchecked {
          var hash = Begin ? 13 : 397;
          hash = (hash * 397) ^ Index;
          hash = (hash * 397) ^ EndPos;
          hash = (hash * 397) ^ Tag.GetHashCode();
          hash = (hash * 397) ^ Esc.GetHashCode();
          hash = (hash * 397) ^ TagParam.GetHashCode();
          hash = (hash * 397) ^ TagParam2.GetHashCode();
          return hash;
        }
      }

      public int CompareTo(PosInfo other) {
        if (other == null) {
          return -1;
        }

        if (this == other) {
          return 0;
        }

        var r = Index.CompareTo(other.Index);
        if (r != 0) {
          return -r;
        }

        return 0;
      }

      /// <summary>
      /// Detects a change of top range. A null value means no active range and sorts after any
      /// instance.
      /// </summary>
      public static int Compare(PosInfo x, PosInfo y) {
        if (x == y) {
          return 0;
        }

        if (y == null) {
          return -1;
        }

        if (x == null) {
          return +1;
        }

        return x.CompareTo(y);
      }
    }
  }
}
