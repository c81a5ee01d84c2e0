namespace LazyVoiceFinder
{
    partial class OptionForm
    {
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마세요.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionForm));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.lbPages = new System.Windows.Forms.ListBox();
            this.OptionPages = new AlbeTix.FormEx.BxTablessControl();
            this.pageGeneral = new System.Windows.Forms.TabPage();
            this.panelGeneral = new System.Windows.Forms.Panel();
            this.groupProcOptions = new System.Windows.Forms.GroupBox();
            this.chkReadVoicePathMasterRecords = new System.Windows.Forms.CheckBox();
            this.chkRenameExtractedFileWithText = new System.Windows.Forms.CheckBox();
            this.chkRenameEditFileWithText = new System.Windows.Forms.CheckBox();
            this.chkIgnoreLooseVoiceFilesInDataFolder = new System.Windows.Forms.CheckBox();
            this.chkShowVoicesWithoutDialogue = new System.Windows.Forms.CheckBox();
            this.btnProcOptionsDefault = new System.Windows.Forms.Button();
            this.chkShowDialoguesWithoutVoice = new System.Windows.Forms.CheckBox();
            this.chkOverrideDupVoiceFiles = new System.Windows.Forms.CheckBox();
            this.chkReadMasterRecords = new System.Windows.Forms.CheckBox();
            this.groupUI = new System.Windows.Forms.GroupBox();
            this.cbUILang = new System.Windows.Forms.ComboBox();
            this.labelUILang = new System.Windows.Forms.Label();
            this.groupSoundEditor = new System.Windows.Forms.GroupBox();
            this.btnSetAudacityPath = new System.Windows.Forms.Button();
            this.btnBrowseSoundEditor = new System.Windows.Forms.Button();
            this.textSoundEditorPath = new AlbeTix.FormEx.BxSearchTextBox();
            this.labelSoundEditorPath = new System.Windows.Forms.Label();
            this.pageOblivion = new System.Windows.Forms.TabPage();
            this.panelOblivion = new System.Windows.Forms.Panel();
            this.groupOblivionInstallFolder = new System.Windows.Forms.GroupBox();
            this.btnOblivionBrowseInstallFolder = new System.Windows.Forms.Button();
            this.textOblivionInstallFolder = new AlbeTix.FormEx.BxSearchTextBox();
            this.groupOblivionLang = new System.Windows.Forms.GroupBox();
            this.btnOblivionSwapLang = new System.Windows.Forms.Button();
            this.labelOblivionDefaultLangNote = new System.Windows.Forms.Label();
            this.labelOblivionDialogueLangNote1 = new System.Windows.Forms.Label();
            this.richOblivionLangDesc = new AlbeTix.FormEx.RichTextBoxEx();
            this.labelOblivionDialogueLangNote2 = new System.Windows.Forms.Label();
            this.labelOblivionDialogueLang2 = new System.Windows.Forms.Label();
            this.cbOblivionDialogueLang2 = new System.Windows.Forms.ComboBox();
            this.labelOblivionDialogueLang1 = new System.Windows.Forms.Label();
            this.cbOblivionDialogueLang1 = new System.Windows.Forms.ComboBox();
            this.labelOblivionDefaultLang = new System.Windows.Forms.Label();
            this.cbOblivionDefaultLang = new System.Windows.Forms.ComboBox();
            this.groupOblivionUserBsa = new System.Windows.Forms.GroupBox();
            this.richOblivionUserBsaDesc = new AlbeTix.FormEx.RichTextBoxEx();
            this.richOblivionUserBsa = new AlbeTix.FormEx.RichTextBoxEx();
            this.btnOblivionUserBsaDefault = new System.Windows.Forms.Button();
            this.groupOblivionSysBsa = new System.Windows.Forms.GroupBox();
            this.richOblivionSysBsaDesc = new AlbeTix.FormEx.RichTextBoxEx();
            this.richOblivionSysBsa = new AlbeTix.FormEx.RichTextBoxEx();
            this.btnOblivionSysBsaDefault = new System.Windows.Forms.Button();
            this.pageFallout3 = new System.Windows.Forms.TabPage();
            this.panelFallout3 = new System.Windows.Forms.Panel();
            this.groupFallout3InstallFolder = new System.Windows.Forms.GroupBox();
            this.btnFallout3BrowseInstallFolder = new System.Windows.Forms.Button();
            this.textFallout3InstallFolder = new AlbeTix.FormEx.BxSearchTextBox();
            this.groupFallout3Lang = new System.Windows.Forms.GroupBox();
            this.btnFallout3SwapLang = new System.Windows.Forms.Button();
            this.labelFallout3DefaultLangNote = new System.Windows.Forms.Label();
            this.labelFallout3DialogueLangNote1 = new System.Windows.Forms.Label();
            this.richFallout3LangDesc = new AlbeTix.FormEx.RichTextBoxEx();
            this.labelFallout3DialogueLangNote2 = new System.Windows.Forms.Label();
            this.labelFallout3DialogueLang2 = new System.Windows.Forms.Label();
            this.cbFallout3DialogueLang2 = new System.Windows.Forms.ComboBox();
            this.labelFallout3DialogueLang1 = new System.Windows.Forms.Label();
            this.cbFallout3DialogueLang1 = new System.Windows.Forms.ComboBox();
            this.labelFallout3DefaultLang = new System.Windows.Forms.Label();
            this.cbFallout3DefaultLang = new System.Windows.Forms.ComboBox();
            this.groupFallout3UserBsa = new System.Windows.Forms.GroupBox();
            this.richFallout3UserBsaDesc = new AlbeTix.FormEx.RichTextBoxEx();
            this.richFallout3UserBsa = new AlbeTix.FormEx.RichTextBoxEx();
            this.btnFallout3UserBsaDefault = new System.Windows.Forms.Button();
            this.groupFallout3SysBsa = new System.Windows.Forms.GroupBox();
            this.richFallout3SysBsaDesc = new AlbeTix.FormEx.RichTextBoxEx();
            this.richFallout3SysBsa = new AlbeTix.FormEx.RichTextBoxEx();
            this.btnFallout3SysBsaDefault = new System.Windows.Forms.Button();
            this.pageFalloutNV = new System.Windows.Forms.TabPage();
            this.panelFalloutNV = new System.Windows.Forms.Panel();
            this.groupFalloutNVInstallFolder = new System.Windows.Forms.GroupBox();
            this.btnFalloutNVBrowseInstallFolder = new System.Windows.Forms.Button();
            this.textFalloutNVInstallFolder = new AlbeTix.FormEx.BxSearchTextBox();
            this.groupFalloutNVLang = new System.Windows.Forms.GroupBox();
            this.btnFalloutNVSwapLang = new System.Windows.Forms.Button();
            this.labelFalloutNVDefaultLangNote = new System.Windows.Forms.Label();
            this.labelFalloutNVDialogueLangNote1 = new System.Windows.Forms.Label();
            this.richFalloutNVLangDesc = new AlbeTix.FormEx.RichTextBoxEx();
            this.labelFalloutNVDialogueLangNote2 = new System.Windows.Forms.Label();
            this.labelFalloutNVDialogueLang2 = new System.Windows.Forms.Label();
            this.cbFalloutNVDialogueLang2 = new System.Windows.Forms.ComboBox();
            this.labelFalloutNVDialogueLang1 = new System.Windows.Forms.Label();
            this.cbFalloutNVDialogueLang1 = new System.Windows.Forms.ComboBox();
            this.labelFalloutNVDefaultLang = new System.Windows.Forms.Label();
            this.cbFalloutNVDefaultLang = new System.Windows.Forms.ComboBox();
            this.groupFalloutNVUserBsa = new System.Windows.Forms.GroupBox();
            this.richFalloutNVUserBsaDesc = new AlbeTix.FormEx.RichTextBoxEx();
            this.richFalloutNVUserBsa = new AlbeTix.FormEx.RichTextBoxEx();
            this.btnFalloutNVUserBsaDefault = new System.Windows.Forms.Button();
            this.groupFalloutNVSysBsa = new System.Windows.Forms.GroupBox();
            this.richFalloutNVSysBsaDesc = new AlbeTix.FormEx.RichTextBoxEx();
            this.richFalloutNVSysBsa = new AlbeTix.FormEx.RichTextBoxEx();
            this.btnFalloutNVSysBsaDefault = new System.Windows.Forms.Button();
            this.pageSkyrimLE = new System.Windows.Forms.TabPage();
            this.panelSkyrimLE = new System.Windows.Forms.Panel();
            this.groupSkyrimLEInstallFolder = new System.Windows.Forms.GroupBox();
            this.btnSkyrimLEBrowseInstallFolder = new System.Windows.Forms.Button();
            this.textSkyrimLEInstallFolder = new AlbeTix.FormEx.BxSearchTextBox();
            this.groupSkyrimLELang = new System.Windows.Forms.GroupBox();
            this.btnSkyrimLESwapLang = new System.Windows.Forms.Button();
            this.labelSkyrimLEDefaultLangNote = new System.Windows.Forms.Label();
            this.labelSkyrimLEDialogueLangNote1 = new System.Windows.Forms.Label();
            this.richSkyrimLELangDesc = new AlbeTix.FormEx.RichTextBoxEx();
            this.labelSkyrimLEDialogueLangNote2 = new System.Windows.Forms.Label();
            this.labelSkyrimLEDialogueLang2 = new System.Windows.Forms.Label();
            this.cbSkyrimLEDialogueLang2 = new System.Windows.Forms.ComboBox();
            this.labelSkyrimLEDialogueLang1 = new System.Windows.Forms.Label();
            this.cbSkyrimLEDialogueLang1 = new System.Windows.Forms.ComboBox();
            this.labelSkyrimLEDefaultLang = new System.Windows.Forms.Label();
            this.cbSkyrimLEDefaultLang = new System.Windows.Forms.ComboBox();
            this.groupSkyrimLEUserBsa = new System.Windows.Forms.GroupBox();
            this.richSkyrimLEUserBsaDesc = new AlbeTix.FormEx.RichTextBoxEx();
            this.richSkyrimLEUserBsa = new AlbeTix.FormEx.RichTextBoxEx();
            this.btnSkyrimLEUserBsaDefault = new System.Windows.Forms.Button();
            this.groupSkyrimLESysBsa = new System.Windows.Forms.GroupBox();
            this.richSkyrimLESysBsaDesc = new AlbeTix.FormEx.RichTextBoxEx();
            this.richSkyrimLESysBsa = new AlbeTix.FormEx.RichTextBoxEx();
            this.btnSkyrimLESysBsaDefault = new System.Windows.Forms.Button();
            this.pageSkyrimSE = new System.Windows.Forms.TabPage();
            this.panelSkyrimSE = new System.Windows.Forms.Panel();
            this.groupSkyrimSEInstallFolder = new System.Windows.Forms.GroupBox();
            this.btnSkyrimSEBrowseInstallFolder = new System.Windows.Forms.Button();
            this.textSkyrimSEInstallFolder = new AlbeTix.FormEx.BxSearchTextBox();
            this.groupSkyrimSELang = new System.Windows.Forms.GroupBox();
            this.btnSkyrimSESwapLang = new System.Windows.Forms.Button();
            this.labelSkyrimSEDefaultLangNote = new System.Windows.Forms.Label();
            this.labelSkyrimSEDialogueLangNote1 = new System.Windows.Forms.Label();
            this.richSkyrimSELangDesc = new AlbeTix.FormEx.RichTextBoxEx();
            this.labelSkyrimSEDialogueLangNote2 = new System.Windows.Forms.Label();
            this.labelSkyrimSEDialogueLang2 = new System.Windows.Forms.Label();
            this.cbSkyrimSEDialogueLang2 = new System.Windows.Forms.ComboBox();
            this.labelSkyrimSEDialogueLang1 = new System.Windows.Forms.Label();
            this.cbSkyrimSEDialogueLang1 = new System.Windows.Forms.ComboBox();
            this.labelSkyrimSEDefaultLang = new System.Windows.Forms.Label();
            this.cbSkyrimSEDefaultLang = new System.Windows.Forms.ComboBox();
            this.groupSkyrimSEUserBsa = new System.Windows.Forms.GroupBox();
            this.richSkyrimSEUserBsaDesc = new AlbeTix.FormEx.RichTextBoxEx();
            this.richSkyrimSEUserBsa = new AlbeTix.FormEx.RichTextBoxEx();
            this.btnSkyrimSEUserBsaDefault = new System.Windows.Forms.Button();
            this.groupSkyrimSESysBsa = new System.Windows.Forms.GroupBox();
            this.richSkyrimSESysBsaDesc = new AlbeTix.FormEx.RichTextBoxEx();
            this.richSkyrimSESysBsa = new AlbeTix.FormEx.RichTextBoxEx();
            this.btnSkyrimSESysBsaDefault = new System.Windows.Forms.Button();
            this.pageFallout4 = new System.Windows.Forms.TabPage();
            this.panelFallout4 = new System.Windows.Forms.Panel();
            this.groupFallout4InstallFolder = new System.Windows.Forms.GroupBox();
            this.btnFallout4BrowseInstallFolder = new System.Windows.Forms.Button();
            this.textFallout4InstallFolder = new AlbeTix.FormEx.BxSearchTextBox();
            this.groupFallout4Lang = new System.Windows.Forms.GroupBox();
            this.btnFallout4SwapLang = new System.Windows.Forms.Button();
            this.labelFallout4DefaultLangNote = new System.Windows.Forms.Label();
            this.labelFallout4DialogueLangNote1 = new System.Windows.Forms.Label();
            this.richFallout4LangDesc = new AlbeTix.FormEx.RichTextBoxEx();
            this.labelFallout4DialogueLangNote2 = new System.Windows.Forms.Label();
            this.labelFallout4DialogueLang2 = new System.Windows.Forms.Label();
            this.cbFallout4DialogueLang2 = new System.Windows.Forms.ComboBox();
            this.labelFallout4DialogueLang1 = new System.Windows.Forms.Label();
            this.cbFallout4DialogueLang1 = new System.Windows.Forms.ComboBox();
            this.labelFallout4DefaultLang = new System.Windows.Forms.Label();
            this.cbFallout4DefaultLang = new System.Windows.Forms.ComboBox();
            this.groupFallout4UserBsa = new System.Windows.Forms.GroupBox();
            this.richFallout4UserBsaDesc = new AlbeTix.FormEx.RichTextBoxEx();
            this.richFallout4UserBsa = new AlbeTix.FormEx.RichTextBoxEx();
            this.btnFallout4UserBsaDefault = new System.Windows.Forms.Button();
            this.groupFallout4SysBsa = new System.Windows.Forms.GroupBox();
            this.richFallout4SysBsaDesc = new AlbeTix.FormEx.RichTextBoxEx();
            this.richFallout4SysBsa = new AlbeTix.FormEx.RichTextBoxEx();
            this.btnFallout4SysBsaDefault = new System.Windows.Forms.Button();
            this.pageFallout76 = new System.Windows.Forms.TabPage();
            this.panelFallout76 = new System.Windows.Forms.Panel();
            this.groupFallout76InstallFolder = new System.Windows.Forms.GroupBox();
            this.btnFallout76BrowseInstallFolder = new System.Windows.Forms.Button();
            this.textFallout76InstallFolder = new AlbeTix.FormEx.BxSearchTextBox();
            this.groupFallout76Lang = new System.Windows.Forms.GroupBox();
            this.btnFallout76SwapLang = new System.Windows.Forms.Button();
            this.labelFallout76DefaultLangNote = new System.Windows.Forms.Label();
            this.labelFallout76DialogueLangNote1 = new System.Windows.Forms.Label();
            this.richFallout76LangDesc = new AlbeTix.FormEx.RichTextBoxEx();
            this.labelFallout76DialogueLangNote2 = new System.Windows.Forms.Label();
            this.labelFallout76DialogueLang2 = new System.Windows.Forms.Label();
            this.cbFallout76DialogueLang2 = new System.Windows.Forms.ComboBox();
            this.labelFallout76DialogueLang1 = new System.Windows.Forms.Label();
            this.cbFallout76DialogueLang1 = new System.Windows.Forms.ComboBox();
            this.labelFallout76DefaultLang = new System.Windows.Forms.Label();
            this.cbFallout76DefaultLang = new System.Windows.Forms.ComboBox();
            this.groupFallout76UserBsa = new System.Windows.Forms.GroupBox();
            this.richFallout76UserBsaDesc = new AlbeTix.FormEx.RichTextBoxEx();
            this.richFallout76UserBsa = new AlbeTix.FormEx.RichTextBoxEx();
            this.btnFallout76UserBsaDefault = new System.Windows.Forms.Button();
            this.groupFallout76SysBsa = new System.Windows.Forms.GroupBox();
            this.richFallout76SysBsaDesc = new AlbeTix.FormEx.RichTextBoxEx();
            this.richFallout76SysBsa = new AlbeTix.FormEx.RichTextBoxEx();
            this.btnFallout76SysBsaDefault = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.labelOverallDescIcon = new System.Windows.Forms.Label();
            this.richOverallDesc = new AlbeTix.FormEx.RichTextBoxEx();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.OptionPages.SuspendLayout();
            this.pageGeneral.SuspendLayout();
            this.panelGeneral.SuspendLayout();
            this.groupProcOptions.SuspendLayout();
            this.groupUI.SuspendLayout();
            this.groupSoundEditor.SuspendLayout();
            this.pageOblivion.SuspendLayout();
            this.panelOblivion.SuspendLayout();
            this.groupOblivionInstallFolder.SuspendLayout();
            this.groupOblivionLang.SuspendLayout();
            this.groupOblivionUserBsa.SuspendLayout();
            this.groupOblivionSysBsa.SuspendLayout();
            this.pageFallout3.SuspendLayout();
            this.panelFallout3.SuspendLayout();
            this.groupFallout3InstallFolder.SuspendLayout();
            this.groupFallout3Lang.SuspendLayout();
            this.groupFallout3UserBsa.SuspendLayout();
            this.groupFallout3SysBsa.SuspendLayout();
            this.pageFalloutNV.SuspendLayout();
            this.panelFalloutNV.SuspendLayout();
            this.groupFalloutNVInstallFolder.SuspendLayout();
            this.groupFalloutNVLang.SuspendLayout();
            this.groupFalloutNVUserBsa.SuspendLayout();
            this.groupFalloutNVSysBsa.SuspendLayout();
            this.pageSkyrimLE.SuspendLayout();
            this.panelSkyrimLE.SuspendLayout();
            this.groupSkyrimLEInstallFolder.SuspendLayout();
            this.groupSkyrimLELang.SuspendLayout();
            this.groupSkyrimLEUserBsa.SuspendLayout();
            this.groupSkyrimLESysBsa.SuspendLayout();
            this.pageSkyrimSE.SuspendLayout();
            this.panelSkyrimSE.SuspendLayout();
            this.groupSkyrimSEInstallFolder.SuspendLayout();
            this.groupSkyrimSELang.SuspendLayout();
            this.groupSkyrimSEUserBsa.SuspendLayout();
            this.groupSkyrimSESysBsa.SuspendLayout();
            this.pageFallout4.SuspendLayout();
            this.panelFallout4.SuspendLayout();
            this.groupFallout4InstallFolder.SuspendLayout();
            this.groupFallout4Lang.SuspendLayout();
            this.groupFallout4UserBsa.SuspendLayout();
            this.groupFallout4SysBsa.SuspendLayout();
            this.pageFallout76.SuspendLayout();
            this.panelFallout76.SuspendLayout();
            this.groupFallout76InstallFolder.SuspendLayout();
            this.groupFallout76Lang.SuspendLayout();
            this.groupFallout76UserBsa.SuspendLayout();
            this.groupFallout76SysBsa.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.lbPages);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.OptionPages);
            this.splitContainer1.Size = new System.Drawing.Size(704, 866);
            this.splitContainer1.SplitterDistance = 100;
            this.splitContainer1.SplitterWidth = 5;
            this.splitContainer1.TabIndex = 0;
            // 
            // lbPages
            // 
            this.lbPages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbPages.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lbPages.FormattingEnabled = true;
            this.lbPages.ItemHeight = 15;
            this.lbPages.Location = new System.Drawing.Point(0, 0);
            this.lbPages.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.lbPages.Name = "lbPages";
            this.lbPages.Size = new System.Drawing.Size(100, 866);
            this.lbPages.TabIndex = 0;
            this.lbPages.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbPages_DrawItem);
            this.lbPages.SelectedIndexChanged += new System.EventHandler(this.lbPages_SelectedIndexChanged);
            // 
            // OptionPages
            // 
            this.OptionPages.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.OptionPages.Controls.Add(this.pageGeneral);
            this.OptionPages.Controls.Add(this.pageOblivion);
            this.OptionPages.Controls.Add(this.pageFallout3);
            this.OptionPages.Controls.Add(this.pageFalloutNV);
            this.OptionPages.Controls.Add(this.pageSkyrimLE);
            this.OptionPages.Controls.Add(this.pageSkyrimSE);
            this.OptionPages.Controls.Add(this.pageFallout4);
            this.OptionPages.Controls.Add(this.pageFallout76);
            this.OptionPages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OptionPages.Location = new System.Drawing.Point(0, 0);
            this.OptionPages.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.OptionPages.Name = "OptionPages";
            this.OptionPages.SelectedIndex = 0;
            this.OptionPages.Size = new System.Drawing.Size(599, 866);
            this.OptionPages.TabIndex = 0;
            // 
            // pageGeneral
            // 
            this.pageGeneral.Controls.Add(this.panelGeneral);
            this.pageGeneral.Location = new System.Drawing.Point(4, 27);
            this.pageGeneral.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pageGeneral.Name = "pageGeneral";
            this.pageGeneral.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pageGeneral.Size = new System.Drawing.Size(591, 835);
            this.pageGeneral.TabIndex = 0;
            this.pageGeneral.Tag = "";
            this.pageGeneral.Text = "General";
            this.pageGeneral.UseVisualStyleBackColor = true;
            // 
            // panelGeneral
            // 
            this.panelGeneral.AutoScroll = true;
            this.panelGeneral.Controls.Add(this.groupProcOptions);
            this.panelGeneral.Controls.Add(this.groupUI);
            this.panelGeneral.Controls.Add(this.groupSoundEditor);
            this.panelGeneral.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelGeneral.Location = new System.Drawing.Point(3, 4);
            this.panelGeneral.Name = "panelGeneral";
            this.panelGeneral.Size = new System.Drawing.Size(585, 827);
            this.panelGeneral.TabIndex = 3;
            // 
            // groupProcOptions
            // 
            this.groupProcOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupProcOptions.Controls.Add(this.chkReadVoicePathMasterRecords);
            this.groupProcOptions.Controls.Add(this.chkRenameExtractedFileWithText);
            this.groupProcOptions.Controls.Add(this.chkRenameEditFileWithText);
            this.groupProcOptions.Controls.Add(this.chkIgnoreLooseVoiceFilesInDataFolder);
            this.groupProcOptions.Controls.Add(this.chkShowVoicesWithoutDialogue);
            this.groupProcOptions.Controls.Add(this.btnProcOptionsDefault);
            this.groupProcOptions.Controls.Add(this.chkShowDialoguesWithoutVoice);
            this.groupProcOptions.Controls.Add(this.chkOverrideDupVoiceFiles);
            this.groupProcOptions.Controls.Add(this.chkReadMasterRecords);
            this.groupProcOptions.Location = new System.Drawing.Point(0, 172);
            this.groupProcOptions.Name = "groupProcOptions";
            this.groupProcOptions.Size = new System.Drawing.Size(579, 215);
            this.groupProcOptions.TabIndex = 5;
            this.groupProcOptions.TabStop = false;
            this.groupProcOptions.Text = "Processing &Options";
            // 
            // chkReadVoicePathMasterRecords
            // 
            this.chkReadVoicePathMasterRecords.AutoSize = true;
            this.chkReadVoicePathMasterRecords.Location = new System.Drawing.Point(28, 63);
            this.chkReadVoicePathMasterRecords.Name = "chkReadVoicePathMasterRecords";
            this.chkReadVoicePathMasterRecords.Size = new System.Drawing.Size(241, 19);
            this.chkReadVoicePathMasterRecords.TabIndex = 2;
            this.chkReadVoicePathMasterRecords.Text = "Read plugins within voice path as master";
            this.chkReadVoicePathMasterRecords.UseVisualStyleBackColor = true;
            this.chkReadVoicePathMasterRecords.CheckedChanged += new System.EventHandler(this.chkReadVoicePathMasterRecords_CheckedChanged);
            // 
            // chkRenameExtractedFileWithText
            // 
            this.chkRenameExtractedFileWithText.AutoSize = true;
            this.chkRenameExtractedFileWithText.Location = new System.Drawing.Point(10, 182);
            this.chkRenameExtractedFileWithText.Name = "chkRenameExtractedFileWithText";
            this.chkRenameExtractedFileWithText.Size = new System.Drawing.Size(259, 19);
            this.chkRenameExtractedFileWithText.TabIndex = 7;
            this.chkRenameExtractedFileWithText.Text = "Rename Extracted Filename as Dialogue Text";
            this.chkRenameExtractedFileWithText.UseVisualStyleBackColor = true;
            // 
            // chkRenameEditFileWithText
            // 
            this.chkRenameEditFileWithText.AutoSize = true;
            this.chkRenameEditFileWithText.Location = new System.Drawing.Point(10, 161);
            this.chkRenameEditFileWithText.Name = "chkRenameEditFileWithText";
            this.chkRenameEditFileWithText.Size = new System.Drawing.Size(231, 19);
            this.chkRenameEditFileWithText.TabIndex = 6;
            this.chkRenameEditFileWithText.Text = "Rename Edit Filename as Dialogue Text";
            this.chkRenameEditFileWithText.UseVisualStyleBackColor = true;
            // 
            // chkIgnoreLooseVoiceFilesInDataFolder
            // 
            this.chkIgnoreLooseVoiceFilesInDataFolder.AutoSize = true;
            this.chkIgnoreLooseVoiceFilesInDataFolder.Location = new System.Drawing.Point(10, 126);
            this.chkIgnoreLooseVoiceFilesInDataFolder.Name = "chkIgnoreLooseVoiceFilesInDataFolder";
            this.chkIgnoreLooseVoiceFilesInDataFolder.Size = new System.Drawing.Size(220, 19);
            this.chkIgnoreLooseVoiceFilesInDataFolder.TabIndex = 5;
            this.chkIgnoreLooseVoiceFilesInDataFolder.Text = "&Ignore loose voice files in Data folder";
            this.chkIgnoreLooseVoiceFilesInDataFolder.UseVisualStyleBackColor = true;
            // 
            // chkShowVoicesWithoutDialogue
            // 
            this.chkShowVoicesWithoutDialogue.AutoSize = true;
            this.chkShowVoicesWithoutDialogue.Location = new System.Drawing.Point(10, 105);
            this.chkShowVoicesWithoutDialogue.Name = "chkShowVoicesWithoutDialogue";
            this.chkShowVoicesWithoutDialogue.Size = new System.Drawing.Size(232, 19);
            this.chkShowVoicesWithoutDialogue.TabIndex = 4;
            this.chkShowVoicesWithoutDialogue.Text = "Show also &voice files without dialogues";
            this.chkShowVoicesWithoutDialogue.UseVisualStyleBackColor = true;
            // 
            // btnProcOptionsDefault
            // 
            this.btnProcOptionsDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnProcOptionsDefault.Location = new System.Drawing.Point(466, 16);
            this.btnProcOptionsDefault.Name = "btnProcOptionsDefault";
            this.btnProcOptionsDefault.Size = new System.Drawing.Size(105, 29);
            this.btnProcOptionsDefault.TabIndex = 7;
            this.btnProcOptionsDefault.Text = "&Default";
            this.btnProcOptionsDefault.UseVisualStyleBackColor = true;
            this.btnProcOptionsDefault.Click += new System.EventHandler(this.btnProcOptionsDefault_Click);
            // 
            // chkShowDialoguesWithoutVoice
            // 
            this.chkShowDialoguesWithoutVoice.AutoSize = true;
            this.chkShowDialoguesWithoutVoice.Location = new System.Drawing.Point(10, 84);
            this.chkShowDialoguesWithoutVoice.Name = "chkShowDialoguesWithoutVoice";
            this.chkShowDialoguesWithoutVoice.Size = new System.Drawing.Size(234, 19);
            this.chkShowDialoguesWithoutVoice.TabIndex = 3;
            this.chkShowDialoguesWithoutVoice.Text = "Show also dialo&gues without voice Files";
            this.chkShowDialoguesWithoutVoice.UseVisualStyleBackColor = true;
            // 
            // chkOverrideDupVoiceFiles
            // 
            this.chkOverrideDupVoiceFiles.AutoSize = true;
            this.chkOverrideDupVoiceFiles.Location = new System.Drawing.Point(10, 22);
            this.chkOverrideDupVoiceFiles.Name = "chkOverrideDupVoiceFiles";
            this.chkOverrideDupVoiceFiles.Size = new System.Drawing.Size(181, 19);
            this.chkOverrideDupVoiceFiles.TabIndex = 0;
            this.chkOverrideDupVoiceFiles.Text = "&Override Duplicate Voice Files";
            this.chkOverrideDupVoiceFiles.UseVisualStyleBackColor = true;
            // 
            // chkReadMasterRecords
            // 
            this.chkReadMasterRecords.AutoSize = true;
            this.chkReadMasterRecords.Location = new System.Drawing.Point(10, 43);
            this.chkReadMasterRecords.Name = "chkReadMasterRecords";
            this.chkReadMasterRecords.Size = new System.Drawing.Size(207, 19);
            this.chkReadMasterRecords.TabIndex = 1;
            this.chkReadMasterRecords.Text = "Read Records from &Master Plugins";
            this.chkReadMasterRecords.UseVisualStyleBackColor = true;
            this.chkReadMasterRecords.CheckedChanged += new System.EventHandler(this.chkReadMasterRecords_CheckedChanged);
            // 
            // groupUI
            // 
            this.groupUI.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupUI.Controls.Add(this.cbUILang);
            this.groupUI.Controls.Add(this.labelUILang);
            this.groupUI.Location = new System.Drawing.Point(0, 4);
            this.groupUI.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupUI.Name = "groupUI";
            this.groupUI.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupUI.Size = new System.Drawing.Size(579, 59);
            this.groupUI.TabIndex = 3;
            this.groupUI.TabStop = false;
            this.groupUI.Text = "User Interface";
            // 
            // cbUILang
            // 
            this.cbUILang.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbUILang.FormattingEnabled = true;
            this.cbUILang.Location = new System.Drawing.Point(92, 22);
            this.cbUILang.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbUILang.Name = "cbUILang";
            this.cbUILang.Size = new System.Drawing.Size(125, 23);
            this.cbUILang.TabIndex = 1;
            this.cbUILang.SelectedIndexChanged += new System.EventHandler(this.cbUILang_SelectedIndexChanged);
            // 
            // labelUILang
            // 
            this.labelUILang.AutoSize = true;
            this.labelUILang.Location = new System.Drawing.Point(6, 25);
            this.labelUILang.Name = "labelUILang";
            this.labelUILang.Size = new System.Drawing.Size(62, 15);
            this.labelUILang.TabIndex = 0;
            this.labelUILang.Text = "&Language:";
            // 
            // groupSoundEditor
            // 
            this.groupSoundEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupSoundEditor.Controls.Add(this.btnSetAudacityPath);
            this.groupSoundEditor.Controls.Add(this.btnBrowseSoundEditor);
            this.groupSoundEditor.Controls.Add(this.textSoundEditorPath);
            this.groupSoundEditor.Controls.Add(this.labelSoundEditorPath);
            this.groupSoundEditor.Location = new System.Drawing.Point(0, 71);
            this.groupSoundEditor.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupSoundEditor.Name = "groupSoundEditor";
            this.groupSoundEditor.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupSoundEditor.Size = new System.Drawing.Size(579, 94);
            this.groupSoundEditor.TabIndex = 4;
            this.groupSoundEditor.TabStop = false;
            this.groupSoundEditor.Text = "Sound Editor (Optional)";
            // 
            // btnSetAudacityPath
            // 
            this.btnSetAudacityPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSetAudacityPath.Location = new System.Drawing.Point(397, 58);
            this.btnSetAudacityPath.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSetAudacityPath.Name = "btnSetAudacityPath";
            this.btnSetAudacityPath.Size = new System.Drawing.Size(175, 29);
            this.btnSetAudacityPath.TabIndex = 3;
            this.btnSetAudacityPath.Text = "Set &Audacity Path";
            this.btnSetAudacityPath.UseVisualStyleBackColor = true;
            this.btnSetAudacityPath.Click += new System.EventHandler(this.btnSetAudacityPath_Click);
            // 
            // btnBrowseSoundEditor
            // 
            this.btnBrowseSoundEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowseSoundEditor.Location = new System.Drawing.Point(543, 24);
            this.btnBrowseSoundEditor.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnBrowseSoundEditor.Name = "btnBrowseSoundEditor";
            this.btnBrowseSoundEditor.Size = new System.Drawing.Size(28, 29);
            this.btnBrowseSoundEditor.TabIndex = 2;
            this.btnBrowseSoundEditor.UseVisualStyleBackColor = true;
            this.btnBrowseSoundEditor.Click += new System.EventHandler(this.btnSoundEditorBrowse_Click);
            // 
            // textSoundEditorPath
            // 
            this.textSoundEditorPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textSoundEditorPath.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.textSoundEditorPath.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            this.textSoundEditorPath.CueBannerText = null;
            this.textSoundEditorPath.ImageCancel = null;
            this.textSoundEditorPath.ImageDropDown = null;
            this.textSoundEditorPath.ImageSearch = null;
            this.textSoundEditorPath.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.textSoundEditorPath.Location = new System.Drawing.Point(70, 26);
            this.textSoundEditorPath.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textSoundEditorPath.Name = "textSoundEditorPath";
            this.textSoundEditorPath.Size = new System.Drawing.Size(453, 23);
            this.textSoundEditorPath.TabIndex = 1;
            this.textSoundEditorPath.TextChanged += new System.EventHandler(this.textSoundEditorPath_TextChanged);
            // 
            // labelSoundEditorPath
            // 
            this.labelSoundEditorPath.AutoSize = true;
            this.labelSoundEditorPath.Location = new System.Drawing.Point(7, 30);
            this.labelSoundEditorPath.Name = "labelSoundEditorPath";
            this.labelSoundEditorPath.Size = new System.Drawing.Size(34, 15);
            this.labelSoundEditorPath.TabIndex = 0;
            this.labelSoundEditorPath.Text = "&Path:";
            // 
            // pageOblivion
            // 
            this.pageOblivion.Controls.Add(this.panelOblivion);
            this.pageOblivion.Location = new System.Drawing.Point(4, 27);
            this.pageOblivion.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pageOblivion.Name = "pageOblivion";
            this.pageOblivion.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pageOblivion.Size = new System.Drawing.Size(591, 835);
            this.pageOblivion.TabIndex = 5;
            this.pageOblivion.Text = "Oblivion";
            this.pageOblivion.UseVisualStyleBackColor = true;
            // 
            // panelOblivion
            // 
            this.panelOblivion.AutoScroll = true;
            this.panelOblivion.Controls.Add(this.groupOblivionInstallFolder);
            this.panelOblivion.Controls.Add(this.groupOblivionLang);
            this.panelOblivion.Controls.Add(this.groupOblivionUserBsa);
            this.panelOblivion.Controls.Add(this.groupOblivionSysBsa);
            this.panelOblivion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelOblivion.Location = new System.Drawing.Point(3, 4);
            this.panelOblivion.Name = "panelOblivion";
            this.panelOblivion.Size = new System.Drawing.Size(585, 827);
            this.panelOblivion.TabIndex = 0;
            // 
            // groupOblivionInstallFolder
            // 
            this.groupOblivionInstallFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupOblivionInstallFolder.Controls.Add(this.btnOblivionBrowseInstallFolder);
            this.groupOblivionInstallFolder.Controls.Add(this.textOblivionInstallFolder);
            this.groupOblivionInstallFolder.Location = new System.Drawing.Point(0, 190);
            this.groupOblivionInstallFolder.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupOblivionInstallFolder.Name = "groupOblivionInstallFolder";
            this.groupOblivionInstallFolder.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupOblivionInstallFolder.Size = new System.Drawing.Size(579, 56);
            this.groupOblivionInstallFolder.TabIndex = 1;
            this.groupOblivionInstallFolder.TabStop = false;
            this.groupOblivionInstallFolder.Text = "&Install Folder";
            // 
            // btnOblivionBrowseInstallFolder
            // 
            this.btnOblivionBrowseInstallFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOblivionBrowseInstallFolder.Location = new System.Drawing.Point(543, 20);
            this.btnOblivionBrowseInstallFolder.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnOblivionBrowseInstallFolder.Name = "btnOblivionBrowseInstallFolder";
            this.btnOblivionBrowseInstallFolder.Size = new System.Drawing.Size(28, 29);
            this.btnOblivionBrowseInstallFolder.TabIndex = 1;
            this.btnOblivionBrowseInstallFolder.UseVisualStyleBackColor = true;
            this.btnOblivionBrowseInstallFolder.Click += new System.EventHandler(this.btnOblivionBrowseInstallFolder_Click);
            // 
            // textOblivionInstallFolder
            // 
            this.textOblivionInstallFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textOblivionInstallFolder.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.textOblivionInstallFolder.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.textOblivionInstallFolder.CueBannerText = null;
            this.textOblivionInstallFolder.ImageCancel = null;
            this.textOblivionInstallFolder.ImageDropDown = null;
            this.textOblivionInstallFolder.ImageSearch = null;
            this.textOblivionInstallFolder.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.textOblivionInstallFolder.Location = new System.Drawing.Point(9, 22);
            this.textOblivionInstallFolder.Name = "textOblivionInstallFolder";
            this.textOblivionInstallFolder.Size = new System.Drawing.Size(514, 23);
            this.textOblivionInstallFolder.TabIndex = 0;
            this.textOblivionInstallFolder.TextChanged += new System.EventHandler(this.textOblivionInstallFolder_TextChanged);
            // 
            // groupOblivionLang
            // 
            this.groupOblivionLang.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupOblivionLang.Controls.Add(this.btnOblivionSwapLang);
            this.groupOblivionLang.Controls.Add(this.labelOblivionDefaultLangNote);
            this.groupOblivionLang.Controls.Add(this.labelOblivionDialogueLangNote1);
            this.groupOblivionLang.Controls.Add(this.richOblivionLangDesc);
            this.groupOblivionLang.Controls.Add(this.labelOblivionDialogueLangNote2);
            this.groupOblivionLang.Controls.Add(this.labelOblivionDialogueLang2);
            this.groupOblivionLang.Controls.Add(this.cbOblivionDialogueLang2);
            this.groupOblivionLang.Controls.Add(this.labelOblivionDialogueLang1);
            this.groupOblivionLang.Controls.Add(this.cbOblivionDialogueLang1);
            this.groupOblivionLang.Controls.Add(this.labelOblivionDefaultLang);
            this.groupOblivionLang.Controls.Add(this.cbOblivionDefaultLang);
            this.groupOblivionLang.Location = new System.Drawing.Point(0, 4);
            this.groupOblivionLang.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupOblivionLang.Name = "groupOblivionLang";
            this.groupOblivionLang.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupOblivionLang.Size = new System.Drawing.Size(579, 184);
            this.groupOblivionLang.TabIndex = 0;
            this.groupOblivionLang.TabStop = false;
            this.groupOblivionLang.Text = "&Languages";
            // 
            // btnOblivionSwapLang
            // 
            this.btnOblivionSwapLang.FlatAppearance.BorderSize = 0;
            this.btnOblivionSwapLang.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOblivionSwapLang.Image = global::LazyVoiceFinder.Properties.Resources.imgSwapItems;
            this.btnOblivionSwapLang.Location = new System.Drawing.Point(323, 63);
            this.btnOblivionSwapLang.Name = "btnOblivionSwapLang";
            this.btnOblivionSwapLang.Size = new System.Drawing.Size(11, 28);
            this.btnOblivionSwapLang.TabIndex = 8;
            this.btnOblivionSwapLang.UseVisualStyleBackColor = true;
            this.btnOblivionSwapLang.Click += new System.EventHandler(this.btnOblivionSwapLang_Click);
            // 
            // labelOblivionDefaultLangNote
            // 
            this.labelOblivionDefaultLangNote.AutoSize = true;
            this.labelOblivionDefaultLangNote.Location = new System.Drawing.Point(336, 25);
            this.labelOblivionDefaultLangNote.Name = "labelOblivionDefaultLangNote";
            this.labelOblivionDefaultLangNote.Size = new System.Drawing.Size(100, 15);
            this.labelOblivionDefaultLangNote.TabIndex = 2;
            this.labelOblivionDefaultLangNote.Text = "(Note for Default)";
            // 
            // labelOblivionDialogueLangNote1
            // 
            this.labelOblivionDialogueLangNote1.AutoSize = true;
            this.labelOblivionDialogueLangNote1.Location = new System.Drawing.Point(336, 54);
            this.labelOblivionDialogueLangNote1.Name = "labelOblivionDialogueLangNote1";
            this.labelOblivionDialogueLangNote1.Size = new System.Drawing.Size(118, 15);
            this.labelOblivionDialogueLangNote1.TabIndex = 5;
            this.labelOblivionDialogueLangNote1.Text = "(Note for Dialogue 1)";
            // 
            // richOblivionLangDesc
            // 
            this.richOblivionLangDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richOblivionLangDesc.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richOblivionLangDesc.Location = new System.Drawing.Point(9, 111);
            this.richOblivionLangDesc.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.richOblivionLangDesc.Name = "richOblivionLangDesc";
            this.richOblivionLangDesc.ReadOnly = true;
            this.richOblivionLangDesc.Size = new System.Drawing.Size(562, 64);
            this.richOblivionLangDesc.TabIndex = 10;
            this.richOblivionLangDesc.TabStop = false;
            this.richOblivionLangDesc.Text = "Languages Description";
            // 
            // labelOblivionDialogueLangNote2
            // 
            this.labelOblivionDialogueLangNote2.AutoSize = true;
            this.labelOblivionDialogueLangNote2.Location = new System.Drawing.Point(336, 83);
            this.labelOblivionDialogueLangNote2.Name = "labelOblivionDialogueLangNote2";
            this.labelOblivionDialogueLangNote2.Size = new System.Drawing.Size(118, 15);
            this.labelOblivionDialogueLangNote2.TabIndex = 9;
            this.labelOblivionDialogueLangNote2.Text = "(Note for Dialogue 2)";
            // 
            // labelOblivionDialogueLang2
            // 
            this.labelOblivionDialogueLang2.AutoSize = true;
            this.labelOblivionDialogueLang2.Location = new System.Drawing.Point(6, 83);
            this.labelOblivionDialogueLang2.Name = "labelOblivionDialogueLang2";
            this.labelOblivionDialogueLang2.Size = new System.Drawing.Size(66, 15);
            this.labelOblivionDialogueLang2.TabIndex = 6;
            this.labelOblivionDialogueLang2.Text = "Dialogue &2:";
            // 
            // cbOblivionDialogueLang2
            // 
            this.cbOblivionDialogueLang2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOblivionDialogueLang2.FormattingEnabled = true;
            this.cbOblivionDialogueLang2.Location = new System.Drawing.Point(103, 80);
            this.cbOblivionDialogueLang2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbOblivionDialogueLang2.Name = "cbOblivionDialogueLang2";
            this.cbOblivionDialogueLang2.Size = new System.Drawing.Size(220, 23);
            this.cbOblivionDialogueLang2.TabIndex = 7;
            this.cbOblivionDialogueLang2.SelectedIndexChanged += new System.EventHandler(this.cbLangCommon_SelectedIndexChanged2);
            // 
            // labelOblivionDialogueLang1
            // 
            this.labelOblivionDialogueLang1.AutoSize = true;
            this.labelOblivionDialogueLang1.Location = new System.Drawing.Point(6, 54);
            this.labelOblivionDialogueLang1.Name = "labelOblivionDialogueLang1";
            this.labelOblivionDialogueLang1.Size = new System.Drawing.Size(66, 15);
            this.labelOblivionDialogueLang1.TabIndex = 3;
            this.labelOblivionDialogueLang1.Text = "Dialogue &1:";
            // 
            // cbOblivionDialogueLang1
            // 
            this.cbOblivionDialogueLang1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOblivionDialogueLang1.FormattingEnabled = true;
            this.cbOblivionDialogueLang1.Location = new System.Drawing.Point(103, 51);
            this.cbOblivionDialogueLang1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbOblivionDialogueLang1.Name = "cbOblivionDialogueLang1";
            this.cbOblivionDialogueLang1.Size = new System.Drawing.Size(220, 23);
            this.cbOblivionDialogueLang1.TabIndex = 4;
            this.cbOblivionDialogueLang1.SelectedIndexChanged += new System.EventHandler(this.cbLangCommon_SelectedIndexChanged2);
            // 
            // labelOblivionDefaultLang
            // 
            this.labelOblivionDefaultLang.AutoSize = true;
            this.labelOblivionDefaultLang.Location = new System.Drawing.Point(6, 25);
            this.labelOblivionDefaultLang.Name = "labelOblivionDefaultLang";
            this.labelOblivionDefaultLang.Size = new System.Drawing.Size(48, 15);
            this.labelOblivionDefaultLang.TabIndex = 0;
            this.labelOblivionDefaultLang.Text = "&Default:";
            // 
            // cbOblivionDefaultLang
            // 
            this.cbOblivionDefaultLang.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOblivionDefaultLang.FormattingEnabled = true;
            this.cbOblivionDefaultLang.Location = new System.Drawing.Point(103, 22);
            this.cbOblivionDefaultLang.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbOblivionDefaultLang.Name = "cbOblivionDefaultLang";
            this.cbOblivionDefaultLang.Size = new System.Drawing.Size(220, 23);
            this.cbOblivionDefaultLang.TabIndex = 1;
            this.cbOblivionDefaultLang.SelectedIndexChanged += new System.EventHandler(this.cbLangCommon_SelectedIndexChanged);
            // 
            // groupOblivionUserBsa
            // 
            this.groupOblivionUserBsa.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupOblivionUserBsa.Controls.Add(this.richOblivionUserBsaDesc);
            this.groupOblivionUserBsa.Controls.Add(this.richOblivionUserBsa);
            this.groupOblivionUserBsa.Controls.Add(this.btnOblivionUserBsaDefault);
            this.groupOblivionUserBsa.Location = new System.Drawing.Point(0, 493);
            this.groupOblivionUserBsa.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupOblivionUserBsa.Name = "groupOblivionUserBsa";
            this.groupOblivionUserBsa.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupOblivionUserBsa.Size = new System.Drawing.Size(579, 232);
            this.groupOblivionUserBsa.TabIndex = 3;
            this.groupOblivionUserBsa.TabStop = false;
            this.groupOblivionUserBsa.Text = "BSA &Mapping Rules (DLC/MOD)";
            // 
            // richOblivionUserBsaDesc
            // 
            this.richOblivionUserBsaDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richOblivionUserBsaDesc.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richOblivionUserBsaDesc.Location = new System.Drawing.Point(9, 126);
            this.richOblivionUserBsaDesc.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.richOblivionUserBsaDesc.Name = "richOblivionUserBsaDesc";
            this.richOblivionUserBsaDesc.ReadOnly = true;
            this.richOblivionUserBsaDesc.Size = new System.Drawing.Size(559, 96);
            this.richOblivionUserBsaDesc.TabIndex = 2;
            this.richOblivionUserBsaDesc.TabStop = false;
            this.richOblivionUserBsaDesc.Text = resources.GetString("richOblivionUserBsaDesc.Text");
            // 
            // richOblivionUserBsa
            // 
            this.richOblivionUserBsa.AcceptsTab = true;
            this.richOblivionUserBsa.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richOblivionUserBsa.DetectUrls = false;
            this.richOblivionUserBsa.Location = new System.Drawing.Point(9, 20);
            this.richOblivionUserBsa.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.richOblivionUserBsa.Name = "richOblivionUserBsa";
            this.richOblivionUserBsa.Size = new System.Drawing.Size(450, 100);
            this.richOblivionUserBsa.TabIndex = 0;
            this.richOblivionUserBsa.Text = "";
            this.richOblivionUserBsa.WordWrap = false;
            this.richOblivionUserBsa.TextChanged += new System.EventHandler(this.richOblivionUserBsa_TextChanged);
            // 
            // btnOblivionUserBsaDefault
            // 
            this.btnOblivionUserBsaDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOblivionUserBsaDefault.Location = new System.Drawing.Point(466, 20);
            this.btnOblivionUserBsaDefault.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnOblivionUserBsaDefault.Name = "btnOblivionUserBsaDefault";
            this.btnOblivionUserBsaDefault.Size = new System.Drawing.Size(105, 29);
            this.btnOblivionUserBsaDefault.TabIndex = 1;
            this.btnOblivionUserBsaDefault.Text = "D&efault";
            this.btnOblivionUserBsaDefault.UseVisualStyleBackColor = true;
            this.btnOblivionUserBsaDefault.Click += new System.EventHandler(this.btnOblivionUserBsaDefault_Click);
            // 
            // groupOblivionSysBsa
            // 
            this.groupOblivionSysBsa.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupOblivionSysBsa.Controls.Add(this.richOblivionSysBsaDesc);
            this.groupOblivionSysBsa.Controls.Add(this.richOblivionSysBsa);
            this.groupOblivionSysBsa.Controls.Add(this.btnOblivionSysBsaDefault);
            this.groupOblivionSysBsa.Location = new System.Drawing.Point(0, 253);
            this.groupOblivionSysBsa.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupOblivionSysBsa.Name = "groupOblivionSysBsa";
            this.groupOblivionSysBsa.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupOblivionSysBsa.Size = new System.Drawing.Size(579, 232);
            this.groupOblivionSysBsa.TabIndex = 2;
            this.groupOblivionSysBsa.TabStop = false;
            this.groupOblivionSysBsa.Text = "&Base Game BSAs (Oblivion.esm)";
            // 
            // richOblivionSysBsaDesc
            // 
            this.richOblivionSysBsaDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richOblivionSysBsaDesc.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richOblivionSysBsaDesc.Location = new System.Drawing.Point(9, 126);
            this.richOblivionSysBsaDesc.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.richOblivionSysBsaDesc.Name = "richOblivionSysBsaDesc";
            this.richOblivionSysBsaDesc.ReadOnly = true;
            this.richOblivionSysBsaDesc.Size = new System.Drawing.Size(562, 96);
            this.richOblivionSysBsaDesc.TabIndex = 2;
            this.richOblivionSysBsaDesc.TabStop = false;
            this.richOblivionSysBsaDesc.Text = resources.GetString("richOblivionSysBsaDesc.Text");
            // 
            // richOblivionSysBsa
            // 
            this.richOblivionSysBsa.AcceptsTab = true;
            this.richOblivionSysBsa.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richOblivionSysBsa.DetectUrls = false;
            this.richOblivionSysBsa.Location = new System.Drawing.Point(9, 20);
            this.richOblivionSysBsa.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.richOblivionSysBsa.Name = "richOblivionSysBsa";
            this.richOblivionSysBsa.Size = new System.Drawing.Size(450, 100);
            this.richOblivionSysBsa.TabIndex = 0;
            this.richOblivionSysBsa.Text = "";
            this.richOblivionSysBsa.WordWrap = false;
            this.richOblivionSysBsa.TextChanged += new System.EventHandler(this.richOblivionSysBsa_TextChanged);
            // 
            // btnOblivionSysBsaDefault
            // 
            this.btnOblivionSysBsaDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOblivionSysBsaDefault.Location = new System.Drawing.Point(466, 20);
            this.btnOblivionSysBsaDefault.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnOblivionSysBsaDefault.Name = "btnOblivionSysBsaDefault";
            this.btnOblivionSysBsaDefault.Size = new System.Drawing.Size(105, 29);
            this.btnOblivionSysBsaDefault.TabIndex = 1;
            this.btnOblivionSysBsaDefault.Text = "&Default";
            this.btnOblivionSysBsaDefault.UseVisualStyleBackColor = true;
            this.btnOblivionSysBsaDefault.Click += new System.EventHandler(this.btnOblivionSysBsaDefault_Click);
            // 
            // pageFallout3
            // 
            this.pageFallout3.Controls.Add(this.panelFallout3);
            this.pageFallout3.Location = new System.Drawing.Point(4, 27);
            this.pageFallout3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pageFallout3.Name = "pageFallout3";
            this.pageFallout3.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pageFallout3.Size = new System.Drawing.Size(591, 835);
            this.pageFallout3.TabIndex = 6;
            this.pageFallout3.Text = "Fallout 3";
            this.pageFallout3.UseVisualStyleBackColor = true;
            // 
            // panelFallout3
            // 
            this.panelFallout3.AutoScroll = true;
            this.panelFallout3.Controls.Add(this.groupFallout3InstallFolder);
            this.panelFallout3.Controls.Add(this.groupFallout3Lang);
            this.panelFallout3.Controls.Add(this.groupFallout3UserBsa);
            this.panelFallout3.Controls.Add(this.groupFallout3SysBsa);
            this.panelFallout3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelFallout3.Location = new System.Drawing.Point(3, 4);
            this.panelFallout3.Name = "panelFallout3";
            this.panelFallout3.Size = new System.Drawing.Size(585, 827);
            this.panelFallout3.TabIndex = 0;
            // 
            // groupFallout3InstallFolder
            // 
            this.groupFallout3InstallFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupFallout3InstallFolder.Controls.Add(this.btnFallout3BrowseInstallFolder);
            this.groupFallout3InstallFolder.Controls.Add(this.textFallout3InstallFolder);
            this.groupFallout3InstallFolder.Location = new System.Drawing.Point(0, 190);
            this.groupFallout3InstallFolder.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupFallout3InstallFolder.Name = "groupFallout3InstallFolder";
            this.groupFallout3InstallFolder.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupFallout3InstallFolder.Size = new System.Drawing.Size(579, 56);
            this.groupFallout3InstallFolder.TabIndex = 2;
            this.groupFallout3InstallFolder.TabStop = false;
            this.groupFallout3InstallFolder.Text = "&Install Folder";
            // 
            // btnFallout3BrowseInstallFolder
            // 
            this.btnFallout3BrowseInstallFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFallout3BrowseInstallFolder.Location = new System.Drawing.Point(543, 20);
            this.btnFallout3BrowseInstallFolder.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnFallout3BrowseInstallFolder.Name = "btnFallout3BrowseInstallFolder";
            this.btnFallout3BrowseInstallFolder.Size = new System.Drawing.Size(28, 29);
            this.btnFallout3BrowseInstallFolder.TabIndex = 1;
            this.btnFallout3BrowseInstallFolder.UseVisualStyleBackColor = true;
            this.btnFallout3BrowseInstallFolder.Click += new System.EventHandler(this.btnFallout3BrowseInstallFolder_Click);
            // 
            // textFallout3InstallFolder
            // 
            this.textFallout3InstallFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textFallout3InstallFolder.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.textFallout3InstallFolder.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.textFallout3InstallFolder.CueBannerText = null;
            this.textFallout3InstallFolder.ImageCancel = null;
            this.textFallout3InstallFolder.ImageDropDown = null;
            this.textFallout3InstallFolder.ImageSearch = null;
            this.textFallout3InstallFolder.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.textFallout3InstallFolder.Location = new System.Drawing.Point(9, 22);
            this.textFallout3InstallFolder.Name = "textFallout3InstallFolder";
            this.textFallout3InstallFolder.Size = new System.Drawing.Size(514, 23);
            this.textFallout3InstallFolder.TabIndex = 0;
            this.textFallout3InstallFolder.TextChanged += new System.EventHandler(this.textFallout3InstallFolder_TextChanged);
            // 
            // groupFallout3Lang
            // 
            this.groupFallout3Lang.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupFallout3Lang.Controls.Add(this.btnFallout3SwapLang);
            this.groupFallout3Lang.Controls.Add(this.labelFallout3DefaultLangNote);
            this.groupFallout3Lang.Controls.Add(this.labelFallout3DialogueLangNote1);
            this.groupFallout3Lang.Controls.Add(this.richFallout3LangDesc);
            this.groupFallout3Lang.Controls.Add(this.labelFallout3DialogueLangNote2);
            this.groupFallout3Lang.Controls.Add(this.labelFallout3DialogueLang2);
            this.groupFallout3Lang.Controls.Add(this.cbFallout3DialogueLang2);
            this.groupFallout3Lang.Controls.Add(this.labelFallout3DialogueLang1);
            this.groupFallout3Lang.Controls.Add(this.cbFallout3DialogueLang1);
            this.groupFallout3Lang.Controls.Add(this.labelFallout3DefaultLang);
            this.groupFallout3Lang.Controls.Add(this.cbFallout3DefaultLang);
            this.groupFallout3Lang.Location = new System.Drawing.Point(0, 4);
            this.groupFallout3Lang.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupFallout3Lang.Name = "groupFallout3Lang";
            this.groupFallout3Lang.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupFallout3Lang.Size = new System.Drawing.Size(579, 184);
            this.groupFallout3Lang.TabIndex = 0;
            this.groupFallout3Lang.TabStop = false;
            this.groupFallout3Lang.Text = "&Languages";
            // 
            // btnFallout3SwapLang
            // 
            this.btnFallout3SwapLang.FlatAppearance.BorderSize = 0;
            this.btnFallout3SwapLang.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFallout3SwapLang.Image = global::LazyVoiceFinder.Properties.Resources.imgSwapItems;
            this.btnFallout3SwapLang.Location = new System.Drawing.Point(323, 63);
            this.btnFallout3SwapLang.Name = "btnFallout3SwapLang";
            this.btnFallout3SwapLang.Size = new System.Drawing.Size(11, 28);
            this.btnFallout3SwapLang.TabIndex = 8;
            this.btnFallout3SwapLang.UseVisualStyleBackColor = true;
            this.btnFallout3SwapLang.Click += new System.EventHandler(this.btnFallout3SwapLang_Click);
            // 
            // labelFallout3DefaultLangNote
            // 
            this.labelFallout3DefaultLangNote.AutoSize = true;
            this.labelFallout3DefaultLangNote.Location = new System.Drawing.Point(336, 25);
            this.labelFallout3DefaultLangNote.Name = "labelFallout3DefaultLangNote";
            this.labelFallout3DefaultLangNote.Size = new System.Drawing.Size(100, 15);
            this.labelFallout3DefaultLangNote.TabIndex = 2;
            this.labelFallout3DefaultLangNote.Text = "(Note for Default)";
            // 
            // labelFallout3DialogueLangNote1
            // 
            this.labelFallout3DialogueLangNote1.AutoSize = true;
            this.labelFallout3DialogueLangNote1.Location = new System.Drawing.Point(336, 54);
            this.labelFallout3DialogueLangNote1.Name = "labelFallout3DialogueLangNote1";
            this.labelFallout3DialogueLangNote1.Size = new System.Drawing.Size(118, 15);
            this.labelFallout3DialogueLangNote1.TabIndex = 5;
            this.labelFallout3DialogueLangNote1.Text = "(Note for Dialogue 1)";
            // 
            // richFallout3LangDesc
            // 
            this.richFallout3LangDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richFallout3LangDesc.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richFallout3LangDesc.Location = new System.Drawing.Point(9, 111);
            this.richFallout3LangDesc.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.richFallout3LangDesc.Name = "richFallout3LangDesc";
            this.richFallout3LangDesc.ReadOnly = true;
            this.richFallout3LangDesc.Size = new System.Drawing.Size(562, 64);
            this.richFallout3LangDesc.TabIndex = 10;
            this.richFallout3LangDesc.TabStop = false;
            this.richFallout3LangDesc.Text = "Languages Description";
            // 
            // labelFallout3DialogueLangNote2
            // 
            this.labelFallout3DialogueLangNote2.AutoSize = true;
            this.labelFallout3DialogueLangNote2.Location = new System.Drawing.Point(336, 83);
            this.labelFallout3DialogueLangNote2.Name = "labelFallout3DialogueLangNote2";
            this.labelFallout3DialogueLangNote2.Size = new System.Drawing.Size(118, 15);
            this.labelFallout3DialogueLangNote2.TabIndex = 9;
            this.labelFallout3DialogueLangNote2.Text = "(Note for Dialogue 2)";
            // 
            // labelFallout3DialogueLang2
            // 
            this.labelFallout3DialogueLang2.AutoSize = true;
            this.labelFallout3DialogueLang2.Location = new System.Drawing.Point(6, 83);
            this.labelFallout3DialogueLang2.Name = "labelFallout3DialogueLang2";
            this.labelFallout3DialogueLang2.Size = new System.Drawing.Size(66, 15);
            this.labelFallout3DialogueLang2.TabIndex = 6;
            this.labelFallout3DialogueLang2.Text = "Dialogue &2:";
            // 
            // cbFallout3DialogueLang2
            // 
            this.cbFallout3DialogueLang2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFallout3DialogueLang2.FormattingEnabled = true;
            this.cbFallout3DialogueLang2.Location = new System.Drawing.Point(103, 80);
            this.cbFallout3DialogueLang2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbFallout3DialogueLang2.Name = "cbFallout3DialogueLang2";
            this.cbFallout3DialogueLang2.Size = new System.Drawing.Size(220, 23);
            this.cbFallout3DialogueLang2.TabIndex = 7;
            this.cbFallout3DialogueLang2.SelectedIndexChanged += new System.EventHandler(this.cbLangCommon_SelectedIndexChanged2);
            // 
            // labelFallout3DialogueLang1
            // 
            this.labelFallout3DialogueLang1.AutoSize = true;
            this.labelFallout3DialogueLang1.Location = new System.Drawing.Point(6, 54);
            this.labelFallout3DialogueLang1.Name = "labelFallout3DialogueLang1";
            this.labelFallout3DialogueLang1.Size = new System.Drawing.Size(66, 15);
            this.labelFallout3DialogueLang1.TabIndex = 3;
            this.labelFallout3DialogueLang1.Text = "Dialogue &1:";
            // 
            // cbFallout3DialogueLang1
            // 
            this.cbFallout3DialogueLang1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFallout3DialogueLang1.FormattingEnabled = true;
            this.cbFallout3DialogueLang1.Location = new System.Drawing.Point(103, 51);
            this.cbFallout3DialogueLang1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbFallout3DialogueLang1.Name = "cbFallout3DialogueLang1";
            this.cbFallout3DialogueLang1.Size = new System.Drawing.Size(220, 23);
            this.cbFallout3DialogueLang1.TabIndex = 4;
            this.cbFallout3DialogueLang1.SelectedIndexChanged += new System.EventHandler(this.cbLangCommon_SelectedIndexChanged2);
            // 
            // labelFallout3DefaultLang
            // 
            this.labelFallout3DefaultLang.AutoSize = true;
            this.labelFallout3DefaultLang.Location = new System.Drawing.Point(6, 25);
            this.labelFallout3DefaultLang.Name = "labelFallout3DefaultLang";
            this.labelFallout3DefaultLang.Size = new System.Drawing.Size(48, 15);
            this.labelFallout3DefaultLang.TabIndex = 0;
            this.labelFallout3DefaultLang.Text = "&Default:";
            // 
            // cbFallout3DefaultLang
            // 
            this.cbFallout3DefaultLang.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFallout3DefaultLang.FormattingEnabled = true;
            this.cbFallout3DefaultLang.Location = new System.Drawing.Point(103, 22);
            this.cbFallout3DefaultLang.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbFallout3DefaultLang.Name = "cbFallout3DefaultLang";
            this.cbFallout3DefaultLang.Size = new System.Drawing.Size(220, 23);
            this.cbFallout3DefaultLang.TabIndex = 1;
            this.cbFallout3DefaultLang.SelectedIndexChanged += new System.EventHandler(this.cbLangCommon_SelectedIndexChanged);
            // 
            // groupFallout3UserBsa
            // 
            this.groupFallout3UserBsa.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupFallout3UserBsa.Controls.Add(this.richFallout3UserBsaDesc);
            this.groupFallout3UserBsa.Controls.Add(this.richFallout3UserBsa);
            this.groupFallout3UserBsa.Controls.Add(this.btnFallout3UserBsaDefault);
            this.groupFallout3UserBsa.Location = new System.Drawing.Point(0, 493);
            this.groupFallout3UserBsa.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupFallout3UserBsa.Name = "groupFallout3UserBsa";
            this.groupFallout3UserBsa.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupFallout3UserBsa.Size = new System.Drawing.Size(579, 232);
            this.groupFallout3UserBsa.TabIndex = 0;
            this.groupFallout3UserBsa.TabStop = false;
            this.groupFallout3UserBsa.Text = "BSA &Mapping Rules (DLC/MOD)";
            // 
            // richFallout3UserBsaDesc
            // 
            this.richFallout3UserBsaDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richFallout3UserBsaDesc.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richFallout3UserBsaDesc.Location = new System.Drawing.Point(9, 126);
            this.richFallout3UserBsaDesc.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.richFallout3UserBsaDesc.Name = "richFallout3UserBsaDesc";
            this.richFallout3UserBsaDesc.ReadOnly = true;
            this.richFallout3UserBsaDesc.Size = new System.Drawing.Size(562, 96);
            this.richFallout3UserBsaDesc.TabIndex = 2;
            this.richFallout3UserBsaDesc.TabStop = false;
            this.richFallout3UserBsaDesc.Text = resources.GetString("richFallout3UserBsaDesc.Text");
            // 
            // richFallout3UserBsa
            // 
            this.richFallout3UserBsa.AcceptsTab = true;
            this.richFallout3UserBsa.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richFallout3UserBsa.DetectUrls = false;
            this.richFallout3UserBsa.Location = new System.Drawing.Point(9, 20);
            this.richFallout3UserBsa.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.richFallout3UserBsa.Name = "richFallout3UserBsa";
            this.richFallout3UserBsa.Size = new System.Drawing.Size(450, 100);
            this.richFallout3UserBsa.TabIndex = 0;
            this.richFallout3UserBsa.Text = "";
            this.richFallout3UserBsa.WordWrap = false;
            this.richFallout3UserBsa.TextChanged += new System.EventHandler(this.richFallout3UserBsa_TextChanged);
            // 
            // btnFallout3UserBsaDefault
            // 
            this.btnFallout3UserBsaDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFallout3UserBsaDefault.Location = new System.Drawing.Point(466, 20);
            this.btnFallout3UserBsaDefault.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnFallout3UserBsaDefault.Name = "btnFallout3UserBsaDefault";
            this.btnFallout3UserBsaDefault.Size = new System.Drawing.Size(105, 29);
            this.btnFallout3UserBsaDefault.TabIndex = 1;
            this.btnFallout3UserBsaDefault.Text = "D&efault";
            this.btnFallout3UserBsaDefault.UseVisualStyleBackColor = true;
            this.btnFallout3UserBsaDefault.Click += new System.EventHandler(this.btnFallout3UserBsaDefault_Click);
            // 
            // groupFallout3SysBsa
            // 
            this.groupFallout3SysBsa.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupFallout3SysBsa.Controls.Add(this.richFallout3SysBsaDesc);
            this.groupFallout3SysBsa.Controls.Add(this.richFallout3SysBsa);
            this.groupFallout3SysBsa.Controls.Add(this.btnFallout3SysBsaDefault);
            this.groupFallout3SysBsa.Location = new System.Drawing.Point(0, 253);
            this.groupFallout3SysBsa.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupFallout3SysBsa.Name = "groupFallout3SysBsa";
            this.groupFallout3SysBsa.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupFallout3SysBsa.Size = new System.Drawing.Size(579, 232);
            this.groupFallout3SysBsa.TabIndex = 3;
            this.groupFallout3SysBsa.TabStop = false;
            this.groupFallout3SysBsa.Text = "&Base Game BSAs (Fallout3.esm)";
            // 
            // richFallout3SysBsaDesc
            // 
            this.richFallout3SysBsaDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richFallout3SysBsaDesc.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richFallout3SysBsaDesc.Location = new System.Drawing.Point(9, 126);
            this.richFallout3SysBsaDesc.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.richFallout3SysBsaDesc.Name = "richFallout3SysBsaDesc";
            this.richFallout3SysBsaDesc.ReadOnly = true;
            this.richFallout3SysBsaDesc.Size = new System.Drawing.Size(562, 96);
            this.richFallout3SysBsaDesc.TabIndex = 2;
            this.richFallout3SysBsaDesc.TabStop = false;
            this.richFallout3SysBsaDesc.Text = resources.GetString("richFallout3SysBsaDesc.Text");
            // 
            // richFallout3SysBsa
            // 
            this.richFallout3SysBsa.AcceptsTab = true;
            this.richFallout3SysBsa.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richFallout3SysBsa.DetectUrls = false;
            this.richFallout3SysBsa.Location = new System.Drawing.Point(9, 20);
            this.richFallout3SysBsa.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.richFallout3SysBsa.Name = "richFallout3SysBsa";
            this.richFallout3SysBsa.Size = new System.Drawing.Size(450, 100);
            this.richFallout3SysBsa.TabIndex = 0;
            this.richFallout3SysBsa.Text = "";
            this.richFallout3SysBsa.WordWrap = false;
            this.richFallout3SysBsa.TextChanged += new System.EventHandler(this.richFallout3SysBsa_TextChanged);
            // 
            // btnFallout3SysBsaDefault
            // 
            this.btnFallout3SysBsaDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFallout3SysBsaDefault.Location = new System.Drawing.Point(466, 20);
            this.btnFallout3SysBsaDefault.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnFallout3SysBsaDefault.Name = "btnFallout3SysBsaDefault";
            this.btnFallout3SysBsaDefault.Size = new System.Drawing.Size(105, 29);
            this.btnFallout3SysBsaDefault.TabIndex = 1;
            this.btnFallout3SysBsaDefault.Text = "&Default";
            this.btnFallout3SysBsaDefault.UseVisualStyleBackColor = true;
            this.btnFallout3SysBsaDefault.Click += new System.EventHandler(this.btnFallout3SysBsaDefault_Click);
            // 
            // pageFalloutNV
            // 
            this.pageFalloutNV.Controls.Add(this.panelFalloutNV);
            this.pageFalloutNV.Location = new System.Drawing.Point(4, 27);
            this.pageFalloutNV.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pageFalloutNV.Name = "pageFalloutNV";
            this.pageFalloutNV.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pageFalloutNV.Size = new System.Drawing.Size(591, 835);
            this.pageFalloutNV.TabIndex = 7;
            this.pageFalloutNV.Text = "Fallout NV";
            this.pageFalloutNV.UseVisualStyleBackColor = true;
            // 
            // panelFalloutNV
            // 
            this.panelFalloutNV.AutoScroll = true;
            this.panelFalloutNV.Controls.Add(this.groupFalloutNVInstallFolder);
            this.panelFalloutNV.Controls.Add(this.groupFalloutNVLang);
            this.panelFalloutNV.Controls.Add(this.groupFalloutNVUserBsa);
            this.panelFalloutNV.Controls.Add(this.groupFalloutNVSysBsa);
            this.panelFalloutNV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelFalloutNV.Location = new System.Drawing.Point(3, 4);
            this.panelFalloutNV.Name = "panelFalloutNV";
            this.panelFalloutNV.Size = new System.Drawing.Size(585, 827);
            this.panelFalloutNV.TabIndex = 0;
            // 
            // groupFalloutNVInstallFolder
            // 
            this.groupFalloutNVInstallFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupFalloutNVInstallFolder.Controls.Add(this.btnFalloutNVBrowseInstallFolder);
            this.groupFalloutNVInstallFolder.Controls.Add(this.textFalloutNVInstallFolder);
            this.groupFalloutNVInstallFolder.Location = new System.Drawing.Point(0, 190);
            this.groupFalloutNVInstallFolder.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupFalloutNVInstallFolder.Name = "groupFalloutNVInstallFolder";
            this.groupFalloutNVInstallFolder.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupFalloutNVInstallFolder.Size = new System.Drawing.Size(579, 56);
            this.groupFalloutNVInstallFolder.TabIndex = 1;
            this.groupFalloutNVInstallFolder.TabStop = false;
            this.groupFalloutNVInstallFolder.Text = "&Install Folder";
            // 
            // btnFalloutNVBrowseInstallFolder
            // 
            this.btnFalloutNVBrowseInstallFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFalloutNVBrowseInstallFolder.Location = new System.Drawing.Point(543, 20);
            this.btnFalloutNVBrowseInstallFolder.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnFalloutNVBrowseInstallFolder.Name = "btnFalloutNVBrowseInstallFolder";
            this.btnFalloutNVBrowseInstallFolder.Size = new System.Drawing.Size(28, 29);
            this.btnFalloutNVBrowseInstallFolder.TabIndex = 1;
            this.btnFalloutNVBrowseInstallFolder.UseVisualStyleBackColor = true;
            this.btnFalloutNVBrowseInstallFolder.Click += new System.EventHandler(this.btnFalloutNVBrowseInstallFolder_Click);
            // 
            // textFalloutNVInstallFolder
            // 
            this.textFalloutNVInstallFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textFalloutNVInstallFolder.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.textFalloutNVInstallFolder.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.textFalloutNVInstallFolder.CueBannerText = null;
            this.textFalloutNVInstallFolder.ImageCancel = null;
            this.textFalloutNVInstallFolder.ImageDropDown = null;
            this.textFalloutNVInstallFolder.ImageSearch = null;
            this.textFalloutNVInstallFolder.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.textFalloutNVInstallFolder.Location = new System.Drawing.Point(9, 22);
            this.textFalloutNVInstallFolder.Name = "textFalloutNVInstallFolder";
            this.textFalloutNVInstallFolder.Size = new System.Drawing.Size(514, 23);
            this.textFalloutNVInstallFolder.TabIndex = 0;
            this.textFalloutNVInstallFolder.TextChanged += new System.EventHandler(this.textFalloutNVInstallFolder_TextChanged);
            // 
            // groupFalloutNVLang
            // 
            this.groupFalloutNVLang.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupFalloutNVLang.Controls.Add(this.btnFalloutNVSwapLang);
            this.groupFalloutNVLang.Controls.Add(this.labelFalloutNVDefaultLangNote);
            this.groupFalloutNVLang.Controls.Add(this.labelFalloutNVDialogueLangNote1);
            this.groupFalloutNVLang.Controls.Add(this.richFalloutNVLangDesc);
            this.groupFalloutNVLang.Controls.Add(this.labelFalloutNVDialogueLangNote2);
            this.groupFalloutNVLang.Controls.Add(this.labelFalloutNVDialogueLang2);
            this.groupFalloutNVLang.Controls.Add(this.cbFalloutNVDialogueLang2);
            this.groupFalloutNVLang.Controls.Add(this.labelFalloutNVDialogueLang1);
            this.groupFalloutNVLang.Controls.Add(this.cbFalloutNVDialogueLang1);
            this.groupFalloutNVLang.Controls.Add(this.labelFalloutNVDefaultLang);
            this.groupFalloutNVLang.Controls.Add(this.cbFalloutNVDefaultLang);
            this.groupFalloutNVLang.Location = new System.Drawing.Point(0, 4);
            this.groupFalloutNVLang.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupFalloutNVLang.Name = "groupFalloutNVLang";
            this.groupFalloutNVLang.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupFalloutNVLang.Size = new System.Drawing.Size(579, 184);
            this.groupFalloutNVLang.TabIndex = 0;
            this.groupFalloutNVLang.TabStop = false;
            this.groupFalloutNVLang.Text = "&Languages";
            // 
            // btnFalloutNVSwapLang
            // 
            this.btnFalloutNVSwapLang.FlatAppearance.BorderSize = 0;
            this.btnFalloutNVSwapLang.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFalloutNVSwapLang.Image = global::LazyVoiceFinder.Properties.Resources.imgSwapItems;
            this.btnFalloutNVSwapLang.Location = new System.Drawing.Point(323, 63);
            this.btnFalloutNVSwapLang.Name = "btnFalloutNVSwapLang";
            this.btnFalloutNVSwapLang.Size = new System.Drawing.Size(11, 28);
            this.btnFalloutNVSwapLang.TabIndex = 8;
            this.btnFalloutNVSwapLang.UseVisualStyleBackColor = true;
            this.btnFalloutNVSwapLang.Click += new System.EventHandler(this.btnFalloutNVSwapLang_Click);
            // 
            // labelFalloutNVDefaultLangNote
            // 
            this.labelFalloutNVDefaultLangNote.AutoSize = true;
            this.labelFalloutNVDefaultLangNote.Location = new System.Drawing.Point(336, 25);
            this.labelFalloutNVDefaultLangNote.Name = "labelFalloutNVDefaultLangNote";
            this.labelFalloutNVDefaultLangNote.Size = new System.Drawing.Size(100, 15);
            this.labelFalloutNVDefaultLangNote.TabIndex = 2;
            this.labelFalloutNVDefaultLangNote.Text = "(Note for Default)";
            // 
            // labelFalloutNVDialogueLangNote1
            // 
            this.labelFalloutNVDialogueLangNote1.AutoSize = true;
            this.labelFalloutNVDialogueLangNote1.Location = new System.Drawing.Point(336, 54);
            this.labelFalloutNVDialogueLangNote1.Name = "labelFalloutNVDialogueLangNote1";
            this.labelFalloutNVDialogueLangNote1.Size = new System.Drawing.Size(118, 15);
            this.labelFalloutNVDialogueLangNote1.TabIndex = 5;
            this.labelFalloutNVDialogueLangNote1.Text = "(Note for Dialogue 1)";
            // 
            // richFalloutNVLangDesc
            // 
            this.richFalloutNVLangDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richFalloutNVLangDesc.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richFalloutNVLangDesc.Location = new System.Drawing.Point(9, 111);
            this.richFalloutNVLangDesc.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.richFalloutNVLangDesc.Name = "richFalloutNVLangDesc";
            this.richFalloutNVLangDesc.ReadOnly = true;
            this.richFalloutNVLangDesc.Size = new System.Drawing.Size(562, 64);
            this.richFalloutNVLangDesc.TabIndex = 10;
            this.richFalloutNVLangDesc.TabStop = false;
            this.richFalloutNVLangDesc.Text = "Languages Description";
            // 
            // labelFalloutNVDialogueLangNote2
            // 
            this.labelFalloutNVDialogueLangNote2.AutoSize = true;
            this.labelFalloutNVDialogueLangNote2.Location = new System.Drawing.Point(336, 83);
            this.labelFalloutNVDialogueLangNote2.Name = "labelFalloutNVDialogueLangNote2";
            this.labelFalloutNVDialogueLangNote2.Size = new System.Drawing.Size(118, 15);
            this.labelFalloutNVDialogueLangNote2.TabIndex = 9;
            this.labelFalloutNVDialogueLangNote2.Text = "(Note for Dialogue 2)";
            // 
            // labelFalloutNVDialogueLang2
            // 
            this.labelFalloutNVDialogueLang2.AutoSize = true;
            this.labelFalloutNVDialogueLang2.Location = new System.Drawing.Point(6, 83);
            this.labelFalloutNVDialogueLang2.Name = "labelFalloutNVDialogueLang2";
            this.labelFalloutNVDialogueLang2.Size = new System.Drawing.Size(66, 15);
            this.labelFalloutNVDialogueLang2.TabIndex = 6;
            this.labelFalloutNVDialogueLang2.Text = "Dialogue &2:";
            // 
            // cbFalloutNVDialogueLang2
            // 
            this.cbFalloutNVDialogueLang2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFalloutNVDialogueLang2.FormattingEnabled = true;
            this.cbFalloutNVDialogueLang2.Location = new System.Drawing.Point(103, 80);
            this.cbFalloutNVDialogueLang2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbFalloutNVDialogueLang2.Name = "cbFalloutNVDialogueLang2";
            this.cbFalloutNVDialogueLang2.Size = new System.Drawing.Size(220, 23);
            this.cbFalloutNVDialogueLang2.TabIndex = 7;
            this.cbFalloutNVDialogueLang2.SelectedIndexChanged += new System.EventHandler(this.cbLangCommon_SelectedIndexChanged2);
            // 
            // labelFalloutNVDialogueLang1
            // 
            this.labelFalloutNVDialogueLang1.AutoSize = true;
            this.labelFalloutNVDialogueLang1.Location = new System.Drawing.Point(6, 54);
            this.labelFalloutNVDialogueLang1.Name = "labelFalloutNVDialogueLang1";
            this.labelFalloutNVDialogueLang1.Size = new System.Drawing.Size(66, 15);
            this.labelFalloutNVDialogueLang1.TabIndex = 3;
            this.labelFalloutNVDialogueLang1.Text = "Dialogue &1:";
            // 
            // cbFalloutNVDialogueLang1
            // 
            this.cbFalloutNVDialogueLang1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFalloutNVDialogueLang1.FormattingEnabled = true;
            this.cbFalloutNVDialogueLang1.Location = new System.Drawing.Point(103, 51);
            this.cbFalloutNVDialogueLang1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbFalloutNVDialogueLang1.Name = "cbFalloutNVDialogueLang1";
            this.cbFalloutNVDialogueLang1.Size = new System.Drawing.Size(220, 23);
            this.cbFalloutNVDialogueLang1.TabIndex = 4;
            this.cbFalloutNVDialogueLang1.SelectedIndexChanged += new System.EventHandler(this.cbLangCommon_SelectedIndexChanged2);
            // 
            // labelFalloutNVDefaultLang
            // 
            this.labelFalloutNVDefaultLang.AutoSize = true;
            this.labelFalloutNVDefaultLang.Location = new System.Drawing.Point(6, 25);
            this.labelFalloutNVDefaultLang.Name = "labelFalloutNVDefaultLang";
            this.labelFalloutNVDefaultLang.Size = new System.Drawing.Size(48, 15);
            this.labelFalloutNVDefaultLang.TabIndex = 0;
            this.labelFalloutNVDefaultLang.Text = "&Default:";
            // 
            // cbFalloutNVDefaultLang
            // 
            this.cbFalloutNVDefaultLang.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFalloutNVDefaultLang.FormattingEnabled = true;
            this.cbFalloutNVDefaultLang.Location = new System.Drawing.Point(103, 22);
            this.cbFalloutNVDefaultLang.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbFalloutNVDefaultLang.Name = "cbFalloutNVDefaultLang";
            this.cbFalloutNVDefaultLang.Size = new System.Drawing.Size(220, 23);
            this.cbFalloutNVDefaultLang.TabIndex = 1;
            this.cbFalloutNVDefaultLang.SelectedIndexChanged += new System.EventHandler(this.cbLangCommon_SelectedIndexChanged);
            // 
            // groupFalloutNVUserBsa
            // 
            this.groupFalloutNVUserBsa.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupFalloutNVUserBsa.Controls.Add(this.richFalloutNVUserBsaDesc);
            this.groupFalloutNVUserBsa.Controls.Add(this.richFalloutNVUserBsa);
            this.groupFalloutNVUserBsa.Controls.Add(this.btnFalloutNVUserBsaDefault);
            this.groupFalloutNVUserBsa.Location = new System.Drawing.Point(0, 493);
            this.groupFalloutNVUserBsa.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupFalloutNVUserBsa.Name = "groupFalloutNVUserBsa";
            this.groupFalloutNVUserBsa.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupFalloutNVUserBsa.Size = new System.Drawing.Size(579, 232);
            this.groupFalloutNVUserBsa.TabIndex = 3;
            this.groupFalloutNVUserBsa.TabStop = false;
            this.groupFalloutNVUserBsa.Text = "BSA &Mapping Rules (DLC/MOD)";
            // 
            // richFalloutNVUserBsaDesc
            // 
            this.richFalloutNVUserBsaDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richFalloutNVUserBsaDesc.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richFalloutNVUserBsaDesc.Location = new System.Drawing.Point(9, 126);
            this.richFalloutNVUserBsaDesc.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.richFalloutNVUserBsaDesc.Name = "richFalloutNVUserBsaDesc";
            this.richFalloutNVUserBsaDesc.ReadOnly = true;
            this.richFalloutNVUserBsaDesc.Size = new System.Drawing.Size(559, 96);
            this.richFalloutNVUserBsaDesc.TabIndex = 2;
            this.richFalloutNVUserBsaDesc.TabStop = false;
            this.richFalloutNVUserBsaDesc.Text = resources.GetString("richFalloutNVUserBsaDesc.Text");
            // 
            // richFalloutNVUserBsa
            // 
            this.richFalloutNVUserBsa.AcceptsTab = true;
            this.richFalloutNVUserBsa.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richFalloutNVUserBsa.DetectUrls = false;
            this.richFalloutNVUserBsa.Location = new System.Drawing.Point(9, 20);
            this.richFalloutNVUserBsa.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.richFalloutNVUserBsa.Name = "richFalloutNVUserBsa";
            this.richFalloutNVUserBsa.Size = new System.Drawing.Size(450, 100);
            this.richFalloutNVUserBsa.TabIndex = 0;
            this.richFalloutNVUserBsa.Text = "";
            this.richFalloutNVUserBsa.WordWrap = false;
            this.richFalloutNVUserBsa.TextChanged += new System.EventHandler(this.richFalloutNVUserBsa_TextChanged);
            // 
            // btnFalloutNVUserBsaDefault
            // 
            this.btnFalloutNVUserBsaDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFalloutNVUserBsaDefault.Location = new System.Drawing.Point(466, 20);
            this.btnFalloutNVUserBsaDefault.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnFalloutNVUserBsaDefault.Name = "btnFalloutNVUserBsaDefault";
            this.btnFalloutNVUserBsaDefault.Size = new System.Drawing.Size(105, 29);
            this.btnFalloutNVUserBsaDefault.TabIndex = 1;
            this.btnFalloutNVUserBsaDefault.Text = "D&efault";
            this.btnFalloutNVUserBsaDefault.UseVisualStyleBackColor = true;
            this.btnFalloutNVUserBsaDefault.Click += new System.EventHandler(this.btnFalloutNVUserBsaDefault_Click);
            // 
            // groupFalloutNVSysBsa
            // 
            this.groupFalloutNVSysBsa.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupFalloutNVSysBsa.Controls.Add(this.richFalloutNVSysBsaDesc);
            this.groupFalloutNVSysBsa.Controls.Add(this.richFalloutNVSysBsa);
            this.groupFalloutNVSysBsa.Controls.Add(this.btnFalloutNVSysBsaDefault);
            this.groupFalloutNVSysBsa.Location = new System.Drawing.Point(0, 253);
            this.groupFalloutNVSysBsa.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupFalloutNVSysBsa.Name = "groupFalloutNVSysBsa";
            this.groupFalloutNVSysBsa.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupFalloutNVSysBsa.Size = new System.Drawing.Size(579, 232);
            this.groupFalloutNVSysBsa.TabIndex = 2;
            this.groupFalloutNVSysBsa.TabStop = false;
            this.groupFalloutNVSysBsa.Text = "&Base Game BSAs (FalloutNV.esm)";
            // 
            // richFalloutNVSysBsaDesc
            // 
            this.richFalloutNVSysBsaDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richFalloutNVSysBsaDesc.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richFalloutNVSysBsaDesc.Location = new System.Drawing.Point(9, 126);
            this.richFalloutNVSysBsaDesc.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.richFalloutNVSysBsaDesc.Name = "richFalloutNVSysBsaDesc";
            this.richFalloutNVSysBsaDesc.ReadOnly = true;
            this.richFalloutNVSysBsaDesc.Size = new System.Drawing.Size(562, 96);
            this.richFalloutNVSysBsaDesc.TabIndex = 2;
            this.richFalloutNVSysBsaDesc.TabStop = false;
            this.richFalloutNVSysBsaDesc.Text = resources.GetString("richFalloutNVSysBsaDesc.Text");
            // 
            // richFalloutNVSysBsa
            // 
            this.richFalloutNVSysBsa.AcceptsTab = true;
            this.richFalloutNVSysBsa.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richFalloutNVSysBsa.DetectUrls = false;
            this.richFalloutNVSysBsa.Location = new System.Drawing.Point(9, 20);
            this.richFalloutNVSysBsa.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.richFalloutNVSysBsa.Name = "richFalloutNVSysBsa";
            this.richFalloutNVSysBsa.Size = new System.Drawing.Size(450, 100);
            this.richFalloutNVSysBsa.TabIndex = 0;
            this.richFalloutNVSysBsa.Text = "";
            this.richFalloutNVSysBsa.WordWrap = false;
            this.richFalloutNVSysBsa.TextChanged += new System.EventHandler(this.richFalloutNVSysBsa_TextChanged);
            // 
            // btnFalloutNVSysBsaDefault
            // 
            this.btnFalloutNVSysBsaDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFalloutNVSysBsaDefault.Location = new System.Drawing.Point(466, 20);
            this.btnFalloutNVSysBsaDefault.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnFalloutNVSysBsaDefault.Name = "btnFalloutNVSysBsaDefault";
            this.btnFalloutNVSysBsaDefault.Size = new System.Drawing.Size(105, 29);
            this.btnFalloutNVSysBsaDefault.TabIndex = 1;
            this.btnFalloutNVSysBsaDefault.Text = "&Default";
            this.btnFalloutNVSysBsaDefault.UseVisualStyleBackColor = true;
            this.btnFalloutNVSysBsaDefault.Click += new System.EventHandler(this.btnFalloutNVSysBsaDefault_Click);
            // 
            // pageSkyrimLE
            // 
            this.pageSkyrimLE.Controls.Add(this.panelSkyrimLE);
            this.pageSkyrimLE.Location = new System.Drawing.Point(4, 27);
            this.pageSkyrimLE.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pageSkyrimLE.Name = "pageSkyrimLE";
            this.pageSkyrimLE.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pageSkyrimLE.Size = new System.Drawing.Size(591, 835);
            this.pageSkyrimLE.TabIndex = 3;
            this.pageSkyrimLE.Text = "Skyrim LE";
            this.pageSkyrimLE.UseVisualStyleBackColor = true;
            // 
            // panelSkyrimLE
            // 
            this.panelSkyrimLE.AutoScroll = true;
            this.panelSkyrimLE.Controls.Add(this.groupSkyrimLEInstallFolder);
            this.panelSkyrimLE.Controls.Add(this.groupSkyrimLELang);
            this.panelSkyrimLE.Controls.Add(this.groupSkyrimLEUserBsa);
            this.panelSkyrimLE.Controls.Add(this.groupSkyrimLESysBsa);
            this.panelSkyrimLE.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSkyrimLE.Location = new System.Drawing.Point(3, 4);
            this.panelSkyrimLE.Name = "panelSkyrimLE";
            this.panelSkyrimLE.Size = new System.Drawing.Size(585, 827);
            this.panelSkyrimLE.TabIndex = 0;
            // 
            // groupSkyrimLEInstallFolder
            // 
            this.groupSkyrimLEInstallFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupSkyrimLEInstallFolder.Controls.Add(this.btnSkyrimLEBrowseInstallFolder);
            this.groupSkyrimLEInstallFolder.Controls.Add(this.textSkyrimLEInstallFolder);
            this.groupSkyrimLEInstallFolder.Location = new System.Drawing.Point(0, 190);
            this.groupSkyrimLEInstallFolder.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupSkyrimLEInstallFolder.Name = "groupSkyrimLEInstallFolder";
            this.groupSkyrimLEInstallFolder.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupSkyrimLEInstallFolder.Size = new System.Drawing.Size(579, 56);
            this.groupSkyrimLEInstallFolder.TabIndex = 1;
            this.groupSkyrimLEInstallFolder.TabStop = false;
            this.groupSkyrimLEInstallFolder.Text = "&Install Folder";
            // 
            // btnSkyrimLEBrowseInstallFolder
            // 
            this.btnSkyrimLEBrowseInstallFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSkyrimLEBrowseInstallFolder.Location = new System.Drawing.Point(543, 20);
            this.btnSkyrimLEBrowseInstallFolder.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSkyrimLEBrowseInstallFolder.Name = "btnSkyrimLEBrowseInstallFolder";
            this.btnSkyrimLEBrowseInstallFolder.Size = new System.Drawing.Size(28, 29);
            this.btnSkyrimLEBrowseInstallFolder.TabIndex = 1;
            this.btnSkyrimLEBrowseInstallFolder.UseVisualStyleBackColor = true;
            this.btnSkyrimLEBrowseInstallFolder.Click += new System.EventHandler(this.btnSkyrimLEBrowseInstallFolder_Click);
            // 
            // textSkyrimLEInstallFolder
            // 
            this.textSkyrimLEInstallFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textSkyrimLEInstallFolder.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.textSkyrimLEInstallFolder.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.textSkyrimLEInstallFolder.CueBannerText = null;
            this.textSkyrimLEInstallFolder.ImageCancel = null;
            this.textSkyrimLEInstallFolder.ImageDropDown = null;
            this.textSkyrimLEInstallFolder.ImageSearch = null;
            this.textSkyrimLEInstallFolder.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.textSkyrimLEInstallFolder.Location = new System.Drawing.Point(9, 22);
            this.textSkyrimLEInstallFolder.Name = "textSkyrimLEInstallFolder";
            this.textSkyrimLEInstallFolder.Size = new System.Drawing.Size(514, 23);
            this.textSkyrimLEInstallFolder.TabIndex = 0;
            this.textSkyrimLEInstallFolder.TextChanged += new System.EventHandler(this.textSkyrimLEInstallFolder_TextChanged);
            // 
            // groupSkyrimLELang
            // 
            this.groupSkyrimLELang.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupSkyrimLELang.Controls.Add(this.btnSkyrimLESwapLang);
            this.groupSkyrimLELang.Controls.Add(this.labelSkyrimLEDefaultLangNote);
            this.groupSkyrimLELang.Controls.Add(this.labelSkyrimLEDialogueLangNote1);
            this.groupSkyrimLELang.Controls.Add(this.richSkyrimLELangDesc);
            this.groupSkyrimLELang.Controls.Add(this.labelSkyrimLEDialogueLangNote2);
            this.groupSkyrimLELang.Controls.Add(this.labelSkyrimLEDialogueLang2);
            this.groupSkyrimLELang.Controls.Add(this.cbSkyrimLEDialogueLang2);
            this.groupSkyrimLELang.Controls.Add(this.labelSkyrimLEDialogueLang1);
            this.groupSkyrimLELang.Controls.Add(this.cbSkyrimLEDialogueLang1);
            this.groupSkyrimLELang.Controls.Add(this.labelSkyrimLEDefaultLang);
            this.groupSkyrimLELang.Controls.Add(this.cbSkyrimLEDefaultLang);
            this.groupSkyrimLELang.Location = new System.Drawing.Point(0, 4);
            this.groupSkyrimLELang.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupSkyrimLELang.Name = "groupSkyrimLELang";
            this.groupSkyrimLELang.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupSkyrimLELang.Size = new System.Drawing.Size(579, 184);
            this.groupSkyrimLELang.TabIndex = 0;
            this.groupSkyrimLELang.TabStop = false;
            this.groupSkyrimLELang.Text = "&Languages";
            // 
            // btnSkyrimLESwapLang
            // 
            this.btnSkyrimLESwapLang.FlatAppearance.BorderSize = 0;
            this.btnSkyrimLESwapLang.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSkyrimLESwapLang.Image = global::LazyVoiceFinder.Properties.Resources.imgSwapItems;
            this.btnSkyrimLESwapLang.Location = new System.Drawing.Point(323, 63);
            this.btnSkyrimLESwapLang.Name = "btnSkyrimLESwapLang";
            this.btnSkyrimLESwapLang.Size = new System.Drawing.Size(11, 28);
            this.btnSkyrimLESwapLang.TabIndex = 8;
            this.btnSkyrimLESwapLang.UseVisualStyleBackColor = true;
            this.btnSkyrimLESwapLang.Click += new System.EventHandler(this.btnSkyrimLESwapLang_Click);
            // 
            // labelSkyrimLEDefaultLangNote
            // 
            this.labelSkyrimLEDefaultLangNote.AutoSize = true;
            this.labelSkyrimLEDefaultLangNote.Location = new System.Drawing.Point(336, 25);
            this.labelSkyrimLEDefaultLangNote.Name = "labelSkyrimLEDefaultLangNote";
            this.labelSkyrimLEDefaultLangNote.Size = new System.Drawing.Size(100, 15);
            this.labelSkyrimLEDefaultLangNote.TabIndex = 2;
            this.labelSkyrimLEDefaultLangNote.Text = "(Note for Default)";
            // 
            // labelSkyrimLEDialogueLangNote1
            // 
            this.labelSkyrimLEDialogueLangNote1.AutoSize = true;
            this.labelSkyrimLEDialogueLangNote1.Location = new System.Drawing.Point(336, 54);
            this.labelSkyrimLEDialogueLangNote1.Name = "labelSkyrimLEDialogueLangNote1";
            this.labelSkyrimLEDialogueLangNote1.Size = new System.Drawing.Size(118, 15);
            this.labelSkyrimLEDialogueLangNote1.TabIndex = 5;
            this.labelSkyrimLEDialogueLangNote1.Text = "(Note for Dialogue 1)";
            // 
            // richSkyrimLELangDesc
            // 
            this.richSkyrimLELangDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richSkyrimLELangDesc.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richSkyrimLELangDesc.Location = new System.Drawing.Point(9, 111);
            this.richSkyrimLELangDesc.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.richSkyrimLELangDesc.Name = "richSkyrimLELangDesc";
            this.richSkyrimLELangDesc.ReadOnly = true;
            this.richSkyrimLELangDesc.Size = new System.Drawing.Size(562, 64);
            this.richSkyrimLELangDesc.TabIndex = 10;
            this.richSkyrimLELangDesc.TabStop = false;
            this.richSkyrimLELangDesc.Text = "Languages Description";
            // 
            // labelSkyrimLEDialogueLangNote2
            // 
            this.labelSkyrimLEDialogueLangNote2.AutoSize = true;
            this.labelSkyrimLEDialogueLangNote2.Location = new System.Drawing.Point(336, 83);
            this.labelSkyrimLEDialogueLangNote2.Name = "labelSkyrimLEDialogueLangNote2";
            this.labelSkyrimLEDialogueLangNote2.Size = new System.Drawing.Size(118, 15);
            this.labelSkyrimLEDialogueLangNote2.TabIndex = 9;
            this.labelSkyrimLEDialogueLangNote2.Text = "(Note for Dialogue 2)";
            // 
            // labelSkyrimLEDialogueLang2
            // 
            this.labelSkyrimLEDialogueLang2.AutoSize = true;
            this.labelSkyrimLEDialogueLang2.Location = new System.Drawing.Point(6, 83);
            this.labelSkyrimLEDialogueLang2.Name = "labelSkyrimLEDialogueLang2";
            this.labelSkyrimLEDialogueLang2.Size = new System.Drawing.Size(66, 15);
            this.labelSkyrimLEDialogueLang2.TabIndex = 6;
            this.labelSkyrimLEDialogueLang2.Text = "Dialogue &2:";
            // 
            // cbSkyrimLEDialogueLang2
            // 
            this.cbSkyrimLEDialogueLang2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSkyrimLEDialogueLang2.FormattingEnabled = true;
            this.cbSkyrimLEDialogueLang2.Location = new System.Drawing.Point(103, 80);
            this.cbSkyrimLEDialogueLang2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbSkyrimLEDialogueLang2.Name = "cbSkyrimLEDialogueLang2";
            this.cbSkyrimLEDialogueLang2.Size = new System.Drawing.Size(220, 23);
            this.cbSkyrimLEDialogueLang2.TabIndex = 7;
            this.cbSkyrimLEDialogueLang2.SelectedIndexChanged += new System.EventHandler(this.cbLangCommon_SelectedIndexChanged2);
            // 
            // labelSkyrimLEDialogueLang1
            // 
            this.labelSkyrimLEDialogueLang1.AutoSize = true;
            this.labelSkyrimLEDialogueLang1.Location = new System.Drawing.Point(6, 54);
            this.labelSkyrimLEDialogueLang1.Name = "labelSkyrimLEDialogueLang1";
            this.labelSkyrimLEDialogueLang1.Size = new System.Drawing.Size(66, 15);
            this.labelSkyrimLEDialogueLang1.TabIndex = 3;
            this.labelSkyrimLEDialogueLang1.Text = "Dialogue &1:";
            // 
            // cbSkyrimLEDialogueLang1
            // 
            this.cbSkyrimLEDialogueLang1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSkyrimLEDialogueLang1.FormattingEnabled = true;
            this.cbSkyrimLEDialogueLang1.Location = new System.Drawing.Point(103, 51);
            this.cbSkyrimLEDialogueLang1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbSkyrimLEDialogueLang1.Name = "cbSkyrimLEDialogueLang1";
            this.cbSkyrimLEDialogueLang1.Size = new System.Drawing.Size(220, 23);
            this.cbSkyrimLEDialogueLang1.TabIndex = 4;
            this.cbSkyrimLEDialogueLang1.SelectedIndexChanged += new System.EventHandler(this.cbLangCommon_SelectedIndexChanged2);
            // 
            // labelSkyrimLEDefaultLang
            // 
            this.labelSkyrimLEDefaultLang.AutoSize = true;
            this.labelSkyrimLEDefaultLang.Location = new System.Drawing.Point(6, 25);
            this.labelSkyrimLEDefaultLang.Name = "labelSkyrimLEDefaultLang";
            this.labelSkyrimLEDefaultLang.Size = new System.Drawing.Size(48, 15);
            this.labelSkyrimLEDefaultLang.TabIndex = 0;
            this.labelSkyrimLEDefaultLang.Text = "&Default:";
            // 
            // cbSkyrimLEDefaultLang
            // 
            this.cbSkyrimLEDefaultLang.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSkyrimLEDefaultLang.FormattingEnabled = true;
            this.cbSkyrimLEDefaultLang.Location = new System.Drawing.Point(103, 22);
            this.cbSkyrimLEDefaultLang.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbSkyrimLEDefaultLang.Name = "cbSkyrimLEDefaultLang";
            this.cbSkyrimLEDefaultLang.Size = new System.Drawing.Size(220, 23);
            this.cbSkyrimLEDefaultLang.TabIndex = 1;
            this.cbSkyrimLEDefaultLang.SelectedIndexChanged += new System.EventHandler(this.cbLangCommon_SelectedIndexChanged);
            // 
            // groupSkyrimLEUserBsa
            // 
            this.groupSkyrimLEUserBsa.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupSkyrimLEUserBsa.Controls.Add(this.richSkyrimLEUserBsaDesc);
            this.groupSkyrimLEUserBsa.Controls.Add(this.richSkyrimLEUserBsa);
            this.groupSkyrimLEUserBsa.Controls.Add(this.btnSkyrimLEUserBsaDefault);
            this.groupSkyrimLEUserBsa.Location = new System.Drawing.Point(0, 493);
            this.groupSkyrimLEUserBsa.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupSkyrimLEUserBsa.Name = "groupSkyrimLEUserBsa";
            this.groupSkyrimLEUserBsa.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupSkyrimLEUserBsa.Size = new System.Drawing.Size(579, 232);
            this.groupSkyrimLEUserBsa.TabIndex = 3;
            this.groupSkyrimLEUserBsa.TabStop = false;
            this.groupSkyrimLEUserBsa.Text = "BSA &Mapping Rules (DLC/MOD)";
            // 
            // richSkyrimLEUserBsaDesc
            // 
            this.richSkyrimLEUserBsaDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richSkyrimLEUserBsaDesc.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richSkyrimLEUserBsaDesc.Location = new System.Drawing.Point(9, 126);
            this.richSkyrimLEUserBsaDesc.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.richSkyrimLEUserBsaDesc.Name = "richSkyrimLEUserBsaDesc";
            this.richSkyrimLEUserBsaDesc.ReadOnly = true;
            this.richSkyrimLEUserBsaDesc.Size = new System.Drawing.Size(559, 96);
            this.richSkyrimLEUserBsaDesc.TabIndex = 2;
            this.richSkyrimLEUserBsaDesc.TabStop = false;
            this.richSkyrimLEUserBsaDesc.Text = resources.GetString("richSkyrimLEUserBsaDesc.Text");
            // 
            // richSkyrimLEUserBsa
            // 
            this.richSkyrimLEUserBsa.AcceptsTab = true;
            this.richSkyrimLEUserBsa.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richSkyrimLEUserBsa.DetectUrls = false;
            this.richSkyrimLEUserBsa.Location = new System.Drawing.Point(9, 20);
            this.richSkyrimLEUserBsa.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.richSkyrimLEUserBsa.Name = "richSkyrimLEUserBsa";
            this.richSkyrimLEUserBsa.Size = new System.Drawing.Size(450, 100);
            this.richSkyrimLEUserBsa.TabIndex = 0;
            this.richSkyrimLEUserBsa.Text = "";
            this.richSkyrimLEUserBsa.WordWrap = false;
            this.richSkyrimLEUserBsa.TextChanged += new System.EventHandler(this.richSkyrimLEUserBsa_TextChanged);
            // 
            // btnSkyrimLEUserBsaDefault
            // 
            this.btnSkyrimLEUserBsaDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSkyrimLEUserBsaDefault.Location = new System.Drawing.Point(466, 20);
            this.btnSkyrimLEUserBsaDefault.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSkyrimLEUserBsaDefault.Name = "btnSkyrimLEUserBsaDefault";
            this.btnSkyrimLEUserBsaDefault.Size = new System.Drawing.Size(105, 29);
            this.btnSkyrimLEUserBsaDefault.TabIndex = 1;
            this.btnSkyrimLEUserBsaDefault.Text = "De&fault";
            this.btnSkyrimLEUserBsaDefault.UseVisualStyleBackColor = true;
            this.btnSkyrimLEUserBsaDefault.Click += new System.EventHandler(this.btnSkyrimLEUserBsaDefault_Click);
            // 
            // groupSkyrimLESysBsa
            // 
            this.groupSkyrimLESysBsa.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupSkyrimLESysBsa.Controls.Add(this.richSkyrimLESysBsaDesc);
            this.groupSkyrimLESysBsa.Controls.Add(this.richSkyrimLESysBsa);
            this.groupSkyrimLESysBsa.Controls.Add(this.btnSkyrimLESysBsaDefault);
            this.groupSkyrimLESysBsa.Location = new System.Drawing.Point(0, 253);
            this.groupSkyrimLESysBsa.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupSkyrimLESysBsa.Name = "groupSkyrimLESysBsa";
            this.groupSkyrimLESysBsa.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupSkyrimLESysBsa.Size = new System.Drawing.Size(579, 232);
            this.groupSkyrimLESysBsa.TabIndex = 2;
            this.groupSkyrimLESysBsa.TabStop = false;
            this.groupSkyrimLESysBsa.Text = "&Base Game BSAs (Skyrim.esm)";
            // 
            // richSkyrimLESysBsaDesc
            // 
            this.richSkyrimLESysBsaDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richSkyrimLESysBsaDesc.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richSkyrimLESysBsaDesc.Location = new System.Drawing.Point(9, 126);
            this.richSkyrimLESysBsaDesc.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.richSkyrimLESysBsaDesc.Name = "richSkyrimLESysBsaDesc";
            this.richSkyrimLESysBsaDesc.ReadOnly = true;
            this.richSkyrimLESysBsaDesc.Size = new System.Drawing.Size(562, 96);
            this.richSkyrimLESysBsaDesc.TabIndex = 2;
            this.richSkyrimLESysBsaDesc.TabStop = false;
            this.richSkyrimLESysBsaDesc.Text = resources.GetString("richSkyrimLESysBsaDesc.Text");
            // 
            // richSkyrimLESysBsa
            // 
            this.richSkyrimLESysBsa.AcceptsTab = true;
            this.richSkyrimLESysBsa.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richSkyrimLESysBsa.DetectUrls = false;
            this.richSkyrimLESysBsa.Location = new System.Drawing.Point(9, 20);
            this.richSkyrimLESysBsa.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.richSkyrimLESysBsa.Name = "richSkyrimLESysBsa";
            this.richSkyrimLESysBsa.Size = new System.Drawing.Size(450, 100);
            this.richSkyrimLESysBsa.TabIndex = 0;
            this.richSkyrimLESysBsa.Text = "";
            this.richSkyrimLESysBsa.WordWrap = false;
            this.richSkyrimLESysBsa.TextChanged += new System.EventHandler(this.richSkyrimLESysBsa_TextChanged);
            // 
            // btnSkyrimLESysBsaDefault
            // 
            this.btnSkyrimLESysBsaDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSkyrimLESysBsaDefault.Location = new System.Drawing.Point(466, 20);
            this.btnSkyrimLESysBsaDefault.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSkyrimLESysBsaDefault.Name = "btnSkyrimLESysBsaDefault";
            this.btnSkyrimLESysBsaDefault.Size = new System.Drawing.Size(105, 29);
            this.btnSkyrimLESysBsaDefault.TabIndex = 1;
            this.btnSkyrimLESysBsaDefault.Text = "D&efault";
            this.btnSkyrimLESysBsaDefault.UseVisualStyleBackColor = true;
            this.btnSkyrimLESysBsaDefault.Click += new System.EventHandler(this.btnSkyrimLESysBsaDefault_Click);
            // 
            // pageSkyrimSE
            // 
            this.pageSkyrimSE.Controls.Add(this.panelSkyrimSE);
            this.pageSkyrimSE.Location = new System.Drawing.Point(4, 27);
            this.pageSkyrimSE.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pageSkyrimSE.Name = "pageSkyrimSE";
            this.pageSkyrimSE.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pageSkyrimSE.Size = new System.Drawing.Size(591, 835);
            this.pageSkyrimSE.TabIndex = 2;
            this.pageSkyrimSE.Tag = "";
            this.pageSkyrimSE.Text = "Skyrim SE";
            this.pageSkyrimSE.UseVisualStyleBackColor = true;
            // 
            // panelSkyrimSE
            // 
            this.panelSkyrimSE.AutoScroll = true;
            this.panelSkyrimSE.Controls.Add(this.groupSkyrimSEInstallFolder);
            this.panelSkyrimSE.Controls.Add(this.groupSkyrimSELang);
            this.panelSkyrimSE.Controls.Add(this.groupSkyrimSEUserBsa);
            this.panelSkyrimSE.Controls.Add(this.groupSkyrimSESysBsa);
            this.panelSkyrimSE.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSkyrimSE.Location = new System.Drawing.Point(3, 4);
            this.panelSkyrimSE.Name = "panelSkyrimSE";
            this.panelSkyrimSE.Size = new System.Drawing.Size(585, 827);
            this.panelSkyrimSE.TabIndex = 0;
            // 
            // groupSkyrimSEInstallFolder
            // 
            this.groupSkyrimSEInstallFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupSkyrimSEInstallFolder.Controls.Add(this.btnSkyrimSEBrowseInstallFolder);
            this.groupSkyrimSEInstallFolder.Controls.Add(this.textSkyrimSEInstallFolder);
            this.groupSkyrimSEInstallFolder.Location = new System.Drawing.Point(0, 190);
            this.groupSkyrimSEInstallFolder.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupSkyrimSEInstallFolder.Name = "groupSkyrimSEInstallFolder";
            this.groupSkyrimSEInstallFolder.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupSkyrimSEInstallFolder.Size = new System.Drawing.Size(579, 56);
            this.groupSkyrimSEInstallFolder.TabIndex = 1;
            this.groupSkyrimSEInstallFolder.TabStop = false;
            this.groupSkyrimSEInstallFolder.Text = "&Install Folder";
            // 
            // btnSkyrimSEBrowseInstallFolder
            // 
            this.btnSkyrimSEBrowseInstallFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSkyrimSEBrowseInstallFolder.Location = new System.Drawing.Point(543, 20);
            this.btnSkyrimSEBrowseInstallFolder.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSkyrimSEBrowseInstallFolder.Name = "btnSkyrimSEBrowseInstallFolder";
            this.btnSkyrimSEBrowseInstallFolder.Size = new System.Drawing.Size(28, 29);
            this.btnSkyrimSEBrowseInstallFolder.TabIndex = 1;
            this.btnSkyrimSEBrowseInstallFolder.UseVisualStyleBackColor = true;
            this.btnSkyrimSEBrowseInstallFolder.Click += new System.EventHandler(this.btnSkyrimSEBrowseInstallFolder_Click);
            // 
            // textSkyrimSEInstallFolder
            // 
            this.textSkyrimSEInstallFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textSkyrimSEInstallFolder.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.textSkyrimSEInstallFolder.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.textSkyrimSEInstallFolder.CueBannerText = null;
            this.textSkyrimSEInstallFolder.ImageCancel = null;
            this.textSkyrimSEInstallFolder.ImageDropDown = null;
            this.textSkyrimSEInstallFolder.ImageSearch = null;
            this.textSkyrimSEInstallFolder.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.textSkyrimSEInstallFolder.Location = new System.Drawing.Point(9, 22);
            this.textSkyrimSEInstallFolder.Name = "textSkyrimSEInstallFolder";
            this.textSkyrimSEInstallFolder.Size = new System.Drawing.Size(514, 23);
            this.textSkyrimSEInstallFolder.TabIndex = 0;
            this.textSkyrimSEInstallFolder.TextChanged += new System.EventHandler(this.textSkyrimSEInstallFolder_TextChanged);
            // 
            // groupSkyrimSELang
            // 
            this.groupSkyrimSELang.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupSkyrimSELang.Controls.Add(this.btnSkyrimSESwapLang);
            this.groupSkyrimSELang.Controls.Add(this.labelSkyrimSEDefaultLangNote);
            this.groupSkyrimSELang.Controls.Add(this.labelSkyrimSEDialogueLangNote1);
            this.groupSkyrimSELang.Controls.Add(this.richSkyrimSELangDesc);
            this.groupSkyrimSELang.Controls.Add(this.labelSkyrimSEDialogueLangNote2);
            this.groupSkyrimSELang.Controls.Add(this.labelSkyrimSEDialogueLang2);
            this.groupSkyrimSELang.Controls.Add(this.cbSkyrimSEDialogueLang2);
            this.groupSkyrimSELang.Controls.Add(this.labelSkyrimSEDialogueLang1);
            this.groupSkyrimSELang.Controls.Add(this.cbSkyrimSEDialogueLang1);
            this.groupSkyrimSELang.Controls.Add(this.labelSkyrimSEDefaultLang);
            this.groupSkyrimSELang.Controls.Add(this.cbSkyrimSEDefaultLang);
            this.groupSkyrimSELang.Location = new System.Drawing.Point(0, 4);
            this.groupSkyrimSELang.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupSkyrimSELang.Name = "groupSkyrimSELang";
            this.groupSkyrimSELang.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupSkyrimSELang.Size = new System.Drawing.Size(579, 184);
            this.groupSkyrimSELang.TabIndex = 0;
            this.groupSkyrimSELang.TabStop = false;
            this.groupSkyrimSELang.Text = "&Languages";
            // 
            // btnSkyrimSESwapLang
            // 
            this.btnSkyrimSESwapLang.FlatAppearance.BorderSize = 0;
            this.btnSkyrimSESwapLang.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSkyrimSESwapLang.Image = global::LazyVoiceFinder.Properties.Resources.imgSwapItems;
            this.btnSkyrimSESwapLang.Location = new System.Drawing.Point(323, 63);
            this.btnSkyrimSESwapLang.Name = "btnSkyrimSESwapLang";
            this.btnSkyrimSESwapLang.Size = new System.Drawing.Size(11, 28);
            this.btnSkyrimSESwapLang.TabIndex = 8;
            this.btnSkyrimSESwapLang.UseVisualStyleBackColor = true;
            this.btnSkyrimSESwapLang.Click += new System.EventHandler(this.btnSkyrimSESwapLang_Click);
            // 
            // labelSkyrimSEDefaultLangNote
            // 
            this.labelSkyrimSEDefaultLangNote.AutoSize = true;
            this.labelSkyrimSEDefaultLangNote.Location = new System.Drawing.Point(336, 25);
            this.labelSkyrimSEDefaultLangNote.Name = "labelSkyrimSEDefaultLangNote";
            this.labelSkyrimSEDefaultLangNote.Size = new System.Drawing.Size(100, 15);
            this.labelSkyrimSEDefaultLangNote.TabIndex = 2;
            this.labelSkyrimSEDefaultLangNote.Text = "(Note for Default)";
            // 
            // labelSkyrimSEDialogueLangNote1
            // 
            this.labelSkyrimSEDialogueLangNote1.AutoSize = true;
            this.labelSkyrimSEDialogueLangNote1.Location = new System.Drawing.Point(336, 54);
            this.labelSkyrimSEDialogueLangNote1.Name = "labelSkyrimSEDialogueLangNote1";
            this.labelSkyrimSEDialogueLangNote1.Size = new System.Drawing.Size(118, 15);
            this.labelSkyrimSEDialogueLangNote1.TabIndex = 5;
            this.labelSkyrimSEDialogueLangNote1.Text = "(Note for Dialogue 1)";
            // 
            // richSkyrimSELangDesc
            // 
            this.richSkyrimSELangDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richSkyrimSELangDesc.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richSkyrimSELangDesc.Location = new System.Drawing.Point(9, 111);
            this.richSkyrimSELangDesc.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.richSkyrimSELangDesc.Name = "richSkyrimSELangDesc";
            this.richSkyrimSELangDesc.ReadOnly = true;
            this.richSkyrimSELangDesc.Size = new System.Drawing.Size(562, 64);
            this.richSkyrimSELangDesc.TabIndex = 10;
            this.richSkyrimSELangDesc.TabStop = false;
            this.richSkyrimSELangDesc.Text = "Languages Description";
            // 
            // labelSkyrimSEDialogueLangNote2
            // 
            this.labelSkyrimSEDialogueLangNote2.AutoSize = true;
            this.labelSkyrimSEDialogueLangNote2.Location = new System.Drawing.Point(336, 83);
            this.labelSkyrimSEDialogueLangNote2.Name = "labelSkyrimSEDialogueLangNote2";
            this.labelSkyrimSEDialogueLangNote2.Size = new System.Drawing.Size(118, 15);
            this.labelSkyrimSEDialogueLangNote2.TabIndex = 9;
            this.labelSkyrimSEDialogueLangNote2.Text = "(Note for Dialogue 2)";
            // 
            // labelSkyrimSEDialogueLang2
            // 
            this.labelSkyrimSEDialogueLang2.AutoSize = true;
            this.labelSkyrimSEDialogueLang2.Location = new System.Drawing.Point(6, 83);
            this.labelSkyrimSEDialogueLang2.Name = "labelSkyrimSEDialogueLang2";
            this.labelSkyrimSEDialogueLang2.Size = new System.Drawing.Size(66, 15);
            this.labelSkyrimSEDialogueLang2.TabIndex = 6;
            this.labelSkyrimSEDialogueLang2.Text = "Dialogue &2:";
            // 
            // cbSkyrimSEDialogueLang2
            // 
            this.cbSkyrimSEDialogueLang2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSkyrimSEDialogueLang2.FormattingEnabled = true;
            this.cbSkyrimSEDialogueLang2.Location = new System.Drawing.Point(103, 80);
            this.cbSkyrimSEDialogueLang2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbSkyrimSEDialogueLang2.Name = "cbSkyrimSEDialogueLang2";
            this.cbSkyrimSEDialogueLang2.Size = new System.Drawing.Size(220, 23);
            this.cbSkyrimSEDialogueLang2.TabIndex = 7;
            this.cbSkyrimSEDialogueLang2.SelectedIndexChanged += new System.EventHandler(this.cbLangCommon_SelectedIndexChanged2);
            // 
            // labelSkyrimSEDialogueLang1
            // 
            this.labelSkyrimSEDialogueLang1.AutoSize = true;
            this.labelSkyrimSEDialogueLang1.Location = new System.Drawing.Point(6, 54);
            this.labelSkyrimSEDialogueLang1.Name = "labelSkyrimSEDialogueLang1";
            this.labelSkyrimSEDialogueLang1.Size = new System.Drawing.Size(66, 15);
            this.labelSkyrimSEDialogueLang1.TabIndex = 3;
            this.labelSkyrimSEDialogueLang1.Text = "Dialogue &1:";
            // 
            // cbSkyrimSEDialogueLang1
            // 
            this.cbSkyrimSEDialogueLang1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSkyrimSEDialogueLang1.FormattingEnabled = true;
            this.cbSkyrimSEDialogueLang1.Location = new System.Drawing.Point(103, 51);
            this.cbSkyrimSEDialogueLang1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbSkyrimSEDialogueLang1.Name = "cbSkyrimSEDialogueLang1";
            this.cbSkyrimSEDialogueLang1.Size = new System.Drawing.Size(220, 23);
            this.cbSkyrimSEDialogueLang1.TabIndex = 4;
            this.cbSkyrimSEDialogueLang1.SelectedIndexChanged += new System.EventHandler(this.cbLangCommon_SelectedIndexChanged2);
            // 
            // labelSkyrimSEDefaultLang
            // 
            this.labelSkyrimSEDefaultLang.AutoSize = true;
            this.labelSkyrimSEDefaultLang.Location = new System.Drawing.Point(6, 25);
            this.labelSkyrimSEDefaultLang.Name = "labelSkyrimSEDefaultLang";
            this.labelSkyrimSEDefaultLang.Size = new System.Drawing.Size(48, 15);
            this.labelSkyrimSEDefaultLang.TabIndex = 0;
            this.labelSkyrimSEDefaultLang.Text = "&Default:";
            // 
            // cbSkyrimSEDefaultLang
            // 
            this.cbSkyrimSEDefaultLang.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSkyrimSEDefaultLang.FormattingEnabled = true;
            this.cbSkyrimSEDefaultLang.Location = new System.Drawing.Point(103, 22);
            this.cbSkyrimSEDefaultLang.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbSkyrimSEDefaultLang.Name = "cbSkyrimSEDefaultLang";
            this.cbSkyrimSEDefaultLang.Size = new System.Drawing.Size(220, 23);
            this.cbSkyrimSEDefaultLang.TabIndex = 1;
            this.cbSkyrimSEDefaultLang.SelectedIndexChanged += new System.EventHandler(this.cbLangCommon_SelectedIndexChanged);
            // 
            // groupSkyrimSEUserBsa
            // 
            this.groupSkyrimSEUserBsa.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupSkyrimSEUserBsa.Controls.Add(this.richSkyrimSEUserBsaDesc);
            this.groupSkyrimSEUserBsa.Controls.Add(this.richSkyrimSEUserBsa);
            this.groupSkyrimSEUserBsa.Controls.Add(this.btnSkyrimSEUserBsaDefault);
            this.groupSkyrimSEUserBsa.Location = new System.Drawing.Point(0, 493);
            this.groupSkyrimSEUserBsa.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupSkyrimSEUserBsa.Name = "groupSkyrimSEUserBsa";
            this.groupSkyrimSEUserBsa.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupSkyrimSEUserBsa.Size = new System.Drawing.Size(579, 232);
            this.groupSkyrimSEUserBsa.TabIndex = 3;
            this.groupSkyrimSEUserBsa.TabStop = false;
            this.groupSkyrimSEUserBsa.Text = "BSA &Mapping Rules (MOD)";
            // 
            // richSkyrimSEUserBsaDesc
            // 
            this.richSkyrimSEUserBsaDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richSkyrimSEUserBsaDesc.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richSkyrimSEUserBsaDesc.Location = new System.Drawing.Point(9, 126);
            this.richSkyrimSEUserBsaDesc.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.richSkyrimSEUserBsaDesc.Name = "richSkyrimSEUserBsaDesc";
            this.richSkyrimSEUserBsaDesc.ReadOnly = true;
            this.richSkyrimSEUserBsaDesc.Size = new System.Drawing.Size(559, 96);
            this.richSkyrimSEUserBsaDesc.TabIndex = 2;
            this.richSkyrimSEUserBsaDesc.TabStop = false;
            this.richSkyrimSEUserBsaDesc.Text = resources.GetString("richSkyrimSEUserBsaDesc.Text");
            // 
            // richSkyrimSEUserBsa
            // 
            this.richSkyrimSEUserBsa.AcceptsTab = true;
            this.richSkyrimSEUserBsa.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richSkyrimSEUserBsa.DetectUrls = false;
            this.richSkyrimSEUserBsa.Location = new System.Drawing.Point(9, 20);
            this.richSkyrimSEUserBsa.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.richSkyrimSEUserBsa.Name = "richSkyrimSEUserBsa";
            this.richSkyrimSEUserBsa.Size = new System.Drawing.Size(450, 100);
            this.richSkyrimSEUserBsa.TabIndex = 0;
            this.richSkyrimSEUserBsa.Text = "";
            this.richSkyrimSEUserBsa.WordWrap = false;
            this.richSkyrimSEUserBsa.TextChanged += new System.EventHandler(this.richSkyrimSEUserBsa_TextChanged);
            // 
            // btnSkyrimSEUserBsaDefault
            // 
            this.btnSkyrimSEUserBsaDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSkyrimSEUserBsaDefault.Location = new System.Drawing.Point(466, 20);
            this.btnSkyrimSEUserBsaDefault.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSkyrimSEUserBsaDefault.Name = "btnSkyrimSEUserBsaDefault";
            this.btnSkyrimSEUserBsaDefault.Size = new System.Drawing.Size(105, 29);
            this.btnSkyrimSEUserBsaDefault.TabIndex = 1;
            this.btnSkyrimSEUserBsaDefault.Text = "D&efault";
            this.btnSkyrimSEUserBsaDefault.UseVisualStyleBackColor = true;
            this.btnSkyrimSEUserBsaDefault.Click += new System.EventHandler(this.btnSkyrimSEUserBsaDefault_Click);
            // 
            // groupSkyrimSESysBsa
            // 
            this.groupSkyrimSESysBsa.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupSkyrimSESysBsa.Controls.Add(this.richSkyrimSESysBsaDesc);
            this.groupSkyrimSESysBsa.Controls.Add(this.richSkyrimSESysBsa);
            this.groupSkyrimSESysBsa.Controls.Add(this.btnSkyrimSESysBsaDefault);
            this.groupSkyrimSESysBsa.Location = new System.Drawing.Point(0, 253);
            this.groupSkyrimSESysBsa.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupSkyrimSESysBsa.Name = "groupSkyrimSESysBsa";
            this.groupSkyrimSESysBsa.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupSkyrimSESysBsa.Size = new System.Drawing.Size(579, 232);
            this.groupSkyrimSESysBsa.TabIndex = 2;
            this.groupSkyrimSESysBsa.TabStop = false;
            this.groupSkyrimSESysBsa.Text = "&Base Game BSAs (Skyrim.esm/DLC)";
            // 
            // richSkyrimSESysBsaDesc
            // 
            this.richSkyrimSESysBsaDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richSkyrimSESysBsaDesc.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richSkyrimSESysBsaDesc.Location = new System.Drawing.Point(9, 126);
            this.richSkyrimSESysBsaDesc.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.richSkyrimSESysBsaDesc.Name = "richSkyrimSESysBsaDesc";
            this.richSkyrimSESysBsaDesc.ReadOnly = true;
            this.richSkyrimSESysBsaDesc.Size = new System.Drawing.Size(562, 96);
            this.richSkyrimSESysBsaDesc.TabIndex = 2;
            this.richSkyrimSESysBsaDesc.TabStop = false;
            this.richSkyrimSESysBsaDesc.Text = resources.GetString("richSkyrimSESysBsaDesc.Text");
            // 
            // richSkyrimSESysBsa
            // 
            this.richSkyrimSESysBsa.AcceptsTab = true;
            this.richSkyrimSESysBsa.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richSkyrimSESysBsa.DetectUrls = false;
            this.richSkyrimSESysBsa.Location = new System.Drawing.Point(9, 20);
            this.richSkyrimSESysBsa.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.richSkyrimSESysBsa.Name = "richSkyrimSESysBsa";
            this.richSkyrimSESysBsa.Size = new System.Drawing.Size(450, 100);
            this.richSkyrimSESysBsa.TabIndex = 0;
            this.richSkyrimSESysBsa.Text = "";
            this.richSkyrimSESysBsa.WordWrap = false;
            this.richSkyrimSESysBsa.TextChanged += new System.EventHandler(this.richSkyrimSESysBsa_TextChanged);
            // 
            // btnSkyrimSESysBsaDefault
            // 
            this.btnSkyrimSESysBsaDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSkyrimSESysBsaDefault.Location = new System.Drawing.Point(466, 20);
            this.btnSkyrimSESysBsaDefault.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSkyrimSESysBsaDefault.Name = "btnSkyrimSESysBsaDefault";
            this.btnSkyrimSESysBsaDefault.Size = new System.Drawing.Size(105, 29);
            this.btnSkyrimSESysBsaDefault.TabIndex = 1;
            this.btnSkyrimSESysBsaDefault.Text = "&Default";
            this.btnSkyrimSESysBsaDefault.UseVisualStyleBackColor = true;
            this.btnSkyrimSESysBsaDefault.Click += new System.EventHandler(this.btnSkyrimSESysBsaDefault_Click);
            // 
            // pageFallout4
            // 
            this.pageFallout4.Controls.Add(this.panelFallout4);
            this.pageFallout4.Location = new System.Drawing.Point(4, 27);
            this.pageFallout4.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pageFallout4.Name = "pageFallout4";
            this.pageFallout4.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pageFallout4.Size = new System.Drawing.Size(591, 835);
            this.pageFallout4.TabIndex = 4;
            this.pageFallout4.Text = "Fallout 4";
            this.pageFallout4.UseVisualStyleBackColor = true;
            // 
            // panelFallout4
            // 
            this.panelFallout4.AutoScroll = true;
            this.panelFallout4.Controls.Add(this.groupFallout4InstallFolder);
            this.panelFallout4.Controls.Add(this.groupFallout4Lang);
            this.panelFallout4.Controls.Add(this.groupFallout4UserBsa);
            this.panelFallout4.Controls.Add(this.groupFallout4SysBsa);
            this.panelFallout4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelFallout4.Location = new System.Drawing.Point(3, 4);
            this.panelFallout4.Name = "panelFallout4";
            this.panelFallout4.Size = new System.Drawing.Size(585, 827);
            this.panelFallout4.TabIndex = 0;
            // 
            // groupFallout4InstallFolder
            // 
            this.groupFallout4InstallFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupFallout4InstallFolder.Controls.Add(this.btnFallout4BrowseInstallFolder);
            this.groupFallout4InstallFolder.Controls.Add(this.textFallout4InstallFolder);
            this.groupFallout4InstallFolder.Location = new System.Drawing.Point(0, 190);
            this.groupFallout4InstallFolder.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupFallout4InstallFolder.Name = "groupFallout4InstallFolder";
            this.groupFallout4InstallFolder.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupFallout4InstallFolder.Size = new System.Drawing.Size(579, 56);
            this.groupFallout4InstallFolder.TabIndex = 1;
            this.groupFallout4InstallFolder.TabStop = false;
            this.groupFallout4InstallFolder.Text = "&Install Folder";
            // 
            // btnFallout4BrowseInstallFolder
            // 
            this.btnFallout4BrowseInstallFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFallout4BrowseInstallFolder.Location = new System.Drawing.Point(543, 20);
            this.btnFallout4BrowseInstallFolder.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnFallout4BrowseInstallFolder.Name = "btnFallout4BrowseInstallFolder";
            this.btnFallout4BrowseInstallFolder.Size = new System.Drawing.Size(28, 29);
            this.btnFallout4BrowseInstallFolder.TabIndex = 1;
            this.btnFallout4BrowseInstallFolder.UseVisualStyleBackColor = true;
            this.btnFallout4BrowseInstallFolder.Click += new System.EventHandler(this.btnFallout4BrowseInstallFolder_Click);
            // 
            // textFallout4InstallFolder
            // 
            this.textFallout4InstallFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textFallout4InstallFolder.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.textFallout4InstallFolder.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.textFallout4InstallFolder.CueBannerText = null;
            this.textFallout4InstallFolder.ImageCancel = null;
            this.textFallout4InstallFolder.ImageDropDown = null;
            this.textFallout4InstallFolder.ImageSearch = null;
            this.textFallout4InstallFolder.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.textFallout4InstallFolder.Location = new System.Drawing.Point(9, 22);
            this.textFallout4InstallFolder.Name = "textFallout4InstallFolder";
            this.textFallout4InstallFolder.Size = new System.Drawing.Size(514, 23);
            this.textFallout4InstallFolder.TabIndex = 0;
            this.textFallout4InstallFolder.TextChanged += new System.EventHandler(this.textFallout4InstallFolder_TextChanged);
            // 
            // groupFallout4Lang
            // 
            this.groupFallout4Lang.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupFallout4Lang.Controls.Add(this.btnFallout4SwapLang);
            this.groupFallout4Lang.Controls.Add(this.labelFallout4DefaultLangNote);
            this.groupFallout4Lang.Controls.Add(this.labelFallout4DialogueLangNote1);
            this.groupFallout4Lang.Controls.Add(this.richFallout4LangDesc);
            this.groupFallout4Lang.Controls.Add(this.labelFallout4DialogueLangNote2);
            this.groupFallout4Lang.Controls.Add(this.labelFallout4DialogueLang2);
            this.groupFallout4Lang.Controls.Add(this.cbFallout4DialogueLang2);
            this.groupFallout4Lang.Controls.Add(this.labelFallout4DialogueLang1);
            this.groupFallout4Lang.Controls.Add(this.cbFallout4DialogueLang1);
            this.groupFallout4Lang.Controls.Add(this.labelFallout4DefaultLang);
            this.groupFallout4Lang.Controls.Add(this.cbFallout4DefaultLang);
            this.groupFallout4Lang.Location = new System.Drawing.Point(0, 4);
            this.groupFallout4Lang.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupFallout4Lang.Name = "groupFallout4Lang";
            this.groupFallout4Lang.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupFallout4Lang.Size = new System.Drawing.Size(579, 184);
            this.groupFallout4Lang.TabIndex = 0;
            this.groupFallout4Lang.TabStop = false;
            this.groupFallout4Lang.Text = "&Languages";
            // 
            // btnFallout4SwapLang
            // 
            this.btnFallout4SwapLang.FlatAppearance.BorderSize = 0;
            this.btnFallout4SwapLang.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFallout4SwapLang.Image = global::LazyVoiceFinder.Properties.Resources.imgSwapItems;
            this.btnFallout4SwapLang.Location = new System.Drawing.Point(323, 63);
            this.btnFallout4SwapLang.Name = "btnFallout4SwapLang";
            this.btnFallout4SwapLang.Size = new System.Drawing.Size(11, 28);
            this.btnFallout4SwapLang.TabIndex = 8;
            this.btnFallout4SwapLang.UseVisualStyleBackColor = true;
            this.btnFallout4SwapLang.Click += new System.EventHandler(this.btnFallout4SwapLang_Click);
            // 
            // labelFallout4DefaultLangNote
            // 
            this.labelFallout4DefaultLangNote.AutoSize = true;
            this.labelFallout4DefaultLangNote.Location = new System.Drawing.Point(336, 25);
            this.labelFallout4DefaultLangNote.Name = "labelFallout4DefaultLangNote";
            this.labelFallout4DefaultLangNote.Size = new System.Drawing.Size(100, 15);
            this.labelFallout4DefaultLangNote.TabIndex = 2;
            this.labelFallout4DefaultLangNote.Text = "(Note for Default)";
            // 
            // labelFallout4DialogueLangNote1
            // 
            this.labelFallout4DialogueLangNote1.AutoSize = true;
            this.labelFallout4DialogueLangNote1.Location = new System.Drawing.Point(336, 54);
            this.labelFallout4DialogueLangNote1.Name = "labelFallout4DialogueLangNote1";
            this.labelFallout4DialogueLangNote1.Size = new System.Drawing.Size(118, 15);
            this.labelFallout4DialogueLangNote1.TabIndex = 5;
            this.labelFallout4DialogueLangNote1.Text = "(Note for Dialogue 1)";
            // 
            // richFallout4LangDesc
            // 
            this.richFallout4LangDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richFallout4LangDesc.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richFallout4LangDesc.Location = new System.Drawing.Point(9, 111);
            this.richFallout4LangDesc.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.richFallout4LangDesc.Name = "richFallout4LangDesc";
            this.richFallout4LangDesc.ReadOnly = true;
            this.richFallout4LangDesc.Size = new System.Drawing.Size(562, 64);
            this.richFallout4LangDesc.TabIndex = 10;
            this.richFallout4LangDesc.TabStop = false;
            this.richFallout4LangDesc.Text = "Languages Description";
            // 
            // labelFallout4DialogueLangNote2
            // 
            this.labelFallout4DialogueLangNote2.AutoSize = true;
            this.labelFallout4DialogueLangNote2.Location = new System.Drawing.Point(336, 83);
            this.labelFallout4DialogueLangNote2.Name = "labelFallout4DialogueLangNote2";
            this.labelFallout4DialogueLangNote2.Size = new System.Drawing.Size(118, 15);
            this.labelFallout4DialogueLangNote2.TabIndex = 9;
            this.labelFallout4DialogueLangNote2.Text = "(Note for Dialogue 2)";
            // 
            // labelFallout4DialogueLang2
            // 
            this.labelFallout4DialogueLang2.AutoSize = true;
            this.labelFallout4DialogueLang2.Location = new System.Drawing.Point(6, 83);
            this.labelFallout4DialogueLang2.Name = "labelFallout4DialogueLang2";
            this.labelFallout4DialogueLang2.Size = new System.Drawing.Size(66, 15);
            this.labelFallout4DialogueLang2.TabIndex = 6;
            this.labelFallout4DialogueLang2.Text = "Dialogue &2:";
            // 
            // cbFallout4DialogueLang2
            // 
            this.cbFallout4DialogueLang2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFallout4DialogueLang2.FormattingEnabled = true;
            this.cbFallout4DialogueLang2.Location = new System.Drawing.Point(103, 80);
            this.cbFallout4DialogueLang2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbFallout4DialogueLang2.Name = "cbFallout4DialogueLang2";
            this.cbFallout4DialogueLang2.Size = new System.Drawing.Size(220, 23);
            this.cbFallout4DialogueLang2.TabIndex = 7;
            this.cbFallout4DialogueLang2.SelectedIndexChanged += new System.EventHandler(this.cbLangCommon_SelectedIndexChanged2);
            // 
            // labelFallout4DialogueLang1
            // 
            this.labelFallout4DialogueLang1.AutoSize = true;
            this.labelFallout4DialogueLang1.Location = new System.Drawing.Point(6, 54);
            this.labelFallout4DialogueLang1.Name = "labelFallout4DialogueLang1";
            this.labelFallout4DialogueLang1.Size = new System.Drawing.Size(66, 15);
            this.labelFallout4DialogueLang1.TabIndex = 3;
            this.labelFallout4DialogueLang1.Text = "Dialogue &1:";
            // 
            // cbFallout4DialogueLang1
            // 
            this.cbFallout4DialogueLang1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFallout4DialogueLang1.FormattingEnabled = true;
            this.cbFallout4DialogueLang1.Location = new System.Drawing.Point(103, 51);
            this.cbFallout4DialogueLang1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbFallout4DialogueLang1.Name = "cbFallout4DialogueLang1";
            this.cbFallout4DialogueLang1.Size = new System.Drawing.Size(220, 23);
            this.cbFallout4DialogueLang1.TabIndex = 4;
            this.cbFallout4DialogueLang1.SelectedIndexChanged += new System.EventHandler(this.cbLangCommon_SelectedIndexChanged2);
            // 
            // labelFallout4DefaultLang
            // 
            this.labelFallout4DefaultLang.AutoSize = true;
            this.labelFallout4DefaultLang.Location = new System.Drawing.Point(6, 25);
            this.labelFallout4DefaultLang.Name = "labelFallout4DefaultLang";
            this.labelFallout4DefaultLang.Size = new System.Drawing.Size(48, 15);
            this.labelFallout4DefaultLang.TabIndex = 0;
            this.labelFallout4DefaultLang.Text = "&Default:";
            // 
            // cbFallout4DefaultLang
            // 
            this.cbFallout4DefaultLang.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFallout4DefaultLang.FormattingEnabled = true;
            this.cbFallout4DefaultLang.Location = new System.Drawing.Point(103, 22);
            this.cbFallout4DefaultLang.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbFallout4DefaultLang.Name = "cbFallout4DefaultLang";
            this.cbFallout4DefaultLang.Size = new System.Drawing.Size(220, 23);
            this.cbFallout4DefaultLang.TabIndex = 1;
            this.cbFallout4DefaultLang.SelectedIndexChanged += new System.EventHandler(this.cbLangCommon_SelectedIndexChanged);
            // 
            // groupFallout4UserBsa
            // 
            this.groupFallout4UserBsa.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupFallout4UserBsa.Controls.Add(this.richFallout4UserBsaDesc);
            this.groupFallout4UserBsa.Controls.Add(this.richFallout4UserBsa);
            this.groupFallout4UserBsa.Controls.Add(this.btnFallout4UserBsaDefault);
            this.groupFallout4UserBsa.Location = new System.Drawing.Point(0, 493);
            this.groupFallout4UserBsa.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupFallout4UserBsa.Name = "groupFallout4UserBsa";
            this.groupFallout4UserBsa.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupFallout4UserBsa.Size = new System.Drawing.Size(579, 232);
            this.groupFallout4UserBsa.TabIndex = 3;
            this.groupFallout4UserBsa.TabStop = false;
            this.groupFallout4UserBsa.Text = "BSA &Mapping Rules (DLC/MOD)";
            // 
            // richFallout4UserBsaDesc
            // 
            this.richFallout4UserBsaDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richFallout4UserBsaDesc.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richFallout4UserBsaDesc.Location = new System.Drawing.Point(9, 126);
            this.richFallout4UserBsaDesc.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.richFallout4UserBsaDesc.Name = "richFallout4UserBsaDesc";
            this.richFallout4UserBsaDesc.ReadOnly = true;
            this.richFallout4UserBsaDesc.Size = new System.Drawing.Size(559, 96);
            this.richFallout4UserBsaDesc.TabIndex = 2;
            this.richFallout4UserBsaDesc.TabStop = false;
            this.richFallout4UserBsaDesc.Text = resources.GetString("richFallout4UserBsaDesc.Text");
            // 
            // richFallout4UserBsa
            // 
            this.richFallout4UserBsa.AcceptsTab = true;
            this.richFallout4UserBsa.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richFallout4UserBsa.DetectUrls = false;
            this.richFallout4UserBsa.Location = new System.Drawing.Point(9, 20);
            this.richFallout4UserBsa.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.richFallout4UserBsa.Name = "richFallout4UserBsa";
            this.richFallout4UserBsa.Size = new System.Drawing.Size(450, 100);
            this.richFallout4UserBsa.TabIndex = 0;
            this.richFallout4UserBsa.Text = "";
            this.richFallout4UserBsa.WordWrap = false;
            this.richFallout4UserBsa.TextChanged += new System.EventHandler(this.richFallout4UserBsa_TextChanged);
            // 
            // btnFallout4UserBsaDefault
            // 
            this.btnFallout4UserBsaDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFallout4UserBsaDefault.Location = new System.Drawing.Point(466, 20);
            this.btnFallout4UserBsaDefault.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnFallout4UserBsaDefault.Name = "btnFallout4UserBsaDefault";
            this.btnFallout4UserBsaDefault.Size = new System.Drawing.Size(105, 29);
            this.btnFallout4UserBsaDefault.TabIndex = 1;
            this.btnFallout4UserBsaDefault.Text = "D&efault";
            this.btnFallout4UserBsaDefault.UseVisualStyleBackColor = true;
            this.btnFallout4UserBsaDefault.Click += new System.EventHandler(this.btnFallout4UserBsaDefault_Click);
            // 
            // groupFallout4SysBsa
            // 
            this.groupFallout4SysBsa.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupFallout4SysBsa.Controls.Add(this.richFallout4SysBsaDesc);
            this.groupFallout4SysBsa.Controls.Add(this.richFallout4SysBsa);
            this.groupFallout4SysBsa.Controls.Add(this.btnFallout4SysBsaDefault);
            this.groupFallout4SysBsa.Location = new System.Drawing.Point(0, 253);
            this.groupFallout4SysBsa.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupFallout4SysBsa.Name = "groupFallout4SysBsa";
            this.groupFallout4SysBsa.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupFallout4SysBsa.Size = new System.Drawing.Size(579, 232);
            this.groupFallout4SysBsa.TabIndex = 2;
            this.groupFallout4SysBsa.TabStop = false;
            this.groupFallout4SysBsa.Text = "&Base Game BSAs (Fallout4.esm)";
            // 
            // richFallout4SysBsaDesc
            // 
            this.richFallout4SysBsaDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richFallout4SysBsaDesc.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richFallout4SysBsaDesc.Location = new System.Drawing.Point(9, 126);
            this.richFallout4SysBsaDesc.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.richFallout4SysBsaDesc.Name = "richFallout4SysBsaDesc";
            this.richFallout4SysBsaDesc.ReadOnly = true;
            this.richFallout4SysBsaDesc.Size = new System.Drawing.Size(562, 96);
            this.richFallout4SysBsaDesc.TabIndex = 2;
            this.richFallout4SysBsaDesc.TabStop = false;
            this.richFallout4SysBsaDesc.Text = resources.GetString("richFallout4SysBsaDesc.Text");
            // 
            // richFallout4SysBsa
            // 
            this.richFallout4SysBsa.AcceptsTab = true;
            this.richFallout4SysBsa.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richFallout4SysBsa.DetectUrls = false;
            this.richFallout4SysBsa.Location = new System.Drawing.Point(9, 20);
            this.richFallout4SysBsa.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.richFallout4SysBsa.Name = "richFallout4SysBsa";
            this.richFallout4SysBsa.Size = new System.Drawing.Size(450, 100);
            this.richFallout4SysBsa.TabIndex = 0;
            this.richFallout4SysBsa.Text = "";
            this.richFallout4SysBsa.WordWrap = false;
            this.richFallout4SysBsa.TextChanged += new System.EventHandler(this.richFallout4SysBsa_TextChanged);
            // 
            // btnFallout4SysBsaDefault
            // 
            this.btnFallout4SysBsaDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFallout4SysBsaDefault.Location = new System.Drawing.Point(466, 20);
            this.btnFallout4SysBsaDefault.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnFallout4SysBsaDefault.Name = "btnFallout4SysBsaDefault";
            this.btnFallout4SysBsaDefault.Size = new System.Drawing.Size(105, 29);
            this.btnFallout4SysBsaDefault.TabIndex = 1;
            this.btnFallout4SysBsaDefault.Text = "&Default";
            this.btnFallout4SysBsaDefault.UseVisualStyleBackColor = true;
            this.btnFallout4SysBsaDefault.Click += new System.EventHandler(this.btnFallout4SysBsaDefault_Click);
            // 
            // pageFallout76
            // 
            this.pageFallout76.Controls.Add(this.panelFallout76);
            this.pageFallout76.Location = new System.Drawing.Point(4, 27);
            this.pageFallout76.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pageFallout76.Name = "pageFallout76";
            this.pageFallout76.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pageFallout76.Size = new System.Drawing.Size(591, 835);
            this.pageFallout76.TabIndex = 8;
            this.pageFallout76.Text = "Fallout 76";
            this.pageFallout76.UseVisualStyleBackColor = true;
            // 
            // panelFallout76
            // 
            this.panelFallout76.AutoScroll = true;
            this.panelFallout76.Controls.Add(this.groupFallout76InstallFolder);
            this.panelFallout76.Controls.Add(this.groupFallout76Lang);
            this.panelFallout76.Controls.Add(this.groupFallout76UserBsa);
            this.panelFallout76.Controls.Add(this.groupFallout76SysBsa);
            this.panelFallout76.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelFallout76.Location = new System.Drawing.Point(3, 4);
            this.panelFallout76.Name = "panelFallout76";
            this.panelFallout76.Size = new System.Drawing.Size(585, 827);
            this.panelFallout76.TabIndex = 0;
            // 
            // groupFallout76InstallFolder
            // 
            this.groupFallout76InstallFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupFallout76InstallFolder.Controls.Add(this.btnFallout76BrowseInstallFolder);
            this.groupFallout76InstallFolder.Controls.Add(this.textFallout76InstallFolder);
            this.groupFallout76InstallFolder.Location = new System.Drawing.Point(0, 190);
            this.groupFallout76InstallFolder.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupFallout76InstallFolder.Name = "groupFallout76InstallFolder";
            this.groupFallout76InstallFolder.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupFallout76InstallFolder.Size = new System.Drawing.Size(579, 56);
            this.groupFallout76InstallFolder.TabIndex = 1;
            this.groupFallout76InstallFolder.TabStop = false;
            this.groupFallout76InstallFolder.Text = "&Install Folder";
            // 
            // btnFallout76BrowseInstallFolder
            // 
            this.btnFallout76BrowseInstallFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFallout76BrowseInstallFolder.Location = new System.Drawing.Point(543, 20);
            this.btnFallout76BrowseInstallFolder.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnFallout76BrowseInstallFolder.Name = "btnFallout76BrowseInstallFolder";
            this.btnFallout76BrowseInstallFolder.Size = new System.Drawing.Size(28, 29);
            this.btnFallout76BrowseInstallFolder.TabIndex = 1;
            this.btnFallout76BrowseInstallFolder.UseVisualStyleBackColor = true;
            this.btnFallout76BrowseInstallFolder.Click += new System.EventHandler(this.btnFallout76BrowseInstallFolder_Click);
            // 
            // textFallout76InstallFolder
            // 
            this.textFallout76InstallFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textFallout76InstallFolder.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.textFallout76InstallFolder.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.textFallout76InstallFolder.CueBannerText = null;
            this.textFallout76InstallFolder.ImageCancel = null;
            this.textFallout76InstallFolder.ImageDropDown = null;
            this.textFallout76InstallFolder.ImageSearch = null;
            this.textFallout76InstallFolder.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.textFallout76InstallFolder.Location = new System.Drawing.Point(9, 22);
            this.textFallout76InstallFolder.Name = "textFallout76InstallFolder";
            this.textFallout76InstallFolder.Size = new System.Drawing.Size(514, 23);
            this.textFallout76InstallFolder.TabIndex = 0;
            this.textFallout76InstallFolder.TextChanged += new System.EventHandler(this.textFallout76InstallFolder_TextChanged);
            // 
            // groupFallout76Lang
            // 
            this.groupFallout76Lang.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupFallout76Lang.Controls.Add(this.btnFallout76SwapLang);
            this.groupFallout76Lang.Controls.Add(this.labelFallout76DefaultLangNote);
            this.groupFallout76Lang.Controls.Add(this.labelFallout76DialogueLangNote1);
            this.groupFallout76Lang.Controls.Add(this.richFallout76LangDesc);
            this.groupFallout76Lang.Controls.Add(this.labelFallout76DialogueLangNote2);
            this.groupFallout76Lang.Controls.Add(this.labelFallout76DialogueLang2);
            this.groupFallout76Lang.Controls.Add(this.cbFallout76DialogueLang2);
            this.groupFallout76Lang.Controls.Add(this.labelFallout76DialogueLang1);
            this.groupFallout76Lang.Controls.Add(this.cbFallout76DialogueLang1);
            this.groupFallout76Lang.Controls.Add(this.labelFallout76DefaultLang);
            this.groupFallout76Lang.Controls.Add(this.cbFallout76DefaultLang);
            this.groupFallout76Lang.Location = new System.Drawing.Point(0, 4);
            this.groupFallout76Lang.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupFallout76Lang.Name = "groupFallout76Lang";
            this.groupFallout76Lang.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupFallout76Lang.Size = new System.Drawing.Size(579, 184);
            this.groupFallout76Lang.TabIndex = 0;
            this.groupFallout76Lang.TabStop = false;
            this.groupFallout76Lang.Text = "&Languages";
            // 
            // btnFallout76SwapLang
            // 
            this.btnFallout76SwapLang.FlatAppearance.BorderSize = 0;
            this.btnFallout76SwapLang.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFallout76SwapLang.Image = global::LazyVoiceFinder.Properties.Resources.imgSwapItems;
            this.btnFallout76SwapLang.Location = new System.Drawing.Point(323, 63);
            this.btnFallout76SwapLang.Name = "btnFallout76SwapLang";
            this.btnFallout76SwapLang.Size = new System.Drawing.Size(11, 28);
            this.btnFallout76SwapLang.TabIndex = 8;
            this.btnFallout76SwapLang.UseVisualStyleBackColor = true;
            this.btnFallout76SwapLang.Click += new System.EventHandler(this.btnFallout76SwapLang_Click);
            // 
            // labelFallout76DefaultLangNote
            // 
            this.labelFallout76DefaultLangNote.AutoSize = true;
            this.labelFallout76DefaultLangNote.Location = new System.Drawing.Point(336, 25);
            this.labelFallout76DefaultLangNote.Name = "labelFallout76DefaultLangNote";
            this.labelFallout76DefaultLangNote.Size = new System.Drawing.Size(100, 15);
            this.labelFallout76DefaultLangNote.TabIndex = 2;
            this.labelFallout76DefaultLangNote.Text = "(Note for Default)";
            // 
            // labelFallout76DialogueLangNote1
            // 
            this.labelFallout76DialogueLangNote1.AutoSize = true;
            this.labelFallout76DialogueLangNote1.Location = new System.Drawing.Point(336, 54);
            this.labelFallout76DialogueLangNote1.Name = "labelFallout76DialogueLangNote1";
            this.labelFallout76DialogueLangNote1.Size = new System.Drawing.Size(118, 15);
            this.labelFallout76DialogueLangNote1.TabIndex = 5;
            this.labelFallout76DialogueLangNote1.Text = "(Note for Dialogue 1)";
            // 
            // richFallout76LangDesc
            // 
            this.richFallout76LangDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richFallout76LangDesc.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richFallout76LangDesc.Location = new System.Drawing.Point(9, 111);
            this.richFallout76LangDesc.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.richFallout76LangDesc.Name = "richFallout76LangDesc";
            this.richFallout76LangDesc.ReadOnly = true;
            this.richFallout76LangDesc.Size = new System.Drawing.Size(562, 64);
            this.richFallout76LangDesc.TabIndex = 10;
            this.richFallout76LangDesc.TabStop = false;
            this.richFallout76LangDesc.Text = "Languages Description";
            // 
            // labelFallout76DialogueLangNote2
            // 
            this.labelFallout76DialogueLangNote2.AutoSize = true;
            this.labelFallout76DialogueLangNote2.Location = new System.Drawing.Point(336, 83);
            this.labelFallout76DialogueLangNote2.Name = "labelFallout76DialogueLangNote2";
            this.labelFallout76DialogueLangNote2.Size = new System.Drawing.Size(118, 15);
            this.labelFallout76DialogueLangNote2.TabIndex = 9;
            this.labelFallout76DialogueLangNote2.Text = "(Note for Dialogue 2)";
            // 
            // labelFallout76DialogueLang2
            // 
            this.labelFallout76DialogueLang2.AutoSize = true;
            this.labelFallout76DialogueLang2.Location = new System.Drawing.Point(6, 83);
            this.labelFallout76DialogueLang2.Name = "labelFallout76DialogueLang2";
            this.labelFallout76DialogueLang2.Size = new System.Drawing.Size(66, 15);
            this.labelFallout76DialogueLang2.TabIndex = 6;
            this.labelFallout76DialogueLang2.Text = "Dialogue &2:";
            // 
            // cbFallout76DialogueLang2
            // 
            this.cbFallout76DialogueLang2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFallout76DialogueLang2.FormattingEnabled = true;
            this.cbFallout76DialogueLang2.Location = new System.Drawing.Point(103, 80);
            this.cbFallout76DialogueLang2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbFallout76DialogueLang2.Name = "cbFallout76DialogueLang2";
            this.cbFallout76DialogueLang2.Size = new System.Drawing.Size(220, 23);
            this.cbFallout76DialogueLang2.TabIndex = 7;
            this.cbFallout76DialogueLang2.SelectedIndexChanged += new System.EventHandler(this.cbLangCommon_SelectedIndexChanged2);
            // 
            // labelFallout76DialogueLang1
            // 
            this.labelFallout76DialogueLang1.AutoSize = true;
            this.labelFallout76DialogueLang1.Location = new System.Drawing.Point(6, 54);
            this.labelFallout76DialogueLang1.Name = "labelFallout76DialogueLang1";
            this.labelFallout76DialogueLang1.Size = new System.Drawing.Size(66, 15);
            this.labelFallout76DialogueLang1.TabIndex = 3;
            this.labelFallout76DialogueLang1.Text = "Dialogue &1:";
            // 
            // cbFallout76DialogueLang1
            // 
            this.cbFallout76DialogueLang1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFallout76DialogueLang1.FormattingEnabled = true;
            this.cbFallout76DialogueLang1.Location = new System.Drawing.Point(103, 51);
            this.cbFallout76DialogueLang1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbFallout76DialogueLang1.Name = "cbFallout76DialogueLang1";
            this.cbFallout76DialogueLang1.Size = new System.Drawing.Size(220, 23);
            this.cbFallout76DialogueLang1.TabIndex = 4;
            this.cbFallout76DialogueLang1.SelectedIndexChanged += new System.EventHandler(this.cbLangCommon_SelectedIndexChanged2);
            // 
            // labelFallout76DefaultLang
            // 
            this.labelFallout76DefaultLang.AutoSize = true;
            this.labelFallout76DefaultLang.Location = new System.Drawing.Point(6, 25);
            this.labelFallout76DefaultLang.Name = "labelFallout76DefaultLang";
            this.labelFallout76DefaultLang.Size = new System.Drawing.Size(48, 15);
            this.labelFallout76DefaultLang.TabIndex = 0;
            this.labelFallout76DefaultLang.Text = "&Default:";
            // 
            // cbFallout76DefaultLang
            // 
            this.cbFallout76DefaultLang.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFallout76DefaultLang.FormattingEnabled = true;
            this.cbFallout76DefaultLang.Location = new System.Drawing.Point(103, 22);
            this.cbFallout76DefaultLang.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbFallout76DefaultLang.Name = "cbFallout76DefaultLang";
            this.cbFallout76DefaultLang.Size = new System.Drawing.Size(220, 23);
            this.cbFallout76DefaultLang.TabIndex = 1;
            this.cbFallout76DefaultLang.SelectedIndexChanged += new System.EventHandler(this.cbLangCommon_SelectedIndexChanged);
            // 
            // groupFallout76UserBsa
            // 
            this.groupFallout76UserBsa.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupFallout76UserBsa.Controls.Add(this.richFallout76UserBsaDesc);
            this.groupFallout76UserBsa.Controls.Add(this.richFallout76UserBsa);
            this.groupFallout76UserBsa.Controls.Add(this.btnFallout76UserBsaDefault);
            this.groupFallout76UserBsa.Location = new System.Drawing.Point(0, 493);
            this.groupFallout76UserBsa.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupFallout76UserBsa.Name = "groupFallout76UserBsa";
            this.groupFallout76UserBsa.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupFallout76UserBsa.Size = new System.Drawing.Size(579, 232);
            this.groupFallout76UserBsa.TabIndex = 3;
            this.groupFallout76UserBsa.TabStop = false;
            this.groupFallout76UserBsa.Text = "BSA &Mapping Rules (DLC/MOD)";
            // 
            // richFallout76UserBsaDesc
            // 
            this.richFallout76UserBsaDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richFallout76UserBsaDesc.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richFallout76UserBsaDesc.Location = new System.Drawing.Point(9, 126);
            this.richFallout76UserBsaDesc.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.richFallout76UserBsaDesc.Name = "richFallout76UserBsaDesc";
            this.richFallout76UserBsaDesc.ReadOnly = true;
            this.richFallout76UserBsaDesc.Size = new System.Drawing.Size(559, 96);
            this.richFallout76UserBsaDesc.TabIndex = 2;
            this.richFallout76UserBsaDesc.TabStop = false;
            this.richFallout76UserBsaDesc.Text = resources.GetString("richFallout76UserBsaDesc.Text");
            // 
            // richFallout76UserBsa
            // 
            this.richFallout76UserBsa.AcceptsTab = true;
            this.richFallout76UserBsa.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richFallout76UserBsa.DetectUrls = false;
            this.richFallout76UserBsa.Location = new System.Drawing.Point(9, 20);
            this.richFallout76UserBsa.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.richFallout76UserBsa.Name = "richFallout76UserBsa";
            this.richFallout76UserBsa.Size = new System.Drawing.Size(450, 100);
            this.richFallout76UserBsa.TabIndex = 0;
            this.richFallout76UserBsa.Text = "";
            this.richFallout76UserBsa.WordWrap = false;
            this.richFallout76UserBsa.TextChanged += new System.EventHandler(this.richFallout76UserBsa_TextChanged);
            // 
            // btnFallout76UserBsaDefault
            // 
            this.btnFallout76UserBsaDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFallout76UserBsaDefault.Location = new System.Drawing.Point(466, 20);
            this.btnFallout76UserBsaDefault.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnFallout76UserBsaDefault.Name = "btnFallout76UserBsaDefault";
            this.btnFallout76UserBsaDefault.Size = new System.Drawing.Size(105, 29);
            this.btnFallout76UserBsaDefault.TabIndex = 1;
            this.btnFallout76UserBsaDefault.Text = "D&efault";
            this.btnFallout76UserBsaDefault.UseVisualStyleBackColor = true;
            this.btnFallout76UserBsaDefault.Click += new System.EventHandler(this.btnFallout76UserBsaDefault_Click);
            // 
            // groupFallout76SysBsa
            // 
            this.groupFallout76SysBsa.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupFallout76SysBsa.Controls.Add(this.richFallout76SysBsaDesc);
            this.groupFallout76SysBsa.Controls.Add(this.richFallout76SysBsa);
            this.groupFallout76SysBsa.Controls.Add(this.btnFallout76SysBsaDefault);
            this.groupFallout76SysBsa.Location = new System.Drawing.Point(0, 253);
            this.groupFallout76SysBsa.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupFallout76SysBsa.Name = "groupFallout76SysBsa";
            this.groupFallout76SysBsa.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupFallout76SysBsa.Size = new System.Drawing.Size(579, 232);
            this.groupFallout76SysBsa.TabIndex = 2;
            this.groupFallout76SysBsa.TabStop = false;
            this.groupFallout76SysBsa.Text = "&Base Game BSAs (SeventySix.esm)";
            // 
            // richFallout76SysBsaDesc
            // 
            this.richFallout76SysBsaDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richFallout76SysBsaDesc.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richFallout76SysBsaDesc.Location = new System.Drawing.Point(9, 126);
            this.richFallout76SysBsaDesc.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.richFallout76SysBsaDesc.Name = "richFallout76SysBsaDesc";
            this.richFallout76SysBsaDesc.ReadOnly = true;
            this.richFallout76SysBsaDesc.Size = new System.Drawing.Size(562, 96);
            this.richFallout76SysBsaDesc.TabIndex = 2;
            this.richFallout76SysBsaDesc.TabStop = false;
            this.richFallout76SysBsaDesc.Text = resources.GetString("richFallout76SysBsaDesc.Text");
            // 
            // richFallout76SysBsa
            // 
            this.richFallout76SysBsa.AcceptsTab = true;
            this.richFallout76SysBsa.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richFallout76SysBsa.DetectUrls = false;
            this.richFallout76SysBsa.Location = new System.Drawing.Point(9, 20);
            this.richFallout76SysBsa.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.richFallout76SysBsa.Name = "richFallout76SysBsa";
            this.richFallout76SysBsa.Size = new System.Drawing.Size(450, 100);
            this.richFallout76SysBsa.TabIndex = 0;
            this.richFallout76SysBsa.Text = "";
            this.richFallout76SysBsa.WordWrap = false;
            this.richFallout76SysBsa.TextChanged += new System.EventHandler(this.richFallout76SysBsa_TextChanged);
            // 
            // btnFallout76SysBsaDefault
            // 
            this.btnFallout76SysBsaDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFallout76SysBsaDefault.Location = new System.Drawing.Point(466, 20);
            this.btnFallout76SysBsaDefault.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnFallout76SysBsaDefault.Name = "btnFallout76SysBsaDefault";
            this.btnFallout76SysBsaDefault.Size = new System.Drawing.Size(105, 29);
            this.btnFallout76SysBsaDefault.TabIndex = 1;
            this.btnFallout76SysBsaDefault.Text = "&Default";
            this.btnFallout76SysBsaDefault.UseVisualStyleBackColor = true;
            this.btnFallout76SysBsaDefault.Click += new System.EventHandler(this.btnFallout76SysBsaDefault_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(510, 875);
            this.btnOk.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(87, 29);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(605, 875);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(87, 29);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // labelOverallDescIcon
            // 
            this.labelOverallDescIcon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelOverallDescIcon.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.labelOverallDescIcon.Location = new System.Drawing.Point(5, 871);
            this.labelOverallDescIcon.Name = "labelOverallDescIcon";
            this.labelOverallDescIcon.Size = new System.Drawing.Size(20, 20);
            this.labelOverallDescIcon.TabIndex = 0;
            this.labelOverallDescIcon.Text = "    ";
            // 
            // richOverallDesc
            // 
            this.richOverallDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richOverallDesc.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richOverallDesc.Location = new System.Drawing.Point(30, 873);
            this.richOverallDesc.Name = "richOverallDesc";
            this.richOverallDesc.ReadOnly = true;
            this.richOverallDesc.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.richOverallDesc.Size = new System.Drawing.Size(469, 35);
            this.richOverallDesc.TabIndex = 1;
            this.richOverallDesc.TabStop = false;
            this.richOverallDesc.Text = "Most options are applied at the next time plugin load.";
            // 
            // OptionForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(704, 918);
            this.Controls.Add(this.richOverallDesc);
            this.Controls.Add(this.labelOverallDescIcon);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.splitContainer1);
            this.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(522, 390);
            this.Name = "OptionForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "OptionForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OptionForm_FormClosing);
            this.Load += new System.EventHandler(this.OptionForm_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.OptionPages.ResumeLayout(false);
            this.pageGeneral.ResumeLayout(false);
            this.panelGeneral.ResumeLayout(false);
            this.groupProcOptions.ResumeLayout(false);
            this.groupProcOptions.PerformLayout();
            this.groupUI.ResumeLayout(false);
            this.groupUI.PerformLayout();
            this.groupSoundEditor.ResumeLayout(false);
            this.groupSoundEditor.PerformLayout();
            this.pageOblivion.ResumeLayout(false);
            this.panelOblivion.ResumeLayout(false);
            this.groupOblivionInstallFolder.ResumeLayout(false);
            this.groupOblivionInstallFolder.PerformLayout();
            this.groupOblivionLang.ResumeLayout(false);
            this.groupOblivionLang.PerformLayout();
            this.groupOblivionUserBsa.ResumeLayout(false);
            this.groupOblivionSysBsa.ResumeLayout(false);
            this.pageFallout3.ResumeLayout(false);
            this.panelFallout3.ResumeLayout(false);
            this.groupFallout3InstallFolder.ResumeLayout(false);
            this.groupFallout3InstallFolder.PerformLayout();
            this.groupFallout3Lang.ResumeLayout(false);
            this.groupFallout3Lang.PerformLayout();
            this.groupFallout3UserBsa.ResumeLayout(false);
            this.groupFallout3SysBsa.ResumeLayout(false);
            this.pageFalloutNV.ResumeLayout(false);
            this.panelFalloutNV.ResumeLayout(false);
            this.groupFalloutNVInstallFolder.ResumeLayout(false);
            this.groupFalloutNVInstallFolder.PerformLayout();
            this.groupFalloutNVLang.ResumeLayout(false);
            this.groupFalloutNVLang.PerformLayout();
            this.groupFalloutNVUserBsa.ResumeLayout(false);
            this.groupFalloutNVSysBsa.ResumeLayout(false);
            this.pageSkyrimLE.ResumeLayout(false);
            this.panelSkyrimLE.ResumeLayout(false);
            this.groupSkyrimLEInstallFolder.ResumeLayout(false);
            this.groupSkyrimLEInstallFolder.PerformLayout();
            this.groupSkyrimLELang.ResumeLayout(false);
            this.groupSkyrimLELang.PerformLayout();
            this.groupSkyrimLEUserBsa.ResumeLayout(false);
            this.groupSkyrimLESysBsa.ResumeLayout(false);
            this.pageSkyrimSE.ResumeLayout(false);
            this.panelSkyrimSE.ResumeLayout(false);
            this.groupSkyrimSEInstallFolder.ResumeLayout(false);
            this.groupSkyrimSEInstallFolder.PerformLayout();
            this.groupSkyrimSELang.ResumeLayout(false);
            this.groupSkyrimSELang.PerformLayout();
            this.groupSkyrimSEUserBsa.ResumeLayout(false);
            this.groupSkyrimSESysBsa.ResumeLayout(false);
            this.pageFallout4.ResumeLayout(false);
            this.panelFallout4.ResumeLayout(false);
            this.groupFallout4InstallFolder.ResumeLayout(false);
            this.groupFallout4InstallFolder.PerformLayout();
            this.groupFallout4Lang.ResumeLayout(false);
            this.groupFallout4Lang.PerformLayout();
            this.groupFallout4UserBsa.ResumeLayout(false);
            this.groupFallout4SysBsa.ResumeLayout(false);
            this.pageFallout76.ResumeLayout(false);
            this.panelFallout76.ResumeLayout(false);
            this.groupFallout76InstallFolder.ResumeLayout(false);
            this.groupFallout76InstallFolder.PerformLayout();
            this.groupFallout76Lang.ResumeLayout(false);
            this.groupFallout76Lang.PerformLayout();
            this.groupFallout76UserBsa.ResumeLayout(false);
            this.groupFallout76SysBsa.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
