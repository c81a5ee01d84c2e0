/*
 * Builds a settings dialog whose pages are shown through a list box that mirrors the order of a
 * tab control's pages: a general page plus one page per game. The constructor stores the requested
 * initial page, creates the designer controls, takes the shared resource file and then runs
 * InitForm. InitForm turns on double buffering, sets rich-text font options, creates the info,
 * warning and error providers, assigns button images and restores the saved window size.
 * Validation errors are tracked per page in a map from page name to the controls in error.
 * SetPageError writes to that map and repaints the page list when a page's count changes, and the
 * count helpers read the same map.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Media;
using System.Windows.Forms;

using AlbeTix;
using AlbeTix.FormEx;
using AlbeTix.Misc;

namespace LazyVoiceFinder;

public partial class OptionForm : Form {
  /// <summary>
  /// Settings store taken from AppOptions.ResFile in the constructor; InitForm reads the saved
  /// window width and height from it, so it must be assigned before InitForm runs.
  /// </summary>
  protected BxResFile _resFile;
  /// <summary>
  /// Section name under which this form's settings are read; the constructor fixes it to
  /// "OptionForm".
  /// </summary>
  protected string _sectionName;
  protected string _preUILang;
  protected string _lastBrowseFolder;
  /// <summary>
  /// The three providers stay null until InitForm creates them, so SetPageError must not run before
  /// the constructor has finished InitForm.
  /// </summary>
  protected ErrorProvider _infoProvider;
  protected ErrorProvider _warnProvider;
  protected ErrorProvider _errProvider;
  private bool _allowLangEdit;
  /// <summary>
  /// Page requested by the caller of the constructor, stored before the designer controls are
  /// built.
  /// </summary>
  protected InitialPage m_initialPage;
  /// <summary>
  /// Maps a page name to the set of controls on that page that currently show an error. Keys use
  /// the default case-sensitive string comparison, unlike _pageHash, so callers must use the same
  /// spelling each time. A control appears at most once per page because the value is a HashSet.
  /// </summary>
  protected Dictionary<string, HashSet<Control>> m_pageErrorMap;

  /// <summary>
  /// Designer-created controls: a split container holding the page list and the tabless page
  /// control, the OK and Cancel buttons, and the overall description box.
  /// </summary>
  private SplitContainer splitContainer1;
  private ListBox lbPages;
  private Button btnOk;
  private Button btnCancel;
  private ToolTip toolTip1;
  private Label labelOverallDescIcon;
  private RichTextBoxEx richOverallDesc;
  private BxTablessControl OptionPages;
  private TabPage pageGeneral;
  private Panel panelGeneral;
  private GroupBox groupProcOptions;
  private CheckBox chkIgnoreLooseVoiceFilesInDataFolder;
  private CheckBox chkShowVoicesWithoutDialogue;
  private Button btnProcOptionsDefault;
  private CheckBox chkShowDialoguesWithoutVoice;
  private CheckBox chkOverrideDupVoiceFiles;
  private CheckBox chkReadMasterRecords;
  private GroupBox groupUI;
  private ComboBox cbUILang;
  private Label labelUILang;
  private GroupBox groupSoundEditor;
  private Button btnSetAudacityPath;
  private Button btnBrowseSoundEditor;
  private BxSearchTextBox textSoundEditorPath;
  private Label labelSoundEditorPath;
  /// <summary>
  /// Each game page repeats one layout: an install folder box with a browse button, a language
  /// group with a default language, two dialogue languages and a swap button, and user and system
  /// BSA text boxes, each with its own Default button.
  /// </summary>
  private TabPage pageOblivion;
  private Panel panelOblivion;
  private GroupBox groupOblivionLang;
  private Label labelOblivionDefaultLangNote;
  private Label labelOblivionDialogueLangNote1;
  private RichTextBoxEx richOblivionLangDesc;
  private Label labelOblivionDialogueLangNote2;
  private Label labelOblivionDialogueLang2;
  private ComboBox cbOblivionDialogueLang2;
  private Label labelOblivionDialogueLang1;
  private ComboBox cbOblivionDialogueLang1;
  private Label labelOblivionDefaultLang;
  private ComboBox cbOblivionDefaultLang;
  private GroupBox groupOblivionUserBsa;
  private RichTextBoxEx richOblivionUserBsaDesc;
  private RichTextBoxEx richOblivionUserBsa;
  private Button btnOblivionUserBsaDefault;
  private GroupBox groupOblivionSysBsa;
  private RichTextBoxEx richOblivionSysBsaDesc;
  private RichTextBoxEx richOblivionSysBsa;
  private Button btnOblivionSysBsaDefault;
  private TabPage pageFallout3;
  private Panel panelFallout3;
  private GroupBox groupFallout3Lang;
  private Label labelFallout3DefaultLangNote;
  private Label labelFallout3DialogueLangNote1;
  private RichTextBoxEx richFallout3LangDesc;
  private Label labelFallout3DialogueLangNote2;
  private Label labelFallout3DialogueLang2;
  private ComboBox cbFallout3DialogueLang2;
  private Label labelFallout3DialogueLang1;
  private ComboBox cbFallout3DialogueLang1;
  private Label labelFallout3DefaultLang;
  private ComboBox cbFallout3DefaultLang;
  private GroupBox groupFallout3UserBsa;
  private RichTextBoxEx richFallout3UserBsaDesc;
  private RichTextBoxEx richFallout3UserBsa;
  private Button btnFallout3UserBsaDefault;
  private GroupBox groupFallout3SysBsa;
  private RichTextBoxEx richFallout3SysBsaDesc;
  private RichTextBoxEx richFallout3SysBsa;
  private Button btnFallout3SysBsaDefault;
  private TabPage pageFalloutNV;
  private Panel panelFalloutNV;
  private GroupBox groupFalloutNVLang;
  private Label labelFalloutNVDefaultLangNote;
  private Label labelFalloutNVDialogueLangNote1;
  private RichTextBoxEx richFalloutNVLangDesc;
  private Label labelFalloutNVDialogueLangNote2;
  private Label labelFalloutNVDialogueLang2;
  private ComboBox cbFalloutNVDialogueLang2;
  private Label labelFalloutNVDialogueLang1;
  private ComboBox cbFalloutNVDialogueLang1;
  private Label labelFalloutNVDefaultLang;
  private ComboBox cbFalloutNVDefaultLang;
  private GroupBox groupFalloutNVUserBsa;
  private RichTextBoxEx richFalloutNVUserBsaDesc;
  private RichTextBoxEx richFalloutNVUserBsa;
  private Button btnFalloutNVUserBsaDefault;
  private GroupBox groupFalloutNVSysBsa;
  private RichTextBoxEx richFalloutNVSysBsaDesc;
  private RichTextBoxEx richFalloutNVSysBsa;
  private Button btnFalloutNVSysBsaDefault;
  private TabPage pageSkyrimLE;
  private Panel panelSkyrimLE;
  private GroupBox groupSkyrimLELang;
  private Label labelSkyrimLEDefaultLangNote;
  private Label labelSkyrimLEDialogueLangNote1;
  private RichTextBoxEx richSkyrimLELangDesc;
  private Label labelSkyrimLEDialogueLangNote2;
  private Label labelSkyrimLEDialogueLang2;
  private ComboBox cbSkyrimLEDialogueLang2;
  private Label labelSkyrimLEDialogueLang1;
  private ComboBox cbSkyrimLEDialogueLang1;
  private Label labelSkyrimLEDefaultLang;
  private ComboBox cbSkyrimLEDefaultLang;
  private GroupBox groupSkyrimLEUserBsa;
  private RichTextBoxEx richSkyrimLEUserBsaDesc;
  private RichTextBoxEx richSkyrimLEUserBsa;
  private Button btnSkyrimLEUserBsaDefault;
  private GroupBox groupSkyrimLESysBsa;
  private RichTextBoxEx richSkyrimLESysBsaDesc;
  private RichTextBoxEx richSkyrimLESysBsa;
  private Button btnSkyrimLESysBsaDefault;
  private TabPage pageSkyrimSE;
  private Panel panelSkyrimSE;
  private GroupBox groupSkyrimSELang;
  private Label labelSkyrimSEDefaultLangNote;
  private Label labelSkyrimSEDialogueLangNote1;
  private RichTextBoxEx richSkyrimSELangDesc;
  private Label labelSkyrimSEDialogueLangNote2;
  private Label labelSkyrimSEDialogueLang2;
  private ComboBox cbSkyrimSEDialogueLang2;
  private Label labelSkyrimSEDialogueLang1;
  private ComboBox cbSkyrimSEDialogueLang1;
  private Label labelSkyrimSEDefaultLang;
  private ComboBox cbSkyrimSEDefaultLang;
  private GroupBox groupSkyrimSEUserBsa;
  private RichTextBoxEx richSkyrimSEUserBsaDesc;
  private RichTextBoxEx richSkyrimSEUserBsa;
  private Button btnSkyrimSEUserBsaDefault;
  private GroupBox groupSkyrimSESysBsa;
  private RichTextBoxEx richSkyrimSESysBsaDesc;
  private RichTextBoxEx richSkyrimSESysBsa;
  private Button btnSkyrimSESysBsaDefault;
  private TabPage pageFallout4;
  private Panel panelFallout4;
  private GroupBox groupFallout4Lang;
  private Label labelFallout4DefaultLangNote;
  private Label labelFallout4DialogueLangNote1;
  private RichTextBoxEx richFallout4LangDesc;
  private Label labelFallout4DialogueLangNote2;
  private Label labelFallout4DialogueLang2;
  private ComboBox cbFallout4DialogueLang2;
  private Label labelFallout4DialogueLang1;
  private ComboBox cbFallout4DialogueLang1;
  private Label labelFallout4DefaultLang;
  private ComboBox cbFallout4DefaultLang;
  private GroupBox groupFallout4UserBsa;
  private RichTextBoxEx richFallout4UserBsaDesc;
  private RichTextBoxEx richFallout4UserBsa;
  private Button btnFallout4UserBsaDefault;
  private GroupBox groupFallout4SysBsa;
  private RichTextBoxEx richFallout4SysBsaDesc;
  private RichTextBoxEx richFallout4SysBsa;
  private Button btnFallout4SysBsaDefault;
  private GroupBox groupOblivionInstallFolder;
  private BxSearchTextBox textOblivionInstallFolder;
  private Button btnOblivionBrowseInstallFolder;
  private GroupBox groupFallout3InstallFolder;
  private Button btnFallout3BrowseInstallFolder;
  private BxSearchTextBox textFallout3InstallFolder;
  private GroupBox groupFalloutNVInstallFolder;
  private Button btnFalloutNVBrowseInstallFolder;
  private BxSearchTextBox textFalloutNVInstallFolder;
  private GroupBox groupSkyrimLEInstallFolder;
  private Button btnSkyrimLEBrowseInstallFolder;
  private BxSearchTextBox textSkyrimLEInstallFolder;
  private GroupBox groupSkyrimSEInstallFolder;
  private Button btnSkyrimSEBrowseInstallFolder;
  private BxSearchTextBox textSkyrimSEInstallFolder;
  private GroupBox groupFallout4InstallFolder;
  private Button btnFallout4BrowseInstallFolder;
  private BxSearchTextBox textFallout4InstallFolder;
  private CheckBox chkRenameExtractedFileWithText;
  private CheckBox chkRenameEditFileWithText;
  private CheckBox chkReadVoicePathMasterRecords;
  private Button btnSkyrimLESwapLang;
  private Button btnSkyrimSESwapLang;
  private Button btnFallout4SwapLang;
  private Button btnFalloutNVSwapLang;
  private Button btnOblivionSwapLang;
  private Button btnFallout3SwapLang;
  private TabPage pageFallout76;
  private Panel panelFallout76;
  private GroupBox groupFallout76InstallFolder;
  private Button btnFallout76BrowseInstallFolder;
  private BxSearchTextBox textFallout76InstallFolder;
  private GroupBox groupFallout76Lang;
  private Button btnFallout76SwapLang;
  private Label labelFallout76DefaultLangNote;
  private Label labelFallout76DialogueLangNote1;
  private RichTextBoxEx richFallout76LangDesc;
  private Label labelFallout76DialogueLangNote2;
  private Label labelFallout76DialogueLang2;
  private ComboBox cbFallout76DialogueLang2;
  private Label labelFallout76DialogueLang1;
  private ComboBox cbFallout76DialogueLang1;
  private Label labelFallout76DefaultLang;
  private ComboBox cbFallout76DefaultLang;
  private GroupBox groupFallout76UserBsa;
  private RichTextBoxEx richFallout76UserBsaDesc;
  private RichTextBoxEx richFallout76UserBsa;
  private Button btnFallout76UserBsaDefault;
  private GroupBox groupFallout76SysBsa;
  private RichTextBoxEx richFallout76SysBsaDesc;
  private RichTextBoxEx richFallout76SysBsa;
  private Button btnFallout76SysBsaDefault;

  /// <summary>
  /// Field setup comes before InitializeComponent so that the error map exists while the designer
  /// builds controls.
  /// </summary>
  public OptionForm(InitialPage initialPage) {
    m_initialPage = initialPage;
    m_pageErrorMap = new Dictionary<string, HashSet<Control>>();

    InitializeComponent();


    // The resource file and section name are set before InitForm because InitForm reads the saved
    // window size through them.
    this._resFile = AppOptions.ResFile;
    this._sectionName = "OptionForm";

    this.InitForm();
  }

  /// <summary>
  /// The getter uses the list box's selected index as an index into the tab pages. It therefore
  /// relies on an item being selected and on the list items being in the same order as the tab
  /// pages.
  /// </summary>
  public string CurrentPage {
    get => this.OptionPages.TabPages[this.lbPages.SelectedIndex].Name;

    set {
      // IndexOfKey matches the tab page's Name key. A name such as "pageOblivion" selects that
      // page's index; a name with no match returns -1 and selects the first page, index 0.
      var index = this.OptionPages.TabPages.IndexOfKey(value);
      if(index >= 0) {
        this.lbPages.SelectedIndex = index;
      } else {
        this.lbPages.SelectedIndex = 0;
      }
    }
  }

  /// <summary>
  /// Only this form or a subclass can set the flag; other code can only read it.
  /// </summary>
  public bool IsRestartRequired { get; protected set; }

  /// <summary>
  /// Page lookup whose keys are compared ordinally but ignoring case, so "pagegeneral" and
  /// "pageGeneral" find the same entry.
  /// </summary>
  protected Dictionary<string, TabPage> _pageHash = new Dictionary<string, TabPage>(StringComparer.OrdinalIgnoreCase);

  /// <summary>
  /// Records or clears an error for one control on one page. A null or empty message clears it, and
  /// any other text sets it. The page's set is created on first use, so a page name that has never
  /// been seen still works.
  /// </summary>
  protected void SetPageError(string pageName, Control control, string message) {
    if(!this.m_pageErrorMap.ContainsKey(pageName)) {
      this.m_pageErrorMap[pageName] = new HashSet<Control>();
    }

    // The icon and message are set on the control before the bookkeeping. An empty message here
    // also removes the icon.
    this._errProvider.SetError(control, message);
    // The count is taken before the change so that only a real change of state causes a repaint.
    var lastCount = this.m_pageErrorMap[pageName].Count;

    if(string.IsNullOrEmpty(message)) {
      this.m_pageErrorMap[pageName].Remove(control);
    } else {
      // Adding a control that is already in the set has no effect. For example, two errors in a
      // row on one control give counts 0→1 and then 1→1, so only the first call repaints the list.
      // Removing a control that is not in the set likewise leaves the count unchanged.
      this.m_pageErrorMap[pageName].Add(control);
    }

    if(lastCount != this.m_pageErrorMap[pageName].Count) {
      // Invalidate only marks the page list for repainting; the list is redrawn later on the UI
      // thread, not during this call.
      this.lbPages.Invalidate();
    }
  }

  /// <summary>
  /// Returns 0 for a page that has never had an error recorded, without adding an entry to the map.
  /// </summary>
  protected int GetPageErrorCount(string pageName) {
    if(this.m_pageErrorMap.ContainsKey(pageName)) {
      return this.m_pageErrorMap[pageName].Count;
    }
    return 0;
  }

  /// <summary>
  /// Sums the set sizes of all pages. A control recorded under two page names counts once for each
  /// page, so two pages with 2 and 1 controls give 3.
  /// </summary>
  protected int GetPageErrorCountAll() {
    int count = 0;
    foreach(var controlSet in this.m_pageErrorMap.Values) {
      count += controlSet.Count;
    }
    return count;
  }

  #region Initialize Form

  /// <summary>
  /// Called once from the constructor after InitializeComponent; it only adjusts controls that the
  /// designer has already created.
  /// </summary>
  private void InitForm() {
    // Double buffering is turned on for the form, the split container, the page list and the page
    // control so that they are redrawn without flicker while the form is resized or pages are
    // switched.
    this.SetDoubleBuffering(true);
    this.splitContainer1.SetDoubleBuffering(true);
    this.lbPages.SetDoubleBuffering(true);
    this.OptionPages.SetDoubleBuffering(true);

    // Every tab page in the page control gets double buffering, whichever game it belongs to.
    foreach(TabPage page in this.OptionPages.TabPages) {
      page.SetDoubleBuffering(true);
    }
    this.richOverallDesc.SetDoubleBuffering(true);
    // UIFonts makes the rich text box use the user-interface fonts for its text. Each game page
    // below applies the same two settings to its language description box and its four BSA boxes.
    this.richOverallDesc.LanguageOption = RichTextBoxLanguageOptions.UIFonts;

    //////////////////////////////////////////////////
    // General Tab

    this.panelGeneral.SetDoubleBuffering(true);

    //////////////////////////////////////////////////
    // Oblivion Tab

    this.panelOblivion.SetDoubleBuffering(true);
    // The same five rich text boxes are set up on each game page: the language description, the
    // system BSA list and its description, and the user BSA list and its description.
    this.richOblivionLangDesc.SetDoubleBuffering(true);
    this.richOblivionSysBsa.SetDoubleBuffering(true);
    this.richOblivionSysBsaDesc.SetDoubleBuffering(true);
    this.richOblivionUserBsa.SetDoubleBuffering(true);
    this.richOblivionUserBsaDesc.SetDoubleBuffering(true);

    // The font option is set separately from double buffering; a box that gets only one of these
    // settings would differ from the rest.
    this.richOblivionLangDesc.LanguageOption = RichTextBoxLanguageOptions.UIFonts;
    this.richOblivionSysBsa.LanguageOption = RichTextBoxLanguageOptions.UIFonts;
    this.richOblivionSysBsaDesc.LanguageOption = RichTextBoxLanguageOptions.UIFonts;
    this.richOblivionUserBsa.LanguageOption = RichTextBoxLanguageOptions.UIFonts;
    this.richOblivionUserBsaDesc.LanguageOption = RichTextBoxLanguageOptions.UIFonts;

    //////////////////////////////////////////////////
    // Fallout3 Tab

    this.panelFallout3.SetDoubleBuffering(true);
    this.richFallout3LangDesc.SetDoubleBuffering(true);
    this.richFallout3SysBsa.SetDoubleBuffering(true);
    this.richFallout3SysBsaDesc.SetDoubleBuffering(true);
    this.richFallout3UserBsa.SetDoubleBuffering(true);
    this.richFallout3UserBsaDesc.SetDoubleBuffering(true);

    this.richFallout3LangDesc.LanguageOption = RichTextBoxLanguageOptions.UIFonts;
    this.richFallout3SysBsa.LanguageOption = RichTextBoxLanguageOptions.UIFonts;
    this.richFallout3SysBsaDesc.LanguageOption = RichTextBoxLanguageOptions.UIFonts;
    this.richFallout3UserBsa.LanguageOption = RichTextBoxLanguageOptions.UIFonts;
    this.richFallout3UserBsaDesc.LanguageOption = RichTextBoxLanguageOptions.UIFonts;

    //////////////////////////////////////////////////
    // FalloutNV Tab

    this.panelFalloutNV.SetDoubleBuffering(true);
    this.richFalloutNVLangDesc.SetDoubleBuffering(true);
    this.richFalloutNVSysBsa.SetDoubleBuffering(true);
    this.richFalloutNVSysBsaDesc.SetDoubleBuffering(true);
    this.richFalloutNVUserBsa.SetDoubleBuffering(true);
    this.richFalloutNVUserBsaDesc.SetDoubleBuffering(true);

    this.richFalloutNVLangDesc.LanguageOption = RichTextBoxLanguageOptions.UIFonts;
    this.richFalloutNVSysBsa.LanguageOption = RichTextBoxLanguageOptions.UIFonts;
    this.richFalloutNVSysBsaDesc.LanguageOption = RichTextBoxLanguageOptions.UIFonts;
    this.richFalloutNVUserBsa.LanguageOption = RichTextBoxLanguageOptions.UIFonts;
    this.richFalloutNVUserBsaDesc.LanguageOption = RichTextBoxLanguageOptions.UIFonts;

    //////////////////////////////////////////////////
    // SkyrimLE Tab

    this.panelSkyrimLE.SetDoubleBuffering(true);
    this.richSkyrimLELangDesc.SetDoubleBuffering(true);
    this.richSkyrimLESysBsa.SetDoubleBuffering(true);
    this.richSkyrimLESysBsaDesc.SetDoubleBuffering(true);
    this.richSkyrimLEUserBsa.SetDoubleBuffering(true);
    this.richSkyrimLEUserBsaDesc.SetDoubleBuffering(true);

    this.richSkyrimLELangDesc.LanguageOption = RichTextBoxLanguageOptions.UIFonts;
    this.richSkyrimLESysBsa.LanguageOption = RichTextBoxLanguageOptions.UIFonts;
    this.richSkyrimLESysBsaDesc.LanguageOption = RichTextBoxLanguageOptions.UIFonts;
    this.richSkyrimLEUserBsa.LanguageOption = RichTextBoxLanguageOptions.UIFonts;
    this.richSkyrimLEUserBsaDesc.LanguageOption = RichTextBoxLanguageOptions.UIFonts;

    //////////////////////////////////////////////////
    // SkyrimSE Tab

    this.panelSkyrimSE.SetDoubleBuffering(true);
    this.richSkyrimSELangDesc.SetDoubleBuffering(true);
    this.richSkyrimSESysBsa.SetDoubleBuffering(true);
    this.richSkyrimSESysBsaDesc.SetDoubleBuffering(true);
    this.richSkyrimSEUserBsa.SetDoubleBuffering(true);
    this.richSkyrimSEUserBsaDesc.SetDoubleBuffering(true);

    this.richSkyrimSELangDesc.LanguageOption = RichTextBoxLanguageOptions.UIFonts;
    this.richSkyrimSESysBsa.LanguageOption = RichTextBoxLanguageOptions.UIFonts;
    this.richSkyrimSESysBsaDesc.LanguageOption = RichTextBoxLanguageOptions.UIFonts;
    this.richSkyrimSEUserBsa.LanguageOption = RichTextBoxLanguageOptions.UIFonts;
    this.richSkyrimSEUserBsaDesc.LanguageOption = RichTextBoxLanguageOptions.UIFonts;

    //////////////////////////////////////////////////
    // Fallout4 Tab

    this.panelFallout4.SetDoubleBuffering(true);
    this.richFallout4LangDesc.SetDoubleBuffering(true);
    this.richFallout4SysBsa.SetDoubleBuffering(true);
    this.richFallout4SysBsaDesc.SetDoubleBuffering(true);
    this.richFallout4UserBsa.SetDoubleBuffering(true);
    this.richFallout4UserBsaDesc.SetDoubleBuffering(true);

    this.richFallout4LangDesc.LanguageOption = RichTextBoxLanguageOptions.UIFonts;
    this.richFallout4SysBsa.LanguageOption = RichTextBoxLanguageOptions.UIFonts;
    this.richFallout4SysBsaDesc.LanguageOption = RichTextBoxLanguageOptions.UIFonts;
    this.richFallout4UserBsa.LanguageOption = RichTextBoxLanguageOptions.UIFonts;
    this.richFallout4UserBsaDesc.LanguageOption = RichTextBoxLanguageOptions.UIFonts;

    //////////////////////////////////////////////////
    // Fallout76 Tab

    this.panelFallout76.SetDoubleBuffering(true);
    this.richFallout76LangDesc.SetDoubleBuffering(true);
    this.richFallout76SysBsa.SetDoubleBuffering(true);
    this.richFallout76SysBsaDesc.SetDoubleBuffering(true);
    this.richFallout76UserBsa.SetDoubleBuffering(true);
    this.richFallout76UserBsaDesc.SetDoubleBuffering(true);

    this.richFallout76LangDesc.LanguageOption = RichTextBoxLanguageOptions.UIFonts;
    this.richFallout76SysBsa.LanguageOption = RichTextBoxLanguageOptions.UIFonts;
    this.richFallout76SysBsaDesc.LanguageOption = RichTextBoxLanguageOptions.UIFonts;
    this.richFallout76UserBsa.LanguageOption = RichTextBoxLanguageOptions.UIFonts;
    this.richFallout76UserBsaDesc.LanguageOption = RichTextBoxLanguageOptions.UIFonts;

    // AutoPopDelay is in milliseconds, so 30000 keeps a tooltip visible for 30 seconds. Balloon
    // style draws it as a speech-bubble shape.
    this.toolTip1.AutoPopDelay = 30000;
    this.toolTip1.IsBalloon = true;

    // Three separate providers let info, warning and error icons appear on the same form at once,
    // each with its own 16-pixel icon. SetPageError uses only the error provider.
    this._infoProvider = new ErrorProvider(this);
    this._infoProvider.Icon = AlbeTix_Resource.iconInfo16;

    this._warnProvider = new ErrorProvider(this);
    this._warnProvider.Icon = AlbeTix_Resource.iconWarn16;

    this._errProvider = new ErrorProvider(this);
    this._errProvider.Icon = AlbeTix_Resource.iconError16;


    // All browse buttons, the sound editor one and one per game, share the file-open bitmap.
    this.btnBrowseSoundEditor.Image = AppFormat.ToolBmp_FileOpen;
    this.btnOblivionBrowseInstallFolder.Image = AppFormat.ToolBmp_FileOpen;
    this.btnFallout3BrowseInstallFolder.Image = AppFormat.ToolBmp_FileOpen;
    this.btnFalloutNVBrowseInstallFolder.Image = AppFormat.ToolBmp_FileOpen;
    this.btnSkyrimLEBrowseInstallFolder.Image = AppFormat.ToolBmp_FileOpen;
    this.btnSkyrimSEBrowseInstallFolder.Image = AppFormat.ToolBmp_FileOpen;
    this.btnFallout4BrowseInstallFolder.Image = AppFormat.ToolBmp_FileOpen;
    this.btnFallout76BrowseInstallFolder.Image = AppFormat.ToolBmp_FileOpen;

    // All seven language-swap buttons share the swap bitmap. The Oblivion, Fallout3 and FalloutNV
    // swap buttons are then disabled, while the others keep their designer state.
    this.btnOblivionSwapLang.Image = AppFormat.ToolBmp_SwapItems;
    this.btnFallout3SwapLang.Image = AppFormat.ToolBmp_SwapItems;
    this.btnFalloutNVSwapLang.Image = AppFormat.ToolBmp_SwapItems;
    this.btnSkyrimLESwapLang.Image = AppFormat.ToolBmp_SwapItems;
    this.btnSkyrimSESwapLang.Image = AppFormat.ToolBmp_SwapItems;
    this.btnFallout4SwapLang.Image = AppFormat.ToolBmp_SwapItems;
    this.btnFallout76SwapLang.Image = AppFormat.ToolBmp_SwapItems;

    // Oblivion
    this.btnOblivionSwapLang.Enabled = false;

    // Fallout3
    this.btnFallout3SwapLang.Enabled = false;

    // FalloutNV
    this.btnFalloutNVSwapLang.Enabled = false;

    // Window size keys are built from the runtime type name, so a subclass reads keys under its
    // own name (for example "OptionForm_WinWidth" for this class) within the "OptionForm" section.
    var windowName = this.GetType().Name;
    // Defaults are 680 by 600 when no value is stored, and Math.Max enforces a minimum of 480 by
    // 320. A stored width of 400 becomes 480, while a stored height of 700 is kept.
    var formWidth = Math.Max(_resFile.GetInt(_sectionName, windowName + "_WinWidth", 680), 480);
    var formHeight = Math.Max(_resFile.GetInt(_sectionName, windowName + "_WinHeight", 600), 320);

    // Size is assigned after all control setup, so the form opens at the restored size.
    this.Size = new Size(formWidth, formHeight);

  }
  #endregion
}
