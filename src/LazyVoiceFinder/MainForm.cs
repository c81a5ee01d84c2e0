/*
 * Builds and prepares the main window of a voice-line search tool. The constructor publishes the
 * form through AppOptions.mainForm, creates the designer controls, turns on double buffering, then
 * initializes AppFormat before DoLocalize so the localized fonts, colors and shortcut labels can
 * be read from it, and finally calls InitFormData. DoLocalize takes every menu, toolbar and
 * context-menu label from Trns, using arguments that join a `$` key with English text after the
 * comma. Several toolbar buttons copy their labels from matching main-menu items, so menu texts
 * are set first. Search targets, search modes and Migemo modes are also stored in their items' Tag
 * properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using AlbeTix;
using AlbeTix.Misc;
using AlbeTix.FormEx;
using NAudio.Wave;

namespace LazyVoiceFinder
{
    public partial class MainForm : Form
    {
        #region ========== フィールド ==========

        private int UpdateStatusMessage_counter = 0;
        private bool UpdateStatusMessage_cancelable = false;

        private IContainer components;
        private ContextMenuStrip logMenu;
        private ToolStripMenuItem logMenuItem_Copy;
        private ToolStripSeparator logMenuItem_Separator1;
        private ToolStripMenuItem logMenuItem_ClearAll;
        private ToolStripSeparator logMenuItem_Separator2;
        private ToolStripMenuItem logMenuItem_WordWrap;
        private ContextMenuStrip listDataMenu;
        private ToolStripMenuItem listDataMenuItem_PlaySound;
        private ToolStripMenuItem listDataMenuItem_EditSound;
        private ToolStripMenuItem listDataMenuItem_OpenExtractedFolder;
        private ToolStripMenuItem listDataMenuItem_OpenSourceFolder;
        private ToolStripSeparator listDataMenuItem_Separator1;
        private ContextMenuStrip listTopLeftMenu;
        private ToolStripMenuItem listTopLeftMenu_RemoveAllFilters;
        private ToolStripContainer toolStripContainer1;
        private StatusStrip statusBar;
        private ToolStripStatusLabelEx statusBarItem_Message;
        private SplitContainer splitContainer1;
        private SplitContainer splitContainer2;
        private DataGridView dataGridView1;
        private RichTextBoxEx textLog;
        private MenuStrip mainMenu;
        private ToolStripMenuItem mainMenuItem_File;
        private ToolStripMenuItem mainMenuItem_File_OpenFile;
        private ToolStripMenuItem mainMenuItem_File_OpenData;
        private ToolStripSeparator mainMenuItem_File_Separator1;
        private ToolStripMenuItem mainMenuItem_File_Exit;
        private ToolStripMenuItem mainMenuItem_Options;
        private ToolStripMenuItem mainMenuItem_Options_ResetColumns;
        private ToolStripMenuItem mainMenuItem_Options_TopMost;
        private ToolStripMenuItem mainMenuItem_Options_GeneralSettings;
        private ToolStripSeparator mainMenuItem_Options_Separator1;
        private ToolStripMenuItem mainMenuItem_GameMode;
        private ToolStripMenuItem mainMenuItem_Help;
        private ToolStripMenuItem mainMenuItem_Help_About;
        private ToolStripMenuItem mainMenuItem_Help_OpenReadme;
        private ToolStripSeparator mainMenuItem_Help_Separator1;
        private ToolStripMenuItem mainMenuItem_Options_SearchByClipboard;
        private ToolStripSeparator mainMenuItem_Options_Separator2;
        private ToolStripMenuItem mainMenuItem_Options_UseAutoComplete;
        private ImageList stateImgList;
        private ToolStripMenuItem mainMenuItem_File_ExportCsv;
        private ToolStripSeparator mainMenuItem_File_Separator2;
        private ToolStripMenuItem mainMenuItem_Options_GameSpecificSettings;
        private ToolStripMenuItem mainMenuItem_Options_FitColumnsToWindow;
        private ToolStripSeparator mainMenuItem_GameModeSeparator1;
        private ToolStripMenuItem mainMenuItem_GameMode_AutoSelectionByPluginType;
        private ToolStripMenuItem listDataMenuItem_RenameCopySourceFilesWithClipboardText;
        private ToolStrip toolBar;
        private ToolStripSearchTextBox toolBarItem_SearchTextBox;
        private ToolStripTrackableSeparator toolBarItem_TrackableSeparator1;
        private ToolStripSeparator toolBarItem_Separator1;
        private ToolStripButton toolBarItem_MatchCase;
        private ToolStripButton toolBarItem_MatchWord;
        private ToolStripSeparator toolBarItem_Separator2;
        private ToolStripSizableLabel toolBarItem_Spacer1;
        private ToolStripSeparator toolBarItem_Separator3;
        private ToolStripButton toolBarItem_OpenFile;
        private ToolStripSeparator toolBarItem_Separator4;
        private ToolStripSeparator toolBarItem_Separator_PostGames;
        private ToolStripButton toolBarItem_OpenData;
        private ToolStripSplitButton toolBarItem_SearchTarget;
        private ToolStripMenuItem toolBarItem_SearchTarget_Dialogue1;
        private ToolStripMenuItem toolBarItem_SearchTarget_Dialogue2;
        private ToolStripMenuItem toolBarItem_SearchTarget_FormId;
        private ToolStripMenuItem toolBarItem_SearchTarget_Edid;
        private ToolStripMenuItem toolBarItem_SearchTarget_FileName;
        private ToolStripSplitButton toolBarItem_SearchMode;
        private ToolStripMenuItem toolBarItem_SearchMode_Normal;
        private ToolStripMenuItem toolBarItem_SearchMode_Regex;
        private ToolStripMenuItem toolBarItem_SearchMode_And;
        private ToolStripMenuItem toolBarItem_SearchMode_Or;
        private ToolStripButton toolBarItem_GeneralSettings;
        private ToolStripButton toolBarItem_GameSpecificSettings;
        private ToolStripMenuItem toolBarItem_SearchMode_Prefix;
        private ToolStripMenuItem toolBarItem_SearchMode_Suffix;
        private ToolStripMenuItem mainMenuItem_Options_RowsHeight;
        private ToolStripSeparator mainMenuItem_Options_Separator3;
        private ToolStripMenuItem mainMenuItem_Options_RowsHeight_Auto;
        private ToolStripMenuItem mainMenuItem_Options_RowsHeight_Line1;
        private ToolStripMenuItem mainMenuItem_Options_RowsHeight_Line2;
        private ToolStripMenuItem mainMenuItem_Options_RowsHeight_Line3;
        private ToolStripMenuItem mainMenuItem_Options_RowsHeight_Line4;
        private ToolStripMenuItem mainMenuItem_Options_RowsHeight_Line5;
        private ToolStripMenuItem mainMenuItem_Options_StopPlaybackSearch;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolBarItem_StopPlaybackSearch;
        private ToolStripMenuItem listDataMenuItem_CopySelectedText;
        private ToolStripMenuItem listDataMenuItem_CopySourceFiles;
        private ToolStripMenuItem listDataMenuItem_CopyWaveFile;
        private ToolStripMenuItem listDataMenuItem_CopySelectedFileName;
        private ToolStripMenuItem listDataMenuItem_CopySelectedAssetPath;
        private ToolStripSeparator listDataMenuItem_Separator2;
        private ToolStripSeparator listDataMenuItem_Separator3;
        private ToolStripButton toolBarItem_ReloadCurrentFiles;
        private ToolStripMenuItem mainMenuItem_File_ReloadCurrentFiles;
        private ToolStripSeparator mainMenuItem_File_Separator3;
        private ToolStripMenuItem mainMenuItem_File_RecentFiles;
        private ToolStripStatusLabelEx statusBarItem_CenterSeparator;
        private ToolStripStatusLabelEx statusBarItem_RightSeparator;
        private ToolStripMenuItem mainMenuItem_Options_ShowLogWindow;
        private ToolStripMenuItem listDataMenuItem_ExportSelectedFiles;
        private ToolStripSeparator listDataMenuItem_Separator4;
        private ToolStripButton toolBarItem_MatchMigemo;
        private ToolStripStatusLabelEx statusBarItem_LoadingFileIcon;
        private ToolStripStatusLabelEx statusBarItem_LoadingFiles;
        private ToolStripMenuItem listTopLeftMenu_ResetSort;
        private ContextMenuStrip migemoModeMenu;
        private ToolStripMenuItem migemoModeMenu_StandardMode;
        private ToolStripMenuItem migemoModeMenu_ExtendedMode;
        private ToolStripButton toolBarItem_PlaybackVolume;
        private ToolStripMenuItem mainMenuItem_Options_PlaybackVolume;
        private BxToolStripVolumeSliderItem mainMenuItem_Options_PlaybackVolume_Slider;
        private ContextMenuStrip playbackVolumeMenu;
        private BxToolStripVolumeSliderItem playbackVolumeMenu_Slider;
        private ToolStripMenuItem toolBarItem_SearchMode_Exact;
        private ToolStripButton toolBarItem_StartPlayback;
        private ToolStripMenuItem mainMenuItem_Options_StartPlayback;
        private ToolStripMenuItem toolBarItem_SearchTarget_RelativePath;
        private System.Windows.Forms.Timer m_dragDropTimer;
        private ToolTip toolTip1;

        private List<string> m_dragDropFiles;
        private long m_lastPlaybackMenuClosedTicks;
        private DataTable m_orgDataTable;
        private BindingSource m_bindingSource;
        private VoiceMasterOperator m_voiceOperator;
        private SearchManager m_searchManager;
        private LogWindowManager m_logWindowManager;
        private VolumeManager m_volumeManager;

        /// <summary>
        /// Win32 import; the returned short has its high bit set when the given virtual key is down
        /// at the moment of the call, unlike message-based key state, which lags behind queued
        /// input.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetAsyncKeyState", ExactSpelling = true, CharSet = CharSet.Auto)]
        private static extern short GetAsyncKeyState(int vkey);

        #endregion

        #region ========== 計算フィールド ==========

        BxToolTipSizeTester m_toolTipTester = new BxToolTipSizeTester();
        /// <summary>
        /// This table and the master tables below compare keys with OrdinalIgnoreCase, so two keys
        /// that differ only in letter case count as the same entry, and adding both throws
        /// ArgumentException.
        /// </summary>
        Dictionary<string, PluginLoadOrderItem> PluginLoadOrder = new Dictionary<string, PluginLoadOrderItem>(StringComparer.OrdinalIgnoreCase);
        Dictionary<string, DialogResponseItem> m_dialogResponseMaster = new Dictionary<string, DialogResponseItem>(StringComparer.OrdinalIgnoreCase);
        StringsMaster m_stringsMaster = new StringsMaster();
        VoiceFileMaster m_voiceFileMaster = new VoiceFileMaster();
        Dictionary<string, DialogTopicItem> m_dialogTopicMaster = new Dictionary<string, DialogTopicItem>(StringComparer.OrdinalIgnoreCase);
        Dictionary<string, DialogInfoItem> m_dialogInfoMaster = new Dictionary<string, DialogInfoItem>(StringComparer.OrdinalIgnoreCase);
        Dictionary<string, GenericObjectItem> m_genericObjectMaster = new Dictionary<string, GenericObjectItem>(StringComparer.OrdinalIgnoreCase);
        Dictionary<string, GenericReferenceItem> m_genericReferenceMaster = new Dictionary<string, GenericReferenceItem>(StringComparer.OrdinalIgnoreCase);
        List<CheckResultItem> m_checkResult = new List<CheckResultItem>();

        #endregion

        #region ========== フォーム ==========

        /// <summary>
        /// The order of calls matters: InitForm and DoLocalize touch controls that only exist after
        /// InitializeComponent, and DoLocalize reads AppFormat colors and shortcut strings, so
        /// AppFormat.Initialize has to come before it.
        /// </summary>
        public MainForm()
        {
            // The global reference is set before any control is created, so it is already assigned
            // while InitializeComponent and the later setup steps run.
            AppOptions.mainForm = this;
            InitializeComponent();

            InitForm();

            AppFormat.Initialize();
            DoLocalize();
            // Runs last, after every label and font is in place.
            InitFormData();
        }

        /// <summary>
        /// Enables double buffering on the form and on the controls that repaint most, and sets the
        /// log box's language option; it reads designer fields, so it must run after
        /// InitializeComponent.
        /// </summary>
        private void InitForm()
        {
            // フォームのちらつきを抑える
            BxControlExtender.SetDoubleBuffering(this, true);

            // DoubleBuffered is a per-control setting in WinForms and the form's own setting does
            // not carry over to its children, so each heavy control is switched on one by one.
            BxControlExtender.SetDoubleBuffering(this.textLog, true);
            BxControlExtender.SetDoubleBuffering(this.splitContainer1, true);
            BxControlExtender.SetDoubleBuffering(this.splitContainer2, true);
            BxControlExtender.SetDoubleBuffering(this.dataGridView1, true);
            BxControlExtender.SetDoubleBuffering(this.toolStripContainer1, true);
            BxControlExtender.SetDoubleBuffering(this.toolBar, true);
            // The search box is a ToolStrip host item, so buffering is set on its hosted Control,
            // the real window that paints the text.
            BxControlExtender.SetDoubleBuffering(this.toolBarItem_SearchTextBox.Control, true);
            BxControlExtender.SetDoubleBuffering(this.statusBar, true);

            // テキストボックスの言語オプション
            // * これで英数字以外の文字列に対して半角スペースを入れる機能がなくなる
            textLog.LanguageOption = RichTextBoxLanguageOptions.UIFonts;
        }

        /// <summary>
        /// テキストとフォントをローカライズする
        /// </summary>
        private void DoLocalize()
        {
            // ローカライズ前にテキストが必要な場合があるので、メインフォームのフォントだけ先にローカライズしておく
            AppFormat.Localize();
            // The form font comes from its own key, with "MS UI Gothic,9" written after the comma.
            // It is then copied to every ToolStrip and ContextMenuStrip because these do not take
            // on the form's Font: context menus are separate top-level windows, and strips use
            // their own default font.
            this.Font = AlbeTix.Misc.Trns.GetFont("$MainForm.Font", "MS UI Gothic,9");
            this.mainMenu.Font = this.Font;
            this.toolBar.Font = this.Font;
            this.statusBar.Font = this.Font;
            this.logMenu.Font = this.Font;
            this.listTopLeftMenu.Font = this.Font;
            this.listDataMenu.Font = this.Font;
            this.migemoModeMenu.Font = this.Font;

            // The log box has its own font key, so its font can differ from the form's. Its
            // background color comes from AppFormat, which Initialize and Localize have prepared
            // by this point.
            textLog.Font = Trns.GetFont("$LogText.Font", "MS UI Gothic,9");
            textLog.BackColor = AppFormat.Log_BackColor;

            // F1: ファイル
            this.mainMenuItem_File.Text = Trns.Get("$MainMenu.File,&File");
            // The `&` in each label marks the Alt-key mnemonic letter, for example "&Open..."
            // underlines O. The toolbar buttons set further down reuse these texts, so the menu
            // labels must be assigned first.
            this.mainMenuItem_File_OpenData.Text = Trns.Get("$MainMenu.File.OpenData,&Open...");
            this.mainMenuItem_File_OpenFile.Text = Trns.Get("$MainMenu.File.OpenFile,Open from &File...");
            this.mainMenuItem_File_RecentFiles.Text = Trns.Get("$MainMenu.File.RecentFiles,Recent Fi&les");
            this.mainMenuItem_File_ReloadCurrentFiles.Text = Trns.Get("$MainMenu.File.ReloadCurrentFiles,&Reload Current Files");
            this.mainMenuItem_File_ExportCsv.Text = Trns.Get("$MainMenu.File.ExportCsv,&Export CSV File...");
            this.mainMenuItem_File_Exit.Text = Trns.Get("$MainMenu.File.Exit,E&xit");

            // F2: ゲームモード
            this.mainMenuItem_GameMode.Text = Trns.Get("$MainMenu.GameMode,&Game Mode");
            // Menu-item and toolbar texts across this method follow the same Trns pattern: a
            // `$`-prefixed key, a comma, then English text.
            this.mainMenuItem_GameMode_AutoSelectionByPluginType.Text = Trns.Get("$MainMenu.GameMode.AutoSelectionByPluginType,&Auto-Selection by Plugin Type");

            // F3: オプション
            this.mainMenuItem_Options.Text = Trns.Get("$MainMenu.Options,&Options");
            this.mainMenuItem_Options_GeneralSettings.Text = Trns.Get("$MainMenu.Options.GeneralSettings,General &Settings...");
            this.mainMenuItem_Options_GameSpecificSettings.Text = Trns.Get("$MainMenu.Options.GameSpecificSettings,&Game Specific Settings...");
            this.mainMenuItem_Options_RowsHeight.Text = Trns.Get("$MainMenu.Options.RowsHeight,Rows &Height");
            this.mainMenuItem_Options_SearchByClipboard.Text = Trns.Get("$MainMenu.Options.SearchByClipboard,Search by &Clipboard");
            this.mainMenuItem_Options_UseAutoComplete.Text = Trns.Get("$MainMenu.Options.UseAutoComplete,Use &Auto Complete");
            this.mainMenuItem_Options_TopMost.Text = Trns.Get("$MainMenu.Options.TopMost,&Top Most Window");
            this.mainMenuItem_Options_FitColumnsToWindow.Text = Trns.Get("$MainMenu.Options.FitColumnsToWindow,&Fit Columns to Window");
            this.mainMenuItem_Options_ShowLogWindow.Text = Trns.Get("$MainMenu.Options.ShowLogWindow,Show &Log Window");
            this.mainMenuItem_Options_ResetColumns.Text = Trns.Get("$MainMenu.Options.ResetColumns,&Reset Columns to Default");
            this.mainMenuItem_Options_StartPlayback.Text = Trns.Get("$MainMenu.Options.StartPlayback,&Playback");
            this.mainMenuItem_Options_StopPlaybackSearch.Text = Trns.Get("$MainMenu.Options.StopPlaybackSearch,St&op Audio Playback/Search");
            this.mainMenuItem_Options_PlaybackVolume.Text = Trns.Get("$MainMenu.Options.PlaybackVolume,");

            // F4: ヘルプ
            this.mainMenuItem_Help.Text = Trns.Get("$MainMenu.Help,&Help");
            this.mainMenuItem_Help_OpenReadme.Text = Trns.Get("$MainMenu.Help.OpenReadme,Open &Readme.txt...");
            this.mainMenuItem_Help_About.Text = Trns.Get("$MainMenu.Help.About,&About...");

            // RowsHeight
            {
                // The three strings are read once, before the loop, and shared by every row-height
                // item.
                string line = Trns.Get("$Msg.Line,line");
                string lines = Trns.Get("$Msg.Lines,lines");
                string autoText = Trns.Get("$MainMenu.Options.RowsHeight.Auto,&Auto");
                // Every entry in this drop-down must be a ToolStripMenuItem whose Tag is a string
                // holding an integer. A separator here makes the foreach cast throw
                // InvalidCastException, and a missing or non-numeric Tag makes the cast or
                // int.Parse throw.
                foreach (ToolStripMenuItem menuItem in this.mainMenuItem_Options_RowsHeight.DropDownItems)
                {
                    // The tag gives the number of text lines per row. For example, tag "0" shows
                    // the Auto text, tag "1" gives "&1 line", and tag "3" gives "&3 lines", so the
                    // digit becomes the mnemonic.
                    int tag = int.Parse((string)menuItem.Tag);
                    if (tag == 0) menuItem.Text = autoText;
                    else if (tag == 1) menuItem.Text = "&" + tag + " " + line;
                    else menuItem.Text = "&" + tag + " " + lines;
                }
            }



            // Each search-target item gets a SearchTarget value in its Tag, so whichever item is
            // picked carries its enum value along with it.
            this.toolBarItem_SearchTarget.Text = Trns.Get("$SearchTarget,Search Target");
            this.toolBarItem_SearchTarget_Dialogue1.Text = Trns.Get("$SearchTarget.Dialogue1,Dialogue 1");
            this.toolBarItem_SearchTarget_Dialogue1.Tag = SearchTarget.Dialogue1;
            this.toolBarItem_SearchTarget_Dialogue2.Text = Trns.Get("$SearchTarget.Dialogue2,Dialogue 2");
            this.toolBarItem_SearchTarget_Dialogue2.Tag = SearchTarget.Dialogue2;
            this.toolBarItem_SearchTarget_FormId.Text = Trns.Get("$SearchTarget.FormId,Form Id");
            this.toolBarItem_SearchTarget_FormId.Tag = SearchTarget.FormId;
            this.toolBarItem_SearchTarget_Edid.Text = Trns.Get("$SearchTarget.Edid,Edid");
            this.toolBarItem_SearchTarget_Edid.Tag = SearchTarget.Edid;
            this.toolBarItem_SearchTarget_FileName.Text = Trns.Get("$SearchTarget.FileName,");
            this.toolBarItem_SearchTarget_FileName.Tag = SearchTarget.FileName;
            this.toolBarItem_SearchTarget_RelativePath.Text = Trns.Get("$SearchTarget.RelativePath,");
            this.toolBarItem_SearchTarget_RelativePath.Tag = SearchTarget.RelativePath;
            // Search-mode items follow the same scheme and carry SearchMode values in their Tags.
            // Partial is stored on the item named Normal.
            this.toolBarItem_SearchMode.Text = Trns.Get("$SearchMode,Search Mode");
            this.toolBarItem_SearchMode_Normal.Text = Trns.Get("$SearchMode.Partial,Partial");
            this.toolBarItem_SearchMode_Normal.Tag = SearchMode.Partial;
            this.toolBarItem_SearchMode_Regex.Text = Trns.Get("$SearchMode.Regex,Regular Expression");
            this.toolBarItem_SearchMode_Regex.Tag = SearchMode.Regex;
            this.toolBarItem_SearchMode_And.Text = Trns.Get("$SearchMode.And,And Conditions");
            this.toolBarItem_SearchMode_And.Tag = SearchMode.And;
            this.toolBarItem_SearchMode_Or.Text = Trns.Get("$SearchMode.Or,Or Conditions");
            this.toolBarItem_SearchMode_Or.Tag = SearchMode.Or;
            this.toolBarItem_SearchMode_Prefix.Text = Trns.Get("$SearchMode.Prefix,Prefix Matching");
            this.toolBarItem_SearchMode_Prefix.Tag = SearchMode.Prefix;
            this.toolBarItem_SearchMode_Suffix.Text = Trns.Get("$SearchMode.Suffix,Suffix Matching");
            this.toolBarItem_SearchMode_Suffix.Tag = SearchMode.Suffix;
            this.toolBarItem_SearchMode_Exact.Text = Trns.Get("$SearchMode.Exact,Exact Matching");
            this.toolBarItem_SearchMode_Exact.Tag = SearchMode.Exact;

            // The displayed shortcut is built from the Keys value through AppFormat, so the label
            // matches AppFormat's formatting of key combinations, such as Alt+C here.
            this.toolBarItem_MatchCase.Text = Trns.Get("$SearchOption.MatchCase,Match Case") + " (" + AppFormat.GetShortcutKeysString(Keys.Alt | Keys.C) + ")";
            this.toolBarItem_MatchWord.Text = Trns.Get("$SearchOption.MatchWord,Match Word") + " (" + AppFormat.GetShortcutKeysString(Keys.Alt | Keys.W) + ")";
            // "\r\n" splits this text in two: the first line holds the label with its shortcut,
            // and the second holds the right-click hint.
            this.toolBarItem_MatchMigemo.Text = Trns.Get("$SearchOption.MatchMigemo,Match Migemo") + " (" + AppFormat.GetShortcutKeysString(Keys.Alt | Keys.M) + ")\r\n" +
                Trns.Get("$SearchOption.MatchMigemo.Tip,Right click to select mode.");

            // ツールバーのボタン
            this.toolBarItem_OpenData.Text = AppFormat.GetMenuItemNonMnemonicString(this.mainMenuItem_File_OpenData);
            this.toolBarItem_OpenFile.Text = AppFormat.GetMenuItemNonMnemonicString(this.mainMenuItem_File_OpenFile);
            this.toolBarItem_ReloadCurrentFiles.Text = AppFormat.GetMenuItemNonMnemonicString(this.mainMenuItem_File_ReloadCurrentFiles);
            this.toolBarItem_GeneralSettings.Text = AppFormat.GetMenuItemNonMnemonicString(this.mainMenuItem_Options_GeneralSettings);
            this.toolBarItem_GameSpecificSettings.Text = AppFormat.GetMenuItemNonMnemonicString(this.mainMenuItem_Options_GameSpecificSettings);
            // The playback volume button copies the menu item's text, which is assigned above from
            // its own key.
            this.toolBarItem_PlaybackVolume.Text = AppFormat.GetMenuItemNonMnemonicString(this.mainMenuItem_Options_PlaybackVolume);
            this.toolBarItem_StartPlayback.Text = AppFormat.GetMenuItemNonMnemonicString(this.mainMenuItem_Options_StartPlayback);
            this.toolBarItem_StopPlaybackSearch.Text = AppFormat.GetMenuItemNonMnemonicString(this.mainMenuItem_Options_StopPlaybackSearch);


            // The log context menu gets its labels here. Its font was set earlier together with
            // the other context menus.
            this.logMenuItem_Copy.Text = Trns.Get("$LogMenu.Copy,&Copy");
            this.logMenuItem_ClearAll.Text = Trns.Get("$LogMenu.ClearAll,Clear A&ll");
            this.logMenuItem_WordWrap.Text = Trns.Get("$LogMenu.WordWrap,&Word wrap");

            // Labels for the menu used by the grid's top-left header cell.
            this.listTopLeftMenu_RemoveAllFilters.Text = Trns.Get("$ListTopLeftMenu.RemoveAllFilters,&Remove All Filters");
            this.listTopLeftMenu_ResetSort.Text = Trns.Get("$ListTopLeftMenu.ResetSort,Reset &Sort");

            // Labels for the context menu on grid rows.
            this.listDataMenuItem_PlaySound.Text = Trns.Get("$ListDataMenu.PlaySound,&Play Sound");
            this.listDataMenuItem_EditSound.Text = Trns.Get("$ListDataMenu.EditSound,&Edit Sound");
            this.listDataMenuItem_OpenExtractedFolder.Text = Trns.Get("$ListDataMenu.OpenExtractedFolder,&Open Extracted Folder");
            this.listDataMenuItem_OpenSourceFolder.Text = Trns.Get("$ListDataMenu.OpenSourceFolder,Open &Source Folder");
            this.listDataMenuItem_CopySourceFiles.Text = Trns.Get("$ListDataMenu.CopySourceFiles,Copy Source &File");
            this.listDataMenuItem_CopyWaveFile.Text = Trns.Get("$ListDataMenu.CopyWaveFile,Copy &WAV File");
            // In a menu label, "&&" produces a literal ampersand, so it appears as "Rename & Copy"
            // and does not mark "C" as a mnemonic.
            this.listDataMenuItem_RenameCopySourceFilesWithClipboardText.Text = Trns.Get("$ListDataMenu.RenameCopySourceFilesWithClipboardText,&Rename && Copy Source File with Clipboard Text");
            this.listDataMenuItem_CopySelectedText.Text = Trns.Get("$ListDataMenu.CopySelectedText,&Copy Selected Text");
            // These two labels refer to all selected rows, while "Copy Selected Text" above copies
            // only the selected text.
            this.listDataMenuItem_CopySelectedFileName.Text = Trns.Get("$ListDataMenu.CopySelectedFileName,Copy File &Names of Selected Rows");
            this.listDataMenuItem_CopySelectedAssetPath.Text = Trns.Get("$ListDataMenu.CopySelectedAssetPath,Copy &Asset Paths of Selected Rows");
            this.listDataMenuItem_ExportSelectedFiles.Text = Trns.Get("$ListDataMenu.ExportSelectedFiles,E&xport files of Selected Rows");

            // Migemo mode items carry MigemoMode values in their Tags, in the same way as the
            // search target and search mode items.
            this.migemoModeMenu_StandardMode.Text = Trns.Get("$MigemoModeMenu.StandardMode,");
            this.migemoModeMenu_StandardMode.Tag = MigemoMode.Standard;
            this.migemoModeMenu_ExtendedMode.Text = Trns.Get("$MigemoModeMenu.ExtendedMode,");
            this.migemoModeMenu_ExtendedMode.Tag = MigemoMode.Extended;
        }

        #endregion
    }
}
