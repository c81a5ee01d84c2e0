namespace LazyVoiceFinder
{
    public partial class MainForm
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.logMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.logMenuItem_Copy = new System.Windows.Forms.ToolStripMenuItem();
            this.logMenuItem_Separator1 = new System.Windows.Forms.ToolStripSeparator();
            this.logMenuItem_ClearAll = new System.Windows.Forms.ToolStripMenuItem();
            this.logMenuItem_Separator2 = new System.Windows.Forms.ToolStripSeparator();
            this.logMenuItem_WordWrap = new System.Windows.Forms.ToolStripMenuItem();
            this.listDataMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.listDataMenuItem_PlaySound = new System.Windows.Forms.ToolStripMenuItem();
            this.listDataMenuItem_EditSound = new System.Windows.Forms.ToolStripMenuItem();
            this.listDataMenuItem_Separator1 = new System.Windows.Forms.ToolStripSeparator();
            this.listDataMenuItem_OpenExtractedFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.listDataMenuItem_OpenSourceFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.listDataMenuItem_Separator2 = new System.Windows.Forms.ToolStripSeparator();
            this.listDataMenuItem_CopySourceFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.listDataMenuItem_CopyWaveFile = new System.Windows.Forms.ToolStripMenuItem();
            this.listDataMenuItem_RenameCopySourceFilesWithClipboardText = new System.Windows.Forms.ToolStripMenuItem();
            this.listDataMenuItem_Separator3 = new System.Windows.Forms.ToolStripSeparator();
            this.listDataMenuItem_CopySelectedText = new System.Windows.Forms.ToolStripMenuItem();
            this.listDataMenuItem_CopySelectedFileName = new System.Windows.Forms.ToolStripMenuItem();
            this.listDataMenuItem_CopySelectedAssetPath = new System.Windows.Forms.ToolStripMenuItem();
            this.listDataMenuItem_Separator4 = new System.Windows.Forms.ToolStripSeparator();
            this.listDataMenuItem_ExportSelectedFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.listTopLeftMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.listTopLeftMenu_RemoveAllFilters = new System.Windows.Forms.ToolStripMenuItem();
            this.listTopLeftMenu_ResetSort = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.statusBar = new System.Windows.Forms.StatusStrip();
            this.statusBarItem_Message = new AlbeTix.FormEx.ToolStripStatusLabelEx();
            this.statusBarItem_LoadingFileIcon = new AlbeTix.FormEx.ToolStripStatusLabelEx();
            this.statusBarItem_LoadingFiles = new AlbeTix.FormEx.ToolStripStatusLabelEx();
            this.statusBarItem_CenterSeparator = new AlbeTix.FormEx.ToolStripStatusLabelEx();
            this.statusBarItem_RightSeparator = new AlbeTix.FormEx.ToolStripStatusLabelEx();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.textLog = new AlbeTix.FormEx.RichTextBoxEx();
            this.mainMenu = new System.Windows.Forms.MenuStrip();
            this.mainMenuItem_File = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuItem_File_OpenData = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuItem_File_OpenFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuItem_File_RecentFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuItem_File_Separator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mainMenuItem_File_ReloadCurrentFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuItem_File_Separator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mainMenuItem_File_ExportCsv = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuItem_File_Separator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mainMenuItem_File_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuItem_GameMode = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuItem_GameModeSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mainMenuItem_GameMode_AutoSelectionByPluginType = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuItem_Options = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuItem_Options_GeneralSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuItem_Options_GameSpecificSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuItem_Options_Separator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mainMenuItem_Options_RowsHeight = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuItem_Options_RowsHeight_Auto = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuItem_Options_RowsHeight_Line1 = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuItem_Options_RowsHeight_Line2 = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuItem_Options_RowsHeight_Line3 = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuItem_Options_RowsHeight_Line4 = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuItem_Options_RowsHeight_Line5 = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuItem_Options_Separator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mainMenuItem_Options_SearchByClipboard = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuItem_Options_UseAutoComplete = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuItem_Options_TopMost = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuItem_Options_FitColumnsToWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuItem_Options_ShowLogWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuItem_Options_Separator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mainMenuItem_Options_ResetColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuItem_Options_PlaybackVolume = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuItem_Options_PlaybackVolume_Slider = new AlbeTix.FormEx.BxToolStripVolumeSliderItem();
            this.mainMenuItem_Options_StartPlayback = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuItem_Options_StopPlaybackSearch = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuItem_Help = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuItem_Help_OpenReadme = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuItem_Help_Separator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mainMenuItem_Help_About = new System.Windows.Forms.ToolStripMenuItem();
            this.toolBar = new System.Windows.Forms.ToolStrip();
            this.toolBarItem_SearchTarget = new System.Windows.Forms.ToolStripSplitButton();
            this.toolBarItem_SearchTarget_Dialogue1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolBarItem_SearchTarget_Dialogue2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolBarItem_SearchTarget_FormId = new System.Windows.Forms.ToolStripMenuItem();
            this.toolBarItem_SearchTarget_Edid = new System.Windows.Forms.ToolStripMenuItem();
            this.toolBarItem_SearchTarget_FileName = new System.Windows.Forms.ToolStripMenuItem();
            this.toolBarItem_SearchTarget_RelativePath = new System.Windows.Forms.ToolStripMenuItem();
            this.toolBarItem_SearchTextBox = new AlbeTix.FormEx.ToolStripSearchTextBox();
            this.toolBarItem_TrackableSeparator1 = new AlbeTix.FormEx.ToolStripTrackableSeparator();
            this.toolBarItem_SearchMode = new System.Windows.Forms.ToolStripSplitButton();
            this.toolBarItem_SearchMode_Normal = new System.Windows.Forms.ToolStripMenuItem();
            this.toolBarItem_SearchMode_Regex = new System.Windows.Forms.ToolStripMenuItem();
            this.toolBarItem_SearchMode_And = new System.Windows.Forms.ToolStripMenuItem();
            this.toolBarItem_SearchMode_Or = new System.Windows.Forms.ToolStripMenuItem();
            this.toolBarItem_SearchMode_Prefix = new System.Windows.Forms.ToolStripMenuItem();
            this.toolBarItem_SearchMode_Suffix = new System.Windows.Forms.ToolStripMenuItem();
            this.toolBarItem_SearchMode_Exact = new System.Windows.Forms.ToolStripMenuItem();
            this.toolBarItem_Separator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolBarItem_MatchCase = new System.Windows.Forms.ToolStripButton();
            this.toolBarItem_MatchWord = new System.Windows.Forms.ToolStripButton();
            this.toolBarItem_Separator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolBarItem_MatchMigemo = new System.Windows.Forms.ToolStripButton();
            this.toolBarItem_Spacer1 = new AlbeTix.FormEx.ToolStripSizableLabel();
            this.toolBarItem_Separator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolBarItem_OpenData = new System.Windows.Forms.ToolStripButton();
            this.toolBarItem_OpenFile = new System.Windows.Forms.ToolStripButton();
            this.toolBarItem_ReloadCurrentFiles = new System.Windows.Forms.ToolStripButton();
            this.toolBarItem_GeneralSettings = new System.Windows.Forms.ToolStripButton();
            this.toolBarItem_GameSpecificSettings = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolBarItem_PlaybackVolume = new System.Windows.Forms.ToolStripButton();
            this.toolBarItem_StartPlayback = new System.Windows.Forms.ToolStripButton();
            this.toolBarItem_StopPlaybackSearch = new System.Windows.Forms.ToolStripButton();
            this.toolBarItem_Separator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolBarItem_Separator_PostGames = new System.Windows.Forms.ToolStripSeparator();
            this.stateImgList = new System.Windows.Forms.ImageList(this.components);
            this.migemoModeMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.migemoModeMenu_StandardMode = new System.Windows.Forms.ToolStripMenuItem();
            this.migemoModeMenu_ExtendedMode = new System.Windows.Forms.ToolStripMenuItem();
            this.playbackVolumeMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.playbackVolumeMenu_Slider = new AlbeTix.FormEx.BxToolStripVolumeSliderItem();
            this.logMenu.SuspendLayout();
            this.listDataMenu.SuspendLayout();
            this.listTopLeftMenu.SuspendLayout();
            this.toolStripContainer1.BottomToolStripPanel.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.statusBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.mainMenu.SuspendLayout();
            this.toolBar.SuspendLayout();
            this.migemoModeMenu.SuspendLayout();
            this.playbackVolumeMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // logMenu
            // 
            this.logMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.logMenuItem_Copy,
            this.logMenuItem_Separator1,
            this.logMenuItem_ClearAll,
            this.logMenuItem_Separator2,
            this.logMenuItem_WordWrap});
            this.logMenu.Name = "logMenu";
            this.logMenu.ShowCheckMargin = true;
            this.logMenu.ShowImageMargin = false;
            this.logMenu.Size = new System.Drawing.Size(135, 82);
            this.logMenu.Opening += new System.ComponentModel.CancelEventHandler(this.logMenu_Opening);
            // 
            // logMenuItem_Copy
            // 
            this.logMenuItem_Copy.Name = "logMenuItem_Copy";
            this.logMenuItem_Copy.Size = new System.Drawing.Size(134, 22);
            this.logMenuItem_Copy.Text = "&Copy";
            this.logMenuItem_Copy.Click += new System.EventHandler(this.logMenuItem_Copy_Click);
            // 
            // logMenuItem_Separator1
            // 
            this.logMenuItem_Separator1.Name = "logMenuItem_Separator1";
            this.logMenuItem_Separator1.Size = new System.Drawing.Size(131, 6);
            // 
            // logMenuItem_ClearAll
            // 
            this.logMenuItem_ClearAll.Name = "logMenuItem_ClearAll";
            this.logMenuItem_ClearAll.Size = new System.Drawing.Size(134, 22);
            this.logMenuItem_ClearAll.Text = "Clear A&ll";
            this.logMenuItem_ClearAll.Click += new System.EventHandler(this.logMenuItem_ClearAll_Click);
            // 
            // logMenuItem_Separator2
            // 
            this.logMenuItem_Separator2.Name = "logMenuItem_Separator2";
            this.logMenuItem_Separator2.Size = new System.Drawing.Size(131, 6);
            // 
            // logMenuItem_WordWrap
            // 
            this.logMenuItem_WordWrap.CheckOnClick = true;
            this.logMenuItem_WordWrap.Name = "logMenuItem_WordWrap";
            this.logMenuItem_WordWrap.Size = new System.Drawing.Size(134, 22);
            this.logMenuItem_WordWrap.Text = "&Word Wrap";
            this.logMenuItem_WordWrap.Click += new System.EventHandler(this.logMenuItem_WordWrap_Click);
            // 
            // listDataMenu
            // 
            this.listDataMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.listDataMenuItem_PlaySound,
            this.listDataMenuItem_EditSound,
            this.listDataMenuItem_Separator1,
            this.listDataMenuItem_OpenExtractedFolder,
            this.listDataMenuItem_OpenSourceFolder,
            this.listDataMenuItem_Separator2,
            this.listDataMenuItem_CopySourceFiles,
            this.listDataMenuItem_CopyWaveFile,
            this.listDataMenuItem_RenameCopySourceFilesWithClipboardText,
            this.listDataMenuItem_Separator3,
            this.listDataMenuItem_CopySelectedText,
            this.listDataMenuItem_CopySelectedFileName,
            this.listDataMenuItem_CopySelectedAssetPath,
            this.listDataMenuItem_Separator4,
            this.listDataMenuItem_ExportSelectedFiles});
            this.listDataMenu.Name = "listMenu";
            this.listDataMenu.ShowCheckMargin = true;
            this.listDataMenu.ShowImageMargin = false;
            this.listDataMenu.Size = new System.Drawing.Size(307, 270);
            // 
            // listDataMenuItem_PlaySound
            // 
            this.listDataMenuItem_PlaySound.Name = "listDataMenuItem_PlaySound";
            this.listDataMenuItem_PlaySound.ShortcutKeyDisplayString = "Space, Enter, Ctrl+P";
            this.listDataMenuItem_PlaySound.Size = new System.Drawing.Size(306, 22);
            this.listDataMenuItem_PlaySound.Text = "Play sound";
            this.listDataMenuItem_PlaySound.Click += new System.EventHandler(this.listDataMenuItem_PlaySound_Click);
            // 
            // listDataMenuItem_EditSound
            // 
            this.listDataMenuItem_EditSound.Name = "listDataMenuItem_EditSound";
            this.listDataMenuItem_EditSound.ShortcutKeyDisplayString = "Ctrl+E";
            this.listDataMenuItem_EditSound.Size = new System.Drawing.Size(306, 22);
            this.listDataMenuItem_EditSound.Text = "Edit sound";
            this.listDataMenuItem_EditSound.Click += new System.EventHandler(this.listDataMenuItem_EditSound_Click);
            // 
            // listDataMenuItem_Separator1
            // 
            this.listDataMenuItem_Separator1.Name = "listDataMenuItem_Separator1";
            this.listDataMenuItem_Separator1.Size = new System.Drawing.Size(303, 6);
            // 
            // listDataMenuItem_OpenExtractedFolder
            // 
            this.listDataMenuItem_OpenExtractedFolder.Name = "listDataMenuItem_OpenExtractedFolder";
            this.listDataMenuItem_OpenExtractedFolder.ShortcutKeyDisplayString = "Ctrl+O";
            this.listDataMenuItem_OpenExtractedFolder.Size = new System.Drawing.Size(306, 22);
            this.listDataMenuItem_OpenExtractedFolder.Text = "Open extracted folder";
            this.listDataMenuItem_OpenExtractedFolder.Click += new System.EventHandler(this.listDataMenuItem_OpenExtractedFolder_Click);
            // 
            // listDataMenuItem_OpenSourceFolder
            // 
            this.listDataMenuItem_OpenSourceFolder.Name = "listDataMenuItem_OpenSourceFolder";
            this.listDataMenuItem_OpenSourceFolder.Size = new System.Drawing.Size(306, 22);
            this.listDataMenuItem_OpenSourceFolder.Text = "Open source folder";
            this.listDataMenuItem_OpenSourceFolder.Click += new System.EventHandler(this.listDataMenuItem_OpenSourceFolder_Click);
            // 
            // listDataMenuItem_Separator2
            // 
            this.listDataMenuItem_Separator2.Name = "listDataMenuItem_Separator2";
            this.listDataMenuItem_Separator2.Size = new System.Drawing.Size(303, 6);
            // 
            // listDataMenuItem_CopySourceFiles
            // 
            this.listDataMenuItem_CopySourceFiles.Name = "listDataMenuItem_CopySourceFiles";
            this.listDataMenuItem_CopySourceFiles.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.Control)));
            this.listDataMenuItem_CopySourceFiles.Size = new System.Drawing.Size(306, 22);
            this.listDataMenuItem_CopySourceFiles.Text = "Copy source file";
            this.listDataMenuItem_CopySourceFiles.Click += new System.EventHandler(this.listDataMenuItem_CopySourceFiles_Click);
            // 
            // listDataMenuItem_CopyWaveFile
            // 
            this.listDataMenuItem_CopyWaveFile.Name = "listDataMenuItem_CopyWaveFile";
            this.listDataMenuItem_CopyWaveFile.Size = new System.Drawing.Size(306, 22);
            this.listDataMenuItem_CopyWaveFile.Text = "Copy wave file";
            this.listDataMenuItem_CopyWaveFile.Click += new System.EventHandler(this.listDataMenuItem_CopyWaveFile_Click);
            // 
            // listDataMenuItem_RenameCopySourceFilesWithClipboardText
            // 
            this.listDataMenuItem_RenameCopySourceFilesWithClipboardText.Name = "listDataMenuItem_RenameCopySourceFilesWithClipboardText";
            this.listDataMenuItem_RenameCopySourceFilesWithClipboardText.Size = new System.Drawing.Size(306, 22);
            this.listDataMenuItem_RenameCopySourceFilesWithClipboardText.Text = "Rename-copy source file with clipboard text";
            this.listDataMenuItem_RenameCopySourceFilesWithClipboardText.Click += new System.EventHandler(this.listDataMenuItem_RenameCopySourceFilesWithClipboardText_Click);
            // 
            // listDataMenuItem_Separator3
            // 
            this.listDataMenuItem_Separator3.Name = "listDataMenuItem_Separator3";
            this.listDataMenuItem_Separator3.Size = new System.Drawing.Size(303, 6);
            // 
            // listDataMenuItem_CopySelectedText
            // 
            this.listDataMenuItem_CopySelectedText.Name = "listDataMenuItem_CopySelectedText";
            this.listDataMenuItem_CopySelectedText.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control)));
            this.listDataMenuItem_CopySelectedText.Size = new System.Drawing.Size(306, 22);
            this.listDataMenuItem_CopySelectedText.Text = "Copy text of all selected cells";
            this.listDataMenuItem_CopySelectedText.Click += new System.EventHandler(this.listDataMenuItem_CopySelectedText_Click);
            // 
            // listDataMenuItem_CopySelectedFileName
            // 
            this.listDataMenuItem_CopySelectedFileName.Name = "listDataMenuItem_CopySelectedFileName";
            this.listDataMenuItem_CopySelectedFileName.Size = new System.Drawing.Size(306, 22);
            this.listDataMenuItem_CopySelectedFileName.Text = "Copy file name of all selected rows";
            this.listDataMenuItem_CopySelectedFileName.Click += new System.EventHandler(this.listDataMenuItem_CopySelectedFileName_Click);
            // 
            // listDataMenuItem_CopySelectedAssetPath
            // 
            this.listDataMenuItem_CopySelectedAssetPath.Name = "listDataMenuItem_CopySelectedAssetPath";
            this.listDataMenuItem_CopySelectedAssetPath.Size = new System.Drawing.Size(306, 22);
            this.listDataMenuItem_CopySelectedAssetPath.Text = "Copy file path of all selected rows";
            this.listDataMenuItem_CopySelectedAssetPath.Click += new System.EventHandler(this.listDataMenuItem_CopySelectedAssetPath_Click);
            // 
            // listDataMenuItem_Separator4
            // 
            this.listDataMenuItem_Separator4.Name = "listDataMenuItem_Separator4";
            this.listDataMenuItem_Separator4.Size = new System.Drawing.Size(303, 6);
            // 
            // listDataMenuItem_ExportSelectedFiles
            // 
            this.listDataMenuItem_ExportSelectedFiles.Name = "listDataMenuItem_ExportSelectedFiles";
            this.listDataMenuItem_ExportSelectedFiles.Size = new System.Drawing.Size(306, 22);
            this.listDataMenuItem_ExportSelectedFiles.Text = "E&xport Files of Selected Rows";
            this.listDataMenuItem_ExportSelectedFiles.Click += new System.EventHandler(this.listDataMenuItem_ExportSourceFiles_Click);
            // 
            // listTopLeftMenu
            // 
            this.listTopLeftMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.listTopLeftMenu_RemoveAllFilters,
            this.listTopLeftMenu_ResetSort});
            this.listTopLeftMenu.Name = "listTopLeftMenu";
            this.listTopLeftMenu.ShowCheckMargin = true;
            this.listTopLeftMenu.ShowImageMargin = false;
            this.listTopLeftMenu.Size = new System.Drawing.Size(168, 48);
            // 
            // listTopLeftMenu_RemoveAllFilters
            // 
            this.listTopLeftMenu_RemoveAllFilters.Name = "listTopLeftMenu_RemoveAllFilters";
            this.listTopLeftMenu_RemoveAllFilters.Size = new System.Drawing.Size(167, 22);
            this.listTopLeftMenu_RemoveAllFilters.Text = "Remove All Filters";
            this.listTopLeftMenu_RemoveAllFilters.Click += new System.EventHandler(this.listTopLeftMenu_RemoveAllFilters_Click);
            // 
            // listTopLeftMenu_ResetSort
            // 
            this.listTopLeftMenu_ResetSort.Name = "listTopLeftMenu_ResetSort";
            this.listTopLeftMenu_ResetSort.Size = new System.Drawing.Size(167, 22);
            this.listTopLeftMenu_ResetSort.Text = "Reset Sort";
            this.listTopLeftMenu_ResetSort.Click += new System.EventHandler(this.listTopLeftMenu_ResetSort_Click);
            // 
            // toolStripContainer1
            // 
            // 
            // toolStripContainer1.BottomToolStripPanel
            // 
            this.toolStripContainer1.BottomToolStripPanel.Controls.Add(this.statusBar);
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.splitContainer1);
            this.toolStripContainer1.ContentPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(1047, 419);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.LeftToolStripPanelVisible = false;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.RightToolStripPanelVisible = false;
            this.toolStripContainer1.Size = new System.Drawing.Size(1047, 492);
            this.toolStripContainer1.TabIndex = 3;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.mainMenu);
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolBar);
            // 
            // statusBar
            // 
            this.statusBar.Dock = System.Windows.Forms.DockStyle.None;
            this.statusBar.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.statusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusBarItem_Message,
            this.statusBarItem_LoadingFileIcon,
            this.statusBarItem_LoadingFiles,
            this.statusBarItem_CenterSeparator,
            this.statusBarItem_RightSeparator});
            this.statusBar.Location = new System.Drawing.Point(0, 0);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(1047, 24);
            this.statusBar.TabIndex = 0;
            this.statusBar.Text = "statusStrip1";
            // 
            // statusBarItem_Message
            // 
            this.statusBarItem_Message.AutoSize = false;
            this.statusBarItem_Message.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.statusBarItem_Message.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.statusBarItem_Message.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.statusBarItem_Message.Margin = new System.Windows.Forms.Padding(2, 3, 0, 2);
            this.statusBarItem_Message.Name = "statusBarItem_Message";
            this.statusBarItem_Message.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.statusBarItem_Message.Size = new System.Drawing.Size(360, 19);
            this.statusBarItem_Message.Text = "0 / 0 Items";
            this.statusBarItem_Message.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // statusBarItem_LoadingFileIcon
            // 
            this.statusBarItem_LoadingFileIcon.AutoSize = false;
            this.statusBarItem_LoadingFileIcon.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.statusBarItem_LoadingFileIcon.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.statusBarItem_LoadingFileIcon.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.statusBarItem_LoadingFileIcon.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.statusBarItem_LoadingFileIcon.Margin = new System.Windows.Forms.Padding(6, 3, 0, 2);
            this.statusBarItem_LoadingFileIcon.Name = "statusBarItem_LoadingFileIcon";
            this.statusBarItem_LoadingFileIcon.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.statusBarItem_LoadingFileIcon.Size = new System.Drawing.Size(20, 19);
            // 
            // statusBarItem_LoadingFiles
            // 
            this.statusBarItem_LoadingFiles.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.statusBarItem_LoadingFiles.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.statusBarItem_LoadingFiles.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.statusBarItem_LoadingFiles.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.statusBarItem_LoadingFiles.Name = "statusBarItem_LoadingFiles";
            this.statusBarItem_LoadingFiles.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.statusBarItem_LoadingFiles.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.statusBarItem_LoadingFiles.Size = new System.Drawing.Size(634, 19);
            this.statusBarItem_LoadingFiles.Spring = true;
            this.statusBarItem_LoadingFiles.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // statusBarItem_CenterSeparator
            // 
            this.statusBarItem_CenterSeparator.AutoSize = false;
            this.statusBarItem_CenterSeparator.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.statusBarItem_CenterSeparator.Name = "statusBarItem_CenterSeparator";
            this.statusBarItem_CenterSeparator.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.statusBarItem_CenterSeparator.Size = new System.Drawing.Size(5, 19);
            // 
            // statusBarItem_RightSeparator
            // 
            this.statusBarItem_RightSeparator.AutoSize = false;
            this.statusBarItem_RightSeparator.Name = "statusBarItem_RightSeparator";
            this.statusBarItem_RightSeparator.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.statusBarItem_RightSeparator.Size = new System.Drawing.Size(5, 19);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1Collapsed
            // 
            this.splitContainer1.Panel1Collapsed = true;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(1047, 419);
            this.splitContainer1.SplitterDistance = 25;
            this.splitContainer1.SplitterWidth = 5;
            this.splitContainer1.TabIndex = 0;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.dataGridView1);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.textLog);
            this.splitContainer2.Size = new System.Drawing.Size(1047, 419);
            this.splitContainer2.SplitterDistance = 104;
            this.splitContainer2.SplitterWidth = 5;
            this.splitContainer2.TabIndex = 1;
            // 
            // dataGridView1
            // 
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowTemplate.Height = 21;
            this.dataGridView1.Size = new System.Drawing.Size(1047, 104);
            this.dataGridView1.TabIndex = 0;
            // 
            // textLog
            // 
            this.textLog.ContextMenuStrip = this.logMenu;
            this.textLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textLog.Location = new System.Drawing.Point(0, 0);
            this.textLog.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textLog.Name = "textLog";
            this.textLog.ReadOnly = true;
            this.textLog.Size = new System.Drawing.Size(1047, 310);
            this.textLog.TabIndex = 0;
            this.textLog.Text = "";
            // 
            // mainMenu
            // 
            this.mainMenu.Dock = System.Windows.Forms.DockStyle.None;
            this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mainMenuItem_File,
            this.mainMenuItem_GameMode,
            this.mainMenuItem_Options,
            this.mainMenuItem_Help});
            this.mainMenu.Location = new System.Drawing.Point(0, 0);
            this.mainMenu.Name = "mainMenu";
            this.mainMenu.Size = new System.Drawing.Size(1047, 24);
            this.mainMenu.TabIndex = 0;
            this.mainMenu.Text = "Open Data Folder";
            // 
            // mainMenuItem_File
            // 
            this.mainMenuItem_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mainMenuItem_File_OpenData,
            this.mainMenuItem_File_OpenFile,
            this.mainMenuItem_File_RecentFiles,
            this.mainMenuItem_File_Separator1,
            this.mainMenuItem_File_ReloadCurrentFiles,
            this.mainMenuItem_File_Separator2,
            this.mainMenuItem_File_ExportCsv,
            this.mainMenuItem_File_Separator3,
            this.mainMenuItem_File_Exit});
            this.mainMenuItem_File.Name = "mainMenuItem_File";
            this.mainMenuItem_File.Size = new System.Drawing.Size(37, 20);
            this.mainMenuItem_File.Text = "&File";
            this.mainMenuItem_File.DropDownOpening += new System.EventHandler(this.mainMenuItem_File_DropDownOpening);
            // 
            // mainMenuItem_File_OpenData
            // 
            this.mainMenuItem_File_OpenData.Image = global::LazyVoiceFinder.Properties.Resources.imagePluginOpen16;
            this.mainMenuItem_File_OpenData.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mainMenuItem_File_OpenData.Name = "mainMenuItem_File_OpenData";
            this.mainMenuItem_File_OpenData.ShortcutKeyDisplayString = "";
            this.mainMenuItem_File_OpenData.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.mainMenuItem_File_OpenData.Size = new System.Drawing.Size(161, 22);
            this.mainMenuItem_File_OpenData.Text = "&Open...";
            this.mainMenuItem_File_OpenData.Click += new System.EventHandler(this.mainMenuItem_File_OpenData_Click);
            // 
            // mainMenuItem_File_OpenFile
            // 
            this.mainMenuItem_File_OpenFile.Image = global::LazyVoiceFinder.Properties.Resources.imageFileOpen16;
            this.mainMenuItem_File_OpenFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mainMenuItem_File_OpenFile.Name = "mainMenuItem_File_OpenFile";
            this.mainMenuItem_File_OpenFile.Size = new System.Drawing.Size(161, 22);
            this.mainMenuItem_File_OpenFile.Text = "Open from &File...";
            this.mainMenuItem_File_OpenFile.Click += new System.EventHandler(this.mainMenuItem_File_OpenFile_Click);
            // 
            // mainMenuItem_File_RecentFiles
            // 
            this.mainMenuItem_File_RecentFiles.Name = "mainMenuItem_File_RecentFiles";
            this.mainMenuItem_File_RecentFiles.Size = new System.Drawing.Size(161, 22);
            this.mainMenuItem_File_RecentFiles.Text = "Recent Fi&les";
            this.mainMenuItem_File_RecentFiles.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.mainMenuItem_File_RecentFiles_DropDownItemClicked);
            // 
            // mainMenuItem_File_Separator1
            // 
            this.mainMenuItem_File_Separator1.Name = "mainMenuItem_File_Separator1";
            this.mainMenuItem_File_Separator1.Size = new System.Drawing.Size(158, 6);
            // 
            // mainMenuItem_File_ReloadCurrentFiles
            // 
            this.mainMenuItem_File_ReloadCurrentFiles.Image = global::LazyVoiceFinder.Properties.Resources.imgReload16;
            this.mainMenuItem_File_ReloadCurrentFiles.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mainMenuItem_File_ReloadCurrentFiles.Name = "mainMenuItem_File_ReloadCurrentFiles";
            this.mainMenuItem_File_ReloadCurrentFiles.Size = new System.Drawing.Size(161, 22);
            this.mainMenuItem_File_ReloadCurrentFiles.Text = "Reload Files";
            this.mainMenuItem_File_ReloadCurrentFiles.Click += new System.EventHandler(this.mainMenuItem_File_ReloadCurrentFiles_Click);
            // 
            // mainMenuItem_File_Separator2
            // 
            this.mainMenuItem_File_Separator2.Name = "mainMenuItem_File_Separator2";
            this.mainMenuItem_File_Separator2.Size = new System.Drawing.Size(158, 6);
            // 
            // mainMenuItem_File_ExportCsv
            // 
            this.mainMenuItem_File_ExportCsv.Name = "mainMenuItem_File_ExportCsv";
            this.mainMenuItem_File_ExportCsv.Size = new System.Drawing.Size(161, 22);
            this.mainMenuItem_File_ExportCsv.Text = "&Export CSV File...";
            this.mainMenuItem_File_ExportCsv.Click += new System.EventHandler(this.mainMenuItem_File_ExportCsv_Click);
            // 
            // mainMenuItem_File_Separator3
            // 
            this.mainMenuItem_File_Separator3.Name = "mainMenuItem_File_Separator3";
            this.mainMenuItem_File_Separator3.Size = new System.Drawing.Size(158, 6);
            // 
            // mainMenuItem_File_Exit
            // 
            this.mainMenuItem_File_Exit.Name = "mainMenuItem_File_Exit";
            this.mainMenuItem_File_Exit.Size = new System.Drawing.Size(161, 22);
            this.mainMenuItem_File_Exit.Text = "E&xit";
            this.mainMenuItem_File_Exit.Click += new System.EventHandler(this.mainMenuItem_File_Exit_Click);
            // 
            // mainMenuItem_GameMode
            // 
            this.mainMenuItem_GameMode.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mainMenuItem_GameModeSeparator1,
            this.mainMenuItem_GameMode_AutoSelectionByPluginType});
            this.mainMenuItem_GameMode.Name = "mainMenuItem_GameMode";
            this.mainMenuItem_GameMode.Size = new System.Drawing.Size(83, 20);
            this.mainMenuItem_GameMode.Text = "&Game Mode";
            this.mainMenuItem_GameMode.DropDownOpening += new System.EventHandler(this.mainMenuItem_GameMode_DropDownOpening);
            // 
            // mainMenuItem_GameModeSeparator1
            // 
            this.mainMenuItem_GameModeSeparator1.Name = "mainMenuItem_GameModeSeparator1";
            this.mainMenuItem_GameModeSeparator1.Size = new System.Drawing.Size(230, 6);
            // 
            // mainMenuItem_GameMode_AutoSelectionByPluginType
            // 
            this.mainMenuItem_GameMode_AutoSelectionByPluginType.Name = "mainMenuItem_GameMode_AutoSelectionByPluginType";
            this.mainMenuItem_GameMode_AutoSelectionByPluginType.Size = new System.Drawing.Size(233, 22);
            this.mainMenuItem_GameMode_AutoSelectionByPluginType.Text = "&Auto-Selection by Plugin Type";
            this.mainMenuItem_GameMode_AutoSelectionByPluginType.Click += new System.EventHandler(this.mainMenuItem_GameMode_AutoSwitchingByPluginType_Click);
            // 
            // mainMenuItem_Options
            // 
            this.mainMenuItem_Options.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mainMenuItem_Options_GeneralSettings,
            this.mainMenuItem_Options_GameSpecificSettings,
            this.mainMenuItem_Options_Separator1,
            this.mainMenuItem_Options_RowsHeight,
            this.mainMenuItem_Options_Separator2,
            this.mainMenuItem_Options_SearchByClipboard,
            this.mainMenuItem_Options_UseAutoComplete,
            this.mainMenuItem_Options_TopMost,
            this.mainMenuItem_Options_FitColumnsToWindow,
            this.mainMenuItem_Options_ShowLogWindow,
            this.mainMenuItem_Options_Separator3,
            this.mainMenuItem_Options_ResetColumns,
            this.mainMenuItem_Options_PlaybackVolume,
            this.mainMenuItem_Options_StartPlayback,
            this.mainMenuItem_Options_StopPlaybackSearch});
            this.mainMenuItem_Options.Name = "mainMenuItem_Options";
            this.mainMenuItem_Options.Size = new System.Drawing.Size(61, 20);
            this.mainMenuItem_Options.Text = "&Options";
            this.mainMenuItem_Options.DropDownOpening += new System.EventHandler(this.mainMenuItem_Options_DropDownOpening);
            // 
            // mainMenuItem_Options_GeneralSettings
            // 
            this.mainMenuItem_Options_GeneralSettings.Image = global::LazyVoiceFinder.Properties.Resources.imaseSettings16;
            this.mainMenuItem_Options_GeneralSettings.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mainMenuItem_Options_GeneralSettings.Name = "mainMenuItem_Options_GeneralSettings";
            this.mainMenuItem_Options_GeneralSettings.ShortcutKeys = System.Windows.Forms.Keys.F9;
            this.mainMenuItem_Options_GeneralSettings.Size = new System.Drawing.Size(261, 22);
            this.mainMenuItem_Options_GeneralSettings.Text = "General &Settings...";
            this.mainMenuItem_Options_GeneralSettings.Click += new System.EventHandler(this.mainMenuItem_Options_GeneralSettings_Click);
            // 
            // mainMenuItem_Options_GameSpecificSettings
            // 
            this.mainMenuItem_Options_GameSpecificSettings.Image = global::LazyVoiceFinder.Properties.Resources.imaseGameSettings16;
            this.mainMenuItem_Options_GameSpecificSettings.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mainMenuItem_Options_GameSpecificSettings.Name = "mainMenuItem_Options_GameSpecificSettings";
            this.mainMenuItem_Options_GameSpecificSettings.ShortcutKeys = System.Windows.Forms.Keys.F10;
            this.mainMenuItem_Options_GameSpecificSettings.Size = new System.Drawing.Size(261, 22);
            this.mainMenuItem_Options_GameSpecificSettings.Text = "&Game Specific Settings...";
            this.mainMenuItem_Options_GameSpecificSettings.Click += new System.EventHandler(this.mainMenuItem_Options_GameSpecificSettings_Click);
            // 
            // mainMenuItem_Options_Separator1
            // 
            this.mainMenuItem_Options_Separator1.Name = "mainMenuItem_Options_Separator1";
            this.mainMenuItem_Options_Separator1.Size = new System.Drawing.Size(258, 6);
            // 
            // mainMenuItem_Options_RowsHeight
            // 
            this.mainMenuItem_Options_RowsHeight.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mainMenuItem_Options_RowsHeight_Auto,
            this.mainMenuItem_Options_RowsHeight_Line1,
            this.mainMenuItem_Options_RowsHeight_Line2,
            this.mainMenuItem_Options_RowsHeight_Line3,
            this.mainMenuItem_Options_RowsHeight_Line4,
            this.mainMenuItem_Options_RowsHeight_Line5});
            this.mainMenuItem_Options_RowsHeight.Name = "mainMenuItem_Options_RowsHeight";
            this.mainMenuItem_Options_RowsHeight.Size = new System.Drawing.Size(261, 22);
            this.mainMenuItem_Options_RowsHeight.Text = "Rows &Height";
            this.mainMenuItem_Options_RowsHeight.DropDownOpening += new System.EventHandler(this.mainMenuItem_Options_RowsHeight_DropDownOpening);
            this.mainMenuItem_Options_RowsHeight.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.mainMenuItem_Options_RowsHeight_DropDownItemClicked);
            // 
            // mainMenuItem_Options_RowsHeight_Auto
            // 
            this.mainMenuItem_Options_RowsHeight_Auto.Name = "mainMenuItem_Options_RowsHeight_Auto";
            this.mainMenuItem_Options_RowsHeight_Auto.Size = new System.Drawing.Size(108, 22);
            this.mainMenuItem_Options_RowsHeight_Auto.Tag = "0";
            this.mainMenuItem_Options_RowsHeight_Auto.Text = "(&Auto)";
            // 
            // mainMenuItem_Options_RowsHeight_Line1
            // 
            this.mainMenuItem_Options_RowsHeight_Line1.Name = "mainMenuItem_Options_RowsHeight_Line1";
            this.mainMenuItem_Options_RowsHeight_Line1.Size = new System.Drawing.Size(108, 22);
            this.mainMenuItem_Options_RowsHeight_Line1.Tag = "1";
            this.mainMenuItem_Options_RowsHeight_Line1.Text = "&1 line";
            // 
            // mainMenuItem_Options_RowsHeight_Line2
            // 
            this.mainMenuItem_Options_RowsHeight_Line2.Name = "mainMenuItem_Options_RowsHeight_Line2";
            this.mainMenuItem_Options_RowsHeight_Line2.Size = new System.Drawing.Size(108, 22);
            this.mainMenuItem_Options_RowsHeight_Line2.Tag = "2";
            this.mainMenuItem_Options_RowsHeight_Line2.Text = "&2 lines";
            // 
            // mainMenuItem_Options_RowsHeight_Line3
            // 
            this.mainMenuItem_Options_RowsHeight_Line3.Name = "mainMenuItem_Options_RowsHeight_Line3";
            this.mainMenuItem_Options_RowsHeight_Line3.Size = new System.Drawing.Size(108, 22);
            this.mainMenuItem_Options_RowsHeight_Line3.Tag = "3";
            this.mainMenuItem_Options_RowsHeight_Line3.Text = "&3 lines";
            // 
            // mainMenuItem_Options_RowsHeight_Line4
            // 
            this.mainMenuItem_Options_RowsHeight_Line4.Name = "mainMenuItem_Options_RowsHeight_Line4";
            this.mainMenuItem_Options_RowsHeight_Line4.Size = new System.Drawing.Size(108, 22);
            this.mainMenuItem_Options_RowsHeight_Line4.Tag = "4";
            this.mainMenuItem_Options_RowsHeight_Line4.Text = "&4 lines";
            // 
            // mainMenuItem_Options_RowsHeight_Line5
            // 
            this.mainMenuItem_Options_RowsHeight_Line5.Name = "mainMenuItem_Options_RowsHeight_Line5";
            this.mainMenuItem_Options_RowsHeight_Line5.Size = new System.Drawing.Size(108, 22);
            this.mainMenuItem_Options_RowsHeight_Line5.Tag = "5";
            this.mainMenuItem_Options_RowsHeight_Line5.Text = "&5 lines";
            // 
            // mainMenuItem_Options_Separator2
            // 
            this.mainMenuItem_Options_Separator2.Name = "mainMenuItem_Options_Separator2";
            this.mainMenuItem_Options_Separator2.Size = new System.Drawing.Size(258, 6);
            // 
            // mainMenuItem_Options_SearchByClipboard
            // 
            this.mainMenuItem_Options_SearchByClipboard.Name = "mainMenuItem_Options_SearchByClipboard";
            this.mainMenuItem_Options_SearchByClipboard.Size = new System.Drawing.Size(261, 22);
            this.mainMenuItem_Options_SearchByClipboard.Text = "Search by &Clipboard";
            this.mainMenuItem_Options_SearchByClipboard.Click += new System.EventHandler(this.mainMenuItem_Options_SearchByClipboard_Click);
            // 
            // mainMenuItem_Options_UseAutoComplete
            // 
            this.mainMenuItem_Options_UseAutoComplete.Name = "mainMenuItem_Options_UseAutoComplete";
            this.mainMenuItem_Options_UseAutoComplete.Size = new System.Drawing.Size(261, 22);
            this.mainMenuItem_Options_UseAutoComplete.Text = "Use &Auto Complete";
            this.mainMenuItem_Options_UseAutoComplete.Click += new System.EventHandler(this.mainMenuItem_Options_UseAutoComplete_Click);
            // 
            // mainMenuItem_Options_TopMost
            // 
            this.mainMenuItem_Options_TopMost.Name = "mainMenuItem_Options_TopMost";
            this.mainMenuItem_Options_TopMost.Size = new System.Drawing.Size(261, 22);
            this.mainMenuItem_Options_TopMost.Text = "&Top Most Window";
            this.mainMenuItem_Options_TopMost.Click += new System.EventHandler(this.mainMenuItem_Options_TopMost_Click);
            // 
            // mainMenuItem_Options_FitColumnsToWindow
            // 
            this.mainMenuItem_Options_FitColumnsToWindow.Name = "mainMenuItem_Options_FitColumnsToWindow";
            this.mainMenuItem_Options_FitColumnsToWindow.Size = new System.Drawing.Size(261, 22);
            this.mainMenuItem_Options_FitColumnsToWindow.Text = "&Fit Columns to Window";
            this.mainMenuItem_Options_FitColumnsToWindow.Click += new System.EventHandler(this.mainMenuItem_Options_FitColumnsToWindow_Click);
            // 
            // mainMenuItem_Options_ShowLogWindow
            // 
            this.mainMenuItem_Options_ShowLogWindow.Name = "mainMenuItem_Options_ShowLogWindow";
            this.mainMenuItem_Options_ShowLogWindow.Size = new System.Drawing.Size(261, 22);
            this.mainMenuItem_Options_ShowLogWindow.Text = "Show &Log Window";
            this.mainMenuItem_Options_ShowLogWindow.Click += new System.EventHandler(this.mainMenuItem_Options_ShowLogWindow_Click);
            // 
            // mainMenuItem_Options_Separator3
            // 
            this.mainMenuItem_Options_Separator3.Name = "mainMenuItem_Options_Separator3";
            this.mainMenuItem_Options_Separator3.Size = new System.Drawing.Size(258, 6);
            // 
            // mainMenuItem_Options_ResetColumns
            // 
            this.mainMenuItem_Options_ResetColumns.Name = "mainMenuItem_Options_ResetColumns";
            this.mainMenuItem_Options_ResetColumns.Size = new System.Drawing.Size(261, 22);
            this.mainMenuItem_Options_ResetColumns.Text = "&Reset Columns to Default";
            this.mainMenuItem_Options_ResetColumns.Click += new System.EventHandler(this.mainMenuItem_Options_ResetColumns_Click);
            // 
            // mainMenuItem_Options_PlaybackVolume
            // 
            this.mainMenuItem_Options_PlaybackVolume.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mainMenuItem_Options_PlaybackVolume_Slider});
            this.mainMenuItem_Options_PlaybackVolume.Name = "mainMenuItem_Options_PlaybackVolume";
            this.mainMenuItem_Options_PlaybackVolume.Size = new System.Drawing.Size(261, 22);
            this.mainMenuItem_Options_PlaybackVolume.Text = "Playback Volume";
            // 
            // mainMenuItem_Options_PlaybackVolume_Slider
            // 
            this.mainMenuItem_Options_PlaybackVolume_Slider.Margin = new System.Windows.Forms.Padding(0);
            this.mainMenuItem_Options_PlaybackVolume_Slider.Name = "mainMenuItem_Options_PlaybackVolume_Slider";
            this.mainMenuItem_Options_PlaybackVolume_Slider.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.mainMenuItem_Options_PlaybackVolume_Slider.Size = new System.Drawing.Size(150, 47);
            // 
            // mainMenuItem_Options_StartPlayback
            // 
            this.mainMenuItem_Options_StartPlayback.Enabled = false;
            this.mainMenuItem_Options_StartPlayback.Image = global::LazyVoiceFinder.Properties.Resources.imgPlayback16;
            this.mainMenuItem_Options_StartPlayback.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mainMenuItem_Options_StartPlayback.Name = "mainMenuItem_Options_StartPlayback";
            this.mainMenuItem_Options_StartPlayback.ShortcutKeyDisplayString = "Space, Enter, Ctrl+P";
            this.mainMenuItem_Options_StartPlayback.Size = new System.Drawing.Size(261, 22);
            this.mainMenuItem_Options_StartPlayback.Text = "&Playback";
            this.mainMenuItem_Options_StartPlayback.Click += new System.EventHandler(this.mainMenuItem_Options_StartPlayback_Click);
            // 
            // mainMenuItem_Options_StopPlaybackSearch
            // 
            this.mainMenuItem_Options_StopPlaybackSearch.Enabled = false;
            this.mainMenuItem_Options_StopPlaybackSearch.Image = global::LazyVoiceFinder.Properties.Resources.imgStop16;
            this.mainMenuItem_Options_StopPlaybackSearch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mainMenuItem_Options_StopPlaybackSearch.Name = "mainMenuItem_Options_StopPlaybackSearch";
            this.mainMenuItem_Options_StopPlaybackSearch.ShortcutKeyDisplayString = "Pause";
            this.mainMenuItem_Options_StopPlaybackSearch.Size = new System.Drawing.Size(261, 22);
            this.mainMenuItem_Options_StopPlaybackSearch.Text = "Sto&p Audio Playback/Search";
            this.mainMenuItem_Options_StopPlaybackSearch.Click += new System.EventHandler(this.mainMenuItem_Options_StopPlaybackSearch_Click);
            // 
            // mainMenuItem_Help
            // 
            this.mainMenuItem_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mainMenuItem_Help_OpenReadme,
            this.mainMenuItem_Help_Separator1,
            this.mainMenuItem_Help_About});
            this.mainMenuItem_Help.Name = "mainMenuItem_Help";
            this.mainMenuItem_Help.Size = new System.Drawing.Size(44, 20);
            this.mainMenuItem_Help.Text = "&Help";
            // 
            // mainMenuItem_Help_OpenReadme
            // 
            this.mainMenuItem_Help_OpenReadme.Name = "mainMenuItem_Help_OpenReadme";
            this.mainMenuItem_Help_OpenReadme.Size = new System.Drawing.Size(174, 22);
            this.mainMenuItem_Help_OpenReadme.Text = "Open &Readme.txt...";
            this.mainMenuItem_Help_OpenReadme.Click += new System.EventHandler(this.mainMenuItem_Help_OpenReadme_Click);
            // 
            // mainMenuItem_Help_Separator1
            // 
            this.mainMenuItem_Help_Separator1.Name = "mainMenuItem_Help_Separator1";
            this.mainMenuItem_Help_Separator1.Size = new System.Drawing.Size(171, 6);
            // 
            // mainMenuItem_Help_About
            // 
            this.mainMenuItem_Help_About.Name = "mainMenuItem_Help_About";
            this.mainMenuItem_Help_About.Size = new System.Drawing.Size(174, 22);
            this.mainMenuItem_Help_About.Text = "&About...";
            this.mainMenuItem_Help_About.Click += new System.EventHandler(this.mainMenuItem_Help_About_Click);
            // 
            // toolBar
            // 
            this.toolBar.CanOverflow = false;
            this.toolBar.Dock = System.Windows.Forms.DockStyle.None;
            this.toolBar.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.toolBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolBarItem_SearchTarget,
            this.toolBarItem_SearchTextBox,
            this.toolBarItem_TrackableSeparator1,
            this.toolBarItem_SearchMode,
            this.toolBarItem_Separator1,
            this.toolBarItem_MatchCase,
            this.toolBarItem_MatchWord,
            this.toolBarItem_Separator2,
            this.toolBarItem_MatchMigemo,
            this.toolBarItem_Spacer1,
            this.toolBarItem_Separator3,
            this.toolBarItem_OpenData,
            this.toolBarItem_OpenFile,
            this.toolBarItem_ReloadCurrentFiles,
            this.toolBarItem_GeneralSettings,
            this.toolBarItem_GameSpecificSettings,
            this.toolStripSeparator1,
            this.toolBarItem_PlaybackVolume,
            this.toolBarItem_StartPlayback,
            this.toolBarItem_StopPlaybackSearch,
            this.toolBarItem_Separator4,
            this.toolBarItem_Separator_PostGames});
            this.toolBar.Location = new System.Drawing.Point(0, 24);
            this.toolBar.Name = "toolBar";
            this.toolBar.Size = new System.Drawing.Size(1047, 25);
            this.toolBar.Stretch = true;
            this.toolBar.TabIndex = 1;
            // 
            // toolBarItem_SearchTarget
            // 
            this.toolBarItem_SearchTarget.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolBarItem_SearchTarget.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolBarItem_SearchTarget_Dialogue1,
            this.toolBarItem_SearchTarget_Dialogue2,
            this.toolBarItem_SearchTarget_FormId,
            this.toolBarItem_SearchTarget_Edid,
            this.toolBarItem_SearchTarget_FileName,
            this.toolBarItem_SearchTarget_RelativePath});
            this.toolBarItem_SearchTarget.Image = global::LazyVoiceFinder.Properties.Resources.searchTargetDialogue1;
            this.toolBarItem_SearchTarget.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolBarItem_SearchTarget.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolBarItem_SearchTarget.Name = "toolBarItem_SearchTarget";
            this.toolBarItem_SearchTarget.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolBarItem_SearchTarget.Size = new System.Drawing.Size(40, 22);
            this.toolBarItem_SearchTarget.Text = "Search Target: Dialogue 1";
            // 
            // toolBarItem_SearchTarget_Dialogue1
            // 
            this.toolBarItem_SearchTarget_Dialogue1.Image = global::LazyVoiceFinder.Properties.Resources.searchTargetDialogue1;
            this.toolBarItem_SearchTarget_Dialogue1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolBarItem_SearchTarget_Dialogue1.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.toolBarItem_SearchTarget_Dialogue1.Name = "toolBarItem_SearchTarget_Dialogue1";
            this.toolBarItem_SearchTarget_Dialogue1.ShortcutKeys = ((System.Windows.Forms.Keys)((((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.ShiftKey) 
            | System.Windows.Forms.Keys.Space) 
            | System.Windows.Forms.Keys.Control)));
            this.toolBarItem_SearchTarget_Dialogue1.Size = new System.Drawing.Size(178, 22);
            this.toolBarItem_SearchTarget_Dialogue1.Tag = "";
            this.toolBarItem_SearchTarget_Dialogue1.Text = "Dialogue 1";
            // 
            // toolBarItem_SearchTarget_Dialogue2
            // 
            this.toolBarItem_SearchTarget_Dialogue2.Image = global::LazyVoiceFinder.Properties.Resources.searchTargetDialogue2;
            this.toolBarItem_SearchTarget_Dialogue2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolBarItem_SearchTarget_Dialogue2.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.toolBarItem_SearchTarget_Dialogue2.Name = "toolBarItem_SearchTarget_Dialogue2";
            this.toolBarItem_SearchTarget_Dialogue2.ShortcutKeys = ((System.Windows.Forms.Keys)((((System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.ShiftKey) 
            | System.Windows.Forms.Keys.Space) 
            | System.Windows.Forms.Keys.Control)));
            this.toolBarItem_SearchTarget_Dialogue2.Size = new System.Drawing.Size(178, 22);
            this.toolBarItem_SearchTarget_Dialogue2.Text = "Dialogue 2";
            // 
            // toolBarItem_SearchTarget_FormId
            // 
            this.toolBarItem_SearchTarget_FormId.Image = global::LazyVoiceFinder.Properties.Resources.searchTargetFormId;
            this.toolBarItem_SearchTarget_FormId.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolBarItem_SearchTarget_FormId.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.toolBarItem_SearchTarget_FormId.Name = "toolBarItem_SearchTarget_FormId";
            this.toolBarItem_SearchTarget_FormId.ShortcutKeys = ((System.Windows.Forms.Keys)(((((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.RButton) 
            | System.Windows.Forms.Keys.ShiftKey) 
            | System.Windows.Forms.Keys.Space) 
            | System.Windows.Forms.Keys.Control)));
            this.toolBarItem_SearchTarget_FormId.Size = new System.Drawing.Size(178, 22);
            this.toolBarItem_SearchTarget_FormId.Text = "Form Id";
            // 
            // toolBarItem_SearchTarget_Edid
            // 
            this.toolBarItem_SearchTarget_Edid.Image = global::LazyVoiceFinder.Properties.Resources.searchTargetEdid;
            this.toolBarItem_SearchTarget_Edid.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolBarItem_SearchTarget_Edid.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.toolBarItem_SearchTarget_Edid.Name = "toolBarItem_SearchTarget_Edid";
            this.toolBarItem_SearchTarget_Edid.ShortcutKeys = ((System.Windows.Forms.Keys)((((System.Windows.Forms.Keys.MButton | System.Windows.Forms.Keys.ShiftKey) 
            | System.Windows.Forms.Keys.Space) 
            | System.Windows.Forms.Keys.Control)));
            this.toolBarItem_SearchTarget_Edid.Size = new System.Drawing.Size(178, 22);
            this.toolBarItem_SearchTarget_Edid.Text = "Edid";
            // 
            // toolBarItem_SearchTarget_FileName
            // 
            this.toolBarItem_SearchTarget_FileName.Image = global::LazyVoiceFinder.Properties.Resources.searchTargetFileName;
            this.toolBarItem_SearchTarget_FileName.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolBarItem_SearchTarget_FileName.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.toolBarItem_SearchTarget_FileName.Name = "toolBarItem_SearchTarget_FileName";
            this.toolBarItem_SearchTarget_FileName.ShortcutKeys = ((System.Windows.Forms.Keys)(((((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.MButton) 
            | System.Windows.Forms.Keys.ShiftKey) 
            | System.Windows.Forms.Keys.Space) 
            | System.Windows.Forms.Keys.Control)));
            this.toolBarItem_SearchTarget_FileName.Size = new System.Drawing.Size(178, 22);
            this.toolBarItem_SearchTarget_FileName.Text = "File Name";
            // 
            // toolBarItem_SearchTarget_RelativePath
            // 
            this.toolBarItem_SearchTarget_RelativePath.Image = global::LazyVoiceFinder.Properties.Resources.searchTargetRelativePath;
            this.toolBarItem_SearchTarget_RelativePath.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolBarItem_SearchTarget_RelativePath.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.toolBarItem_SearchTarget_RelativePath.Name = "toolBarItem_SearchTarget_RelativePath";
            this.toolBarItem_SearchTarget_RelativePath.ShortcutKeys = ((System.Windows.Forms.Keys)(((((System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton) 
            | System.Windows.Forms.Keys.ShiftKey) 
            | System.Windows.Forms.Keys.Space) 
            | System.Windows.Forms.Keys.Control)));
            this.toolBarItem_SearchTarget_RelativePath.Size = new System.Drawing.Size(178, 22);
            this.toolBarItem_SearchTarget_RelativePath.Text = "Path";
            // 
            // toolBarItem_SearchTextBox
            // 
            this.toolBarItem_SearchTextBox.CueBannerText = null;
            this.toolBarItem_SearchTextBox.CustomMinimumWidth = 75;
            this.toolBarItem_SearchTextBox.CustomStyle = AlbeTix.FormEx.ToolStripSizableItemStyles.Fixed;
            this.toolBarItem_SearchTextBox.CustomWidth = 200;
            this.toolBarItem_SearchTextBox.ImageCancel = null;
            this.toolBarItem_SearchTextBox.ImageDropDown = null;
            this.toolBarItem_SearchTextBox.ImageSearch = null;
            this.toolBarItem_SearchTextBox.ImageTransparentColor = System.Drawing.Color.Empty;
            this.toolBarItem_SearchTextBox.Name = "toolBarItem_SearchTextBox";
            this.toolBarItem_SearchTextBox.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolBarItem_SearchTextBox.Size = new System.Drawing.Size(200, 25);
            // 
            // toolBarItem_TrackableSeparator1
            // 
            this.toolBarItem_TrackableSeparator1.Name = "toolBarItem_TrackableSeparator1";
            this.toolBarItem_TrackableSeparator1.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolBarItem_TrackableSeparator1.TrackControl = this.toolBarItem_SearchTextBox;
            // 
            // toolBarItem_SearchMode
            // 
            this.toolBarItem_SearchMode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolBarItem_SearchMode.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolBarItem_SearchMode_Normal,
            this.toolBarItem_SearchMode_Regex,
            this.toolBarItem_SearchMode_And,
            this.toolBarItem_SearchMode_Or,
            this.toolBarItem_SearchMode_Prefix,
            this.toolBarItem_SearchMode_Suffix,
            this.toolBarItem_SearchMode_Exact});
            this.toolBarItem_SearchMode.Image = global::LazyVoiceFinder.Properties.Resources.searchModePartial;
            this.toolBarItem_SearchMode.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolBarItem_SearchMode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolBarItem_SearchMode.Name = "toolBarItem_SearchMode";
            this.toolBarItem_SearchMode.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolBarItem_SearchMode.Size = new System.Drawing.Size(44, 22);
            this.toolBarItem_SearchMode.Text = "Search Mode: Partial";
            // 
            // toolBarItem_SearchMode_Normal
            // 
            this.toolBarItem_SearchMode_Normal.Image = global::LazyVoiceFinder.Properties.Resources.searchModePartial;
            this.toolBarItem_SearchMode_Normal.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolBarItem_SearchMode_Normal.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.toolBarItem_SearchMode_Normal.Name = "toolBarItem_SearchMode_Normal";
            this.toolBarItem_SearchMode_Normal.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.N | System.Windows.Forms.Keys.Alt)));
            this.toolBarItem_SearchMode_Normal.Size = new System.Drawing.Size(220, 22);
            this.toolBarItem_SearchMode_Normal.Text = "Partial Matching";
            // 
            // toolBarItem_SearchMode_Regex
            // 
            this.toolBarItem_SearchMode_Regex.Image = global::LazyVoiceFinder.Properties.Resources.searchModeRegex;
            this.toolBarItem_SearchMode_Regex.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolBarItem_SearchMode_Regex.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.toolBarItem_SearchMode_Regex.Name = "toolBarItem_SearchMode_Regex";
            this.toolBarItem_SearchMode_Regex.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.E | System.Windows.Forms.Keys.Alt)));
            this.toolBarItem_SearchMode_Regex.Size = new System.Drawing.Size(220, 22);
            this.toolBarItem_SearchMode_Regex.Text = "Regular Expression";
            // 
            // toolBarItem_SearchMode_And
            // 
            this.toolBarItem_SearchMode_And.Image = global::LazyVoiceFinder.Properties.Resources.searchModeAnd;
            this.toolBarItem_SearchMode_And.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolBarItem_SearchMode_And.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.toolBarItem_SearchMode_And.Name = "toolBarItem_SearchMode_And";
            this.toolBarItem_SearchMode_And.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Alt)));
            this.toolBarItem_SearchMode_And.Size = new System.Drawing.Size(220, 22);
            this.toolBarItem_SearchMode_And.Text = "And Conditions";
            // 
            // toolBarItem_SearchMode_Or
            // 
            this.toolBarItem_SearchMode_Or.Image = global::LazyVoiceFinder.Properties.Resources.searchModeOr;
            this.toolBarItem_SearchMode_Or.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolBarItem_SearchMode_Or.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.toolBarItem_SearchMode_Or.Name = "toolBarItem_SearchMode_Or";
            this.toolBarItem_SearchMode_Or.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.R | System.Windows.Forms.Keys.Alt)));
            this.toolBarItem_SearchMode_Or.Size = new System.Drawing.Size(220, 22);
            this.toolBarItem_SearchMode_Or.Text = "Or Conditions";
            // 
            // toolBarItem_SearchMode_Prefix
            // 
            this.toolBarItem_SearchMode_Prefix.Image = global::LazyVoiceFinder.Properties.Resources.searchModePrefix;
            this.toolBarItem_SearchMode_Prefix.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolBarItem_SearchMode_Prefix.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.toolBarItem_SearchMode_Prefix.Name = "toolBarItem_SearchMode_Prefix";
            this.toolBarItem_SearchMode_Prefix.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Alt)));
            this.toolBarItem_SearchMode_Prefix.Size = new System.Drawing.Size(220, 22);
            this.toolBarItem_SearchMode_Prefix.Text = "Prefix Matching";
            // 
            // toolBarItem_SearchMode_Suffix
            // 
            this.toolBarItem_SearchMode_Suffix.Image = global::LazyVoiceFinder.Properties.Resources.searchModeSuffix;
            this.toolBarItem_SearchMode_Suffix.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolBarItem_SearchMode_Suffix.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.toolBarItem_SearchMode_Suffix.Name = "toolBarItem_SearchMode_Suffix";
            this.toolBarItem_SearchMode_Suffix.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Alt)));
            this.toolBarItem_SearchMode_Suffix.Size = new System.Drawing.Size(220, 22);
            this.toolBarItem_SearchMode_Suffix.Text = "Suffix Matching";
            // 
            // toolBarItem_SearchMode_Exact
            // 
            this.toolBarItem_SearchMode_Exact.Image = global::LazyVoiceFinder.Properties.Resources.searchModeExact;
            this.toolBarItem_SearchMode_Exact.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolBarItem_SearchMode_Exact.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.toolBarItem_SearchMode_Exact.Name = "toolBarItem_SearchMode_Exact";
            this.toolBarItem_SearchMode_Exact.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.X | System.Windows.Forms.Keys.Alt)));
            this.toolBarItem_SearchMode_Exact.Size = new System.Drawing.Size(220, 22);
            this.toolBarItem_SearchMode_Exact.Text = "Exact Matching";
            // 
            // toolBarItem_Separator1
            // 
            this.toolBarItem_Separator1.Name = "toolBarItem_Separator1";
            this.toolBarItem_Separator1.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolBarItem_Separator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolBarItem_MatchCase
            // 
            this.toolBarItem_MatchCase.CheckOnClick = true;
            this.toolBarItem_MatchCase.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolBarItem_MatchCase.Image = global::LazyVoiceFinder.Properties.Resources.searchOptMatchCase;
            this.toolBarItem_MatchCase.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolBarItem_MatchCase.Name = "toolBarItem_MatchCase";
            this.toolBarItem_MatchCase.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolBarItem_MatchCase.Size = new System.Drawing.Size(23, 22);
            this.toolBarItem_MatchCase.Text = "Match Case (Alt+C)";
            // 
            // toolBarItem_MatchWord
            // 
            this.toolBarItem_MatchWord.CheckOnClick = true;
            this.toolBarItem_MatchWord.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolBarItem_MatchWord.Image = global::LazyVoiceFinder.Properties.Resources.searchOptMatchWord;
            this.toolBarItem_MatchWord.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolBarItem_MatchWord.Name = "toolBarItem_MatchWord";
            this.toolBarItem_MatchWord.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolBarItem_MatchWord.Size = new System.Drawing.Size(23, 22);
            this.toolBarItem_MatchWord.Text = "Match Word (Alt+W)";
            // 
            // toolBarItem_Separator2
            // 
            this.toolBarItem_Separator2.Name = "toolBarItem_Separator2";
            this.toolBarItem_Separator2.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolBarItem_Separator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolBarItem_MatchMigemo
            // 
            this.toolBarItem_MatchMigemo.CheckOnClick = true;
            this.toolBarItem_MatchMigemo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolBarItem_MatchMigemo.Image = global::LazyVoiceFinder.Properties.Resources.migemoModeStandard;
            this.toolBarItem_MatchMigemo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolBarItem_MatchMigemo.Name = "toolBarItem_MatchMigemo";
            this.toolBarItem_MatchMigemo.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolBarItem_MatchMigemo.Size = new System.Drawing.Size(23, 22);
            this.toolBarItem_MatchMigemo.Text = "Match Migemo (Alt+M)";
            // 
            // toolBarItem_Spacer1
            // 
            this.toolBarItem_Spacer1.BackColor = System.Drawing.Color.Transparent;
            this.toolBarItem_Spacer1.CustomMinimumWidth = 10;
            this.toolBarItem_Spacer1.CustomStyle = AlbeTix.FormEx.ToolStripSizableItemStyles.Fixed;
            this.toolBarItem_Spacer1.CustomWidth = 20;
            this.toolBarItem_Spacer1.Name = "toolBarItem_Spacer1";
            this.toolBarItem_Spacer1.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolBarItem_Spacer1.Size = new System.Drawing.Size(22, 22);
            this.toolBarItem_Spacer1.Text = "     ";
            // 
            // toolBarItem_Separator3
            // 
            this.toolBarItem_Separator3.Name = "toolBarItem_Separator3";
            this.toolBarItem_Separator3.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolBarItem_Separator3.Size = new System.Drawing.Size(6, 25);
            // 
            // toolBarItem_OpenData
            // 
            this.toolBarItem_OpenData.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolBarItem_OpenData.Image = global::LazyVoiceFinder.Properties.Resources.imagePluginOpen16;
            this.toolBarItem_OpenData.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolBarItem_OpenData.Name = "toolBarItem_OpenData";
            this.toolBarItem_OpenData.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolBarItem_OpenData.Size = new System.Drawing.Size(23, 22);
            this.toolBarItem_OpenData.Text = "Open... (F5)";
            this.toolBarItem_OpenData.Click += new System.EventHandler(this.toolBarItem_OpenData_Click);
            // 
            // toolBarItem_OpenFile
            // 
            this.toolBarItem_OpenFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolBarItem_OpenFile.Image = global::LazyVoiceFinder.Properties.Resources.imageFileOpen16;
            this.toolBarItem_OpenFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolBarItem_OpenFile.Name = "toolBarItem_OpenFile";
            this.toolBarItem_OpenFile.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolBarItem_OpenFile.Size = new System.Drawing.Size(23, 22);
            this.toolBarItem_OpenFile.Text = "Open File...";
            this.toolBarItem_OpenFile.Click += new System.EventHandler(this.toolBarItem_OpenFile_Click);
            // 
            // toolBarItem_ReloadCurrentFiles
            // 
            this.toolBarItem_ReloadCurrentFiles.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolBarItem_ReloadCurrentFiles.Image = global::LazyVoiceFinder.Properties.Resources.imgReload16;
            this.toolBarItem_ReloadCurrentFiles.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolBarItem_ReloadCurrentFiles.Name = "toolBarItem_ReloadCurrentFiles";
            this.toolBarItem_ReloadCurrentFiles.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolBarItem_ReloadCurrentFiles.Size = new System.Drawing.Size(23, 22);
            this.toolBarItem_ReloadCurrentFiles.Text = "Reload Files";
            this.toolBarItem_ReloadCurrentFiles.Click += new System.EventHandler(this.toolBarItem_ReloadCurrentFiles_Click);
            // 
            // toolBarItem_GeneralSettings
            // 
            this.toolBarItem_GeneralSettings.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolBarItem_GeneralSettings.Image = global::LazyVoiceFinder.Properties.Resources.imaseSettings16;
            this.toolBarItem_GeneralSettings.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolBarItem_GeneralSettings.Name = "toolBarItem_GeneralSettings";
            this.toolBarItem_GeneralSettings.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolBarItem_GeneralSettings.Size = new System.Drawing.Size(23, 22);
            this.toolBarItem_GeneralSettings.Text = "Settings... (F9)";
            this.toolBarItem_GeneralSettings.Click += new System.EventHandler(this.toolBarItem_GeneralSettings_Click);
            // 
            // toolBarItem_GameSpecificSettings
            // 
            this.toolBarItem_GameSpecificSettings.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolBarItem_GameSpecificSettings.Image = global::LazyVoiceFinder.Properties.Resources.imaseGameSettings16;
            this.toolBarItem_GameSpecificSettings.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolBarItem_GameSpecificSettings.Name = "toolBarItem_GameSpecificSettings";
            this.toolBarItem_GameSpecificSettings.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolBarItem_GameSpecificSettings.Size = new System.Drawing.Size(23, 22);
            this.toolBarItem_GameSpecificSettings.Text = "Game Specific Settings... (F10)";
            this.toolBarItem_GameSpecificSettings.Click += new System.EventHandler(this.toolBarItem_GameSpecificSettings_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolBarItem_PlaybackVolume
            // 
            this.toolBarItem_PlaybackVolume.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolBarItem_PlaybackVolume.Image = ((System.Drawing.Image)(resources.GetObject("toolBarItem_PlaybackVolume.Image")));
            this.toolBarItem_PlaybackVolume.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolBarItem_PlaybackVolume.Name = "toolBarItem_PlaybackVolume";
            this.toolBarItem_PlaybackVolume.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolBarItem_PlaybackVolume.Size = new System.Drawing.Size(23, 22);
            this.toolBarItem_PlaybackVolume.Text = "Playback Volume";
            this.toolBarItem_PlaybackVolume.MouseUp += new System.Windows.Forms.MouseEventHandler(this.toolBarItem_PlaybackVolume_MouseUp);
            // 
            // toolBarItem_StartPlayback
            // 
            this.toolBarItem_StartPlayback.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolBarItem_StartPlayback.Enabled = false;
            this.toolBarItem_StartPlayback.Image = global::LazyVoiceFinder.Properties.Resources.imgPlayback16;
            this.toolBarItem_StartPlayback.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolBarItem_StartPlayback.Name = "toolBarItem_StartPlayback";
            this.toolBarItem_StartPlayback.Size = new System.Drawing.Size(23, 22);
            this.toolBarItem_StartPlayback.Text = "Playback (Return/Space)";
            this.toolBarItem_StartPlayback.Click += new System.EventHandler(this.toolBarItem_StartPlayback_Click);
            // 
            // toolBarItem_StopPlaybackSearch
            // 
            this.toolBarItem_StopPlaybackSearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolBarItem_StopPlaybackSearch.Enabled = false;
            this.toolBarItem_StopPlaybackSearch.Image = global::LazyVoiceFinder.Properties.Resources.imgStop16;
            this.toolBarItem_StopPlaybackSearch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolBarItem_StopPlaybackSearch.Name = "toolBarItem_StopPlaybackSearch";
            this.toolBarItem_StopPlaybackSearch.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolBarItem_StopPlaybackSearch.Size = new System.Drawing.Size(23, 22);
            this.toolBarItem_StopPlaybackSearch.Text = "Stop Audio Playback/Search (Pause)";
            this.toolBarItem_StopPlaybackSearch.Click += new System.EventHandler(this.toolBarItem_StopPlaybackSearch_Click);
            // 
            // toolBarItem_Separator4
            // 
            this.toolBarItem_Separator4.Name = "toolBarItem_Separator4";
            this.toolBarItem_Separator4.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolBarItem_Separator4.Size = new System.Drawing.Size(6, 25);
            // 
            // toolBarItem_Separator_PostGames
            // 
            this.toolBarItem_Separator_PostGames.Name = "toolBarItem_Separator_PostGames";
            this.toolBarItem_Separator_PostGames.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolBarItem_Separator_PostGames.Size = new System.Drawing.Size(6, 25);
            // 
            // stateImgList
            // 
            this.stateImgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("stateImgList.ImageStream")));
            this.stateImgList.TransparentColor = System.Drawing.Color.Magenta;
            this.stateImgList.Images.SetKeyName(0, "stateBmp1.bmp");
            this.stateImgList.Images.SetKeyName(1, "stateBmp2.bmp");
            this.stateImgList.Images.SetKeyName(2, "stateBmp3.bmp");
            this.stateImgList.Images.SetKeyName(3, "stateBmp4.bmp");
            this.stateImgList.Images.SetKeyName(4, "stateBmp5.bmp");
            this.stateImgList.Images.SetKeyName(5, "stateBmp6.bmp");
            this.stateImgList.Images.SetKeyName(6, "stateBmp7.bmp");
            this.stateImgList.Images.SetKeyName(7, "stateBmp8.bmp");
            this.stateImgList.Images.SetKeyName(8, "stateBmp9.bmp");
            this.stateImgList.Images.SetKeyName(9, "stateBmp10.bmp");
            // 
            // migemoModeMenu
            // 
            this.migemoModeMenu.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.migemoModeMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.migemoModeMenu_StandardMode,
            this.migemoModeMenu_ExtendedMode});
            this.migemoModeMenu.Name = "migemoModeMenu";
            this.migemoModeMenu.ShowCheckMargin = true;
            this.migemoModeMenu.Size = new System.Drawing.Size(179, 48);
            // 
            // migemoModeMenu_StandardMode
            // 
            this.migemoModeMenu_StandardMode.Image = global::LazyVoiceFinder.Properties.Resources.migemoModeStandard;
            this.migemoModeMenu_StandardMode.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.migemoModeMenu_StandardMode.Name = "migemoModeMenu_StandardMode";
            this.migemoModeMenu_StandardMode.Size = new System.Drawing.Size(178, 22);
            this.migemoModeMenu_StandardMode.Text = "Standard Mode";
            // 
            // migemoModeMenu_ExtendedMode
            // 
            this.migemoModeMenu_ExtendedMode.Image = global::LazyVoiceFinder.Properties.Resources.migemoModeExtended;
            this.migemoModeMenu_ExtendedMode.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.migemoModeMenu_ExtendedMode.Name = "migemoModeMenu_ExtendedMode";
            this.migemoModeMenu_ExtendedMode.Size = new System.Drawing.Size(178, 22);
            this.migemoModeMenu_ExtendedMode.Text = "Extended Mode";
            // 
            // playbackVolumeMenu
            // 
            this.playbackVolumeMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.playbackVolumeMenu_Slider});
            this.playbackVolumeMenu.Name = "playbackVolumeMenu";
            this.playbackVolumeMenu.ShowImageMargin = false;
            this.playbackVolumeMenu.ShowItemToolTips = false;
            this.playbackVolumeMenu.Size = new System.Drawing.Size(83, 144);
            this.playbackVolumeMenu.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.playbackVolumeMenu_Closed);
            // 
            // playbackVolumeMenu_Slider
            // 
            this.playbackVolumeMenu_Slider.Margin = new System.Windows.Forms.Padding(0);
            this.playbackVolumeMenu_Slider.Name = "playbackVolumeMenu_Slider";
            this.playbackVolumeMenu_Slider.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.playbackVolumeMenu_Slider.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.playbackVolumeMenu_Slider.Size = new System.Drawing.Size(47, 140);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1047, 492);
            this.Controls.Add(this.toolStripContainer1);
            this.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MainMenuStrip = this.mainMenu;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "MainForm";
            this.Text = "LazyVoiceFinder";
            this.Activated += new System.EventHandler(this.MainForm_Activated);
            this.Deactivate += new System.EventHandler(this.MainForm_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            this.logMenu.ResumeLayout(false);
            this.listDataMenu.ResumeLayout(false);
            this.listTopLeftMenu.ResumeLayout(false);
            this.toolStripContainer1.BottomToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.BottomToolStripPanel.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.statusBar.ResumeLayout(false);
            this.statusBar.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.mainMenu.ResumeLayout(false);
            this.mainMenu.PerformLayout();
            this.toolBar.ResumeLayout(false);
            this.toolBar.PerformLayout();
            this.migemoModeMenu.ResumeLayout(false);
            this.playbackVolumeMenu.ResumeLayout(false);
            this.playbackVolumeMenu.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
