/*
 * Loads the options dialog's controls from the saved application settings and checks install
 * folders and BSA name-rule lists as they are edited. On load, localization runs first, then
 * InitFormData fills the page list, picks the starting page, and loads the General settings and
 * each game page's language boxes, install folder and two BSA rule lists. Each check method
 * records or clears an error for its page through SetPageError, tints the control, and calls
 * UpdateStatus, which enables OK only while no page has an error. On closing, the window size,
 * current page and last browse folder are written to the same settings section used at load.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using AlbeTix.Misc;
using NAudio;
using AlbeTix.FormEx;
using AlbeTix.Tes;

namespace LazyVoiceFinder
{
	public partial class OptionForm : Form
	{
		/// <summary>
		/// Copies AppOptions values into every control. It must run after the form's pages exist,
		/// and _allowLangEdit is set true only as its last step, so the flag stays false while the
		/// combo box selections are being set here.
		/// </summary>
		private void InitFormData()
		{
			// The runtime type name prefixes each settings key; for OptionForm this gives keys
			// such as "OptionForm_CurrentPage", the same keys OptionForm_FormClosing writes.
			string typeName = GetType().Name;

			//最後に表示していたページ
			string currentPage = _resFile.GetString(_sectionName, typeName + "_CurrentPage", PageName.General);
			// Defaults to an empty string when nothing has been saved; the field is written back
			// on close.
			_lastBrowseFolder = _resFile.GetString(_sectionName, typeName + "_LastBrowseFolder", "");

			// m_initialPage takes priority over the saved page: General forces the General page,
			// and GameSpecific picks the page of the active game mode. Any other value keeps the
			// page read from settings.
			if(m_initialPage == InitialPage.General) {
				currentPage = PageName.General;
			} else if(m_initialPage == InitialPage.GameSpecific) {
				// With no game mode selected there is no game page to choose, so the Oblivion page
				// is used instead.
				if(AppOptions.gameMode == AppGameMode.None) {
					currentPage = PageName.Oblivion;
				} else {
					// The page name is "page" followed by the mode's KeyName, so the result only
					// works if that matches a page name CurrentPage accepts.
					currentPage = "page" + AppOptions.gameMode.KeyName;
				}
			}

			//ページ名リストボックスを作る
			foreach(TabPage tabPage in OptionPages.TabPages) {
				// One list entry per tab page, in tab order; each entry keeps its TabPage so
				// lbPages_SelectedIndexChanged can switch to it.
				lbPages.Items.Add(new PageListItem(tabPage));
			}

			// Assigned only after the list box holds every page.
			CurrentPage = currentPage;

			labelOverallDescIcon.Image = AppFormat.ToolBmp_Info;

			//---------------------------------------
			// General
			//---------------------------------------
			//UI言語
			_preUILang = AppOptions.uiLanguage;
			// The UI language box lists whatever languages Trns reports; _preUILang keeps the
			// value in effect before editing.
			foreach(string s in Trns.GetLanguageList()) {
				cbUILang.Items.Add(s);
			}
			// FindString returns -1 when no item starts with the saved name, and Math.Max turns
			// that into 0. For example, a saved name missing from the list selects the first
			// language.
			int idxUILang = cbUILang.FindString(AppOptions.uiLanguage);
			cbUILang.SelectedIndex = Math.Max(0, idxUILang);
			BxComboBoxExtender.AdjustDropDownWidth(cbUILang);

			//サウンドエディタのパス
			textSoundEditorPath.Text = AppOptions.soundEditorPath;
			// The Audacity shortcut button is enabled only when the helper returns a non-empty
			// executable path.
			btnSetAudacityPath.Enabled = BxAudacityUtil.GetExePath().Length > 0;

			//重複ボイスファイルの後yだけを有効にする
			chkOverrideDupVoiceFiles.Checked = AppOptions.overrideDupVoiceFiles;
			//MasterRecordの読み込み
			chkReadMasterRecords.Checked = AppOptions.readMasterRecords;
			//台詞情報を参照しない場合のボイスファイルのパス情報
			chkReadVoicePathMasterRecords.Checked = AppOptions.readVoicePathMasterRecords;
			//セリフなし項目を非表示にする
			chkShowDialoguesWithoutVoice.Checked = AppOptions.showDialoguesWithoutVoice;
			//ボイスなし項目を非表示にする
			chkShowVoicesWithoutDialogue.Checked = AppOptions.showVoicesWithoutDialogue;
			//Dataフォルダのルースフォルダをスキャンしない
			chkIgnoreLooseVoiceFilesInDataFolder.Checked = AppOptions.ignoreLooseVoiceFilesInDataFolder;

			//編集ファイルをコピーする際にそのファイルのメッセージを含むファイル名にする
			chkRenameEditFileWithText.Checked = AppOptions.renameEditFileWithText;
			//ボイスファイルを展開する際にそのファイルのメッセージを含むファイル名にする
			chkRenameExtractedFileWithText.Checked = AppOptions.renameExtractedFileWithText;

			//---------------------------------------
			// Oblivion
			//---------------------------------------
			var pageName = PageName.Oblivion;

			//言語(Language)
			SetupGameLangComboBox(cbOblivionDefaultLang, AppOptions.gameModeOblivion.GameLang, AppOptions.gameModeOblivion.LangItem, AppOptions.gameModeOblivion.CustomLangItem);

			// Both dialogue boxes are filled from the same GameLang as the default box; only the
			// second passes allowNoneLang = true.
			SetupGameLangComboBox(cbOblivionDialogueLang1, AppOptions.gameModeOblivion.GameLang, AppOptions.gameModeOblivion.DialogueLangItem1, AppOptions.gameModeOblivion.CustomDialogueLangItem1);
			SetupGameLangComboBox(cbOblivionDialogueLang2, AppOptions.gameModeOblivion.GameLang, AppOptions.gameModeOblivion.DialogueLangItem2, AppOptions.gameModeOblivion.CustomDialogueLangItem2, true);

			//いまのところユーザが変更する出るにはない
			cbOblivionDialogueLang1.Enabled = false;
			cbOblivionDialogueLang2.Enabled = false;

			//インストールパス
			//デフォルトパスを求める
			string defaultPath = AppOptions.gameModeOblivion.TesEnv.GetDefaultInstallFolder();
			// The cue banner shows the detected default folder, or a translated "Not Installed"
			// when none is found. The box text itself holds only the override folder, and
			// CheckInstallFolderInput accepts an empty box.
			BxTextBoxExtender.SetCueBannerText(
				textOblivionInstallFolder,
				string.IsNullOrEmpty(defaultPath) ? Trns.Get("$Msg.NotInstalled,Not Installed") : defaultPath
			);
			//現在設定しているオーバーライドパス
			textOblivionInstallFolder.Text = AppOptions.gameModeOblivion.TesEnv.GetForceInstallFolder();

			//システムBSAの名前ルール
			richOblivionSysBsa.LanguageOption = RichTextBoxLanguageOptions.UIFonts;
			// Rules are joined one per line with CR+LF, the same separator the check and parse
			// methods split on.
			richOblivionSysBsa.Text = string.Join("\r\n", AppOptions.gameModeOblivion.TesEnv.GetSysBsaNameRules());
			// Checked at once, so stored rules that fail show the error colour and keep OK
			// disabled from the moment the form opens.
			CheckSysBsaNameRulesInput(pageName, AppOptions.gameModeOblivion.TesEnv, richOblivionSysBsa);
			//ユーザーBSAの名前ルール
			richOblivionUserBsa.Text = string.Join("\r\n", AppOptions.gameModeOblivion.TesEnv.GetUserBsaNameRules());
			// Both rule lists go through the same error bookkeeping, so either one failing is
			// enough to disable OK.
			CheckUserBsaNameRulesInput(pageName, AppOptions.gameModeOblivion.TesEnv, richOblivionUserBsa);

			//---------------------------------------
			// Fallout3
			//---------------------------------------
			pageName = PageName.Fallout3;

			//言語(Language)
			SetupGameLangComboBox(cbFallout3DefaultLang, AppOptions.gameModeFO3.GameLang, AppOptions.gameModeFO3.LangItem, AppOptions.gameModeFO3.CustomLangItem);

			// Same setup as the Oblivion page, using the Fallout 3 game mode's language items and
			// environment.
			SetupGameLangComboBox(cbFallout3DialogueLang1, AppOptions.gameModeFO3.GameLang, AppOptions.gameModeFO3.DialogueLangItem1, AppOptions.gameModeFO3.CustomDialogueLangItem1);
			SetupGameLangComboBox(cbFallout3DialogueLang2, AppOptions.gameModeFO3.GameLang, AppOptions.gameModeFO3.DialogueLangItem2, AppOptions.gameModeFO3.CustomDialogueLangItem2, true);

			//いまのところユーザが変更する出るにはない
			cbFallout3DialogueLang1.Enabled = false;
			cbFallout3DialogueLang2.Enabled = false;

			//インストールパス
			//デフォルトパスを求める
			defaultPath = AppOptions.gameModeFO3.TesEnv.GetDefaultInstallFolder();
			BxTextBoxExtender.SetCueBannerText(
				textFallout3InstallFolder,
				string.IsNullOrEmpty(defaultPath) ? Trns.Get("$Msg.NotInstalled,Not Installed") : defaultPath
			);
			//現在設定しているオーバーライドパス
			textFallout3InstallFolder.Text = AppOptions.gameModeFO3.TesEnv.GetForceInstallFolder();

			//システムBSAの名前ルール
			richFallout3SysBsa.Text = string.Join("\r\n", AppOptions.gameModeFO3.TesEnv.GetSysBsaNameRules());
			// pageName was switched to the Fallout 3 page above, so errors from these checks are
			// recorded against that page.
			CheckSysBsaNameRulesInput(pageName, AppOptions.gameModeFO3.TesEnv, richFallout3SysBsa);
			//ユーザーBSAの名前ルール
			richFallout3UserBsa.Text = string.Join("\r\n", AppOptions.gameModeFO3.TesEnv.GetUserBsaNameRules());
			CheckUserBsaNameRulesInput(pageName, AppOptions.gameModeFO3.TesEnv, richFallout3UserBsa);

			//---------------------------------------
			// FalloutNV
			//---------------------------------------
			pageName = PageName.FalloutNV;

			//言語(Language)
			SetupGameLangComboBox(cbFalloutNVDefaultLang, AppOptions.gameModeFONV.GameLang, AppOptions.gameModeFONV.LangItem, AppOptions.gameModeFONV.CustomLangItem);

			// Same pattern as the previous games, using the Fallout NV game mode's options.
			SetupGameLangComboBox(cbFalloutNVDialogueLang1, AppOptions.gameModeFONV.GameLang, AppOptions.gameModeFONV.DialogueLangItem1, AppOptions.gameModeFONV.CustomDialogueLangItem1);
			SetupGameLangComboBox(cbFalloutNVDialogueLang2, AppOptions.gameModeFONV.GameLang, AppOptions.gameModeFONV.DialogueLangItem2, AppOptions.gameModeFONV.CustomDialogueLangItem2, true);

			//いまのところユーザが変更する出るにはない
			cbFalloutNVDialogueLang1.Enabled = false;
			cbFalloutNVDialogueLang2.Enabled = false;

			//インストールパス
			//デフォルトパスを求める
			defaultPath = AppOptions.gameModeFONV.TesEnv.GetDefaultInstallFolder();
			BxTextBoxExtender.SetCueBannerText(
				textFalloutNVInstallFolder,
				string.IsNullOrEmpty(defaultPath) ? Trns.Get("$Msg.NotInstalled,Not Installed") : defaultPath
			);
			//現在設定しているオーバーライドパス
			textFalloutNVInstallFolder.Text = AppOptions.gameModeFONV.TesEnv.GetForceInstallFolder();

			//システムBSAの名前ルール
			richFalloutNVSysBsa.Text = string.Join("\r\n", AppOptions.gameModeFONV.TesEnv.GetSysBsaNameRules());
			// Errors here are recorded against the Fallout NV page through pageName.
			CheckSysBsaNameRulesInput(pageName, AppOptions.gameModeFONV.TesEnv, richFalloutNVSysBsa);
			//ユーザーBSAの名前ルール
			richFalloutNVUserBsa.Text = string.Join("\r\n", AppOptions.gameModeFONV.TesEnv.GetUserBsaNameRules());
			CheckUserBsaNameRulesInput(pageName, AppOptions.gameModeFONV.TesEnv, richFalloutNVUserBsa);

			//---------------------------------------
			// SkyrimLE
			//---------------------------------------
			pageName = PageName.SkyrimLE;

			//言語(Language)
			SetupGameLangComboBox(cbSkyrimLEDefaultLang, AppOptions.gameModeLE.GameLang, AppOptions.gameModeLE.LangItem, AppOptions.gameModeLE.CustomLangItem);

			// Unlike the Oblivion, Fallout 3 and Fallout NV pages, the Skyrim LE dialogue language
			// boxes are not disabled afterwards.
			SetupGameLangComboBox(cbSkyrimLEDialogueLang1, AppOptions.gameModeLE.GameLang, AppOptions.gameModeLE.DialogueLangItem1, AppOptions.gameModeLE.CustomDialogueLangItem1);
			SetupGameLangComboBox(cbSkyrimLEDialogueLang2, AppOptions.gameModeLE.GameLang, AppOptions.gameModeLE.DialogueLangItem2, AppOptions.gameModeLE.CustomDialogueLangItem2, true);

			//インストールパス
			//デフォルトパスを求める
			defaultPath = AppOptions.gameModeLE.TesEnv.GetDefaultInstallFolder();
			BxTextBoxExtender.SetCueBannerText(
				textSkyrimLEInstallFolder,
				string.IsNullOrEmpty(defaultPath) ? Trns.Get("$Msg.NotInstalled,Not Installed") : defaultPath
			);
			//現在設定しているオーバーライドパス
			textSkyrimLEInstallFolder.Text = AppOptions.gameModeLE.TesEnv.GetForceInstallFolder();

			//システムBSAの名前ルール
			richSkyrimLESysBsa.Text = string.Join("\r\n", AppOptions.gameModeLE.TesEnv.GetSysBsaNameRules());
			// The rule text is checked as soon as it is loaded, as on every game page.
			CheckSysBsaNameRulesInput(pageName, AppOptions.gameModeLE.TesEnv, richSkyrimLESysBsa);
			//ユーザーBSAの名前ルール
			richSkyrimLEUserBsa.Text = string.Join("\r\n", AppOptions.gameModeLE.TesEnv.GetUserBsaNameRules());
			CheckUserBsaNameRulesInput(pageName, AppOptions.gameModeLE.TesEnv, richSkyrimLEUserBsa);

			//---------------------------------------
			// SkyrimSE
			//---------------------------------------
			pageName = PageName.SkyrimSE;

			//言語(Language)
			SetupGameLangComboBox(cbSkyrimSEDefaultLang, AppOptions.gameModeSE.GameLang, AppOptions.gameModeSE.LangItem, AppOptions.gameModeSE.CustomLangItem);

			// Skyrim SE also leaves both dialogue language boxes enabled.
			SetupGameLangComboBox(cbSkyrimSEDialogueLang1, AppOptions.gameModeSE.GameLang, AppOptions.gameModeSE.DialogueLangItem1, AppOptions.gameModeSE.CustomDialogueLangItem1);
			SetupGameLangComboBox(cbSkyrimSEDialogueLang2, AppOptions.gameModeSE.GameLang, AppOptions.gameModeSE.DialogueLangItem2, AppOptions.gameModeSE.CustomDialogueLangItem2, true);

			//インストールパス
			//デフォルトパスを求める
			defaultPath = AppOptions.gameModeSE.TesEnv.GetDefaultInstallFolder();
			BxTextBoxExtender.SetCueBannerText(
				textSkyrimSEInstallFolder,
				string.IsNullOrEmpty(defaultPath) ? Trns.Get("$Msg.NotInstalled,Not Installed") : defaultPath
			);
			//現在設定しているオーバーライドパス
			textSkyrimSEInstallFolder.Text = AppOptions.gameModeSE.TesEnv.GetForceInstallFolder();

			//システムBSAの名前ルール
			richSkyrimSESysBsa.Text = string.Join("\r\n", AppOptions.gameModeSE.TesEnv.GetSysBsaNameRules());
			CheckSysBsaNameRulesInput(pageName, AppOptions.gameModeSE.TesEnv, richSkyrimSESysBsa);
			//ユーザーBSAの名前ルール
			richSkyrimSEUserBsa.Text = string.Join("\r\n", AppOptions.gameModeSE.TesEnv.GetUserBsaNameRules());
			CheckUserBsaNameRulesInput(pageName, AppOptions.gameModeSE.TesEnv, richSkyrimSEUserBsa);

			//---------------------------------------
			// Fallout4
			//---------------------------------------
			pageName = PageName.Fallout4;

			//言語(Language)
			SetupGameLangComboBox(cbFallout4DefaultLang, AppOptions.gameModeFO4.GameLang, AppOptions.gameModeFO4.LangItem, AppOptions.gameModeFO4.CustomLangItem);

			// Fallout 4 also leaves both dialogue language boxes enabled.
			SetupGameLangComboBox(cbFallout4DialogueLang1, AppOptions.gameModeFO4.GameLang, AppOptions.gameModeFO4.DialogueLangItem1, AppOptions.gameModeFO4.CustomDialogueLangItem1);
			SetupGameLangComboBox(cbFallout4DialogueLang2, AppOptions.gameModeFO4.GameLang, AppOptions.gameModeFO4.DialogueLangItem2, AppOptions.gameModeFO4.CustomDialogueLangItem2, true);

			//インストールパス
			//デフォルトパスを求める
			defaultPath = AppOptions.gameModeFO4.TesEnv.GetDefaultInstallFolder();
			BxTextBoxExtender.SetCueBannerText(
				textFallout4InstallFolder,
				string.IsNullOrEmpty(defaultPath) ? Trns.Get("$Msg.NotInstalled,Not Installed") : defaultPath
			);
			//現在設定しているオーバーライドパス
			textFallout4InstallFolder.Text = AppOptions.gameModeFO4.TesEnv.GetForceInstallFolder();

			//システムBSAの名前ルール
			richFallout4SysBsa.Text = string.Join("\r\n", AppOptions.gameModeFO4.TesEnv.GetSysBsaNameRules());
			CheckSysBsaNameRulesInput(pageName, AppOptions.gameModeFO4.TesEnv, richFallout4SysBsa);
			//ユーザーBSAの名前ルール
			richFallout4UserBsa.Text = string.Join("\r\n", AppOptions.gameModeFO4.TesEnv.GetUserBsaNameRules());
			CheckUserBsaNameRulesInput(pageName, AppOptions.gameModeFO4.TesEnv, richFallout4UserBsa);

			//---------------------------------------
			// Fallout76
			//---------------------------------------
			pageName = PageName.Fallout76;

			//言語(Language)
			SetupGameLangComboBox(cbFallout76DefaultLang, AppOptions.gameModeFO76.GameLang, AppOptions.gameModeFO76.LangItem, AppOptions.gameModeFO76.CustomLangItem);

			// Fallout 76 follows the same pattern as Fallout 4, with its dialogue boxes left
			// enabled.
			SetupGameLangComboBox(cbFallout76DialogueLang1, AppOptions.gameModeFO76.GameLang, AppOptions.gameModeFO76.DialogueLangItem1, AppOptions.gameModeFO76.CustomDialogueLangItem1);
			SetupGameLangComboBox(cbFallout76DialogueLang2, AppOptions.gameModeFO76.GameLang, AppOptions.gameModeFO76.DialogueLangItem2, AppOptions.gameModeFO76.CustomDialogueLangItem2, true);

			//インストールパス
			//デフォルトパスを求める
			defaultPath = AppOptions.gameModeFO76.TesEnv.GetDefaultInstallFolder();
			BxTextBoxExtender.SetCueBannerText(
				textFallout76InstallFolder,
				string.IsNullOrEmpty(defaultPath) ? Trns.Get("$Msg.NotInstalled,Not Installed") : defaultPath
			);
			//現在設定しているオーバーライドパス
			textFallout76InstallFolder.Text = AppOptions.gameModeFO76.TesEnv.GetForceInstallFolder();

			//システムBSAの名前ルール
			richFallout76SysBsa.Text = string.Join("\r\n", AppOptions.gameModeFO76.TesEnv.GetSysBsaNameRules());
			CheckSysBsaNameRulesInput(pageName, AppOptions.gameModeFO76.TesEnv, richFallout76SysBsa);
			//ユーザーBSAの名前ルール
			richFallout76UserBsa.Text = string.Join("\r\n", AppOptions.gameModeFO76.TesEnv.GetUserBsaNameRules());
			CheckUserBsaNameRulesInput(pageName, AppOptions.gameModeFO76.TesEnv, richFallout76UserBsa);
			// Set only after every combo box has its items and selection.
			_allowLangEdit = true;
		}

		/// <summary>
		/// OK stays enabled only while the error count across all pages is zero, so one bad field
		/// on any page disables it.
		/// </summary>
		private void UpdateStatus()
		{
			btnOk.Enabled = GetPageErrorCountAll() == 0;
		}


		/// <summary>
		/// An empty box counts as valid; otherwise the folder must pass the environment's own
		/// check. A null message clears this control's error on the page.
		/// </summary>
		private void CheckInstallFolderInput(string pageName, TesEnvironment tesEnv, TextBox textBox)
		{
			bool isFolderExist = ((textBox.Text.Length == 0) || tesEnv.IsValidInstallFolder(textBox.Text));
			SetPageError(pageName, textBox, !isFolderExist ? Trns.Get("$OptionForm.Msg.WrongPath,Wrong path.") : null);
			textBox.BackColor = !isFolderExist ? AppFormat.Text_ErrBackColor : SystemColors.Window;
			UpdateStatus();
		}

		/// <summary>
		/// The dialog starts in the typed folder only if it is non-empty, rooted and exists.
		/// Otherwise it starts in the environment's install folder. For example, typing
		/// "Games\Oblivion" (not rooted) falls back to that folder.
		/// </summary>
		private void BrowseInstallFolder(string pageName, TesEnvironment tesEnv, TextBox textBox)
		{
			string initialDir = textBox.Text.Trim();
			if(initialDir.Length == 0 || BxPath.IsPathRooted(initialDir) == false || Directory.Exists(initialDir) == false) {
				initialDir = tesEnv.GetInstallFolder();
			}

			FolderBrowserDialog dialog = new FolderBrowserDialog();
			dialog.Description = Trns.Get("$MainForm.SelectInstallFolderDialogDesc,Select game installation folder.");
			dialog.RootFolder = Environment.SpecialFolder.MyComputer;
			dialog.SelectedPath = initialDir;
			dialog.ShowNewFolderButton = false;

			// Cancelling leaves the text box unchanged; on OK the chosen path replaces the text
			// and the box gets focus.
			if(dialog.ShowDialog(this) == DialogResult.OK) {
				textBox.Text = dialog.SelectedPath;
				textBox.Focus();
			}
		}

		/// <summary>
		/// Rich text boxes use CR+LF, so CR+LF is turned into LF before splitting, and empty lines
		/// are dropped. For example "a.bsa\r\n\r\nb.bsa" gives two rules. An empty box skips the
		/// environment check and counts as valid. Lines of spaces are kept and passed to the check
		/// as they are.
		/// </summary>
		private void CheckSysBsaNameRulesInput(string pageName, TesEnvironment tesEnv, RichTextBoxEx richBox)
		{
			bool isValid = true;
			//TextのNewLineはCR+LF
			string[] inputRaw = richBox.Text.Replace("\r\n", "\n").Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
			if((inputRaw != null) && (inputRaw.Length != 0)) {
				isValid = tesEnv.CheckSysBsaNameRules(inputRaw.ToList());
			}

			SetPageError(pageName, richBox, !isValid ? Trns.Get("$OptionForm.Msg.WrongBsaList,Wrong BSA list.") : null);
			richBox.BackColor = !isValid ? AppFormat.Text_ErrBackColor : SystemColors.Window;
			UpdateStatus();
		}

		/// <summary>
		/// Same steps as the system rule check, but validated with CheckUserBsaNameRules; the same
		/// error message is used for both lists.
		/// </summary>
		private void CheckUserBsaNameRulesInput(string pageName, TesEnvironment tesEnv, RichTextBoxEx richBox)
		{
			bool isValid = true;
			//TextのNewLineはCR+LF
			string[] inputRaw = richBox.Text.Replace("\r\n", "\n").Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
			if((inputRaw != null) && (inputRaw.Length != 0)) {
				isValid = tesEnv.CheckUserBsaNameRules(inputRaw.ToList());
			}
			SetPageError(pageName, richBox, !isValid ? Trns.Get("$OptionForm.Msg.WrongBsaList,Wrong BSA list.") : null);
			richBox.BackColor = !isValid ? AppFormat.Text_ErrBackColor : SystemColors.Window;
			UpdateStatus();
		}

		/// <summary>
		/// Unlike the check methods, this trims each line and drops lines that are blank after
		/// trimming. For example, "  a.bsa \r\n   \r\nb.bsa" gives ["a.bsa", "b.bsa"]. An empty box
		/// gives an empty list, never null.
		/// </summary>
		private List<string> ParseBsaNameRulesInput(RichTextBoxEx richBox)
		{
			List<string> ret = new List<string>();

			string[] inputRaw = richBox.Text.Replace("\r\n", "\n").Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
			if((inputRaw != null) && (inputRaw.Length != 0)) {
				ret.AddRange(inputRaw.Where((item) => (item.Trim().Length > 0)).Select((item) => item.Trim()));
			}

			return ret;
		}

		/// <summary>
		/// Items are the game's language items, with a None choice when allowNoneLang is true,
		/// followed by the custom item.
		/// </summary>
		private void SetupGameLangComboBox(ComboBox cb, TesGameLang gameLang, TesGameLangItem langItem, TesGameLangItem customLang, bool allowNoneLang = false)
		{
			cb.Items.AddRange(gameLang.GetLangItems(allowNoneLang).ToArray());
			// The custom language entry always goes last, after the built-in items, so index 0 is
			// always a built-in language, or "(None)" where that is allowed (Dialogue 2).
			cb.Items.Add(customLang);

			// The stored item is found by its display text using FindString's prefix match. If
			// nothing matches, idx is -1 and the first item is selected.
			int idx = cb.FindString(langItem.ToString());
			cb.SelectedIndex = Math.Max(0, idx);
			BxComboBoxExtender.AdjustDropDownWidth(cb);
		}

		/// <summary>
		/// Localization runs before InitFormData, so text set during data loading, such as the cue
		/// banners, is not overwritten by DoLocalize.
		/// </summary>
		private void OptionForm_Load(object sender, EventArgs e)
		{
			DoLocalize();
			InitFormData();
		}

		/// <summary>
		/// Saves window size, current page and last browse folder under type-name-prefixed keys,
		/// matching the keys InitFormData reads for the page and folder.
		/// </summary>
		private void OptionForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			string typeName = GetType().Name;
			_resFile.Write(_sectionName, typeName + "_WinWidth", Size.Width);
			_resFile.Write(_sectionName, typeName + "_WinHeight", Size.Height);
			_resFile.Write(_sectionName, typeName + "_CurrentPage", CurrentPage);
			_resFile.Write(_sectionName, typeName + "_LastBrowseFolder", _lastBrowseFolder);
		}

		/// <summary>
		/// A SelectedIndex of -1 (no selection) is ignored, so the shown page and title stay as
		/// they were.
		/// </summary>
		private void lbPages_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(lbPages.SelectedIndex >= 0) {
				PageListItem listItem = (PageListItem)lbPages.SelectedItem;
				OptionPages.SelectPage(listItem.TabPage);
				lbPages.Select();		//タブを閉じたときに30秒くらい待たされるのでフォーカスを取っておく

				// The title becomes the translated "Settings", a dash, and the selected page's
				// list text.
				this.Text = Trns.Get("$OptionForm.Title,Settings") + " - " + listItem.Text;

				//現在のページのスクロール位置をホームにする
				panelGeneral.AutoScrollPosition = new Point(0, 0);
				// Every game panel is scrolled back to the top, not just the selected one, so any
				// page the user switches to opens at its top.
				panelOblivion.AutoScrollPosition = new Point(0, 0);
				panelFallout3.AutoScrollPosition = new Point(0, 0);
				panelFalloutNV.AutoScrollPosition = new Point(0, 0);
				panelSkyrimLE.AutoScrollPosition = new Point(0, 0);
				panelSkyrimSE.AutoScrollPosition = new Point(0, 0);
				panelFallout4.AutoScrollPosition = new Point(0, 0);
				panelFallout76.AutoScrollPosition = new Point(0, 0);
			}
		}
	}
}
