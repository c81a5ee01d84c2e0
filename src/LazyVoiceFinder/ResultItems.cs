/*
 * Holds the in-memory model of plugin dialogue records and .strings files, plus the result grid's
 * column layout. ColumnConst names each column and gives its default definition. The plugin record
 * classes each offer a copy constructor and a GetKey that joins a lower-cased plugin file name
 * with hex ids. StringsMaster first collects .strings files from BSA archives and loose folders
 * into MasterItems through AddBsa and AddLoose. LoadDict then reads a plugin's three string tables
 * for one language into one dictionary, which GetString searches, falling back to the default
 * language; LoadDict only finds files collected before it runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using AlbeTix.Misc;
using AlbeTix.Tes;
using static AlbeTix.Misc.Trns;


namespace LazyVoiceFinder
{
  #region 子

  /// <summary>
  /// スプレッドシート(solutionDataGridView)の仕様。
  /// </summary>
  public class ColumnConst
  {
    // カラム名定数
    public const string State = "State";
    /// <summary>
    /// Each constant's value equals its own name, so these strings serve both as grid column names
    /// and as the names used in DefaultColumnDef; the names starting with an underscore are the
    /// ones flagged System in that list.
    /// </summary>
    public const string PluginIndex = "PluginIndex";
    public const string PluginName = "PluginName";
    public const string LastModifier = "LastModifier";
    public const string FormId = "FormId";
    public const string FormIdWithoutLoadOrder = "FormIdWithoutLoadOrder";
    public const string _FormSeq = "_FormSeq";
    public const string ResponseNum = "ResponseNum";
    public const string Edid = "Edid";
    public const string TopicFormId = "TopicFormId";
    public const string TopicEdid = "TopicEdid";
    public const string TopicText = "TopicText";
    public const string QuestFormId = "QuestFormId";
    public const string QuestEdid = "QuestEdid";
    public const string QuestName = "QuestName";
    public const string Category = "Category";
    public const string Emotion = "Emotion";
    public const string Conditions = "Conditions";
    public const string BsaNameOrLoose = "BsaNameOrLoose";
    public const string FullPath = "FullPath";
    public const string BasePath = "BasePath";
    public const string RelativePath = "RelativePath";
    public const string FileName = "FileName";
    public const string FileExts = "FileExts";
    public const string VoiceType = "VoiceType";
    public const string PromptOverride = "PromptOverride";
    public const string Dialogue1 = "Dialogue1";
    public const string Dialogue2 = "Dialogue2";
    public const string ScriptNotes = "ScriptNotes";
    public const string Edits = "Edits";
    public const string AO_Comment = "AO_Comment";
    public const string _RecordKey = "_RecordKey";
    public const string _StateValue = "_StateValue";
    public const string StringId = "StringId";

    // 列幅の最小値
    public const int MinimumWidth = 20;

    // 列・各種設定
    public static Type StringType = Type.GetType("System.String");
    public static Type Int32Type = Type.GetType("System.Int32");
    public static Type SingleType = Type.GetType("System.Single");
    /// <summary>
    /// Default layout of all 34 columns, one entry per name constant above, with the first
    /// constructor argument running 0 to 33 in list order. Extra initializers mark wrapped columns,
    /// the partial-filter columns with their separators (State, Category, Conditions, FileExts) and
    /// the System columns (_FormSeq, _RecordKey, _StateValue). As a static initializer, this list
    /// takes the Conditions separator from AppOptions at the moment ColumnConst is first used.
    /// </summary>
    public static List<ColumnDefItem> DefaultColumnDef = new List<ColumnDefItem>() {
      new ColumnDefItem(  0, -1, State, true, 80, StringType, -1, false, 100){
        PartialFilter = true, PartialFilterSeparator = ", ", PartialFilterDefaultOn = true },
      new ColumnDefItem(  1, -1, PluginIndex, false, 60, Int32Type, 0x01, false, 100),
      new ColumnDefItem(  2, -1, PluginName, true, 90, StringType, -1, false, 100),
      new ColumnDefItem(  3, -1, LastModifier, false, 90, StringType, -1, false, 100),
      new ColumnDefItem(  4, -1, FormId, false, 70, StringType, 0, false, 100),
      new ColumnDefItem(  5, -1, FormIdWithoutLoadOrder, false, 70, StringType, 0, false, 100),
      new ColumnDefItem(  6, -1, _FormSeq, false, 65, Int32Type, 0, false, 100){ System = true },
      new ColumnDefItem(  7, -1, ResponseNum, false, 65, Int32Type, 0, false, 100),
      new ColumnDefItem(  8, -1, Edid, false, 120, StringType, -1, false, 100),
      new ColumnDefItem(  9, -1, TopicFormId, false, 70, StringType, 0, false, 100),
      new ColumnDefItem( 10, -1, TopicEdid, false, 120, StringType, -1, false, 100),
      new ColumnDefItem( 11, -1, TopicText, false, 150, StringType, -1, false, 100){ Wrap = true },
      new ColumnDefItem( 12, -1, QuestFormId, false, 70, StringType, 0, false, 100),
      new ColumnDefItem( 13, -1, QuestEdid, false, 120, StringType, -1, false, 100),
      new ColumnDefItem( 14, -1, QuestName, false, 120, StringType, -1, false, 100),
      new ColumnDefItem( 15, -1, Category, false, 90, StringType, -1, false, 100){
        PartialFilter = true, PartialFilterSeparator = "/" },
      new ColumnDefItem( 16, -1, Emotion, false, 80, StringType, -1, false, 100),
      new ColumnDefItem( 17, -1, Conditions, false, 120, StringType, -1, false, 100){
        Wrap = true, PartialFilter = true, PartialFilterDefaultOn = true, PartialFilterSeparator = AppOptions.partialFilterSeparator_Conditions },
      new ColumnDefItem( 18, -1, BsaNameOrLoose, false, 90, StringType, -1, false, 100),
      new ColumnDefItem( 19, -1, FullPath, false, 120, StringType, -1, false, 100),
      new ColumnDefItem( 20, -1, BasePath, false, 120, StringType, -1, false, 100),
      new ColumnDefItem( 21, -1, RelativePath, false, 120, StringType, -1, false, 100),
      new ColumnDefItem( 22, -1, FileName, true, 120, StringType, -1, false, 100),
      new ColumnDefItem( 23, -1, FileExts, false, 90, StringType, -1, false, 100){
        PartialFilter = true, PartialFilterSeparator = ", ", PartialFilterDefaultOn = true },
      new ColumnDefItem( 24, -1, VoiceType, true, 120, StringType, -1, false, 100),
      new ColumnDefItem( 25, -1, PromptOverride, false, 150, StringType, -1, false, 100){ Wrap = true },
      new ColumnDefItem( 26, -1, Dialogue1, true, 200, StringType, -1, true, 50){ Wrap = true },
      new ColumnDefItem( 27, -1, Dialogue2, true, 200, StringType, -1, true, 50){ Wrap = true },
      new ColumnDefItem( 28, -1, ScriptNotes, false, 150, StringType, -1, false, 100){ Wrap = true },
      new ColumnDefItem( 29, -1, Edits, false, 150, StringType, -1, false, 100){ Wrap = true },
      new ColumnDefItem( 30, -1, AO_Comment, false, 150, StringType, -1, false, 100),
      new ColumnDefItem( 31, -1, _RecordKey, false, 90, Int32Type, -1, false, 100){ System = true },
      new ColumnDefItem( 32, -1, _StateValue, false, 40, Int32Type, -1, false, 100){ System = true },
      new ColumnDefItem( 33, -1, StringId, false, 60, Int32Type, 0, false, 100),
    };

    /// <summary>
    /// Subset of the column names above used as text search targets; each entry is one of the
    /// constants, so it matches a defined column.
    /// </summary>
    public static string[] SearchTargetColumnNames = new string[]{
      Dialogue1,
      Dialogue2,
      FormId,
      Edid,
      FileName,
      RelativePath,
    };
  }


  /// <summary>
  ///  チェック結果の項目
  /// </summary>
  public class CheckResultItem
  {
    /// <summary>
    /// Joins one dialogue response with its topic, info, quest and voice file, plus a check state;
    /// the parameterless constructor sets none of the references, so any of them may be null.
    /// </summary>
    public DialogResponseItem DialogResponseRef { get; set; }
    public DialogTopicItem DialogTopicRef { get; set; }
    public DialogInfoItem DialogInfoRef { get; set; }
    public GenericObjectItem QuestRef { get; set; }
    public VoiceFileItem VoiceFileRef { get; set; }
    public CheckState State { get; set; }

    public CheckResultItem()
    {
    }

    // ディープ・コピー
    public CheckResultItem( CheckResultItem src )
    {
      // Copies the five references and the state, so the new item and src point at the same record
      // objects rather than at copies of them.
      this.DialogResponseRef = src.DialogResponseRef;
      this.DialogTopicRef = src.DialogTopicRef;
      this.DialogInfoRef = src.DialogInfoRef;
      this.QuestRef = src.QuestRef;
      this.VoiceFileRef = src.VoiceFileRef;
      this.State = src.State;
    }
  }


  /// <summary>
  /// esp/esm の、FormIdで直接参照されているレコード。
  /// Playerなど、ファイルに存在しない要素はnull。
  /// </summary>
  public class GenericReferenceItem
  {
    /// <summary>
    /// FormOwner and FormId identify this record, as GetKey combines them; BaseOwner and BaseId
    /// form a second owner-and-id pair, and BaseObject holds a GenericObjectItem.
    /// </summary>
    public int FormId { get; set; }
    public string FormOwner { get; set; }
    public string Edid { get; set; }
    public string RecordType { get; set; }
    public int BaseId { get; set; }
    public string BaseOwner { get; set; }
    public GenericObjectItem BaseObject { get; set; }
    public bool SysReserved { get; set; }

    public GenericReferenceItem()
    {
      // Strings start empty rather than null so GetKey and ToString work on a fresh item; GetKey
      // calls ToLower on FormOwner, which would throw on null.
      FormOwner = Edid = RecordType = BaseOwner = "";
    }

    // ディープ・コピー
    public GenericReferenceItem( GenericReferenceItem src )
    {
      // Copies every field, but BaseObject is shared with src, not duplicated.
      this.FormId = src.FormId;
      this.FormOwner = src.FormOwner;
      this.Edid = src.Edid;
      this.RecordType = src.RecordType;
      this.BaseId = src.BaseId;
      this.BaseOwner = src.BaseOwner;
      this.BaseObject = src.BaseObject;
      this.SysReserved = src.SysReserved;
    }

    public string GetKey()
    {
      return GetKey( FormOwner, FormId );
    }

    /// <summary>
    /// Builds the key from the plugin's lower-cased file name and the form id as eight upper-case
    /// hex digits, e.g. (Data\Mod.esp, 0x1A2B) gives mod.esp:00001A2B. The directory part is
    /// dropped, so a full path and a bare name give the same key, and a negative id prints as its
    /// 32-bit two's complement, e.g. FFFFFFFF for -1. GenericObjectItem and DialogTopicItem use the
    /// same format, so their keys for one owner and id coincide.
    /// </summary>
    public static string GetKey( string pluginName, int formId )
    {
      return string.Format( "{0}:{1:X8}", Path.GetFileName( pluginName.ToLower() ), formId );
    }

    public override string ToString()
    {
      // Display text such as [Mod.esp NPC_:00001A2B]  <SomeEdid>; FormOwner is shown as stored,
      // not lower-cased as in the key.
      return string.Format( "[{0} {1}:{2:X8}]  <{3}>",
        this.FormOwner, this.RecordType, this.FormId, this.Edid );
    }
  }


  /// <summary>
  /// esp/esm の、FormIdで直接参照されているレコード。
  /// Playerなど、ファイルに存在しない要素はnull。
  /// </summary>
  public class GenericObjectItem
  {
    /// <summary>
    /// Same identity fields as GenericReferenceItem plus one TesIdString, Text1, which ToString
    /// prints through its Text property.
    /// </summary>
    public int FormId { get; set; }
    public string FormOwner { get; set; }
    public string Edid { get; set; }
    public string RecordType { get; set; }
    public TesIdString Text1 { get; set; }

    public GenericObjectItem()
    {
      // Defaults keep GetKey and ToString from failing on a fresh item: ToString reads Text1.Text,
      // so Text1 starts as TesIdString.Empty rather than null.
      FormOwner = Edid = RecordType = "";
      Text1 = TesIdString.Empty;
    }

    // ディープ・コピー
    public GenericObjectItem( GenericObjectItem src )
    {
      this.FormId = src.FormId;
      this.FormOwner = src.FormOwner;
      this.Edid = src.Edid;
      this.RecordType = src.RecordType;
      this.Text1 = src.Text1;
    }

    public string GetKey()
    {
      return GetKey( FormOwner, FormId );
    }

    public static string GetKey( string pluginName, int formId )
    {
      // Same key format as GenericReferenceItem.GetKey: lower-cased file name, a colon, then eight
      // hex digits.
      return string.Format( "{0}:{1:X8}", Path.GetFileName( pluginName.ToLower() ), formId );
    }

    public override string ToString()
    {
      return string.Format( "[{0} {1}:{2:X8}]  <{3}> \"{4}\"",
        this.FormOwner, this.RecordType, this.FormId, this.Edid, this.Text1.Text );
    }
  }


  /// <summary>
  /// esp/esm の、Dialog Response Topic のレコード。
  /// </summary>
  public class DialogTopicItem
  {
    /// <summary>
    /// QuestOwner/QuestId and KeywordOwner/KeywordFormId are owner-and-id pairs in the same form as
    /// FormOwner/FormId, pointing at other records.
    /// </summary>
    public int FormId { get; set; }
    public string FormOwner { get; set; }
    public string Edid { get; set; }
    public TesIdString Text1 { get; set; }
    public TesIdString Text2 { get; set; }
    public int InfoCount { get; set; }
    public int CategoryType { get; set; }
    public string SubType { get; set; }
    public string QuestOwner { get; set; }
    public int QuestId { get; set; }
    public bool IsMasterRecord { get; set; }
    public int KeywordRawId { get; set; }
    public string KeywordOwner { get; set; }
    public int KeywordFormId { get; set; }
    public string KeywordStr { get; set; }

    public DialogTopicItem()
    {
      // CategoryType starts at -1 and KeywordStr at null, unlike the other strings, which start
      // empty; these act as not-yet-set values.
      FormOwner = Edid = SubType = QuestOwner = KeywordOwner = "";
      Text1 = Text2 = TesIdString.Empty;
      KeywordStr = null;
      CategoryType = -1;
    }

    // ディープ・コピー
    public DialogTopicItem( DialogTopicItem src )
    {
      this.FormId = src.FormId;
      this.FormOwner = src.FormOwner;
      this.Edid = src.Edid;
      this.Text1 = src.Text1;
      this.Text2 = src.Text2;
      this.InfoCount = src.InfoCount;
      this.CategoryType = src.CategoryType;
      this.SubType = src.SubType;
      this.QuestOwner = src.QuestOwner;
      this.QuestId = src.QuestId;
      this.IsMasterRecord = src.IsMasterRecord;
      this.KeywordRawId = src.KeywordRawId;
      this.KeywordOwner = src.KeywordOwner;
      this.KeywordFormId = src.KeywordFormId;
      this.KeywordStr = src.KeywordStr;
    }

    public string GetKey()
    {
      return GetKey( FormOwner, FormId );
    }

    public static string GetKey( string pluginName, int formId )
    {
      // Same plugin-and-form-id key as the other record types, so a topic key can be built from a
      // response's ParentTopicOwner and ParentTopicId.
      return string.Format( "{0}:{1:X8}", Path.GetFileName( pluginName.ToLower() ), formId );
    }
  }


  /// <summary>
	/// esp/esm の、Dialog Response。
	/// </summary>
  public class DialogInfoItem
  {
    /// <summary>
    /// ParentTopic, PreviousInfo, SpeakerNpc, ANAMSpeakerNpc and SharedInfo each come as an
    /// owner-and-id pair naming another record.
    /// </summary>
    public int FormId { get; set; }
    public string FormOwner { get; set; }
    public string Edid { get; set; }
    public string ParentTopicOwner { get; set; }
    public int ParentTopicId { get; set; }
    public string PreviousInfoOwner { get; set; }
    /// <summary>
    /// PreviousInfoId and TopicLinkIds are public fields, not properties, so code that enumerates
    /// only properties will not see them.
    /// </summary>
    public int PreviousInfoId;
    public HashSet<int> TopicLinkIds;
    public string SpeakerNpcOwner { get; set; }
    public int SpeakerNpcId { get; set; }
    public int PlayerSexType { get; set; }
    /// <summary>
    /// Lookup table for PlayerSexName: 0 gives an empty string, 1 gives Male and 2 gives Female.
    /// Any value outside 0..2, such as -1 or 3, fails the range check and gives Unknown.
    /// </summary>
    static readonly string[] PlayerSexNames = new string[] { "", "Male", "Female" };
    public string PlayerSexName {
      get {
        if ((PlayerSexType >= 0) && (PlayerSexType < PlayerSexNames.Length))
          return PlayerSexNames[PlayerSexType];
        return "Unknown";
      }
    }
    public TesEspCondList Conditions { get; set; }
    public string ConditionsStr { get; set; }
    public string ANAMSpeakerNpcOwner { get; set; }
    public int ANAMSpeakerNpcId { get; set; }
    public string SharedInfoOwner { get; set; }
    public int SharedInfoId { get; set; }
    public TesIdString PromptOverrideText { get; set; }
    public bool IsMasterRecord { get; set; }

    public DialogInfoItem()
    {
      FormOwner = Edid = "";
      // TopicLinkIds and Conditions start as empty collections, so callers can add to them without
      // null checks; ConditionsStr alone starts null.
      TopicLinkIds = new HashSet<int>();
      Conditions = new TesEspCondList();
      ParentTopicOwner = PreviousInfoOwner = SpeakerNpcOwner = "";
      ConditionsStr = null;
      ANAMSpeakerNpcOwner = SharedInfoOwner = "";
      PromptOverrideText = TesIdString.Empty;
    }

    // ディープ・コピー
    public DialogInfoItem( DialogInfoItem src )
    {
      this.FormId = src.FormId;
      this.FormOwner = src.FormOwner;
      this.Edid = src.Edid;
      this.ParentTopicOwner = src.ParentTopicOwner;
      this.ParentTopicId = src.ParentTopicId;
      this.PreviousInfoOwner = src.PreviousInfoOwner;
      this.PreviousInfoId = src.PreviousInfoId;
      // TopicLinkIds gets a new set holding the same ids, so adding to the copy leaves src
      // unchanged; Conditions is rebuilt through TesEspCondList's copy constructor.
      this.TopicLinkIds = new HashSet<int>( src.TopicLinkIds );
      this.SpeakerNpcOwner = src.SpeakerNpcOwner;
      this.SpeakerNpcId = src.SpeakerNpcId;
      this.PlayerSexType = src.PlayerSexType;
      this.Conditions = new TesEspCondList( src.Conditions );
      this.ConditionsStr = src.ConditionsStr;
      this.ANAMSpeakerNpcOwner = src.ANAMSpeakerNpcOwner;
      this.ANAMSpeakerNpcId = src.ANAMSpeakerNpcId;
      this.SharedInfoOwner = src.SharedInfoOwner;
      this.SharedInfoId = src.SharedInfoId;
      this.PromptOverrideText = src.PromptOverrideText;
      this.IsMasterRecord = src.IsMasterRecord;
    }

    /// <summary>
    /// Key from owner and form id only, e.g. mod.esp:00001A2B; unlike GetKey, it ignores the parent
    /// topic.
    /// </summary>
    public string GetLooseKey()
    {
      return GetLooseKey( FormOwner, FormId );
    }

    public static string GetLooseKey( string formOwner, int formId )
    {
      return string.Format( "{0}:{1:X8}", Path.GetFileName( formOwner.ToLower() ), formId );
    }

    public string GetKey()
    {
      return GetKey( FormOwner, FormId, ParentTopicOwner, ParentTopicId );
    }

    /// <summary>
    /// Adds the parent topic's owner file name and id to the loose key, e.g. (Mod.esp, 0x10,
    /// Base.esm, 0x20) gives mod.esp:00000010:base.esm:00000020. The same info id under two parent
    /// topics therefore gives two keys. Both owners pass through ToLower, so neither may be null.
    /// </summary>
    public static string GetKey( string formOwner, int formId, string parentTopicOwner, int parentTopicId )
    {
      return string.Format( "{0}:{1:X8}:{2}:{3:X8}",
        Path.GetFileName( formOwner.ToLower() ), formId,
        Path.GetFileName( parentTopicOwner.ToLower() ), parentTopicId );
    }
  }


  /// <summary>
	/// esp/esm の、Dialog Response。
	/// </summary>
  public class DialogResponseItem
  {
    /// <summary>
    /// One response line of an info: FormOwner, FormId and ResponseNum identify it, LastModifier is
    /// held apart from FormOwner, and ParentTopicOwner/ParentTopicId link it to its topic.
    /// </summary>
    public int Index { get; set; }
    public string FormOwner { get; set; }
    public string LastModifier { get; set; }
    public int FormId { get; set; }
    public int FormSeq { get; set; }
    public int ResponseNum { get; set; }
    public string Edid { get; set; }
    public bool Localized { get; set; }
    public TesIdString Text1 { get; set; }
    public TesIdString Text2 { get; set; }
    public bool HasVoiceFile { get; set; }
    public bool IsMasterRecord { get; set; }
    public CheckState State { get; set; }
    public string ParentTopicOwner  { get; set; }
    public int ParentTopicId { get; set; }
    public int EmotionType { get; set; }
    public string EmotionTypeOwner { get; set; }
    public int EmotionTypeFormId { get; set; }
    public string EmotionTypeStr { get; set; }
    public int EmotionValue { get; set; }
    public string ScriptNotesText { get; set; }
    public string EditsText { get; set; }

    public DialogResponseItem()
    {
      // FormSeq and EmotionType start at -1 and EmotionTypeStr at null as not-yet-set values; the
      // other strings start empty, so GetKey can lower-case FormOwner.
      FormOwner = LastModifier = Edid = ScriptNotesText = EditsText = "";
      Text1 = Text2 = TesIdString.Empty;
      ParentTopicOwner = "";
      EmotionTypeOwner = "";
      FormSeq = -1;
      EmotionType = -1;
      EmotionTypeStr = null;
    }

    // ディープ・コピー
    public DialogResponseItem( DialogResponseItem src )
    {
      this.Index = src.Index;
      this.FormOwner = src.FormOwner;
      this.LastModifier = src.LastModifier;
      this.FormId = src.FormId;
      this.FormSeq = src.FormSeq;
      this.ResponseNum = src.ResponseNum;
      this.Edid = src.Edid;
      this.Localized = src.Localized;
      this.Text1 = src.Text1;
      this.Text2 = src.Text2;
      this.HasVoiceFile = src.HasVoiceFile;
      this.IsMasterRecord = src.IsMasterRecord;
      this.State = src.State;
      this.ParentTopicOwner = src.ParentTopicOwner;
      this.ParentTopicId = src.ParentTopicId;
      this.EmotionType = src.EmotionType;
      this.EmotionTypeOwner = src.EmotionTypeOwner;
      this.EmotionTypeFormId = src.EmotionTypeFormId;
      this.EmotionTypeStr = src.EmotionTypeStr;
      this.EmotionValue = src.EmotionValue;
      this.ScriptNotesText = src.ScriptNotesText;
      this.EditsText = src.EditsText;
    }

    public string GetKey()
    {
      return GetKey( FormOwner, FormId, ResponseNum );
    }

    /// <summary>
    /// Extends the plugin-and-form-id key with the response number as at least four hex digits,
    /// e.g. (Mod.esp, 0x1A2B, 3) gives mod.esp:00001A2B:0003. A number above 0xFFFF prints more
    /// digits, since X4 only sets a minimum width.
    /// </summary>
    public static string GetKey( string pluginName, int formId, int responseNum )
    {
      return string.Format( "{0}:{1:X8}:{2:X4}",
        Path.GetFileName( pluginName.ToLower() ), formId, responseNum );
    }
  }


  /// <summary>
	/// .strings ファイル。
	/// </summary>
  public class StringsFileItem
  {
    /// <summary>
    /// One .strings, .dlstrings or .ilstrings file collected by StringsMaster. PluginName and
    /// Language come from its file name, and RelativePath is its path below the data root. RealPath
    /// is the archive path when InBsa is true and the file's own path otherwise, and BsaReader is
    /// set only for archived files.
    /// </summary>
    public string PluginName { get; set; }
    public string Language { get; set; }
    public string Extension { get; set; }
    public string RelativePath { get; set; }
    public string RealPath { get; set; }
    public bool InBsa { get; set; }
    public string BsaType { get; set; }
    public TesBsaReader BsaReader { get; set; }

    public string FileName { get { return BxPath.GetFileName( RelativePath ); } }

    public StringsFileItem()
    {
      // Every string starts empty, and BsaReader stays null, as it does for loose files.
      PluginName = Language = Extension = RelativePath = RealPath = BsaType = "";
    }

    // ディープ・コピー
    public StringsFileItem( StringsFileItem src )
    {
      this.PluginName = src.PluginName;
      this.Language = src.Language;
      this.Extension = src.Extension;
      this.RelativePath = src.RelativePath;
      this.RealPath = src.RealPath;
      this.InBsa = src.InBsa;
      this.BsaType = src.BsaType;
      // BsaReader is shared, so the copy reads from the same opened archive.
      this.BsaReader = src.BsaReader;
    }

    /// <summary>
    /// The key is only the file name, e.g. strings\mod_english.strings gives mod_english.strings,
    /// so two sources holding the same file name share one MasterItems entry.
    /// </summary>
    public string GetKey()
    {
      return this.FileName;
    }

    public static string GetKey( string relativePath )
    {
      return BxPath.GetFileName( relativePath );
    }

    /// <summary>
    /// Asks the game environment for the file name of a plugin's strings file in one language. For
    /// GetStringsStream to find an entry, this must give the same name that GetKey() gave when the
    /// file was collected; MasterItems ignores case, so only the characters need to match.
    /// </summary>
    public static string GetKey( string pluginName, TesGameLangItem langItem, string extension )
    {
      return AppOptions.tesEnv.GetStringsFileName( langItem, pluginName, extension );
    }
  }


  /// <summary>
	/// .strings ファイルのマスタ。
	/// </summary>
  public class StringsMaster
  {
    /// <summary>
    /// Matches archive paths of the form strings\&lt;part&gt;_&lt;part&gt;.&lt;ext&gt; lying
    /// directly in the strings folder, with neither part containing a backslash or a dot. Since
    /// (il|dl)* also admits repeated prefixes, ExtsHash keeps only the three listed extensions.
    /// </summary>
    protected const string FileRegPattern = @"^strings\\[^\\\.]+_[^\\\.]+\.(il|dl)*strings$";

    protected static readonly string[] ExtsList = { ".strings", ".dlstrings", ".ilstrings" };
    /// <summary>
    /// Compared without regard to case, so .STRINGS counts the same as .strings.
    /// </summary>
    protected static readonly HashSet<string> ExtsHash = new HashSet<string>( ExtsList, StringComparer.OrdinalIgnoreCase );

    /// <summary>.strinsファイルのリスト</summary>
    public Dictionary<string, StringsFileItem> MasterItems { get; set; }

    /// <summary>
    /// BsaReaderCache maps each archive already scanned to its reader, and LooseFolderCache records
    /// loose folders already scanned. Both ignore case, so a path written in other letter case is
    /// not scanned twice.
    /// </summary>
    protected Dictionary<string, TesBsaReader> BsaReaderCache { get; set; }
    protected HashSet<string> LooseFolderCache { get; set; }

    /// <summary>
    /// Loaded string tables, keyed by GetDictKey, that is, by plugin file name and language code.
    /// </summary>
    protected Dictionary<string, TesIdStringsDict> DictItems { get; set; }

    public StringsMaster()
    {
      MasterItems = new Dictionary<string,StringsFileItem>( StringComparer.OrdinalIgnoreCase );
      BsaReaderCache = new Dictionary<string, TesBsaReader>( StringComparer.OrdinalIgnoreCase );
      LooseFolderCache = new HashSet<string>( StringComparer.OrdinalIgnoreCase );
      DictItems = new Dictionary<string,TesIdStringsDict>( StringComparer.OrdinalIgnoreCase );
    }

    /// <summary>
    /// Forgets collected files, cached readers and loaded tables together, so the next AddBsa,
    /// AddLoose and LoadDict calls start from scratch.
    /// </summary>
    public void Clear()
    {
      MasterItems.Clear();
      BsaReaderCache.Clear();
      LooseFolderCache.Clear();
      DictItems.Clear();
    }

    /// <summary>
    /// The directory is dropped, so LoadDict, which passes a bare file name, and GetString, which
    /// passes a full path, build the same key. Unlike the record keys, the name is not lower-cased,
    /// but DictItems ignores case.
    /// </summary>
    public string GetDictKey( string pluginPath, TesGameLangItem lang )
    {
      return Path.GetFileName( pluginPath ) + ":" + lang.LangCode;
    }

    // ファイル名から、対象プラグイン名，言語，拡張子を求める。
    private bool ParseStringsFileName( string filePath, out string pluginName, out string lang, out string ext )
    {
      // Splits at the last underscore of the lower-cased base name:
      // strings\my_mod_english.dlstrings gives plugin my_mod, language english and extension
      // .dlstrings. A name with no underscore, one starting with it (_english) or one ending with
      // it (mod_) returns false, though the extension is still filled in.
      pluginName = "";
      lang = "";
      ext = Path.GetExtension( filePath ).ToLower();

      string m = Path.GetFileNameWithoutExtension( filePath ).ToLower();
      int p = m.LastIndexOf( '_' );
      if( (p < 1) || (p >= m.Length - 1) )
        return false;
      pluginName = m.Substring( 0, p );
      lang = m.Substring( p + 1, m.Length - p - 1 );
      return true;
    }

    /// <summary>
    /// Bsaから .strings ファイルを収集する。
    /// </summary>
    public void AddBsa( List<string> bsaPathList )
    {
      foreach( string bsaPath in bsaPathList )
        AddBsa( bsaPath );
    }

    public void AddBsa( string bsaPath )
    {
      try {
        // Nothing is collected for a game without localized strings, and an archive already in
        // BsaReaderCache is skipped.
        if( !AppOptions.tesEnv.IsSupportLocalization() )
          return;
        if( BsaReaderCache.ContainsKey( bsaPath ) )
          return;
        MainForm.LogDebugFormat( "StringsMaster.AddBsa({0})\r\n", bsaPath );

        TesBsaReader reader = new TesBsaReader();
        reader.LoadHeader( bsaPath, true );
        // Archive type label taken from the extension, e.g. Strings.bsa gives BSA;
        // GetStringsStream shows it in its load message.
        string bsaTypeStr = Path.GetExtension( bsaPath ).Replace( ".", "" ).ToUpper();

        foreach( string filePath in reader.GetFileList( FileRegPattern, true ) ) {  // RegexOptions.Compiled -- やらない方が速い
          string lang, pluginName, ext;
          if( false == this.ParseStringsFileName( filePath, out pluginName, out lang, out ext ) )
            continue;
          if( !ExtsHash.Contains( ext ) )
            continue;
          StringsFileItem item = new StringsFileItem();
          item.PluginName = pluginName;
          item.Language = lang;
          item.Extension = ext;
          item.RelativePath = filePath;
          item.RealPath = bsaPath;
          item.InBsa = true;
          item.BsaType = bsaTypeStr;
          item.BsaReader = reader;
          // A later archive or loose folder replaces an earlier entry with the same file name, so
          // the order of the Add calls decides which copy is used.
          MasterItems[item.GetKey()] = item;
        }
        // The reader is cached only after the whole listing succeeded. If anything throws, the
        // archive stays uncached and a later AddBsa tries it again, while items added before the
        // failure remain.
        BsaReaderCache[bsaPath] = reader;
      }
      catch( Exception ex ) {
        // Errors are logged as warnings and not rethrown, so one bad archive does not stop the
        // list overload from scanning the rest; the finally block logs the count even after an
        // early return.
        MainForm.LogWarnExpFormat( ex, null );
      }
      finally {
        MainForm.LogDebugFormat( "StringsMaster.MasterItems.Count={0}\r\n", MasterItems.Count );
      }
    }


    /// <summary>
    ///  非bsaファイルから .strings ファイルを収集する。
    /// </summary>
    public void AddLoose( List<string> loosePathList )
    {
      foreach( string loosePath in loosePathList )
        AddLoose( loosePath );
    }

    public void AddLoose( string loosePath )
    {
      try {
        if( !AppOptions.tesEnv.IsSupportLocalization() )
          return;
        if( LooseFolderCache.Contains( loosePath ) )
          return;
        MainForm.LogDebugFormat( "StringsMaster.AddLoose({0})\r\n", loosePath );

        // Only the top level of the strings subfolder is listed, so files in deeper folders are
        // not collected.
        string dirPath = Path.Combine( loosePath, "strings" );
        if( Directory.Exists( dirPath ) ) {
          foreach( string filePath in Directory.EnumerateFiles( dirPath, "*", SearchOption.TopDirectoryOnly ) ) {
            string lang, pluginName, ext;
            if( false == this.ParseStringsFileName( filePath, out pluginName, out lang, out ext ) )
              continue;
            if( !ExtsHash.Contains( ext ) )
              continue;

            // Cuts the folder prefix, with a trailing separator added, from the full path, then
            // lower-cases the rest: C:\Data with C:\Data\strings\Mod_English.strings gives
            // strings\mod_english.strings.
            string relativePath = filePath.Substring( BxPath.AddLastDirChar( loosePath ).Length ).ToLower();

            StringsFileItem item = new StringsFileItem();
            item.PluginName = pluginName;
            item.Language = lang;
            item.Extension = ext;
            item.RelativePath = relativePath;
            item.RealPath = filePath;
            item.InBsa = false;
            item.BsaReader = null;
            MasterItems[item.GetKey()] = item;
          }
        }
        // The folder is marked as scanned even when it has no strings subfolder, so it is not
        // checked again until Clear.
        LooseFolderCache.Add( loosePath );
      }
      catch( Exception ex ) {
        MainForm.LogWarnExpFormat( ex, null );
      }
      finally {
        MainForm.LogDebugFormat( "StringsMaster.MasterItems.Count={0}\r\n", MasterItems.Count );
      }
    }


    private Stream GetStringsStream( string pluginPath, TesGameLangItem desiredLang, string ext, out string loadInfoText )
    {
      loadInfoText = "";
      TesGameLangItem rlang = desiredLang;
      // Path of the file inside an archive or data folder, used for the archive read. The default
      // message reports it as not found until a matching collected file replaces that text.
      string relativePath = AppOptions.tesEnv.GetStringsFileAssetPath( desiredLang, pluginPath, ext );
      loadInfoText = "(" + Get( "$Msg.NotFound,Not found" ) + ") " + relativePath;

      // rlang is always desiredLang, so this lookup never falls back to another language.
      string key = StringsFileItem.GetKey( pluginPath, rlang, ext );
      if( false == this.MasterItems.ContainsKey( key ) )
        return null;
      Stream stream = null;
      StringsFileItem fileItem = this.MasterItems[key];
      if( fileItem.InBsa ) {
        // The whole file is read out of the archive into memory and wrapped in a MemoryStream.
        byte[] fileData = fileItem.BsaReader.GetFileData( relativePath, 0 );
        loadInfoText = fileItem.RealPath + "\\" + relativePath + " (" + fileItem.BsaType + ")";
        stream = new MemoryStream( fileData );
      }
      else {
        loadInfoText = fileItem.RealPath + " (Loose)";
        // FileShare.ReadWrite lets the file open even while another process holds it open for
        // writing.
        stream = new FileStream( fileItem.RealPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite );
      }
      // The caller owns and must dispose the stream; null means no collected file matches.
      return stream;
    }


    public void LoadDict( string pluginPath, TesGameLangItem desiredLang )
    {
      // Returns early for a game without localization, for TesGameLang.None, and when this plugin
      // and language were already loaded. The key uses only the file name, so one plugin reached
      // through two paths is read once.
      if( !AppOptions.tesEnv.IsSupportLocalization() )
        return;
      if( desiredLang == TesGameLang.None )
        return;
      string pluginName = Path.GetFileName( pluginPath );
      string key = GetDictKey( pluginName, desiredLang );
      if( DictItems.ContainsKey( key ) )
        return;

      TesIdStringsDict dict = new TesIdStringsDict();
      int successCount = 0;
      // All three extensions are read into the same dict. Each has its own try, so a missing or
      // broken file is logged and the next extension still loads.
      foreach( string ext in ExtsHash ) {
        string loadInfoText = "";
        int rdnum = 0;
        try {
          // GetStringsStream returns null when no file was collected; a using block accepts null,
          // so rdnum stays 0 and the log line reads as not found with 0 items.
          using( var stream = GetStringsStream( pluginPath, desiredLang, ext, out loadInfoText ) ) {
            if( stream != null ) {
              rdnum = TesStringsFileReader.LoadAppend( dict, stream, ext, desiredLang.TesEnc );
              successCount++;
            }
          }
          loadInfoText += string.Format( " - {0:#,0} {1}", rdnum, Get( "$Msg.Items,items" ) );
        }
        catch( Exception ex ) {
          MainForm.LogErrExpWrite( ex );
          loadInfoText = "(" + Get( "$Msg.ReadError,(Read error)" ) + ") " + loadInfoText;
        }
        MainForm.LogFormat( "\t{0} {1} = {2}\r\n", desiredLang.Name, ext, loadInfoText );
      }
      // A warning is logged unless all three files loaded, e.g. when only .strings and .dlstrings
      // exist.
      if( successCount < ExtsHash.Count )
        MainForm.LogWarnFormat( Get( "$Msg.StringsFileNotFound,'{0}' strings files not found." ) + "\r\n", desiredLang.Name );

      // The dict is stored only if at least one file loaded; with none, nothing is cached, and a
      // later LoadDict tries again.
      if( successCount > 0 )
        DictItems[key] = dict;
    }


    /// <summary>
    /// Looks up a string id in the table LoadDict stored for the plugin. It returns null when
    /// localization is unsupported, when no table exists or when the id is missing, so callers must
    /// check for null.
    /// </summary>
    public TesIdString GetString( string pluginPath, TesGameLangItem desiredLang, int stringId, out bool substituted )
    {
      substituted = false;
      if( !AppOptions.tesEnv.IsSupportLocalization() )
        return null;
      // Id 0 always yields an empty string without touching any table.
      if( stringId == 0 )
        return new TesIdString( "", 0, 20127 );
      TesIdStringsDict dic = null;
      string key = GetDictKey( pluginPath, desiredLang );
      // Without a table in the requested language, the default language's table is used and
      // substituted reports that. If the requested language already is the default, or the default
      // table is absent too, the result is null. substituted stays true even when the id then
      // turns out to be missing.
      if( false == DictItems.ContainsKey( key ) ) {
        if( desiredLang == AppOptions.gameLang.Default )
          return null;
        key = GetDictKey( pluginPath, AppOptions.gameLang.Default );
        if( false == DictItems.ContainsKey( key ) )
          return null;
        substituted = true;
      }
      dic = DictItems[key];
      if( !dic.ContainsKey( stringId ) )
        return null;
      return dic[stringId];
    }
  }

  #endregion
}
