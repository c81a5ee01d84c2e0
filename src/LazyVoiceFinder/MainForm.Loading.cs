/*
 * Loads chosen plugins with their masters, archives and loose folders for the selected game, then
 * flattens the check results into the main grid's DataTable. DoCheckMain picks the game mode and
 * the target plugins (from given paths, a recent-files entry or the plugin selection dialog). It
 * derives master plugins, archives and folders, builds PluginLoadOrder, fills the strings and
 * voice-file masters, and reads each plugin. It then runs DoCheckCombination before
 * CreateDataTable turns m_checkResult into rows. The table seeds the auto-complete lists, the
 * recent entry is stored, and the search manager is re-enabled and started, while
 * DoDebugRecordStat writes per-plugin record statistics instead of loading.
 */
using AlbeTix.FormEx;
using AlbeTix.Misc;
using AlbeTix.Tes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace LazyVoiceFinder
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Builds one row per entry of m_checkResult, in list order, from the response, topic,
        /// info, quest and voice-file references each entry may hold; a null reference yields empty
        /// strings or null cells. Display strings for conditions, emotion and keyword are built
        /// once and cached on the record objects, so a record reached from several entries is
        /// resolved only on its first visit. The wait cursor covers the whole build.
        /// </summary>
        private DataTable CreateDataTable()
        {
            var msWait = new BxWaitCursor();
            var sw1 = new Stopwatch();
            sw1.Start();
            var table = NewDataTable();
            try
            {
                for (var i = 0; i < m_checkResult.Count; i++)
                {
                    var item = m_checkResult[i];
                    var rspItem = item.DialogResponseRef;
                    var topItem = item.DialogTopicRef;
                    var dlgItem = item.DialogInfoRef;
                    var qstItem = item.QuestRef;
                    var vfItem = item.VoiceFileRef;
                    // Raw form IDs are resolved from owner plus form ID, and a missing record
                    // gives 0. The topic's raw ID is taken from the response's parent-topic
                    // fields, not from topItem.
                    var rspRawFormId = (rspItem != null) ? ResolveFormId(rspItem.FormOwner, rspItem.FormId) : 0;
                    var topRawFormId = (rspItem != null) ? ResolveFormId(rspItem.ParentTopicOwner, rspItem.ParentTopicId) : 0;
                    var qstRawFormId = (topItem != null) ? ResolveFormId(topItem.QuestOwner, topItem.QuestId) : 0;

                    // 判定フィルタ用の文字列作成
                    if ((dlgItem != null) && (dlgItem.ConditionsStr == null))
                    {
                        // A null ConditionsStr marks "not yet built"; setting it to an empty
                        // string first means an info without conditions is also treated as done on
                        // later rows.
                        dlgItem.ConditionsStr = "";
                        if (dlgItem.Conditions != null)
                        {
                            // 条件リストの表示用文字列を条件に含まれるIDから作る。
                            // 変換用の情報はesp読み込み時に得られなかったので、Object/Referenceマスタを検索して対応します。
                            // 一旦オブジェクトマスタを先に検索し、なければ次にリファレンスを検索する。
                            foreach (var condSet in dlgItem.Conditions)
                            {
                                foreach (var param in condSet.Params)
                                {
                                    // Only Object and Reference parameters carry a form ID to
                                    // resolve; other parameter types keep what the plugin reader
                                    // gave them.
                                    if ((param.Type == TesEspCondParamType.Object) || ((param.Type == TesEspCondParamType.Reference)))
                                    {
                                        // The same owner and normalized ID are keyed for both
                                        // masters, since the ID may name either a base object or a
                                        // placed reference.
                                        var paramKeyOnlyObj = GenericObjectItem.GetKey(param.FormIdOwner, param.NormalizedFormId);
                                        var paramKeyOnlyRef = GenericReferenceItem.GetKey(param.FormIdOwner, param.NormalizedFormId);
                                        var paramRawFormId = ResolveFormId(param.FormIdOwner, param.NormalizedFormId);

                                        if (m_genericObjectMaster.ContainsKey(paramKeyOnlyObj))
                                        {
                                            var genItem = m_genericObjectMaster[paramKeyOnlyObj];
                                            param.RecType  = genItem.RecordType;
                                            param.RawFormId = paramRawFormId;
                                            // Text and EDID overwrite the parameter only when
                                            // non-empty, so a blank master entry never erases a
                                            // value the parameter already had.
                                            if (genItem.Text1.TextLength > 0)
                                            {
                                                param.SetString(genItem.Text1.Text);
                                            }
                                            if (genItem.Edid.Length > 0)
                                            {
                                                param.Edid = genItem.Edid;
                                            }
                                        }
                                        else if (m_genericReferenceMaster.ContainsKey(paramKeyOnlyRef))
                                        {
                                            var refItem = m_genericReferenceMaster[paramKeyOnlyRef];
                                            // A reference with a known base object is shown as
                                            // that base: record type, raw form ID, text and EDID
                                            // all come from the base, and the reference's own EDID
                                            // is not used.
                                            if (refItem.BaseObject != null)
                                            {
                                                param.RecType = refItem.BaseObject.RecordType;
                                                param.RawFormId = ResolveFormId(refItem.BaseObject.FormOwner, refItem.BaseObject.FormId);
                                                if (refItem.BaseObject.Text1.TextLength > 0)
                                                {
                                                    param.SetString(refItem.BaseObject.Text1.Text);
                                                }
                                                if (refItem.BaseObject.Edid.Length > 0)
                                                {
                                                    param.Edid = refItem.BaseObject.Edid;
                                                }
                                            }
                                            else
                                            {
                                                // Without a base object only the reference's own
                                                // record type and EDID are used; no display text is
                                                // set, and the raw form ID is the parameter's own.
                                                param.RecType = refItem.RecordType;
                                                param.RawFormId = paramRawFormId;
                                                if (refItem.Edid.Length > 0)
                                                {
                                                    param.Edid = refItem.Edid;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // The conditions are joined with the configured separator for the
                            // partial filter. The condition list is then dropped, so later rows
                            // that share this info use only the cached string.
                            dlgItem.ConditionsStr = dlgItem.Conditions.GetString(AppOptions.partialFilterSeparator_Conditions);
                            dlgItem.Conditions = null;
                        }
                    }
                    // Same once-only caching as ConditionsStr; an EmotionType of -1 leaves the
                    // empty string.
                    if ((rspItem != null) && (rspItem.EmotionTypeStr == null))
                    {
                        rspItem.EmotionTypeStr = "";
                        if (rspItem.EmotionType != -1)
                        {
                            // Lookup order is the record definition's emotion name, then for
                            // Fallout4 and Fallout76 the emotion record in the object master, then
                            // a hex fallback; e.g. an EmotionType of 0x2A that nothing resolves
                            // becomes "Unknown [0000002A]".
                            var str = AppOptions.recDefItem.GetEmotionName(rspItem.EmotionType, "");
                            if (str.Length == 0)
                            {
                                if (AppOptions.tesEnv.GetKeyName() == "Fallout4" ||
                                    AppOptions.tesEnv.GetKeyName() == "Fallout76")
                                {
                                    var emotTypeKey = GenericObjectItem.GetKey(
                                        rspItem.EmotionTypeOwner,
                                        rspItem.EmotionTypeFormId);

                                    if (m_genericObjectMaster.ContainsKey(emotTypeKey))
                                    {
                                        var genItem = m_genericObjectMaster[emotTypeKey];
                                        if (genItem.Edid.Length > 0)
                                        {
                                            str = genItem.Edid;
                                        }
                                        else
                                        {
                                            // X8 pads the form ID to eight hex digits, so owner
                                            // "A.esm" with ID 0x1234 shows as "[A.esm:00001234]".
                                            str = "[" + genItem.FormOwner + ":" + genItem.FormId.ToString("X8") + "]";
                                        }
                                    }
                                }
                            }
                            if (str.Length == 0)
                            {
                                str = "Unknown [" + rspItem.EmotionType.ToString("X8") + "]";
                            }
                            rspItem.EmotionTypeStr = str;
                        }
                    }
                    // Topic keywords are resolved only for Fallout4 and Fallout76; for other games
                    // KeywordStr stays null and the keyword cell falls back to an empty string.
                    if (AppOptions.tesEnv.GetKeyName() == "Fallout4" ||
                        AppOptions.tesEnv.GetKeyName() == "Fallout76")
                    {
                        if ((topItem != null) && (topItem.KeywordStr == null))
                        {
                            topItem.KeywordStr = "";
                            // A KeywordRawId of 0 means no keyword, so the cached value stays
                            // empty. A keyword missing from the object master falls back to its
                            // raw ID in hex.
                            if (topItem.KeywordRawId != 0)
                            {
                                var kwd = "";
                                var kwdKey = GenericObjectItem.GetKey(topItem.KeywordOwner, topItem.KeywordFormId);
                                if (m_genericObjectMaster.ContainsKey(kwdKey))
                                {
                                    var genItem = m_genericObjectMaster[kwdKey];
                                    if (genItem.Edid.Length > 0)
                                    {
                                        kwd = genItem.Edid;
                                    }
                                    else
                                    {
                                        kwd = "[" + genItem.FormOwner + ":" + genItem.FormId.ToString("X8") + "]";
                                    }
                                }
                                if (kwd.Length == 0)
                                {
                                    kwd = "Unknown [" + topItem.KeywordRawId.ToString("X8") + "]";
                                }
                                topItem.KeywordStr = kwd;
                            }
                        }
                    }
                    // Values are positional and must follow the column order created by
                    // NewDataTable. Index, form sequence, response number and text ID become null
                    // when negative or absent, so those cells stay empty instead of showing -1.
                    // The cell holding i ties a grid row back to its m_checkResult entry, next to
                    // the numeric check state.
                    table.Rows.Add(
                            CheckStateEnumExtensions.ToDisplayString(item.State),
                            ((rspItem != null) && (rspItem.Index >= 0)) ? (int?)rspItem.Index : null,
                            (rspItem != null) ? rspItem.FormOwner : "",
                            (rspItem != null) ? rspItem.LastModifier : "",
                            MakeFormIdString(rspRawFormId),
                            (rspItem != null) ? MakeFormIdString(rspItem.FormId) : "",
                            ((rspItem != null) && (rspItem.FormSeq >= 0)) ? (int?)rspItem.FormSeq : null,
                            ((rspItem != null) && (rspItem.ResponseNum >= 0)) ? (int?)rspItem.ResponseNum : null,
                            (rspItem != null) ? MakeEdidString(rspItem.Edid, rspRawFormId) : "",
                            MakeFormIdString(topRawFormId),
                            (topItem != null) ? MakeEdidString(topItem.Edid, topRawFormId) : "",
                            (topItem != null) ? topItem.Text1.Text : "",
                            MakeFormIdString(qstRawFormId),
                            (qstItem != null) ? MakeEdidString(qstItem.Edid, qstRawFormId) : "",
                            (qstItem != null) ? qstItem.Text1.Text : "",
                            (topItem != null) ? AppOptions.recDefItem.GetDialogCategoryName(topItem.CategoryType) +
                                ((topItem.SubType.Length > 0) ? "/" + AppOptions.recDefItem.GetDialogSubtype(topItem.SubType) : "") : "",
                            ((rspItem != null) && (rspItem.EmotionTypeStr != null)) ? rspItem.EmotionTypeStr : "",
                            (dlgItem != null) ? dlgItem.ConditionsStr : "",
                            (vfItem != null) ? vfItem.DisplayBsaName : "",
                            (vfItem != null) ? vfItem.DisplayFullPath : "",
                            (vfItem != null) ? vfItem.DisplayBasePath : "",
                            (vfItem != null) ? vfItem.DisplayRelativePath : "",
                            (vfItem != null) ? vfItem.DisplayFileName : "",
                            (vfItem != null) ? vfItem.DisplayFileExts : "",
                            (vfItem != null) ? vfItem.VoiceType : "",
                            (dlgItem != null) ? dlgItem.PromptOverrideText.Text : "", // FONV
                            (rspItem != null) ? rspItem.Text1.Text : "",
                            (rspItem != null) ? rspItem.Text2.Text : "", // FO4
                            (rspItem != null) ? rspItem.ScriptNotesText : "", //  FO4
                            (rspItem != null) ? rspItem.EditsText : "", // SK
                            ((topItem != null) && (topItem.KeywordStr != null)) ? topItem.KeywordStr : "",
                            i,
                            (int)item.State,
                            (rspItem != null) && (rspItem.Text1.Id >= 0) ? (int?)rspItem.Text1.Id : null
                        );
                }
            }
            finally
            {
                // Logged in finally, so the time is reported even when a row throws and the
                // exception passes to the caller.
                LogDebugFormat("CreateDataTable - {0:F2}\n", sw1.Elapsed.TotalSeconds);
                msWait.Dispose();
            }
            return table;
        }

        /// <summary>
        /// Runs a full load. A recent-files entry, when passed, overrides any caller paths and
        /// decides both the game mode and the source; with neither paths nor entry, the plugin
        /// selection dialog picks targets. Every early return and exception inside the outer try
        /// still reaches the outer finally, which ends the busy status, refreshes the UI and
        /// re-enables the search manager. Exceptions are logged, not rethrown.
        /// </summary>
        private void DoCheckMain(List<string> paramPaths = null, AppRecentFilesItem recentFileItem = null)
        {
            if (AppOptions.gameMode == AppGameMode.None)
            {
                return;
            }
            // Playback is stopped and the voice operator cleaned up before the recent-entry
            // checks, so this happens even when the load later returns early or the dialog is
            // cancelled.
            DoStopPlaybackSearch();
            m_voiceOperator.Cleanup();
            if (recentFileItem != null)
            {
                if (recentFileItem.GameMode == AppGameMode.None)
                {
                    return;
                }
                // An entry opened from the plugin list is reloaded by plugin names, so paramPaths
                // is cleared; otherwise its stored file paths replace any caller paths.
                if (recentFileItem.IsOpenedFromPluginList)
                {
                    paramPaths = null;
                }
                else
                {
                    paramPaths = recentFileItem.OpenedFilePaths.ToList();
                }
            }
            // An empty path list is treated like no list, which sends the load down the
            // plugin-list route.
            if (paramPaths != null)
            {
                if (paramPaths.Count == 0)
                {
                    paramPaths = null;
                }
            }
            var sw1 = new Stopwatch();
            // All sets are case-insensitive, matching how plugin names and Windows paths compare.
            // Per the debug log below, loadedPlgNamesP, loadedPlgPaths, loadedBsaPaths and
            // loadedLsePaths hold target data, while loadedPlgNames, loadedPlgPathsP,
            // loadedBsaPathsP and loadedLsePathsP hold master data.
            var loadedPlgNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var loadedPlgNamesP = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var loadedPlgPaths = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var loadedPlgPathsP = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var loadedBsaPaths = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var loadedBsaPathsP = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var loadedLsePaths = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var loadedLsePathsP = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var loadedLoosDirs = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            // recentFileItem2 records how this load was made; it is stored as the recent entry
            // only after a load that reaches the end.
            var recentFileItem2 = new AppRecentFilesItem();
            recentFileItem2.IsOpenedFromPluginList = false;

            var msWait = new BxWaitCursor();
            try
            {
                // The search manager stays disabled while results are rebuilt; the outer finally
                // turns it back on for every exit path.
                m_searchManager.Enabled = false;

                AppGameMode modeAtLoad = null;
                if (recentFileItem != null)
                {
                    modeAtLoad = recentFileItem.GameMode;
                }

                // Auto selection looks only at the first given path. A TesException from the
                // format check is ignored, and if no branch below matches, modeAtLoad keeps the
                // recent entry's mode or stays null.
                if (AppOptions.autoSelectionByPluginType && (paramPaths != null))
                {
                    var TesReader = new TesEspStrReader();
                    try
                    {
                        TesReader.CheckFileFormat(paramPaths[0], AppOptions.tesEnv, null);
                    }
                    catch (TesException)
                    {
                        // ignore
                    }
                    if (TesReader.PluginVersion == TesPluginVersion.Oblivion)
                    {
                        modeAtLoad = AppOptions.gameModeOblivion;
                    }
                    else if (TesReader.PluginVersion == TesPluginVersion.Fallout3)
                    {
                        modeAtLoad = AppOptions.gameModeFO3;
                    }
                    else if (TesReader.PluginVersion == TesPluginVersion.FalloutNV)
                    {
                        modeAtLoad = AppOptions.gameModeFONV;
                    }
                    else if (TesReader.PluginVersion == TesPluginVersion.SkyrimLE)
                    {
                        modeAtLoad = AppOptions.gameModeLE;
                    }
                    else if (TesReader.PluginVersion == TesPluginVersion.SkyrimSE)
                    {
                        modeAtLoad = AppOptions.gameModeSE;
                    }
                    else if (TesReader.PluginVersion == TesPluginVersion.Fallout4)
                    {
                        // A Fallout4-format plugin does not switch away from Fallout76 mode when
                        // that mode is active.
                        if (AppOptions.gameMode != AppOptions.gameModeFO76)
                        {
                            modeAtLoad = AppOptions.gameModeFO4;
                        }
                    }
                    else if (TesReader.PluginVersion == TesPluginVersion.Fallout76)
                    {
                        modeAtLoad = AppOptions.gameModeFO76;
                    }
                }

                // A null modeAtLoad keeps the current mode; the mode buttons are refreshed only
                // when the mode actually changes.
                if (modeAtLoad != null)
                {
                    if (modeAtLoad != AppOptions.gameMode)
                    {
                        AppOptions.gameMode = modeAtLoad;
                        SwitchGameModeButtons();
                    }
                }
                ShowSelectedGameMode();
                recentFileItem2.GameMode = AppOptions.gameMode;

                // drPluginList is the game's plugin list, used to find masters and to order
                // plugins; loadPluginList holds only the targets.
                var drPluginList = TesPluginList.Create(AppOptions.tesEnv);
                drPluginList.LoadList(false);
                var loadPluginList = TesPluginList.Create(AppOptions.tesEnv);
                if (paramPaths == null)
                {
                    // Loading from the plugin list needs an installed game; otherwise an error is
                    // logged and nothing is loaded.
                    if (!AppOptions.gameMode.Installed)
                    {
                        LogErrWrite(Trns.GetFormat("$Msg.SomethingIsNotInstalled,{0} is not installed.",
                                AppOptions.gameMode.ToString()) + "\r\n");
                        return;
                    }
                    recentFileItem2.IsOpenedFromPluginList = true;
                    if (recentFileItem == null)
                    {
                        // プラグイン選択一覧表示
                        var selForm = new TesFormSelectPlugins(drPluginList,
                                            AppOptions.ResFile, null, false, true, true);
                        // Cancelling the dialog ends the load with the previous results untouched.
                        if (selForm.ShowDialog(this) != DialogResult.OK)
                        {
                            return;
                        }

                        loadPluginList.Items.AddRange(selForm.SelectedPlugins);
                        recentFileItem2.OpenedPluginNames.AddRange(selForm.SelectedPluginNames);
                    }
                    else
                    {
                        // Recent plugin names are matched against the current plugin list, so
                        // names no longer present are dropped silently and recentFileItem2 stores
                        // only those found.
                        loadPluginList.Items.AddRange(drPluginList.Items.Where(
                                item => recentFileItem.OpenedPluginNames.Contains(item.PluginName)));
                        recentFileItem2.OpenedPluginNames.AddRange(
                                loadPluginList.Items.Select(item => item.PluginName));
                    }
                }
                else
                {
                    recentFileItem2.IsOpenedFromPluginList = false;
                    recentFileItem2.OpenedFilePaths.AddRange(paramPaths);
                }

                var busyWaitCursor = new BxWaitCursor();
                sw1.Start();
                BeginBusyStatusMessage(false);
                LogInfoWrite(Trns.Get("$Msg.LoadingStarted,Loading...") + "\r\n");
                textLog.Refresh();
                try
                {
                    // Given files are appended as targets. Their folders, except the game's Data
                    // folder when the game is installed, are added to drPluginList so masters
                    // lying beside them can be found.
                    if (paramPaths != null)
                    {
                        loadPluginList.AppendFilesToLast(paramPaths, true);
                        var paramDirs = new HashSet<string>(
                                paramPaths.Select(item => Path.GetDirectoryName(item)), StringComparer.OrdinalIgnoreCase);
                        if (AppOptions.gameMode.Installed)
                        {
                            paramDirs.Remove(AppOptions.tesEnv.GetDataFolder());
                        }
                        foreach (var dir in paramDirs)
                        {
                            drPluginList.AppendFolderWithTesRule(dir, true);
                        }
                    }

                    foreach (var plgItem in loadPluginList.Items)
                    {
                        // Each target contributes its master names, its own name and path, its
                        // archives, and its folder as a loose-file source.
                        loadedPlgNames.AddRange(plgItem.MasterNames);
                        loadedPlgNamesP.Add(plgItem.PluginName);
                        loadedPlgPaths.Add(plgItem.PluginPath);

                        loadedBsaPaths.AddRange(plgItem.BsaPaths);
                        loadedLsePaths.Add(Path.GetDirectoryName(plgItem.PluginPath));
                    }
                    // Voice loose folders start as a copy of the target folders. Removing the Data
                    // folder here affects only voice files, while strings still load from every
                    // target folder.
                    loadedLoosDirs = new HashSet<string>(loadedLsePaths, StringComparer.OrdinalIgnoreCase);
                    if (AppOptions.ignoreLooseVoiceFilesInDataFolder && AppOptions.gameMode.Installed)
                    {
                        loadedLoosDirs.Remove(AppOptions.tesEnv.GetDataFolder());
                    }

                    // With this option, plugin names returned for the target archives and voice
                    // loose folders are treated as masters too.
                    if (AppOptions.readVoicePathMasterRecords)
                    {
                        foreach (var bsaPath in loadedBsaPaths)
                        {
                            loadedPlgNames.AddRange(m_voiceFileMaster.GetVoicePluginNamesFromBsa(bsaPath));
                        }
                        foreach (var lsePath in loadedLoosDirs)
                        {
                            loadedPlgNames.AddRange(m_voiceFileMaster.GetVoicePluginNamesFromLoose(lsePath));
                        }
                    }
                    // A target that is also a master of another target is removed from the master
                    // names, so it is loaded only as a target.
                    loadedPlgNames.ExceptWith(loadedPlgNamesP);

                    // drPluginNamesP starts with every master name, and each one found in the
                    // game's plugin list is removed. What remains are masters with no file.
                    var drPluginNamesP = new HashSet<string>(loadedPlgNames, StringComparer.OrdinalIgnoreCase);

                    foreach (var plgItem in drPluginList.Items)
                    {
                        if (loadedPlgNames.Contains(plgItem.PluginName))
                        {
                            drPluginNamesP.Remove(plgItem.PluginName);
                            // Master files, archives and folders are collected only when master
                            // records are to be read, but master names still feed the load order
                            // either way.
                            if (AppOptions.readMasterRecords)
                            {
                                loadedPlgPathsP.Add(plgItem.PluginPath);
                                loadedBsaPathsP.AddRange(plgItem.BsaPaths);
                                loadedLsePathsP.Add(Path.GetDirectoryName(plgItem.PluginPath));
                            }
                        }
                    }
                    if (AppOptions.readMasterRecords)
                    {
                        if (drPluginNamesP.Count > 0)
                        {
                            LogWarnFormat(Trns.Get("$Msg.MasterFileNotFound,Master plugin file '{0}' not found.") + "\r\n",
                                string.Join(", ", drPluginNamesP));
                        }
                    }

                    // Archives and folders already used by targets are removed from the master
                    // sets, so each is added once, as a target source.
                    loadedBsaPathsP.ExceptWith(loadedBsaPaths);
                    loadedLsePathsP.ExceptWith(loadedLsePaths);

                    LogDebugFormat("Master\r\n");
                    LogDebugFormat("plg  \t{0}\r\n", string.Join(", ", loadedPlgNames));
                    LogDebugFormat("plgP \t{0}\r\n", string.Join(", ", loadedPlgPathsP));
                    LogDebugFormat("bsa  \t{0}\r\n", string.Join(", ", loadedBsaPathsP));
                    LogDebugFormat("loose\t{0}\r\n", string.Join(", ", loadedLsePathsP));
                    LogDebugFormat("Target\r\n");
                    LogDebugFormat("plg  \t{0}\r\n", string.Join(", ", loadedPlgNamesP));
                    LogDebugFormat("plgP \t{0}\r\n", string.Join(", ", loadedPlgPaths));
                    LogDebugFormat("bsa  \t{0}\r\n", string.Join(", ", loadedBsaPaths));
                    LogDebugFormat("loose\t{0}\r\n", string.Join(", ", loadedLsePaths));
                    LogDebugFormat("voice loose\t{0}\r\n", string.Join(", ", loadedLoosDirs));

                    // Without any target file the method returns before DoClearResult, so the
                    // previous results stay in the grid.
                    if (loadedPlgPaths.Count == 0)
                    {
                        return;
                    }
                    DoClearResult();
                    dataGridView1.Refresh();

                    AppOptions.lastRecentFiles = null; // リード中のリロードが起きたら状態が呼応しないので消す

                    // Missing masters are lowercased and sorted. Names with different extensions
                    // are ordered by the environment's load-order rank when the ranks differ;
                    // otherwise ordinary string comparison decides.
                    var loadOnlyEspsNamesList = new List<string>(
                            drPluginNamesP.Select(item => item.ToLower()).ToList());
                    loadOnlyEspsNamesList.Sort((x, y) =>
                    {
                        // order by external/master
                        if (Path.GetExtension(x) != Path.GetExtension(y))
                        {
                            var rankX = AppOptions.tesEnv.GetPluginLoadOrderRankByName(x);
                            var rankY = AppOptions.tesEnv.GetPluginLoadOrderRankByName(y);
                            if (rankX != rankY)
                            {
                                return rankX.CompareTo(rankY);
                            }
                        }
                        return x.CompareTo(y);
                    });
                    // order counts up across every entry added and gives each PluginLoadOrder item
                    // its position.
                    var order = 0u;
                    PluginLoadOrder.Clear();
                    foreach (var drPluginItem in drPluginList.Items)
                    {
                        // The missing masters go in one block before the first listed plugin that
                        // is neither an ESM nor a CC file, and the list is then cleared so the
                        // block is added once. E.g. with masters A.esm and B.esm at 0 and 1,
                        // target C.esp and missing D.esm, D.esm gets 2 and C.esp gets 3.
                        if ((loadOnlyEspsNamesList.Count > 0) &&
                            !AppOptions.tesEnv.IsEsmFile(drPluginItem.PluginPath) &&
                            !AppOptions.tesEnv.IsCCFile(drPluginItem.PluginPath))
                        {
                            foreach (var plg in loadOnlyEspsNamesList)
                            {
                                PluginLoadOrder.Add(plg, new PluginLoadOrderItem(
                                        order++, plg, null, false, AppOptions.readMasterRecords));
                            }
                            loadOnlyEspsNamesList.Clear();
                        }
                        // Each listed plugin gets at most one entry, chosen in this order: target,
                        // master whose file is read, or master known only by name with no path.
                        if (loadedPlgPaths.Contains(drPluginItem.PluginPath))
                        {
                            PluginLoadOrder.Add(drPluginItem.PluginName, new PluginLoadOrderItem(
                                    order++, drPluginItem.PluginName, drPluginItem.PluginPath, true, false));
                        }
                        else if (loadedPlgPathsP.Contains(drPluginItem.PluginPath))
                        {
                            PluginLoadOrder.Add(drPluginItem.PluginName, new PluginLoadOrderItem(
                                    order++, drPluginItem.PluginName, drPluginItem.PluginPath, false, true));
                        }
                        else if (loadedPlgNames.Contains(drPluginItem.PluginName))
                        {
                            PluginLoadOrder.Add(drPluginItem.PluginName, new PluginLoadOrderItem(
                                    order++, drPluginItem.PluginName, null, false, false));
                        }
                    }
                    // Master archives and folders are added to the strings master before the
                    // target ones.
                    m_stringsMaster.AddBsa(loadedBsaPathsP.ToList());
                    m_stringsMaster.AddLoose(loadedLsePathsP.ToList());
                    m_stringsMaster.AddBsa(loadedBsaPaths.ToList());
                    m_stringsMaster.AddLoose(loadedLsePaths.ToList());

                    LogDebugFormat("StringMaster complete. - {0:F2} sec.\r\n", sw1.Elapsed.TotalSeconds);

                    // Debug statistics mode stops here after writing statistics for the targets;
                    // no plugin is read and the grid stays cleared.
                    if (AppOptions.debugRecStatMode)
                    {
                        DoDebugRecordStat(loadedPlgPaths.ToList());
                        DoDebugRecordStatXml(loadedPlgPaths.ToList());
                        return;
                    }

                    // Only entries with a file path are read, in the order PluginLoadOrder.Values
                    // yields them; name-only masters are skipped.
                    foreach (var plgItem in PluginLoadOrder.Values.Where(it => !string.IsNullOrEmpty(it.FullPath)))
                    {
                        DoCheckEspFile(plgItem.FullPath, plgItem.LoadAsMaster);
                    }

                    LogDebugFormat("Load Esp complete. - {0:F2} sec.\r\n", sw1.Elapsed.TotalSeconds);

                    // Voice files come only from target archives and the voice loose folders, not
                    // from master archives.
                    m_voiceFileMaster.AddBsa(loadedBsaPaths.ToList());

                    LogDebugFormat("Load Bsa complete. - {0:F2} sec.\r\n", sw1.Elapsed.TotalSeconds);

                    m_voiceFileMaster.AddLoose(loadedLoosDirs.ToList());

                    LogDebugFormat("Load Loose complete. - {0:F2} sec.\r\n", sw1.Elapsed.TotalSeconds);

                    foreach (var vfItem in m_voiceFileMaster.MasterItems.Values)
                    {
                        // Each voice item is finalized only after both archive and loose sources
                        // have been added.
                        vfItem.FinalizeItem();
                    }

                    // The combination check runs after every plugin and voice source is loaded,
                    // and before CreateDataTable turns m_checkResult into rows.
                    DoCheckCombination();

                    LogDebugFormat("Combination Check complete. - {0:F2} sec.\r\n", sw1.Elapsed.TotalSeconds);

                    m_orgDataTable = CreateDataTable();

                    var sw2 = new Stopwatch();
                    sw2.Start();
                    // autoCompColumnNames and autoCompArray are indexed in step with
                    // findTargetArray, so all three need matching lengths; each list is replaced
                    // by the distinct values of its column.
                    for (var i = 0; i < AppOptions.findTargetArray.Length; i++)
                    {
                        var autoStrColumnName = AppOptions.autoCompColumnNames[i];
                        var filter = m_orgDataTable.AsEnumerable().
                                Select(row => row.Field<string>(autoStrColumnName)).
                                Distinct();
                        AppOptions.autoCompArray[i].Clear();
                        AppOptions.autoCompArray[i].AddRange(filter.ToArray());
                    }
                    LogDebugFormat("created auto complete filter - {0:F2} sec.\r\n", sw2.Elapsed.TotalSeconds);

                    // The recent entry is set only here, after a load that reached the end,
                    // pairing with the clearing of lastRecentFiles above.
                    AppOptions.lastRecentFiles = recentFileItem2;
                    AddRecentFiles(recentFileItem2, false);

                    // loadingGameMode records the mode the current results were loaded with, which
                    // can later differ from gameMode.
                    AppOptions.loadingGameMode = AppOptions.gameMode;
                    ShowLoadingGameModeTitles(recentFileItem2);

                    MainListSaveStatus();
                    MainListUpdateColumns(true);

                    m_searchManager.Enabled = true;
                    m_searchManager.SwitchSearchTargetIfNeeded(true);
                    m_searchManager.UpdateUIStatus();
                    // Searching starts over the new table at once.
                    m_searchManager.StartSearch();
                }
                finally
                {
                    busyWaitCursor.Dispose();
                }
                sw1.Stop();
                // The finish message reports the item count and the total time since sw1 started
                // before loading.
                LogInfoFormat(Trns.Get("$Msg.LoadingFinished,Loading Finished. {0:#,0} items. - {1:F2} sec.") + "\r\n",
                        m_recordsTotalCount, sw1.Elapsed.TotalSeconds);
            }
            catch (Exception ex)
            {
                // Any failure is logged and swallowed; the finally below still restores the UI.
                LogErrExpWrite(ex);
            }
            finally
            {
                EndBusyStatusMessage();
                UpdateStatusMessage(0);
                UpdateUIStatus();

                msWait.Dispose();
                m_searchManager.Enabled = true;
            }
        }

        /// <summary>
        /// Writes one tab-separated text file per plugin into a RecStat folder beside the
        /// executable, which must already exist. Each plugin is handled on its own, so a failure is
        /// logged and the next plugin is still processed.
        /// </summary>
        private void DoDebugRecordStat(List<string> espPaths)
        {
            if (!AppOptions.debugRecStatMode)
            {
                return;
            }

            // txtファイル出力

            var rstFolderPath = Path.Combine(AppOptions.exeFolder, "RecStat");
            if (!Directory.Exists(rstFolderPath))
            {
                LogErrFormat("Folder {0} not found.\r\n", rstFolderPath);
                return;
            }
            foreach (var path in espPaths)
            {
                try
                {
                    LogFormat("Loading record statistics of {0}...\r\n", path);
                    var espReader = new TesEspStrReader();
                    var dic = espReader.LoadRecordStatistics(path);
                    // The "!ERROR!" key marks that an exception occurred while collecting; it is
                    // reported as a warning and removed, so the remaining entries are still
                    // written.
                    if (dic.ContainsKey("!ERROR!"))
                    {
                        LogWarnWrite("Exception occurred in plugin record statistics.\r\n");
                        dic.Remove("!ERROR!");
                    }
                    // The name joins the reader's detected format key and the plugin file name,
                    // e.g. "Key_map_Name.esp.txt"; FileMode.Create overwrites an earlier file of
                    // the same name.
                    var outPath = Path.Combine(rstFolderPath, espReader.PluginVersion.KeyName + "_map_" + Path.GetFileName(path) + ".txt");
                    using (var outFileStream = new FileStream(outPath, System.IO.FileMode.Create, FileAccess.Write, FileShare.Read))
                    using (var outStreamWriter = new StreamWriter(outFileStream, Encoding.GetEncoding("utf-8")))
                    {
                        foreach (var key in dic.Keys)
                        {
                            // Each line is a key and its value separated by a tab.
                            outStreamWriter.WriteLine(key + "\t" + dic[key]);
                        }
                    }
                    LogFormat("Created {0}\r\n", outPath);
                }
                catch (Exception ex)
                {
                    LogErrExpWrite(ex);
                }
            }
            LogInfoFormat("Done.\r\n");
        }
    }
}
