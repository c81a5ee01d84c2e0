/*
 * Defines a translation item, a list type for items, and an internal holder for text positions.
 * The list's copy constructor copies each item through the item copy constructor. The list sorts
 * in place by Index first, then by string id or by source text. Each item carries record and field
 * identity, source and translated text, offsets, FUZ data and flag bits packed into Param. The
 * item copy constructor gives the copy its own collections and position info, while Clone shares
 * them with the original.
 */
using System;
using System.Collections.Generic;

namespace AlbeTix.Tes
{
  /// <summary>
  /// TESVT2Train翻訳項目のリストです。
  /// あくまでリストであり、ファイル入出力は行いません。
  /// </summary>
  public class TesVT2TransList : List<TesVT2TransItem>
  {
    /// <summary>
    /// コンストラクタです。
    /// </summary>
    public TesVT2TransList() : base() { }

    /// <summary>
    /// COPYコンストラクタです。
    /// </summary>
    /// <param name="srcList">COPY元翻訳項目リスト。</param>
    public TesVT2TransList(IEnumerable<TesVT2TransItem> srcList) : base()
    {
      // Each new item gets its own FuzNames and AdditionalTags collections, but User1 to User5
      // still point to the same objects; a null srcList makes the foreach throw.
      foreach (TesVT2TransItem curSrc in srcList)
        this.Add(new TesVT2TransItem(curSrc));
    }

    /// <summary>
    /// StringsファイルIDを基準に並び替えを行います。
    /// </summary>
    public void SortByListAndStringId()
    {
      // List.Sort is not stable, so items with equal Index and StringId may end up in any order
      // relative to each other.
      base.Sort(Comparer_ListAndStringId);
    }

    /// <summary>
    /// テキスト(原文)を基準に並び替えを行います。
    /// </summary>
    public void SortByListAndSrcText()
    {
      base.Sort(Comparer_ListAndSrcText);
    }

    /// <summary>
    /// xListとStrIdを基準に並び替えを行います。
    /// </summary>
    private static int Comparer_ListAndStringId(TesVT2TransItem x, TesVT2TransItem y)
    {
      // A null item compares equal to anything, so nulls are not moved to either end.
      if (x == null || y == null) return 0;

      // Index is the primary key, so an item with Index 1 sorts before one with Index 2 whatever
      // their StringId.
      int tmp = x.Index.CompareTo(y.Index);
      if (tmp != 0) return tmp;

      // The sign of the difference decides the order; StringId 5 against 9 gives -4, so 5 comes
      // first.
      return (x.StringId - y.StringId);
    }

    private static int Comparer_ListAndSrcText(TesVT2TransItem x, TesVT2TransItem y)
    {
      if (x == null || y == null) return 0;

      int tmp = x.Index.CompareTo(y.Index);
      if (tmp != 0) return tmp;

      // String.CompareTo compares using the current culture, so the order of texts can differ
      // between cultures.
      return x.SrcText.CompareTo(y.SrcText);
    }
  }


  /// <summary>
  /// Holds 0-based start and end lines and columns of the source and translated text; items keep it
  /// only as an optional internal reference.
  /// </summary>
  internal class TesVT2TransItemPosInfo
  {
    #region プロパティ

    /// <summary>
    /// 原文テキストの開始行番号を0 ベースで返し、または指定します。
    /// </summary>
    public int SrcStartLineNum { get; set; }

    /// <summary>
    /// 原文テキストの開始列番号を0 ベースで返し、または指定します。
    /// </summary>
    public int SrcStartLinePos { get; set; }

    /// <summary>
    /// 原文テキストの終了行番号を0 ベースで返し、または指定します。
    /// </summary>
    public int SrcEndLineNum { get; set; }

    /// <summary>
    /// 原文テキストの終了列番号を0 ベースで返し、または指定します。
    /// </summary>
    public int SrcEndLinePos { get; set; }

    /// <summary>
    /// 翻訳テキストの開始行番号を0 ベースで返し、または指定します。
    /// </summary>
    public int DestStartLineNum { get; set; }

    /// <summary>
    /// 翻訳テキストの開始列番号を0 ベースで返し、または指定します。
    /// </summary>
    public int DestStartLinePos { get; set; }

    /// <summary>
    /// 翻訳テキストの終了行番号を0 ベースで返し、または指定します。
    /// </summary>
    public int DestEndLineNum { get; set; }

    /// <summary>
    /// 翻訳テキストの終了列番号を0 ベースで返し、または指定します。
    /// </summary>
    public int DestEndLinePos { get; set; }

    #endregion

    /// <summary>コンストラクタです。</summary>
    public TesVT2TransItemPosInfo()
    {

    }

    /// <summary>COPYコンストラクタです。</summary>
    public TesVT2TransItemPosInfo(TesVT2TransItemPosInfo src)
    {
      // All eight values are copied, so the copy can be changed without touching the source.
      SrcStartLineNum = src.SrcStartLineNum;
      SrcStartLinePos = src.SrcStartLinePos;
      SrcEndLineNum = src.SrcEndLineNum;
      SrcEndLinePos = src.SrcEndLinePos;

      DestStartLineNum = src.DestStartLineNum;
      DestStartLinePos = src.DestStartLinePos;
      DestEndLineNum = src.DestEndLineNum;
      DestEndLinePos = src.DestEndLinePos;
    }

    #region プロパティ

    public bool IsSrcPosEmpty
    {
      get
      {
        return SrcStartLineNum <= 0 || SrcStartLinePos <= 0 || SrcEndLineNum <= 0 || SrcEndLinePos <= 0;
      }
    }

    public bool IsDestPosEmpty
    {
      get
      {
        // Uses the same rule as the source span, applied to the four translated-text values.
        return DestStartLineNum <= 0 || DestStartLinePos <= 0 || DestEndLineNum <= 0 || DestEndLinePos <= 0;
      }
    }

    #endregion
  }

  /// <summary>
  /// TESVT2Train翻訳項目情報です。
  /// </summary>
  public class TesVT2TransItem
  {
    /// <summary>
    /// コンストラクタです。
    /// </summary>
    public TesVT2TransItem()
    {
      // Strings start empty rather than null so the Length checks in EdidInXml, GetRecFldNum and
      // GetHtTextParam can run; FuzResponseId -1 makes FuzInfoExists false until an id of 0 or
      // more is set.
      Edid = RecType = FldType = SrcText = DestText = "";
      AdditionalTags = new Dictionary<string, string>();
      FuzNames = new List<string>();
      FuzResponseId = -1;
    }

    /// <summary>
    /// COPYコンストラクタです。
    /// </summary>
    /// <param name="src">COPY元。</param>
    public TesVT2TransItem(TesVT2TransItem src)
    {
      _index = src._index;
      FormId = src.FormId;
      Edid = src.Edid;
      RecType = src.RecType;
      FldType = src.FldType;
      FldNum = src.FldNum;
      StringId = src.StringId;
      Param = src.Param;
      SstType = src.SstType;
      SrcText = src.SrcText;
      DestText = src.DestText;
      FuzResponseId = src.FuzResponseId;
      // New collections are built from the source's, so adding names or tags to the copy leaves
      // the original unchanged.
      FuzNames = new List<string>(src.FuzNames);
      SiblingCount = src.SiblingCount;
      OmitFlag = src.OmitFlag;
      AdditionalTags = new Dictionary<string, string>(src.AdditionalTags);
      SstTagId = src.SstTagId;
      SstRecordHash = src.SstRecordHash;
      SstIndex = src.SstIndex;
      SstIndexMax = src.SstIndexMax;
      SrcTextPos = src.SrcTextPos;
      SrcTextLen = src.SrcTextLen;
      DestTextPos = src.DestTextPos;
      DestTextLen = src.DestTextLen;
      // PosInfo is copied only when present; otherwise the copy keeps null.
      if (src.PosInfo != null)
        PosInfo = new TesVT2TransItemPosInfo(src.PosInfo);
      // User values are copied by reference, so mutable objects stay shared.
      User1 = src.User1;
      User2 = src.User2;
      User3 = src.User3;
      User4 = src.User4;
      User5 = src.User5;
    }

    /// <summary>
    /// オブジェクトの複製を行います。
    /// </summary>
    /// <returns>複製したオブジェクトが返ります。</returns>
    public TesVT2TransItem Clone()
    {
      // MemberwiseClone is shallow: unlike the copy constructor, the clone shares FuzNames,
      // AdditionalTags, PosInfo and User objects with this item.
      return (TesVT2TransItem)this.MemberwiseClone();
    }
  
    #region プロパティ

    byte _index; public byte Index { get { return _index; } set { _index = value; } }
    public string Edid { get; set; }
    public uint FormId { get; set; }
    public string RecType { get; set; }
    public string FldType { get; set; }
    public int FldNum { get; set; }
    public int StringId { get; set; }
    /// <summary>
    /// Param holds bit flags: 0x04 is Partial and 0x02 is Locked, and their setters leave the other
    /// bits as they are.
    /// </summary>
    public byte Param { get; set; }
    public TesVT2FileType SstType { get; set; }
    public string SrcText { get; set; }
    public string DestText { get; set; }
    public int FuzResponseId { get; set; }
    public List<string> FuzNames { get; set; }
    public int SiblingCount { get; set; }
    public bool OmitFlag { get; set; }
    public Dictionary<string, string> AdditionalTags { get; set; }
    public int SstTagId { get; set; }
    public uint SstRecordHash { get; set; }
    public int SstIndex { get; set; }
    public int SstIndexMax { get; set; }
    public int SrcTextPos { get; set; }
    public int SrcTextLen { get; set; }
    public int DestTextPos { get; set; }
    public int DestTextLen { get; set; }
    internal TesVT2TransItemPosInfo PosInfo { get; set; }

    /// <summary>
    /// この値はユーザが自由に使ってよいデータ領域です。
    /// </summary>
    public object User1 { get; set; }

    /// <summary>
    /// この値はユーザが自由に使ってよいデータ領域です。
    /// </summary>
    public object User2 { get; set; }

    /// <summary>
    /// この値はユーザが自由に使ってよいデータ領域です。
    /// </summary>
    public object User3 { get; set; }

    /// <summary>
    /// この値はユーザが自由に使ってよいデータ領域です。
    /// </summary>
    public object User4 { get; set; }

    /// <summary>
    /// この値はユーザが自由に使ってよいデータ領域です。
    /// </summary>
    public object User5 { get; set; }

    /// <summary>
    /// 部分文字列の状態か取得、または指定します。
    /// </summary>
    public bool Partial
    {
      get
      {
        return ((Param & 0x04) == 0x04);
      }
      set
      {
        // Setting ORs the bit in; clearing masks it out with ~0x04 and casts back to byte because
        // ~ yields int; Param 0x06 becomes 0x02 when cleared.
        if (value) Param |= 0x04;
        else Param = (byte)(Param & ~0x04);
      }
    }

    /// <summary>
    /// ロックフラグを取得、または指定します。
    /// </summary>
    public bool Locked
    {
      get
      {
        return ((Param & 0x02) == 0x02);
      }
      set
      {
        // Param 0x06 with Locked cleared becomes 0x04, so Partial is kept.
        if (value) Param |= 0x02;
        else Param = (byte)(Param & ~0x02);
      }
    }

    /// <summary>
    /// XML内ID、MC編集コメントに出力するEDIDを取得
    /// </summary>
    public string EdidInXml
    {
      get
      {
        // EDID wins; with no EDID, FormId is written as eight uppercase hex digits in brackets, so
        // 0x1A2B3 gives "[0001A2B3]".
        if(Edid.Length > 0)
          return Edid;
        else if (FormId != 0)
          return "[" + FormId.ToString("X8") + "]";
        else
          return "";
      }
    }

    /// <summary>
    /// 編集画面で表示、編集するFormIDまたはEDIDを文字列で取得(ない場合は空文字列) 
    /// </summary>
    public string FormIdOrEdidString
    {
      get
      {
        // The order is the reverse of EdidInXml: a nonzero FormId wins and has no brackets, so
        // 0x1A2B3 gives "0001A2B3".
        if (FormId != 0)
          return FormId.ToString("X8");
        else if (Edid.Length > 0)
          return Edid;
        else
          return "";
      }
    }

    /// <summary>
    /// FUZデータ情報が存在するかどうかを取得
    /// </summary>
    public bool FuzInfoExists
    {
      get
      {
        // Either a response id of 0 or more or at least one name is enough.
        return (FuzResponseId >= 0 || FuzNames.Count > 0);
      }
    }

    #endregion

    /// <summary>
    /// 短縮レコードタイプ＋フィールドを取得
    /// </summary>
    /// <param name="sepa">短縮レコードタイプとフィールドの間の文字列</param>
    /// <returns>短縮レコードタイプ＋フィールド文字列</returns>
    public string GetRecFldType(string sepa = ":")
    {
      return TesEspHeader.RecFld(this.RecType, this.FldType, sepa);
    }

    /// <summary>
    /// 短縮レコードタイプ＋フィールド＋フィールド番号を取得
    /// </summary>
    /// <param name="sepa">短縮レコードタイプとフィールドの間の文字、およびフィールドとフィールド番号の間の文字列</param>
    /// <returns>短縮レコードタイプ＋フィールド＋フィールド番号文字列</returns>
    public string GetRecFldNum(string sepa = ":")
    {
      string result = "";
      // Returns an empty string only when both types are empty; FldNum is appended only above 1,
      // so "REC", "FLD" and 2 give "REC:FLD:2", but with 1 they give "REC:FLD".
      if (this.RecType.Length > 0 || this.FldType.Length > 0)
      {
        result = this.RecType + sepa + this.FldType;
        if (this.FldNum > 1)
          result += sepa + this.FldNum.ToString();
      }
      return result;
    }

    /// <summary>
    /// ヘッダ情報用のテキストパラメータを返します。この値はEXPORT時のマルチヘッド運搬にて利用されます
    /// </summary>
    /// <returns>レコードタイプ:フィールドタイプ または LIST+LISTIndex</returns>
    public string GetHtTextParam()
    {
      // The separator is always ":"; with both types empty the result falls back to "LIST" plus
      // Index, so Index 3 gives "LIST3".
      if (this.RecType.Length > 0 || this.FldType.Length > 0)
      {
        return this.RecType + ":" + this.FldType;
      }
      else
      {
        return "LIST" + Index;
      }
    }

    /// <summary>
    /// 文字列配列で与えられた翻訳対象テキストから、幅指定の種類を調べ、返します
    /// </summary>
    public string DetectTrnsType()
    {
      // Both the source and translated text are passed, so either one can affect the detected
      // type.
      return AlbeTix.Tes.TesHtTextUtils.DetectTrnsType(this.RecType, this.FldType, Index, new string[] { SrcText, DestText });
    }

  }
}
