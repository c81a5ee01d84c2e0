/*
 * Event handlers for the options dialog that validate input while the user edits and write the
 * settings into the shared static AppOptions when OK is pressed. Text-changed handlers pass each
 * game page's controls, with that game's TesEnv and PageName, to shared check helpers that record
 * errors per page. The page list is owner-drawn and shows an error icon next to pages with errors.
 * The language combo boxes share one selection handler that can open an editor for the custom
 * entry kept in the last slot. The _allowLangEdit flag stops that editor from opening while the
 * code itself is replacing items or selections.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AlbeTix.Tes;
using AlbeTix.Misc;

namespace LazyVoiceFinder {
public partial class OptionForm : Form {
    /// <summary>
    /// Copies the controls' current values into AppOptions, one game after another in a fixed
    /// pattern, then closes the form with OK. No input is re-validated here. Each value is written
    /// directly into AppOptions, so nothing is rolled back if a later line throws.
    /// </summary>
    private void btnOk_Click(object sender, EventArgs e) {
        // The cast yields null when nothing is selected. Otherwise it yields the selected language
        // name, which is compared with _preUILang further down.
        AppOptions.uiLanguage            = (string)cbUILang.SelectedItem;
        // The trimmed text is stored, and an empty string is a valid value.
        // textSoundEditorPath_TextChanged raises no error when the text is empty.
        AppOptions.soundEditorPath       = textSoundEditorPath.Text.Trim();
        AppOptions.overrideDupVoiceFiles = chkOverrideDupVoiceFiles.Checked;
        AppOptions.readMasterRecords     = chkReadMasterRecords.Checked;
        AppOptions.readVoicePathMasterRecords = chkReadVoicePathMasterRecords.Checked;
        AppOptions.showDialoguesWithoutVoice  = chkShowDialoguesWithoutVoice.Checked;
        AppOptions.showVoicesWithoutDialogue  = chkShowVoicesWithoutDialogue.Checked;
        AppOptions.ignoreLooseVoiceFilesInDataFolder = chkIgnoreLooseVoiceFilesInDataFolder.Checked;
        AppOptions.renameEditFileWithText     = chkRenameEditFileWithText.Checked;
        AppOptions.renameExtractedFileWithText = chkRenameExtractedFileWithText.Checked;

        // Per game, the code stores three things. First come the three selected language items.
        // Next come the trimmed forced install folder and both BSA name rule lists, parsed from
        // the rich text boxes by ParseBsaNameRulesInput. Last come the custom items.
        AppOptions.gameModeOblivion.LangItem = (TesGameLangItem)cbOblivionDefaultLang.SelectedItem;
        AppOptions.gameModeOblivion.DialogueLangItem1 = (TesGameLangItem)cbOblivionDialogueLang1.SelectedItem;
        AppOptions.gameModeOblivion.DialogueLangItem2 = (TesGameLangItem)cbOblivionDialogueLang2.SelectedItem;
        AppOptions.gameModeOblivion.TesEnv.SetForceInstallFolder(textOblivionInstallFolder.Text.Trim());
        AppOptions.gameModeOblivion.TesEnv.SetSysBsaNameRules(ParseBsaNameRulesInput(richOblivionSysBsa));
        AppOptions.gameModeOblivion.TesEnv.SetUserBsaNameRules(ParseBsaNameRulesInput(richOblivionUserBsa));
        // The custom item always sits in the last slot of each combo box. It is saved whether or
        // not it is selected, so edits made in the custom editor are kept even after the user
        // picks a built-in language.
        AppOptions.gameModeOblivion.CustomLangItem = (TesGameLangItem)cbOblivionDefaultLang.Items[cbOblivionDefaultLang.Items.Count-1];
        AppOptions.gameModeOblivion.CustomDialogueLangItem1 = (TesGameLangItem)cbOblivionDialogueLang1.Items[cbOblivionDialogueLang1.Items.Count-1];
        AppOptions.gameModeOblivion.CustomDialogueLangItem2 = (TesGameLangItem)cbOblivionDialogueLang2.Items[cbOblivionDialogueLang2.Items.Count-1];

        // Same sequence as the Oblivion block, using the Fallout 3 controls and
        // AppOptions.gameModeFO3.
        AppOptions.gameModeFO3.LangItem = (TesGameLangItem)cbFallout3DefaultLang.SelectedItem;
        AppOptions.gameModeFO3.DialogueLangItem1 = (TesGameLangItem)cbFallout3DialogueLang1.SelectedItem;
        AppOptions.gameModeFO3.DialogueLangItem2 = (TesGameLangItem)cbFallout3DialogueLang2.SelectedItem;
        AppOptions.gameModeFO3.TesEnv.SetForceInstallFolder(textFallout3InstallFolder.Text.Trim());
        AppOptions.gameModeFO3.TesEnv.SetSysBsaNameRules(ParseBsaNameRulesInput(richFallout3SysBsa));
        AppOptions.gameModeFO3.TesEnv.SetUserBsaNameRules(ParseBsaNameRulesInput(richFallout3UserBsa));
        AppOptions.gameModeFO3.CustomLangItem = (TesGameLangItem)cbFallout3DefaultLang.Items[cbFallout3DefaultLang.Items.Count-1];
        AppOptions.gameModeFO3.CustomDialogueLangItem1 = (TesGameLangItem)cbFallout3DialogueLang1.Items[cbFallout3DialogueLang1.Items.Count-1];
        AppOptions.gameModeFO3.CustomDialogueLangItem2 = (TesGameLangItem)cbFallout3DialogueLang2.Items[cbFallout3DialogueLang2.Items.Count-1];

        // Same sequence for Fallout New Vegas, using gameModeFONV.
        AppOptions.gameModeFONV.LangItem = (TesGameLangItem)cbFalloutNVDefaultLang.SelectedItem;
        AppOptions.gameModeFONV.DialogueLangItem1 = (TesGameLangItem)cbFalloutNVDialogueLang1.SelectedItem;
        AppOptions.gameModeFONV.DialogueLangItem2 = (TesGameLangItem)cbFalloutNVDialogueLang2.SelectedItem;
        AppOptions.gameModeFONV.TesEnv.SetForceInstallFolder(textFalloutNVInstallFolder.Text.Trim());
        AppOptions.gameModeFONV.TesEnv.SetSysBsaNameRules(ParseBsaNameRulesInput(richFalloutNVSysBsa));
        AppOptions.gameModeFONV.TesEnv.SetUserBsaNameRules(ParseBsaNameRulesInput(richFalloutNVUserBsa));
        AppOptions.gameModeFONV.CustomLangItem = (TesGameLangItem)cbFalloutNVDefaultLang.Items[cbFalloutNVDefaultLang.Items.Count-1];
        AppOptions.gameModeFONV.CustomDialogueLangItem1 = (TesGameLangItem)cbFalloutNVDialogueLang1.Items[cbFalloutNVDialogueLang1.Items.Count-1];
        AppOptions.gameModeFONV.CustomDialogueLangItem2 = (TesGameLangItem)cbFalloutNVDialogueLang2.Items[cbFalloutNVDialogueLang2.Items.Count-1];

        // Same sequence for Skyrim LE, using gameModeLE.
        AppOptions.gameModeLE.LangItem = (TesGameLangItem)cbSkyrimLEDefaultLang.SelectedItem;
        AppOptions.gameModeLE.DialogueLangItem1 = (TesGameLangItem)cbSkyrimLEDialogueLang1.SelectedItem;
        AppOptions.gameModeLE.DialogueLangItem2 = (TesGameLangItem)cbSkyrimLEDialogueLang2.SelectedItem;
        AppOptions.gameModeLE.TesEnv.SetForceInstallFolder(textSkyrimLEInstallFolder.Text.Trim());
        AppOptions.gameModeLE.TesEnv.SetSysBsaNameRules(ParseBsaNameRulesInput(richSkyrimLESysBsa));
        AppOptions.gameModeLE.TesEnv.SetUserBsaNameRules(ParseBsaNameRulesInput(richSkyrimLEUserBsa));
        AppOptions.gameModeLE.CustomLangItem = (TesGameLangItem)cbSkyrimLEDefaultLang.Items[cbSkyrimLEDefaultLang.Items.Count-1];
        AppOptions.gameModeLE.CustomDialogueLangItem1 = (TesGameLangItem)cbSkyrimLEDialogueLang1.Items[cbSkyrimLEDialogueLang1.Items.Count-1];
        AppOptions.gameModeLE.CustomDialogueLangItem2 = (TesGameLangItem)cbSkyrimLEDialogueLang2.Items[cbSkyrimLEDialogueLang2.Items.Count-1];

        // Same sequence for Skyrim SE, using gameModeSE.
        AppOptions.gameModeSE.LangItem = (TesGameLangItem)cbSkyrimSEDefaultLang.SelectedItem;
        AppOptions.gameModeSE.DialogueLangItem1 = (TesGameLangItem)cbSkyrimSEDialogueLang1.SelectedItem;
        AppOptions.gameModeSE.DialogueLangItem2 = (TesGameLangItem)cbSkyrimSEDialogueLang2.SelectedItem;
        AppOptions.gameModeSE.TesEnv.SetForceInstallFolder(textSkyrimSEInstallFolder.Text.Trim());
        AppOptions.gameModeSE.TesEnv.SetSysBsaNameRules(ParseBsaNameRulesInput(richSkyrimSESysBsa));
        AppOptions.gameModeSE.TesEnv.SetUserBsaNameRules(ParseBsaNameRulesInput(richSkyrimSEUserBsa));
        AppOptions.gameModeSE.CustomLangItem = (TesGameLangItem)cbSkyrimSEDefaultLang.Items[cbSkyrimSEDefaultLang.Items.Count-1];
        AppOptions.gameModeSE.CustomDialogueLangItem1 = (TesGameLangItem)cbSkyrimSEDialogueLang1.Items[cbSkyrimSEDialogueLang1.Items.Count-1];
        AppOptions.gameModeSE.CustomDialogueLangItem2 = (TesGameLangItem)cbSkyrimSEDialogueLang2.Items[cbSkyrimSEDialogueLang2.Items.Count-1];

        // Same sequence for Fallout 4, using gameModeFO4.
        AppOptions.gameModeFO4.LangItem = (TesGameLangItem)cbFallout4DefaultLang.SelectedItem;
        AppOptions.gameModeFO4.DialogueLangItem1 = (TesGameLangItem)cbFallout4DialogueLang1.SelectedItem;
        AppOptions.gameModeFO4.DialogueLangItem2 = (TesGameLangItem)cbFallout4DialogueLang2.SelectedItem;
        AppOptions.gameModeFO4.TesEnv.SetForceInstallFolder(textFallout4InstallFolder.Text.Trim());
        AppOptions.gameModeFO4.TesEnv.SetSysBsaNameRules(ParseBsaNameRulesInput(richFallout4SysBsa));
        AppOptions.gameModeFO4.TesEnv.SetUserBsaNameRules(ParseBsaNameRulesInput(richFallout4UserBsa));
        AppOptions.gameModeFO4.CustomLangItem = (TesGameLangItem)cbFallout4DefaultLang.Items[cbFallout4DefaultLang.Items.Count-1];
        AppOptions.gameModeFO4.CustomDialogueLangItem1 = (TesGameLangItem)cbFallout4DialogueLang1.Items[cbFallout4DialogueLang1.Items.Count-1];
        AppOptions.gameModeFO4.CustomDialogueLangItem2 = (TesGameLangItem)cbFallout4DialogueLang2.Items[cbFallout4DialogueLang2.Items.Count-1];

        // Same sequence for Fallout 76, using gameModeFO76.
        AppOptions.gameModeFO76.LangItem = (TesGameLangItem)cbFallout76DefaultLang.SelectedItem;
        AppOptions.gameModeFO76.DialogueLangItem1 = (TesGameLangItem)cbFallout76DialogueLang1.SelectedItem;
        AppOptions.gameModeFO76.DialogueLangItem2 = (TesGameLangItem)cbFallout76DialogueLang2.SelectedItem;
        AppOptions.gameModeFO76.TesEnv.SetForceInstallFolder(textFallout76InstallFolder.Text.Trim());
        AppOptions.gameModeFO76.TesEnv.SetSysBsaNameRules(ParseBsaNameRulesInput(richFallout76SysBsa));
        AppOptions.gameModeFO76.TesEnv.SetUserBsaNameRules(ParseBsaNameRulesInput(richFallout76UserBsa));
        AppOptions.gameModeFO76.CustomLangItem = (TesGameLangItem)cbFallout76DefaultLang.Items[cbFallout76DefaultLang.Items.Count-1];
        AppOptions.gameModeFO76.CustomDialogueLangItem1 = (TesGameLangItem)cbFallout76DialogueLang1.Items[cbFallout76DialogueLang1.Items.Count-1];
        AppOptions.gameModeFO76.CustomDialogueLangItem2 = (TesGameLangItem)cbFallout76DialogueLang2.Items[cbFallout76DialogueLang2.Items.Count-1];

        // _preUILang holds the UI language the dialog started with. String != compares by value,
        // so choosing a different language and then choosing the original again does not flag a
        // restart.
        if (AppOptions.uiLanguage != _preUILang) {
            this.IsRestartRequired = true;
        }
        // The caller sees DialogResult.OK and can then read IsRestartRequired.
        DialogResult = DialogResult.OK;
        this.Close();
    }

    /// <summary>
    /// Closes with Cancel. This handler writes nothing to AppOptions.
    /// </summary>
    private void btnCancel_Click(object sender, EventArgs e) {
        DialogResult = DialogResult.Cancel;
        this.Close();
    }

    /// <summary>
    /// Owner-draw handler for the page list. It draws each page's text and, when that page has
    /// recorded errors, an error icon at the right edge.
    /// </summary>
    private void lbPages_DrawItem(object sender, DrawItemEventArgs e) {
        // The guard matters because e.Index is -1 when the list box paints with no item, and
        // indexing Items with it would throw.
        if (e.Index >= 0 && lbPages.Items.Count > 0) {
            e.DrawBackground();
            var item = (PageListItem)lbPages.Items[e.Index];
            string text = item.Text;
            // NoPrefix makes an '&' in a page name appear literally instead of turning into a
            // mnemonic underline.
            var flags = TextFormatFlags.NoPrefix;
            var pt = new Point(e.Bounds.Left, e.Bounds.Top);
            var font = e.Font;
            TextRenderer.DrawText(e.Graphics, text, font, pt, e.ForeColor, flags);

            // Draw an error icon in the page list corresponding to an error.
            int errorCount = this.GetPageErrorCount(item.Name);
            // GetPageErrorCount is keyed by the page name. The errors come from the SetPageError
            // calls made by the validation handlers.
            if (errorCount > 0) {
                // The icon is right-aligned and centred vertically. Example: with Bounds
                // Right=200, Top=40, Height=20 and a 16x16 icon, x1=184 and y1=40+(20-16)/2=42.
                int x1 = e.Bounds.Right - AppFormat.ToolIcon_Error.Width;
                int y1 = e.Bounds.Top + (e.Bounds.Height - AppFormat.ToolIcon_Error.Height) / 2;
                e.Graphics.DrawIcon(AppFormat.ToolIcon_Error, x1, y1);
            }
        }
    }

    /// <summary>
    /// Lets the user pick the sound editor executable. The dialog starts in the folder of the last
    /// successful pick.
    /// </summary>
    private void btnSoundEditorBrowse_Click(object sender, EventArgs e) {
        var dlg = new OpenFileDialog();
        dlg.FileName = "";
        dlg.InitialDirectory = _lastBrowseFolder;
        dlg.Filter = Trns.Get(@"$OptionForm.BrowseExeFilter,Executable files (*.exe)|*.exe|All files (*.*)|*.*");
        dlg.FilterIndex = 0;
        dlg.Multiselect = false;
        dlg.Title = Trns.Get(@"$OptionForm.BrowseExeTitle,Select executable file");
        dlg.RestoreDirectory = true;
        // Assigning Text raises textSoundEditorPath_TextChanged, which validates the chosen path
        // at once.
        if (dlg.ShowDialog() == DialogResult.OK) {
            textSoundEditorPath.Text = dlg.FileName;
            // Remembering the folder means the next browse starts where the user last found a
            // file.
            _lastBrowseFolder = System.IO.Path.GetDirectoryName(dlg.FileName);
        }
    }

    /// <summary>
    /// Fills the path with the detected Audacity executable. An empty result leaves the existing
    /// text unchanged instead of clearing it.
    /// </summary>
    private void btnSetAudacityPath_Click(object sender, EventArgs e) {
        string path = BxAudacityUtil.GetExePath();
        if (path.Length > 0) textSoundEditorPath.Text = path;
    }

    /// <summary>
    /// Shows only a warning through _warnProvider, not a page error, so a language change never
    /// marks the General page as failing. Passing null to SetError removes the warning once the
    /// original language is selected again.
    /// </summary>
    private void cbUILang_SelectedIndexChanged(object sender, EventArgs e) {
        if ((string)cbUILang.SelectedItem != _preUILang) {
            _warnProvider.SetError(cbUILang, Trns.Get("$OptionForm.Msg.RestartRequired,The tool will be restarted after saving the settings."));
        } else {
            _warnProvider.SetError(cbUILang, null);
        }
    }

    /// <summary>
    /// An empty path is accepted. Any other text must be rooted and must name an existing file.
    /// Example: "audacity.exe" is flagged even if it exists in the working folder, because it is
    /// not rooted.
    /// </summary>
    private void textSoundEditorPath_TextChanged(object sender, EventArgs e) {
        string path = textSoundEditorPath.Text.Trim();
        if (path.Length > 0 && (!BxPath.IsPathRooted(path) || !System.IO.File.Exists(path))) {
            // The error is recorded against the General page, so lbPages draws its error icon. The
            // red background marks the field itself.
            this.SetPageError(PageName.General, textSoundEditorPath, Trns.Get("$OptionForm.Msg.WrongPath,Wrong path."));
            textSoundEditorPath.BackColor = AppFormat.Text_ErrBackColor;
        } else {
            this.SetPageError(PageName.General, textSoundEditorPath, null);
            textSoundEditorPath.BackColor = System.Drawing.SystemColors.Window;
        }
        // Runs after every edit so the form's status reflects the page errors just set or cleared.
        UpdateStatus();
    }

    /// <summary>
    /// Keeps the two master-record options consistent: reading voice paths from master records
    /// requires reading master records. Unchecking this box also unchecks the voice-path box. That
    /// box's own handler then does nothing because it is unchecked, so the two handlers do not
    /// loop.
    /// </summary>
    private void chkReadMasterRecords_CheckedChanged(object sender, EventArgs e) {
        if (!chkReadMasterRecords.Checked) {
            chkReadVoicePathMasterRecords.Checked = false;
        }
    }

    /// <summary>
    /// The reverse rule: checking the voice-path option forces master records on. That box's
    /// handler does nothing while it is checked, so there is no ping-pong.
    /// </summary>
    private void chkReadVoicePathMasterRecords_CheckedChanged(object sender, EventArgs e) {
        if (chkReadVoicePathMasterRecords.Checked) {
            chkReadMasterRecords.Checked = true;
        }
    }

    /// <summary>
    /// Resets the processing options to their defaults. Both master-record boxes end checked, which
    /// satisfies the dependency kept by the two handlers above.
    /// </summary>
    private void btnProcOptionsDefault_Click(object sender, EventArgs e) {
        chkOverrideDupVoiceFiles.Checked = true;
        chkReadMasterRecords.Checked = true;
        chkReadVoicePathMasterRecords.Checked = true;
        chkShowDialoguesWithoutVoice.Checked = false;
        chkShowVoicesWithoutDialogue.Checked = true;
        chkIgnoreLooseVoiceFilesInDataFolder.Checked = false;
        chkRenameEditFileWithText.Checked = false;
        chkRenameExtractedFileWithText.Checked = false;
    }

    /// <summary>
    /// Shared selection handler for the language combo boxes. useLangCode chooses whether the
    /// tooltip also shows the language code. Selecting the custom entry while _allowLangEdit is
    /// true opens TesGameLangItemEditForm on that item. The tooltip then shows the item's code
    /// pages, or is cleared when the item has no encoding.
    /// </summary>
    private void cbLangCommon_SelectedIndexChangedCore(object sender, EventArgs e, bool useLangCode) {
        string text = "";
        var cbLang = (ComboBox)sender;
        TesGameLangItem item = (TesGameLangItem)cbLang.SelectedItem;
        if (item != null) {
            // _allowLangEdit is false while btnSwapLangCommon_Click or this method replace items.
            // This keeps those programmatic selection changes from popping up the editor.
            if (item.IsCustom && _allowLangEdit) {
                var form = new TesGameLangItemEditForm(item, useLangCode);
                if (form.ShowDialog(this) == DialogResult.OK) {
                    // Writing the item back into its last slot makes the combo box show its edited
                    // text. The flag is cleared around the write so that any selection event
                    // raised by it does not reopen the editor.
                    _allowLangEdit = false;
                    cbLang.Items[cbLang.Items.Count-1] = item;
                    _allowLangEdit = true;
                } else if (item.TesEnc == null) {
                    cbLang.SelectedIndex = 0;
                    return;
                }
            }
            // Example tooltip with useLangCode true: two lines. The first is the language code
            // label and value, the second is the code pages label and TesEnc.SummaryText,
            // separated by CRLF.
            if (item.TesEnc != null) {
                if (useLangCode) {
                    text = string.Format("{0}: {1}\r\n{2}: {3}",
                        Trns.Get("$OptionForm.LanguageCode,"),
                        item.LangCode,
                        Trns.Get("$OptionForm.CodePages,"),
                        item.TesEnc.SummaryText);
                } else {
                    text = string.Format("{0}: {1}",
                        Trns.Get("$OptionForm.CodePages,"),
                        item.TesEnc.SummaryText);
                }
            }
        }
        // When there is no item or no encoding, text stays empty, which leaves no tooltip text on
        // the combo box.
        toolTip1.SetToolTip(cbLang, text);
    }

    /// <summary>
    /// Variant whose tooltip lists only the code pages.
    /// </summary>
    private void cbLangCommon_SelectedIndexChanged(object sender, EventArgs e) {
        cbLangCommon_SelectedIndexChangedCore(sender, e, false);
    }

    // Used if the ComboBox should show LangCode in ToolTip.
    //------------------------------------------------------------------------
    private void cbLangCommon_SelectedIndexChanged2(object sender, EventArgs e) {
        // Variant whose tooltip also shows LangCode.
        cbLangCommon_SelectedIndexChangedCore(sender, e, true);
    }

    /// <summary>
    /// Swaps the selections of a game's two dialogue-language combo boxes and also swaps their
    /// custom items. It does nothing if either box is disabled.
    /// </summary>
    private void btnSwapLangCommon_Click(object sender, EventArgs e, ComboBox cbLang1, ComboBox cbLang2) {
        if (!cbLang1.Enabled || !cbLang2.Enabled) return;

        try {
            // The flag is turned off inside try so that the finally block restores it on every
            // early return below as well as on exceptions.
            _allowLangEdit = false;

            TesGameLangItem preItem1 = (TesGameLangItem)cbLang1.SelectedItem;
            var preItem2 = (TesGameLangItem)cbLang2.SelectedItem;
            // Nothing is swapped when either side is TesGameLang.None or both sides already hold
            // the same item. The comparison is by reference.
            if (preItem1 == TesGameLang.None || preItem2 == TesGameLang.None || preItem1 == preItem2) return;

            var newItemCustom1 = (TesGameLangItem)cbLang1.Items[cbLang1.Items.Count-1];
            var newItemCustom2 = (TesGameLangItem)cbLang2.Items[cbLang2.Items.Count-1];
            // The last slot of both boxes must hold a custom item, otherwise exchanging the slots
            // would move a built-in entry.
            if (!newItemCustom1.IsCustom || !newItemCustom2.IsCustom) return;

            // Each box's custom slot receives the other box's custom item first. This way a custom
            // selection can be found by its text in the opposite box.
            cbLang2.Items[cbLang2.Items.Count-1] = newItemCustom1;
            cbLang1.Items[cbLang1.Items.Count-1] = newItemCustom2;

            // FindString looks the previous selection up by display text and returns -1 when
            // nothing matches. Math.Max turns that into index 0. Example: if preItem1 shows as the
            // fourth entry of cbLang2, idx2=3 and that entry is selected.
            int idx2 = cbLang2.FindString(preItem1.ToString());
            cbLang2.SelectedIndex = Math.Max(0, idx2);
            int idx1 = cbLang1.FindString(preItem2.ToString());
            cbLang1.SelectedIndex = Math.Max(0, idx1);
        } finally {
            _allowLangEdit = true;
        }
    }

    /// <summary>
    /// For each game page, the handlers pass that page's PageName, its TesEnv in AppOptions and its
    /// control to shared helpers. Those helpers validate the input or run the browse, and attach
    /// errors to the right page.
    /// </summary>
    private void textOblivionInstallFolder_TextChanged(object sender, EventArgs e) {
        this.CheckInstallFolderInput(PageName.Oblivion, AppOptions.gameModeOblivion.TesEnv, textOblivionInstallFolder);
    }

    private void btnOblivionBrowseInstallFolder_Click(object sender, EventArgs e) {
        this.BrowseInstallFolder(PageName.Oblivion, AppOptions.gameModeOblivion.TesEnv, textOblivionInstallFolder);
    }

    private void richOblivionSysBsa_TextChanged(object sender, EventArgs e) {
        this.CheckSysBsaNameRulesInput(PageName.Oblivion, AppOptions.gameModeOblivion.TesEnv, richOblivionSysBsa);
    }

    private void btnOblivionSysBsaDefault_Click(object sender, EventArgs e) {
        // The default rules are written one per line, the same layout the rich text box is parsed
        // from on OK. Setting Text triggers the TextChanged validation for the new content.
        richOblivionSysBsa.Text = string.Join("\r\n",
            AppOptions.gameModeOblivion.DetermineDefaultSysBsaNameRules());
    }

    private void richOblivionUserBsa_TextChanged(object sender, EventArgs e) {
        this.CheckUserBsaNameRulesInput(PageName.Oblivion, AppOptions.gameModeOblivion.TesEnv, richOblivionUserBsa);
    }

    private void btnOblivionUserBsaDefault_Click(object sender, EventArgs e) {
        richOblivionUserBsa.Text = string.Join("\r\n",
            AppOptions.gameModeOblivion.DetermineDefaultUserBsaNameRules());
    }

    /// <summary>
    /// Swaps the two Oblivion dialogue languages through the shared swap logic.
    /// </summary>
    private void btnOblivionSwapLang_Click(object sender, EventArgs e) {
        this.btnSwapLangCommon_Click(sender, e, cbOblivionDialogueLang1, cbOblivionDialogueLang2);
    }

    // ----------------------------------------------------------------

    private void textFallout3InstallFolder_TextChanged(object sender, EventArgs e) {
        // Fallout 3 wiring, matching the Oblivion handlers but with PageName.Fallout3 and
        // gameModeFO3.TesEnv.
        this.CheckInstallFolderInput(PageName.Fallout3, AppOptions.gameModeFO3.TesEnv, textFallout3InstallFolder);
    }

    private void btnFallout3BrowseInstallFolder_Click(object sender, EventArgs e) {
        this.BrowseInstallFolder(PageName.Fallout3, AppOptions.gameModeFO3.TesEnv, textFallout3InstallFolder);
    }

    private void richFallout3SysBsa_TextChanged(object sender, EventArgs e) {
        this.CheckSysBsaNameRulesInput(PageName.Fallout3, AppOptions.gameModeFO3.TesEnv, richFallout3SysBsa);
    }

    private void btnFallout3SysBsaDefault_Click(object sender, EventArgs e) {
        // Refills the Fallout 3 system BSA rules with the defaults, one per line. The box's own
        // TextChanged then validates them.
        richFallout3SysBsa.Text = string.Join("\r\n",
            AppOptions.gameModeFO3.DetermineDefaultSysBsaNameRules());
    }

    private void richFallout3UserBsa_TextChanged(object sender, EventArgs e) {
        this.CheckUserBsaNameRulesInput(PageName.Fallout3, AppOptions.gameModeFO3.TesEnv, richFallout3UserBsa);
    }

    private void btnFallout3UserBsaDefault_Click(object sender, EventArgs e) {
        // Refills the Fallout 3 user BSA rules with the defaults in the same way.
        richFallout3UserBsa.Text = string.Join("\r\n",
            AppOptions.gameModeFO3.DetermineDefaultUserBsaNameRules());
    }

    private void btnFallout3SwapLang_Click(object sender, EventArgs e) {
        this.btnSwapLangCommon_Click(sender, e, cbFallout3DialogueLang1, cbFallout3DialogueLang2);
    }

    // ----------------------------------------------------------------

    private void textFalloutNVInstallFolder_TextChanged(object sender, EventArgs e) {
        // Fallout New Vegas wiring, with PageName.FalloutNV and gameModeFONV.TesEnv.
        this.CheckInstallFolderInput(PageName.FalloutNV, AppOptions.gameModeFONV.TesEnv, textFalloutNVInstallFolder);
    }

    private void btnFalloutNVBrowseInstallFolder_Click(object sender, EventArgs e) {
        this.BrowseInstallFolder(PageName.FalloutNV, AppOptions.gameModeFONV.TesEnv, textFalloutNVInstallFolder);
    }

    private void richFalloutNVSysBsa_TextChanged(object sender, EventArgs e) {
        this.CheckSysBsaNameRulesInput(PageName.FalloutNV, AppOptions.gameModeFONV.TesEnv, richFalloutNVSysBsa);
    }

    private void btnFalloutNVSysBsaDefault_Click(object sender, EventArgs e) {
        richFalloutNVSysBsa.Text = string.Join("\r\n", 
            AppOptions.gameModeFONV.DetermineDefaultSysBsaNameRules());
    }

    private void richFalloutNVUserBsa_TextChanged(object sender, EventArgs e) {
        this.CheckUserBsaNameRulesInput(PageName.FalloutNV, AppOptions.gameModeFONV.TesEnv, richFalloutNVUserBsa);
    }

    private void btnFalloutNVUserBsaDefault_Click(object sender, EventArgs e) {
        richFalloutNVUserBsa.Text = string.Join("\r\n",
            AppOptions.gameModeFONV.DetermineDefaultUserBsaNameRules());
    }

    private void btnFalloutNVSwapLang_Click(object sender, EventArgs e) {
        this.btnSwapLangCommon_Click(sender, e, cbFalloutNVDialogueLang1, cbFalloutNVDialogueLang2);
    }

    // ----------------------------------------------------------------

    private void textSkyrimLEInstallFolder_TextChanged(object sender, EventArgs e) {
        // Skyrim LE wiring, with PageName.SkyrimLE and gameModeLE.TesEnv.
        this.CheckInstallFolderInput(PageName.SkyrimLE, AppOptions.gameModeLE.TesEnv, textSkyrimLEInstallFolder);
    }

    private void btnSkyrimLEBrowseInstallFolder_Click(object sender, EventArgs e) {
        this.BrowseInstallFolder(PageName.SkyrimLE, AppOptions.gameModeLE.TesEnv, textSkyrimLEInstallFolder);
    }

    private void richSkyrimLESysBsa_TextChanged(object sender, EventArgs e) {
        this.CheckSysBsaNameRulesInput(PageName.SkyrimLE, AppOptions.gameModeLE.TesEnv, richSkyrimLESysBsa);
    }

    private void btnSkyrimLESysBsaDefault_Click(object sender, EventArgs e) {
        richSkyrimLESysBsa.Text = string.Join("\r\n",
            AppOptions.gameModeLE.DetermineDefaultSysBsaNameRules());
    }

    private void richSkyrimLEUserBsa_TextChanged(object sender, EventArgs e) {
        this.CheckUserBsaNameRulesInput(PageName.SkyrimLE, AppOptions.gameModeLE.TesEnv, richSkyrimLEUserBsa);
    }

    private void btnSkyrimLEUserBsaDefault_Click(object sender, EventArgs e) {
        richSkyrimLEUserBsa.Text = string.Join("\r\n",
            AppOptions.gameModeLE.DetermineDefaultUserBsaNameRules());
    }

    private void btnSkyrimLESwapLang_Click(object sender, EventArgs e) {
        this.btnSwapLangCommon_Click(sender, e, cbSkyrimLEDialogueLang1, cbSkyrimLEDialogueLang2);
    }

    // ----------------------------------------------------------------

    private void textSkyrimSEInstallFolder_TextChanged(object sender, EventArgs e) {
        // Skyrim SE wiring, with PageName.SkyrimSE and gameModeSE.TesEnv.
        this.CheckInstallFolderInput(PageName.SkyrimSE, AppOptions.gameModeSE.TesEnv, textSkyrimSEInstallFolder);
    }

    private void btnSkyrimSEBrowseInstallFolder_Click(object sender, EventArgs e) {
        this.BrowseInstallFolder(PageName.SkyrimSE, AppOptions.gameModeSE.TesEnv, textSkyrimSEInstallFolder);
    }

    private void richSkyrimSESysBsa_TextChanged(object sender, EventArgs e) {
        this.CheckSysBsaNameRulesInput(PageName.SkyrimSE, AppOptions.gameModeSE.TesEnv, richSkyrimSESysBsa);
    }

    private void btnSkyrimSESysBsaDefault_Click(object sender, EventArgs e) {
        richSkyrimSESysBsa.Text = string.Join("\r\n",
            AppOptions.gameModeSE.DetermineDefaultSysBsaNameRules());
    }

    private void richSkyrimSEUserBsa_TextChanged(object sender, EventArgs e) {
        this.CheckUserBsaNameRulesInput(PageName.SkyrimSE, AppOptions.gameModeSE.TesEnv, richSkyrimSEUserBsa);
    }

    private void btnSkyrimSEUserBsaDefault_Click(object sender, EventArgs e) {
        richSkyrimSEUserBsa.Text = string.Join("\r\n",
            AppOptions.gameModeSE.DetermineDefaultUserBsaNameRules());
    }

    private void btnSkyrimSESwapLang_Click(object sender, EventArgs e) {
        this.btnSwapLangCommon_Click(sender, e, cbSkyrimSEDialogueLang1, cbSkyrimSEDialogueLang2);
    }

    // ----------------------------------------------------------------

    private void textFallout4InstallFolder_TextChanged(object sender, EventArgs e) {
        // Fallout 4 wiring, with PageName.Fallout4 and gameModeFO4.TesEnv.
        this.CheckInstallFolderInput(PageName.Fallout4, AppOptions.gameModeFO4.TesEnv, textFallout4InstallFolder);
    }

    private void btnFallout4BrowseInstallFolder_Click(object sender, EventArgs e) {
        this.BrowseInstallFolder(PageName.Fallout4, AppOptions.gameModeFO4.TesEnv, textFallout4InstallFolder);
    }

    private void richFallout4SysBsa_TextChanged(object sender, EventArgs e) {
        this.CheckSysBsaNameRulesInput(PageName.Fallout4, AppOptions.gameModeFO4.TesEnv, richFallout4SysBsa);
    }

    private void btnFallout4SysBsaDefault_Click(object sender, EventArgs e) {
        richFallout4SysBsa.Text = string.Join("\r\n",
            AppOptions.gameModeFO4.DetermineDefaultSysBsaNameRules());
    }

    private void richFallout4UserBsa_TextChanged(object sender, EventArgs e) {
        this.CheckUserBsaNameRulesInput(PageName.Fallout4, AppOptions.gameModeFO4.TesEnv, richFallout4UserBsa);
    }

    private void btnFallout4UserBsaDefault_Click(object sender, EventArgs e) {
        richFallout4UserBsa.Text = string.Join("\r\n",
            AppOptions.gameModeFO4.DetermineDefaultUserBsaNameRules());
    }

    private void btnFallout4SwapLang_Click(object sender, EventArgs e) {
        // Swaps the two Fallout 4 dialogue languages. The swap is skipped when either box is
        // disabled or holds None.
        this.btnSwapLangCommon_Click(sender, e, cbFallout4DialogueLang1, cbFallout4DialogueLang2);
    }

    // ----------------------------------------------------------------

    private void textFallout76InstallFolder_TextChanged(object sender, EventArgs e) {
        // Fallout 76 wiring, with PageName.Fallout76 and gameModeFO76.TesEnv.
        this.CheckInstallFolderInput(PageName.Fallout76, AppOptions.gameModeFO76.TesEnv, textFallout76InstallFolder);
    }

    private void btnFallout76BrowseInstallFolder_Click(object sender, EventArgs e) {
        this.BrowseInstallFolder(PageName.Fallout76, AppOptions.gameModeFO76.TesEnv, textFallout76InstallFolder);
    }

    private void richFallout76SysBsa_TextChanged(object sender, EventArgs e) {
        // Validates the Fallout 76 system BSA rules on each edit. Any error is recorded against
        // the Fallout 76 page.
        this.CheckSysBsaNameRulesInput(PageName.Fallout76, AppOptions.gameModeFO76.TesEnv, richFallout76SysBsa);
    }

    private void btnFallout76SysBsaDefault_Click(object sender, EventArgs e) {
        // Replaces the Fallout 76 system BSA text with the defaults from
        // DetermineDefaultSysBsaNameRules, one per line.
        richFallout76SysBsa.Text = string.Join("\r\n",
            AppOptions.gameModeFO76.DetermineDefaultSysBsaNameRules());
    }
}
}
