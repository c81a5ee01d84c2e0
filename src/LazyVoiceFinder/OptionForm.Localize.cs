/*
 * Fills the settings dialog's captions and tooltips with strings fetched through Trns, and sets
 * the dialog's font the same way. All the work happens in one method, DoLocalize. It reads no form
 * state and only assigns properties, so each line stands alone and the order of the lines does not
 * change the result. Each Trns argument packs a dotted key starting with "$", then a comma, then
 * English text, and many entries have nothing after the comma. Every game page repeats one block
 * shape: a language group, an install folder group, and two BSA groups, each with a default
 * button, a description box and a tooltip.
 */
using AlbeTix.Misc;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace LazyVoiceFinder
{
    public partial class OptionForm : Form
    {
		/// <summary>
		/// Writes to controls declared in another part of this partial class; if any of those
		/// fields is still null when this runs, the property assignment throws. A second call just
		/// overwrites the same properties with whatever Trns returns at that moment.
		/// </summary>
		private void DoLocalize()
		{
			// Font is an ambient property in Windows Forms: child controls that never set their
			// own Font use the form's, so this one call restyles the whole dialog. The second
			// argument is a comma-separated font description paired with the key, not a caption.
			this.Font = Trns.GetFont("$OptionForm.Font", "Segoe UI,9");
			// Key and English text share one literal: for "$OptionForm.Title,Settings" the part
			// before the comma is "$OptionForm.Title" and the part after it is "Settings".
			this.Text = Trns.Get("$OptionForm.Title,Settings");
			this.richOverallDesc.Text = Trns.Get("$OptionForm.OverallDesc,Most options are applied at the next time plugin load.");
			this.btnOk.Text = Trns.Get("$OptionForm.OK,OK");
			this.btnCancel.Text = Trns.Get("$OptionForm.Cancel,Cancel");

			// Every key for the General page shares the "$OptionForm.General." prefix, and every
			// key for a game page shares its own page prefix, so a page's strings can be found by
			// prefix.
			this.pageGeneral.Text = Trns.Get("$OptionForm.General.PageName,General");
			this.groupUI.Text = Trns.Get("$OptionForm.General.UI,User Interface");
			// An "&" in a caption marks the Alt access key in Windows Forms and underlines the
			// next letter; on a label, that key moves focus to the next control in tab order. A
			// translation should keep exactly one "&" per caption and should not reuse a letter
			// already taken on the same page.
			this.labelUILang.Text = Trns.Get("$OptionForm.General.UILanguage,&Language:");

			this.groupSoundEditor.Text = Trns.Get("$OptionForm.General.SoundEditor,Sound Editor");
			this.labelSoundEditorPath.Text = Trns.Get("$OptionForm.General.SoundEditorPath,&Path:");
			// Browse buttons get no caption here, only a tooltip. The same "Browse..." text recurs
			// later under a separate key for each page, so each copy must be translated on its
			// own.
			this.toolTip1.SetToolTip(this.btnBrowseSoundEditor, Trns.Get("$OptionForm.General.BrowseSoundEditorPathTips,Browse..."));
			// Gives this button the access key A, which does not clash with L and P used above on
			// this page.
			this.btnSetAudacityPath.Text = Trns.Get("$OptionForm.General.SetAudacityPath,Set &Audacity Path");

			this.groupProcOptions.Text = Trns.Get("$OptionForm.General.ProcessingOptions,Processing Options");
			this.chkOverrideDupVoiceFiles.Text = Trns.Get("$OptionForm.General.OverrideDuplicateVoiceFiles,&Override Duplicate Voice Files");
			// The text after the first comma contains more commas and "\r\n" escapes, which C#
			// turns into CR LF pairs, so the tooltip shows several lines; the whole literal goes
			// to Trns as one argument.
			this.toolTip1.SetToolTip(this.chkOverrideDupVoiceFiles, Trns.Get("$OptionForm.General.OverrideDuplicateVoiceFilesTips,Overwride the voice file of the same name according to the rules of the game engine. Like game engines, LOOSE files gets priority over BSA files, and higher load order gains priority.\r\nWhen mixed sound format, XWM gets priority over FUZ, and WAV gets priority over XWM, but XWM/WAV without LIP never overrides FUZ."));
			this.chkReadMasterRecords.Text = Trns.Get("$OptionForm.General.ReadRecordsFromMasterPlugins,Read Records from &Master Plugins");
			this.toolTip1.SetToolTip(this.chkReadMasterRecords, Trns.Get("$OptionForm.General.ReadRecordsFromMasterPluginsTips,The plugin may refer to the dialogue defined in the master plugins.\r\nCheck this option to complement the dialogue with the master plugin's record."));
			this.chkReadVoicePathMasterRecords.Text = Trns.Get("$OptionForm.General.ReadPluginsWithinVoicePathAsMaster,Read plugins within voice path as master");
			// The literal ends in a bare comma, so it supplies no English text for this tooltip;
			// whatever appears comes from Trns alone.
			this.toolTip1.SetToolTip(this.chkReadVoicePathMasterRecords, Trns.Get("$OptionForm.General.ReadPluginsWithinVoicePathAsMasterTips,"));
			// "dialo&gues" puts the access key on g inside the word, and the next caption uses v,
			// which keeps this page's letters distinct from O, M, I, e and x.
			this.chkShowDialoguesWithoutVoice.Text = Trns.Get("$OptionForm.General.ShowDialoguesWithoutVoiceFiles,Show dialo&gues without corresponding voice files");
			this.chkShowVoicesWithoutDialogue.Text = Trns.Get("$OptionForm.General.ShowVoiceFilesWithoutDialogues,Show &voice files without corresponding dialogues");
			this.chkIgnoreLooseVoiceFilesInDataFolder.Text = Trns.Get("$OptionForm.General.IgnoreLooseVoiceFilesInDataFolder,&Ignore loose voice files in Data folder");
			this.toolTip1.SetToolTip(this.chkIgnoreLooseVoiceFilesInDataFolder, Trns.Get("$OptionForm.General.IgnoreLooseVoiceFilesInDataFolderTips,Ignore loose voice files in 'Skyrim/Data' and 'Skyrim Special Edition/Data' folder.\r\nUseful in the following cases:\r\n- Do not want to see the modded loose voice files.\r\n- Do not want to use the modded loose voice files accidentally."));
			this.chkRenameEditFileWithText.Text = Trns.Get("$OptionForm.General.RenameEditFileWithText,Rename &edit file with dialogue text");
			this.chkRenameExtractedFileWithText.Text = Trns.Get("$OptionForm.General.RenameExtractedFileWithText,Rename e&xtracted file with dialogue text");
			// D is free on this page. On the game pages, the base-game default buttons use D and
			// the mapping-rules ones use E ("D&efault"), so both stay reachable on the same page.
			this.btnProcOptionsDefault.Text = Trns.Get("$OptionForm.General.ProcessingOptionsDefault,&Default");

			// The game pages start here. Each is filled by the same run of keys under its own
			// prefix. On this page only the page name, the install folder strings and the user BSA
			// default button carry English text; the other entries end in a bare comma.
			this.pageOblivion.Text = Trns.Get("$OptionForm.Oblivion.PageName,Oblivion");
			this.groupOblivionLang.Text = Trns.Get("$OptionForm.Oblivion.Lang,");
			this.labelOblivionDefaultLang.Text = Trns.Get("$OptionForm.Oblivion.DefaultLang,");
			this.labelOblivionDefaultLangNote.Text = Trns.Get("$OptionForm.Oblivion.DefaultLangNote,");
			this.labelOblivionDialogueLang1.Text = Trns.Get("$OptionForm.Oblivion.DialogueLang1,");
			this.labelOblivionDialogueLangNote1.Text = Trns.Get("$OptionForm.Oblivion.DialogueLangNote1,");
			this.labelOblivionDialogueLang2.Text = Trns.Get("$OptionForm.Oblivion.DialogueLang2,");
			this.labelOblivionDialogueLangNote2.Text = Trns.Get("$OptionForm.Oblivion.DialogueLangNote2,");
			this.richOblivionLangDesc.Text = Trns.Get("$OptionForm.Oblivion.LangDesc,");
			// Every game page points its swap button tooltip at the single key
			// "$OptionForm.SwapLangs", so one entry serves all seven swap buttons and changing it
			// changes them all.
			this.toolTip1.SetToolTip(this.btnOblivionSwapLang, Trns.Get("$OptionForm.SwapLangs,"));

			this.groupOblivionInstallFolder.Text = Trns.Get("$OptionForm.Oblivion.InstallFolder,&Install Folder");
			// The tooltip is attached to the path text box itself rather than to its group, so it
			// shows when the pointer rests on the field.
			this.toolTip1.SetToolTip(this.textOblivionInstallFolder, Trns.Get("$OptionForm.Oblivion.InstallFolderTips,Empty to use default."));
			this.toolTip1.SetToolTip(this.btnOblivionBrowseInstallFolder, Trns.Get("$OptionForm.Oblivion.BrowseInstallFolderTips,Browse..."));

			this.groupOblivionSysBsa.Text = Trns.Get("$OptionForm.Oblivion.SysBsa,");
			this.btnOblivionSysBsaDefault.Text = Trns.Get("$OptionForm.Oblivion.SysBsaDefault,");
			this.richOblivionSysBsaDesc.Text = Trns.Get("$OptionForm.Oblivion.SysBsaDesc,");
			// The group and its description box get the same key, so hovering either one shows the
			// same tooltip text.
			this.toolTip1.SetToolTip(this.groupOblivionSysBsa, Trns.Get("$OptionForm.Oblivion.SysBsaTips,"));
			this.toolTip1.SetToolTip(this.richOblivionSysBsaDesc, Trns.Get("$OptionForm.Oblivion.SysBsaTips,"));

			this.groupOblivionUserBsa.Text = Trns.Get("$OptionForm.Oblivion.UserBsa,");
			// On this page the user BSA default button has English text while the base-game one
			// above has none; its access key is E, not D, to keep the two apart.
			this.btnOblivionUserBsaDefault.Text = Trns.Get("$OptionForm.Oblivion.UserBsaDefault,D&efault");
			this.richOblivionUserBsaDesc.Text = Trns.Get("$OptionForm.Oblivion.UserBsaDesc,");
			this.toolTip1.SetToolTip(this.groupOblivionUserBsa, Trns.Get("$OptionForm.Oblivion.UserBsaTips,"));
			this.toolTip1.SetToolTip(this.richOblivionUserBsaDesc, Trns.Get("$OptionForm.Oblivion.UserBsaTips,"));

			// Same sequence as the previous page, under this page's prefix: language group,
			// install folder, base-game BSAs, then mapping rules.
			this.pageFallout3.Text = Trns.Get("$OptionForm.Fallout3.PageName,Fallout 3");
			this.groupFallout3Lang.Text = Trns.Get("$OptionForm.Fallout3.Lang,");
			this.labelFallout3DefaultLang.Text = Trns.Get("$OptionForm.Fallout3.DefaultLang,");
			this.labelFallout3DefaultLangNote.Text = Trns.Get("$OptionForm.Fallout3.DefaultLangNote,");
			this.labelFallout3DialogueLang1.Text = Trns.Get("$OptionForm.Fallout3.DialogueLang1,");
			this.labelFallout3DialogueLangNote1.Text = Trns.Get("$OptionForm.Fallout3.DialogueLangNote1,");
			this.labelFallout3DialogueLang2.Text = Trns.Get("$OptionForm.Fallout3.DialogueLang2,");
			this.labelFallout3DialogueLangNote2.Text = Trns.Get("$OptionForm.Fallout3.DialogueLangNote2,");
			this.richFallout3LangDesc.Text = Trns.Get("$OptionForm.Fallout3.LangDesc,");
			// Reuses the shared swap key; a per-page wording would need a new key here and a
			// matching entry in Trns.
			this.toolTip1.SetToolTip(this.btnFallout3SwapLang, Trns.Get("$OptionForm.SwapLangs,"));

			this.groupFallout3InstallFolder.Text = Trns.Get("$OptionForm.Fallout3.InstallFolder,&Install Folder");
			this.toolTip1.SetToolTip(this.textFallout3InstallFolder, Trns.Get("$OptionForm.Fallout3.InstallFolderTips,Empty to use default."));
			this.toolTip1.SetToolTip(this.btnFallout3BrowseInstallFolder, Trns.Get("$OptionForm.Fallout3.BrowseInstallFolderTips,Browse..."));

			this.groupFallout3SysBsa.Text = Trns.Get("$OptionForm.Fallout3.SysBsa,");
			this.btnFallout3SysBsaDefault.Text = Trns.Get("$OptionForm.Fallout3.SysBsaDefault,");
			this.richFallout3SysBsaDesc.Text = Trns.Get("$OptionForm.Fallout3.SysBsaDesc,");
			this.toolTip1.SetToolTip(this.groupFallout3SysBsa, Trns.Get("$OptionForm.Fallout3.SysBsaTips,"));
			this.toolTip1.SetToolTip(this.richFallout3SysBsaDesc, Trns.Get("$OptionForm.Fallout3.SysBsaTips,"));

			this.groupFallout3UserBsa.Text = Trns.Get("$OptionForm.Fallout3.UserBsa,");
			this.btnFallout3UserBsaDefault.Text = Trns.Get("$OptionForm.Fallout3.UserBsaDefault,D&efault");
			this.richFallout3UserBsaDesc.Text = Trns.Get("$OptionForm.Fallout3.UserBsaDesc,");
			this.toolTip1.SetToolTip(this.groupFallout3UserBsa, Trns.Get("$OptionForm.Fallout3.UserBsaTips,"));
			this.toolTip1.SetToolTip(this.richFallout3UserBsaDesc, Trns.Get("$OptionForm.Fallout3.UserBsaTips,"));

			// Again the same block shape; the captions that carry English text are the page name,
			// install folder strings and the user BSA default button.
			this.pageFalloutNV.Text = Trns.Get("$OptionForm.FalloutNV.PageName,Fallout NV");
			this.groupFalloutNVLang.Text = Trns.Get("$OptionForm.FalloutNV.Lang,");
			this.labelFalloutNVDefaultLang.Text = Trns.Get("$OptionForm.FalloutNV.DefaultLang,");
			this.labelFalloutNVDefaultLangNote.Text = Trns.Get("$OptionForm.FalloutNV.DefaultLangNote,");
			this.labelFalloutNVDialogueLang1.Text = Trns.Get("$OptionForm.FalloutNV.DialogueLang1,");
			this.labelFalloutNVDialogueLangNote1.Text = Trns.Get("$OptionForm.FalloutNV.DialogueLangNote1,");
			this.labelFalloutNVDialogueLang2.Text = Trns.Get("$OptionForm.FalloutNV.DialogueLang2,");
			this.labelFalloutNVDialogueLangNote2.Text = Trns.Get("$OptionForm.FalloutNV.DialogueLangNote2,");
			this.richFalloutNVLangDesc.Text = Trns.Get("$OptionForm.FalloutNV.LangDesc,");
			this.toolTip1.SetToolTip(this.btnFalloutNVSwapLang, Trns.Get("$OptionForm.SwapLangs,"));

			this.groupFalloutNVInstallFolder.Text = Trns.Get("$OptionForm.FalloutNV.InstallFolder,&Install Folder");
			this.toolTip1.SetToolTip(this.textFalloutNVInstallFolder, Trns.Get("$OptionForm.FalloutNV.InstallFolderTips,Empty to use default."));
			this.toolTip1.SetToolTip(this.btnFalloutNVBrowseInstallFolder, Trns.Get("$OptionForm.FalloutNV.BrowseInstallFolderTips,Browse..."));

			this.groupFalloutNVSysBsa.Text = Trns.Get("$OptionForm.FalloutNV.SysBsa,");
			this.btnFalloutNVSysBsaDefault.Text = Trns.Get("$OptionForm.FalloutNV.SysBsaDefault,");
			this.richFalloutNVSysBsaDesc.Text = Trns.Get("$OptionForm.FalloutNV.SysBsaDesc,");
			this.toolTip1.SetToolTip(this.groupFalloutNVSysBsa, Trns.Get("$OptionForm.FalloutNV.SysBsaTips,"));
			this.toolTip1.SetToolTip(this.richFalloutNVSysBsaDesc, Trns.Get("$OptionForm.FalloutNV.SysBsaTips,"));

			this.groupFalloutNVUserBsa.Text = Trns.Get("$OptionForm.FalloutNV.UserBsa,");
			this.btnFalloutNVUserBsaDefault.Text = Trns.Get("$OptionForm.FalloutNV.UserBsaDefault,D&efault");
			this.richFalloutNVUserBsaDesc.Text = Trns.Get("$OptionForm.FalloutNV.UserBsaDesc,");
			this.toolTip1.SetToolTip(this.groupFalloutNVUserBsa, Trns.Get("$OptionForm.FalloutNV.UserBsaTips,"));
			this.toolTip1.SetToolTip(this.richFalloutNVUserBsaDesc, Trns.Get("$OptionForm.FalloutNV.UserBsaTips,"));

			// Unlike the earlier game pages, this one has English text on both BSA group captions
			// and on both default buttons.
			this.pageSkyrimLE.Text = Trns.Get("$OptionForm.SkyrimLE.PageName,Skyrim LE");
			this.groupSkyrimLELang.Text = Trns.Get("$OptionForm.SkyrimLE.Lang,");
			this.labelSkyrimLEDefaultLang.Text = Trns.Get("$OptionForm.SkyrimLE.DefaultLang,");
			this.labelSkyrimLEDefaultLangNote.Text = Trns.Get("$OptionForm.SkyrimLE.DefaultLangNote,");
			this.labelSkyrimLEDialogueLang1.Text = Trns.Get("$OptionForm.SkyrimLE.DialogueLang1,");
			this.labelSkyrimLEDialogueLangNote1.Text = Trns.Get("$OptionForm.SkyrimLE.DialogueLangNote1,");
			this.labelSkyrimLEDialogueLang2.Text = Trns.Get("$OptionForm.SkyrimLE.DialogueLang2,");
			this.labelSkyrimLEDialogueLangNote2.Text = Trns.Get("$OptionForm.SkyrimLE.DialogueLangNote2,");
			this.richSkyrimLELangDesc.Text = Trns.Get("$OptionForm.SkyrimLE.LangDesc,");
			this.toolTip1.SetToolTip(this.btnSkyrimLESwapLang, Trns.Get("$OptionForm.SwapLangs,"));

			this.groupSkyrimLEInstallFolder.Text = Trns.Get("$OptionForm.SkyrimLE.InstallFolder,&Install Folder");
			this.toolTip1.SetToolTip(this.textSkyrimLEInstallFolder, Trns.Get("$OptionForm.SkyrimLE.InstallFolderTips,Empty to use default."));
			this.toolTip1.SetToolTip(this.btnSkyrimLEBrowseInstallFolder, Trns.Get("$OptionForm.SkyrimLE.BrowseInstallFolderTips,Browse..."));

			this.groupSkyrimLESysBsa.Text = Trns.Get("$OptionForm.SkyrimLE.SysBsa,&Base Game BSAs (Skyrim.esm)");
			this.btnSkyrimLESysBsaDefault.Text = Trns.Get("$OptionForm.SkyrimLE.SysBsaDefault,&Default");
			this.richSkyrimLESysBsaDesc.Text = Trns.Get("$OptionForm.SkyrimLE.SysBsaDesc,");
			this.toolTip1.SetToolTip(this.groupSkyrimLESysBsa, Trns.Get("$OptionForm.SkyrimLE.SysBsaTips,"));
			this.toolTip1.SetToolTip(this.richSkyrimLESysBsaDesc, Trns.Get("$OptionForm.SkyrimLE.SysBsaTips,"));

			// The caption names DLC and MOD, while the matching caption on the next page names
			// only MOD; each page has its own key, so they can differ.
			this.groupSkyrimLEUserBsa.Text = Trns.Get("$OptionForm.SkyrimLE.UserBsa,BSA &Mapping Rules (DLC/MOD)");
			this.btnSkyrimLEUserBsaDefault.Text = Trns.Get("$OptionForm.SkyrimLE.UserBsaDefault,D&efault");
			this.richSkyrimLEUserBsaDesc.Text = Trns.Get("$OptionForm.SkyrimLE.UserBsaDesc,");
			this.toolTip1.SetToolTip(this.groupSkyrimLEUserBsa, Trns.Get("$OptionForm.SkyrimLE.UserBsaTips,"));
			this.toolTip1.SetToolTip(this.richSkyrimLEUserBsaDesc, Trns.Get("$OptionForm.SkyrimLE.UserBsaTips,"));

			// From this page on, the language and install folder groups are assigned before the
			// page name. Each line is an independent assignment, so the page ends up with the same
			// captions either way.
			this.groupSkyrimSELang.Text = Trns.Get("$OptionForm.SkyrimSE.Lang,");
			this.labelSkyrimSEDefaultLang.Text = Trns.Get("$OptionForm.SkyrimSE.DefaultLang,");
			this.labelSkyrimSEDefaultLangNote.Text = Trns.Get("$OptionForm.SkyrimSE.DefaultLangNote,");
			this.labelSkyrimSEDialogueLang1.Text = Trns.Get("$OptionForm.SkyrimSE.DialogueLang1,");
			this.labelSkyrimSEDialogueLangNote1.Text = Trns.Get("$OptionForm.SkyrimSE.DialogueLangNote1,");
			this.labelSkyrimSEDialogueLang2.Text = Trns.Get("$OptionForm.SkyrimSE.DialogueLang2,");
			this.labelSkyrimSEDialogueLangNote2.Text = Trns.Get("$OptionForm.SkyrimSE.DialogueLangNote2,");
			this.richSkyrimSELangDesc.Text = Trns.Get("$OptionForm.SkyrimSE.LangDesc,");
			this.toolTip1.SetToolTip(this.btnSkyrimSESwapLang, Trns.Get("$OptionForm.SwapLangs,"));

			this.groupSkyrimSEInstallFolder.Text = Trns.Get("$OptionForm.SkyrimSE.InstallFolder,&Install Folder");
			this.toolTip1.SetToolTip(this.textSkyrimSEInstallFolder, Trns.Get("$OptionForm.SkyrimSE.InstallFolderTips,Empty to use default."));
			this.toolTip1.SetToolTip(this.btnSkyrimSEBrowseInstallFolder, Trns.Get("$OptionForm.SkyrimSE.BrowseInstallFolderTips,Browse..."));

			// The base-game group caption lists more than the master file, unlike the same caption
			// on the previous page; the two are separate keys.
			this.pageSkyrimSE.Text = Trns.Get("$OptionForm.SkyrimSE.PageName,Skyrim SE");
			this.groupSkyrimSESysBsa.Text = Trns.Get("$OptionForm.SkyrimSE.SysBsa,&Base Game BSAs (Skyrim.esm/DLC)");
			this.btnSkyrimSESysBsaDefault.Text = Trns.Get("$OptionForm.SkyrimSE.SysBsaDefault,&Default");
			this.richSkyrimSESysBsaDesc.Text = Trns.Get("$OptionForm.SkyrimSE.SysBsaDesc,");
			this.toolTip1.SetToolTip(this.groupSkyrimSESysBsa, Trns.Get("$OptionForm.SkyrimSE.SysBsaTips,"));
			this.toolTip1.SetToolTip(this.richSkyrimSESysBsaDesc, Trns.Get("$OptionForm.SkyrimSE.SysBsaTips,"));

			this.groupSkyrimSEUserBsa.Text = Trns.Get("$OptionForm.SkyrimSE.UserBsa,BSA &Mapping Rules (MOD)");
			this.btnSkyrimSEUserBsaDefault.Text = Trns.Get("$OptionForm.SkyrimSE.UserBsaDefault,D&efault");
			this.richSkyrimSEUserBsaDesc.Text = Trns.Get("$OptionForm.SkyrimSE.UserBsaDesc,");
			this.toolTip1.SetToolTip(this.groupSkyrimSEUserBsa, Trns.Get("$OptionForm.SkyrimSE.UserBsaTips,"));
			this.toolTip1.SetToolTip(this.richSkyrimSEUserBsaDesc, Trns.Get("$OptionForm.SkyrimSE.UserBsaTips,"));

			// Same ordering as the previous page: the groups first, then the page name further
			// down.
			this.groupFallout4Lang.Text = Trns.Get("$OptionForm.Fallout4.Lang,");
			this.labelFallout4DefaultLang.Text = Trns.Get("$OptionForm.Fallout4.DefaultLang,");
			this.labelFallout4DefaultLangNote.Text = Trns.Get("$OptionForm.Fallout4.DefaultLangNote,");
			this.labelFallout4DialogueLang1.Text = Trns.Get("$OptionForm.Fallout4.DialogueLang1,");
			this.labelFallout4DialogueLangNote1.Text = Trns.Get("$OptionForm.Fallout4.DialogueLangNote1,");
			this.labelFallout4DialogueLang2.Text = Trns.Get("$OptionForm.Fallout4.DialogueLang2,");
			this.labelFallout4DialogueLangNote2.Text = Trns.Get("$OptionForm.Fallout4.DialogueLangNote2,");
			this.richFallout4LangDesc.Text = Trns.Get("$OptionForm.Fallout4.LangDesc,");
			this.toolTip1.SetToolTip(this.btnFallout4SwapLang, Trns.Get("$OptionForm.SwapLangs,"));

			this.groupFallout4InstallFolder.Text = Trns.Get("$OptionForm.Fallout4.InstallFolder,&Install Folder");
			this.toolTip1.SetToolTip(this.textFallout4InstallFolder, Trns.Get("$OptionForm.Fallout4.InstallFolderTips,Empty to use default."));
			this.toolTip1.SetToolTip(this.btnFallout4BrowseInstallFolder, Trns.Get("$OptionForm.Fallout4.BrowseInstallFolderTips,Browse..."));

			// The base-game caption says BA2s, while the mapping group below still says BSA; they
			// are independent keys.
			this.pageFallout4.Text = Trns.Get("$OptionForm.Fallout4.PageName,Fallout 4");
			this.groupFallout4SysBsa.Text = Trns.Get("$OptionForm.Fallout4.SysBsa,&Base Game BA2s (Fallout4.esm)");
			this.btnFallout4SysBsaDefault.Text = Trns.Get("$OptionForm.Fallout4.SysBsaDefault,&Default");
			this.richFallout4SysBsaDesc.Text = Trns.Get("$OptionForm.Fallout4.SysBsaDesc,");
			this.toolTip1.SetToolTip(this.groupFallout4SysBsa, Trns.Get("$OptionForm.Fallout4.SysBsaTips,"));
			this.toolTip1.SetToolTip(this.richFallout4SysBsaDesc, Trns.Get("$OptionForm.Fallout4.SysBsaTips,"));

			// The access keys are again M for the group and E for its default button, which
			// matches the other game pages.
			this.groupFallout4UserBsa.Text = Trns.Get("$OptionForm.Fallout4.UserBsa,BSA &Mapping Rules (DLC/MOD)");
			this.btnFallout4UserBsaDefault.Text = Trns.Get("$OptionForm.Fallout4.UserBsaDefault,D&efault");
			this.richFallout4UserBsaDesc.Text = Trns.Get("$OptionForm.Fallout4.UserBsaDesc,");
			this.toolTip1.SetToolTip(this.groupFallout4UserBsa, Trns.Get("$OptionForm.Fallout4.UserBsaTips,"));
			this.toolTip1.SetToolTip(this.richFallout4UserBsaDesc, Trns.Get("$OptionForm.Fallout4.UserBsaTips,"));

			// This is the last game page and follows the same key sequence as the previous two.
			this.groupFallout76Lang.Text = Trns.Get("$OptionForm.Fallout76.Lang,");
			this.labelFallout76DefaultLang.Text = Trns.Get("$OptionForm.Fallout76.DefaultLang,");
			this.labelFallout76DefaultLangNote.Text = Trns.Get("$OptionForm.Fallout76.DefaultLangNote,");
			this.labelFallout76DialogueLang1.Text = Trns.Get("$OptionForm.Fallout76.DialogueLang1,");
			this.labelFallout76DialogueLangNote1.Text = Trns.Get("$OptionForm.Fallout76.DialogueLangNote1,");
			this.labelFallout76DialogueLang2.Text = Trns.Get("$OptionForm.Fallout76.DialogueLang2,");
			this.labelFallout76DialogueLangNote2.Text = Trns.Get("$OptionForm.Fallout76.DialogueLangNote2,");
			this.richFallout76LangDesc.Text = Trns.Get("$OptionForm.Fallout76.LangDesc,");
			this.toolTip1.SetToolTip(this.btnFallout76SwapLang, Trns.Get("$OptionForm.SwapLangs,"));

			this.groupFallout76InstallFolder.Text = Trns.Get("$OptionForm.Fallout76.InstallFolder,&Install Folder");
			this.toolTip1.SetToolTip(this.textFallout76InstallFolder, Trns.Get("$OptionForm.Fallout76.InstallFolderTips,Empty to use default."));
			this.toolTip1.SetToolTip(this.btnFallout76BrowseInstallFolder, Trns.Get("$OptionForm.Fallout76.BrowseInstallFolderTips,Browse..."));

			// As on the previous two pages, the page name is set after the language and install
			// folder groups.
			this.pageFallout76.Text = Trns.Get("$OptionForm.Fallout76.PageName,Fallout 76");
			this.groupFallout76SysBsa.Text = Trns.Get("$OptionForm.Fallout76.SysBsa,&Base Game BA2s (SeventySix.esm)");
			this.btnFallout76SysBsaDefault.Text = Trns.Get("$OptionForm.Fallout76.SysBsaDefault,&Default");
			this.richFallout76SysBsaDesc.Text = Trns.Get("$OptionForm.Fallout76.SysBsaDesc,");
			this.toolTip1.SetToolTip(this.groupFallout76SysBsa, Trns.Get("$OptionForm.Fallout76.SysBsaTips,"));
			this.toolTip1.SetToolTip(this.richFallout76SysBsaDesc, Trns.Get("$OptionForm.Fallout76.SysBsaTips,"));

			// The mapping group caption and its "D&efault" button use the same keys and access
			// letters as on the other pages.
			this.groupFallout76UserBsa.Text = Trns.Get("$OptionForm.Fallout76.UserBsa,BSA &Mapping Rules (DLC/MOD)");
			this.btnFallout76UserBsaDefault.Text = Trns.Get("$OptionForm.Fallout76.UserBsaDefault,D&efault");
			this.richFallout76UserBsaDesc.Text = Trns.Get("$OptionForm.Fallout76.UserBsaDesc,");
			this.toolTip1.SetToolTip(this.groupFallout76UserBsa, Trns.Get("$OptionForm.Fallout76.UserBsaTips,"));
			// This is the last assignment. The method does not refresh or lay out the form itself;
			// any resizing comes from the controls' own handling of Text changes.
			this.toolTip1.SetToolTip(this.richFallout76UserBsaDesc, Trns.Get("$OptionForm.Fallout76.UserBsaTips,"));
		}
	}
}
