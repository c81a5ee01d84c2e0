/*
 * A tagged span of text: Position is the start offset, Length is the character count, and
 * EndPosition is the exclusive end. Constructors without a position set both Position and Length
 * to -1, for TesHtText's Append methods to fill in. The copy constructor copies all six values.
 */
namespace AlbeTix.Tes {
  public class TesHtTextRange {
    public HtTag Tag { get; set; }
    public HtEsc Esc { get; set; }
    public string TagParam { get; set; }
    public string TagParam2 { get; set; }
    public int Position { get; set; }
    public int Length { get; set; }
    /// <summary>
    /// This is an exclusive end: Position 3 and Length 4 give 7.
    /// </summary>
    public int EndPosition {
      get { return Position + Length; }
    }

    public TesHtTextRange(int position, int length, HtTag tag, HtEsc esc, string tagParam, string tagParam2) {
      Position = position;
      Length = length;
      Tag = tag;
      Esc = esc;
      TagParam = tagParam;
      TagParam2 = tagParam2;
    }

    /// <summary>
    /// The shorter overloads pass null for the missing tag parameters and default Esc to
    /// HtEsc.None.
    /// </summary>
    public TesHtTextRange(int position, int length, HtTag tag, HtEsc esc, string tagParam) : this(position, length, tag, esc, tagParam, null) {
    }

    public TesHtTextRange(int position, int length, HtTag tag, HtEsc esc = HtEsc.None) : this(position, length, tag, esc, null, null) {
    }

    public TesHtTextRange(HtTag tag, HtEsc esc, string tagParam, string tagParam2) {
      Position = -1;
      Length = -1;
      Tag = tag;
      Esc = esc;
      TagParam = tagParam;
      TagParam2 = tagParam2;
    }

    public TesHtTextRange(HtTag tag, HtEsc esc, string tagParam) : this(tag, esc, tagParam, null) {
    }

    public TesHtTextRange(HtTag tag, HtEsc esc = HtEsc.None) : this(tag, esc, null, null) {
    }

    public TesHtTextRange(TesHtTextRange src) {
      Position = src.Position;
      Length = src.Length;
      Tag = src.Tag;
      Esc = src.Esc;
      TagParam = src.TagParam;
      TagParam2 = src.TagParam2;
    }

    /// <summary>
    /// Prints EndPosition as the second bound, which is one past the last character.
    /// </summary>
    public override string ToString() {
      return string.Format(
        "Position: ({0} - {1}), Length: {2}, Tag: {3}, Esc: {4}, TagParam: {5}, TagParam2: {6}",
        Position, EndPosition, Length, Tag.ToString(), Esc.ToString(), TagParam, TagParam2);
    }
  }
}
