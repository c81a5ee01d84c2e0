/*
 * Defines the tags used to label text ranges: each tag is a named singleton created once in the
 * static constructor and recorded by name in a shared, case-insensitive dictionary. Three nested
 * subclasses group the notification, message and Trns tags. The Is* properties classify a tag
 * either by its runtime type or by comparing its reference with specific instances. TagDict gives
 * lookup by name over every tag built through the protected constructor, including any built by
 * subclasses.
 */
using System;
using System.Collections.Generic;

namespace AlbeTix.Tes {
  public class HtTag {
    protected string m_name;
    /// <summary>
    /// Filled by the constructor; a second tag whose name is equal, ignoring case, replaces the
    /// first entry.
    /// </summary>
    private static Dictionary<string, HtTag> m_dict;

    public static readonly HtTag None;
    public static readonly HtTag Default;

    public static readonly HtTag FileHeader;
    public static readonly HtTag FileSubHeader;
    public static readonly HtTag H1;
    public static readonly HtTag H2;
    public static readonly HtTag H3;
    public static readonly HtTag RecHeader;
    public static readonly HtTag SeqNum;
    public static readonly HtTag ItemKey;
    public static readonly HtTag ItemValue;

    public static readonly HtTagNotify NotifyNone;
    public static readonly HtTagNotify NotifyOK;
    public static readonly HtTagNotify NotifyInfo;
    public static readonly HtTagNotify NotifyWarn;
    public static readonly HtTagNotify NotifyErr;
    public static readonly HtTagNotify NotifyStop;

    public static readonly HtTagMsg MsgNone;
    public static readonly HtTagMsg MsgOK;
    public static readonly HtTagMsg MsgInfo;
    public static readonly HtTagMsg MsgWarn;
    public static readonly HtTagMsg MsgErr;
    public static readonly HtTagMsg MsgStop;

    public static readonly HtTag Text;
    public static readonly HtTag Content;
    public static readonly HtTag ContentCtrl;
    public static readonly HtTag ContentComment;
    public static readonly HtTag ContentValue;
    public static readonly HTTagTrns TrnsSrc;
    public static readonly HTTagTrns TrnsDest;
    public static readonly HTTagTrns TrnsAny;

    public static readonly HtTag PexKeyword;
    public static readonly HtTag PexSysComment;
    public static readonly HtTag PexUserComment;
    public static readonly HtTag PexLineNum;
    public static readonly HtTag PexText;

    public static readonly HtTag SynEscOrg;
    public static readonly HtTag SynEscEscCpp;
    public static readonly HtTag SynEscCpp;
    public static readonly HtTag SynEscXml;
    public static readonly HtTag SynEscJson;
    public static readonly HtTag SynHtmlTag;
    public static readonly HtTag SynSquareTag;
    public static readonly HtTag SynCurlyTag;

    public static readonly HtTag SynTesFontNameTagS;
    public static readonly HtTag SynTesFontName;
    public static readonly HtTag SynTesFontTagS;
    public static readonly HtTag SynTesFontTagE;
    public static readonly HtTag SynTesParaTagS;
    public static readonly HtTag SynTesParaTagE;
    public static readonly HtTag SynTesPageBreak;

    public static readonly HtTag SynTw3InsTag;

    public string Name {
      get { return m_name; }
    }

    /// <summary>
    /// This is a type test, so it is true for all three Trns tags and for any other HTTagTrns
    /// instance.
    /// </summary>
    public bool IsTrns {
      get { return this is HTTagTrns; }
    }

    public bool IsNotify {
      get { return this is HtTagNotify; }
    }

    public bool IsMsg {
      get { return this is HtTagMsg; }
    }

    /// <summary>
    /// In this class it is true for TrnsAny and TrnsDest but not for TrnsSrc. The checks compare
    /// references, and subclasses may override them.
    /// </summary>
    public virtual bool IsTrnsAnyDest {
      get { return this == TrnsAny || this == TrnsDest; }
    }

    public virtual bool IsTrnsAny {
      get { return this == TrnsAny; }
    }

    public virtual bool IsTrnsSrc {
      get { return this == TrnsSrc; }
    }

    public virtual bool IsTrnsDest {
      get { return this == TrnsDest; }
    }

    /// <summary>
    /// Returns the live dictionary itself, so callers that add or remove entries change what every
    /// later lookup sees. Keys match ignoring case, so "item.key" finds ItemKey.
    /// </summary>
    public static Dictionary<string, HtTag> TagDict {
      get { return m_dict; }
    }

    /// <summary>
    /// The dictionary is created first because every constructor call below writes into it. Each
    /// field assignment registers its tag under the name passed in, such as "Item.Key" for ItemKey.
    /// </summary>
    static HtTag() {
      m_dict = new Dictionary<string, HtTag>(StringComparer.OrdinalIgnoreCase);

      None = new HtTag("None");
      Default = new HtTag("Default");

      FileHeader = new HtTag("FileHeader");
      FileSubHeader = new HtTag("FileSubHeader");
      H1 = new HtTag("H1");
      H2 = new HtTag("H2");
      H3 = new HtTag("H3");
      RecHeader = new HtTag("RecHeader");
      SeqNum = new HtTag("SeqNum");
      ItemKey = new HtTag("Item.Key");
      ItemValue = new HtTag("Item.Value");

      // The Notify and Msg tags use their subclasses so that IsNotify and IsMsg hold for all six
      // tags in each group.
      NotifyNone = new HtTagNotify("Notify.None");
      NotifyOK = new HtTagNotify("Notify.OK");
      NotifyInfo = new HtTagNotify("Notify.Info");
      NotifyWarn = new HtTagNotify("Notify.Warn");
      NotifyErr = new HtTagNotify("Notify.Err");
      NotifyStop = new HtTagNotify("Notify.Stop");

      MsgNone = new HtTagMsg("Msg.None");
      MsgOK = new HtTagMsg("Msg.OK");
      MsgInfo = new HtTagMsg("Msg.Info");
      MsgWarn = new HtTagMsg("Msg.Warn");
      MsgErr = new HtTagMsg("Msg.Err");
      MsgStop = new HtTagMsg("Msg.Stop");

      Text = new HtTag("Text");
      Content = new HtTag("Content");
      ContentCtrl = new HtTag("Content.Control");
      ContentComment = new HtTag("Content.Comment");
      ContentValue = new HtTag("Content.Value");
      TrnsSrc = new HTTagTrns("Trns.Src");
      TrnsDest = new HTTagTrns("Trns.Dest");
      TrnsAny = new HTTagTrns("Trns.Any");

      PexKeyword = new HtTag("Pex.Keyword");
      PexSysComment = new HtTag("Pex.SysComment");
      PexUserComment = new HtTag("Pex.UserComment");
      PexLineNum = new HtTag("Pex.LineNum");
      PexText = new HtTag("Pex.Text");

      SynEscOrg = new HtTag("Syntax.EscOrg");
      SynEscEscCpp = new HtTag("Syntax.EscEscCpp");
      SynEscCpp = new HtTag("Syntax.EscCpp");
      SynEscXml = new HtTag("Syntax.EscXml");
      SynEscJson = new HtTag("Syntax.EscJson");
      SynHtmlTag = new HtTag("Syntax.HtmlTag");
      SynSquareTag = new HtTag("Syntax.SquareTag");
      SynCurlyTag = new HtTag("Syntax.CurlyTag");

      SynTesFontNameTagS = new HtTag("Syntax.TesFontNameTagS");
      SynTesFontName = new HtTag("Syntax.TesFontName");
      SynTesFontTagS = new HtTag("Syntax.TesFontTagS");
      SynTesFontTagE = new HtTag("Syntax.TesFontTagE");
      SynTesParaTagS = new HtTag("Syntax.TesParaTagS");
      SynTesParaTagE = new HtTag("Syntax.TesParaTagE");
      SynTesPageBreak = new HtTag("Syntax.TesPageBreak");

      SynTw3InsTag = new HtTag("Syntax.Tw3InsTag");
    }

    /// <summary>
    /// Registers the instance as a side effect, so constructing a tag is enough to make it
    /// reachable through TagDict.
    /// </summary>
    protected HtTag(string name) {
      m_name = name;
      m_dict[name] = this;
    }

    public override string ToString() {
      // Trns tags get a suffix: TrnsSrc prints as "Trns.Src:Trns", while H1 prints as "H1".
      return m_name + ((IsTrns) ? ":Trns" : "");
    }

    /// <summary>
    /// Adds no members. IsNotify recognises these tags by this type, and the internal constructor
    /// limits creation to this assembly.
    /// </summary>
    public class HtTagNotify : HtTag {
      internal HtTagNotify(string name) : base(name) {
      }
    }

    /// <summary>
    /// Follows the same pattern as HtTagNotify and is recognised by IsMsg.
    /// </summary>
    public class HtTagMsg : HtTag {
      internal HtTagMsg(string name) : base(name) {
      }
    }

    /// <summary>
    /// Follows the same pattern and is recognised by IsTrns; only TrnsSrc, TrnsDest and TrnsAny are
    /// created here.
    /// </summary>
    public class HTTagTrns : HtTag {
      internal HTTagTrns(string name) : base(name) {
      }
    }
  }
}
