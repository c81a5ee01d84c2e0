/*
 * Covers two parts of the main form: debug reports written next to the executable, and the setup
 * and state syncing of the main data grid. The debug methods read each plugin through
 * TesEspStrReader events into an XML map, merge tab-separated "_map_" text reports into per-name
 * total files, and dump the dialogue response and voice file masters as tab-separated text. On the
 * grid side, InitMainList sets grid options and measures row heights with a throwaway column.
 * InitMainListColumns then builds the real columns from AppOptions.columnDef, and InitMainListData
 * binds m_orgDataTable through m_bindingSource. The SuspendLayout in InitMainList is balanced only
 * by the ResumeLayout at the end of InitMainListColumns. MainListSaveStatus copies column state
 * from the grid into columnDef, and MainListUpdateColumns copies it back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using AlbeTix.Misc;
using AlbeTix.DataGridViewAF;
using AlbeTix.Tes;
using System.Data;

namespace LazyVoiceFinder
{
    public partial class MainForm : Form
    {
        #region "Debug::レコード情報の出力"

        /// <summary>
        /// Writes one XML map per plugin into the RecStat folder. Each plugin is read twice: a
        /// first reader gets only the header data (game type, versions, Localized), and a second
        /// reader raises events that collect every string into sstList.
        /// </summary>
        private void DoDebugRecordStatXml(List<string> espPaths)
        {
            // Runs only in record-stat debug mode, and the RecStat folder is never created here,
            // so it must already exist.
            if (!AppOptions.debugRecStatMode) return;

            string dirPath = Path.Combine(AppOptions.exeFolder, "RecStat");

            if (!Directory.Exists(dirPath))
            {
                LogErrFormat("Folder {0} not found.\r\n", dirPath);
                return;
            }

            foreach (string plgPath in espPaths)
            {
                // The try sits inside the loop, so a plugin that fails to load is logged and the
                // remaining paths are still processed.
                try
                {
                    LogFormat("Loading localizable texts of {0}...\r\n", plgPath);
                    TesEspStrReader plgResult = new TesEspStrReader();
                    plgResult.Load(plgPath, AppOptions.tesEnv, AppOptions.gameMode.LangItem.TesEnc);
                    LogFormat("\t" + Trns.Get("$Msg.PluginInfoMsg,Game Type: {0}, Header Version: {1}, Form Version: {2}", false) + "\r\n", plgResult.PluginVersion.LongName, plgResult.Version, plgResult.FormVersion);
                    // A plugin whose header does not match the current game's plugin version gets
                    // no XML file; the loop moves on to the next path.
                    if (!plgResult.IsMatchedPluginVersion)
                    {
                        LogWarnWrite("Can't output xml file for different game plugin.\r\n");
                        continue;
                    }
                    TesVT2FileInfo sstInfo = new TesVT2FileInfo();
                    sstInfo.Addon = Path.GetFileName(Path.GetFileName(plgPath));
                    // For a localized plugin the source language is the first dialogue language;
                    // otherwise it is the game's main language.
                    sstInfo.SrcLang = plgResult.Localized ? AppOptions.gameMode.DialogueLangItem1.LangCode : AppOptions.gameMode.LangItem.LangCode;
                    // Localized plugins use the second dialogue language if one is set, and fall
                    // back to the first when it is None. Non-localized plugins use the main
                    // language, so SrcLang and DestLang are then equal.
                    sstInfo.DestLang = plgResult.Localized ? AppOptions.gameMode.DialogueLangItem2 != TesGameLang.None ? AppOptions.gameMode.DialogueLangItem2.LangCode : AppOptions.gameMode.DialogueLangItem1.LangCode : AppOptions.gameMode.LangItem.LangCode;
                    sstInfo.Version = 2;
                    sstInfo.Localized = plgResult.Localized;

                    TesVT2TransList sstList = new TesVT2TransList();
                    // A second reader is used because the events below hold the collecting logic.
                    // They capture plgPath and sstList, and fire only while espReader.Load runs
                    // further down.
                    TesEspStrReader espReader = new TesEspStrReader();

                    // When the reader asks for string tables, this loads the dictionaries for this
                    // plugin in the default language and in both dialogue languages.
                    espReader.PrepareStringTableEvent += new TesEspStrReaderPrepareStringTableEventHandler((sndr, ev) =>
                    {
                        m_stringsMaster.LoadDict(plgPath, AppOptions.gameLang.Default);
                        m_stringsMaster.LoadDict(plgPath, AppOptions.gameMode.DialogueLangItem1);
                        m_stringsMaster.LoadDict(plgPath, AppOptions.gameMode.DialogueLangItem2);
                    });

                    // Resolves a string id from the first dialogue language's dictionary. If the
                    // id is not found, the event args are left untouched and Resolved stays false.
                    espReader.ResolveStringEvent += new TesEspStrReaderResolveStringEventHandler((sndr, ev) =>
                    {
                        bool isOldKeyId;
                        TesIdString ts = m_stringsMaster.GetString(plgPath, AppOptions.gameMode.DialogueLangItem1, ev.Id, out isOldKeyId);
                        if (ts != null)
                        {
                            ev.Text = ts;
                            ev.Resolved = true;
                        }
                    });

                    // Builds one TesVT2TransItem per string the reader reports and appends it to
                    // sstList, in the order the reader raises the event.
                    espReader.AddStringEvent += new TesEspStrReaderAddStrEventHandler((sndr, ev) =>
                    {
                        bool isOldKeyId;

                        TesIdString src;
                        TesIdString dest;
                        // A localized plugin stores only string ids, so both texts come from the
                        // dictionaries by id. A non-localized plugin carries the text inline, and
                        // that text is used as both source and destination.
                        if (espReader.Localized)
                        {
                            src = m_stringsMaster.GetString(plgPath, AppOptions.gameMode.DialogueLangItem1, ev.Text.Id, out isOldKeyId);

                            if (AppOptions.gameMode.DialogueLangItem2 != TesGameLang.None)
                            {
                                dest = m_stringsMaster.GetString(plgPath, AppOptions.gameMode.DialogueLangItem2, ev.Text.Id, out isOldKeyId);
                                // A string missing from the second language becomes
                                // TesIdString.Empty, so DestText gets that value's text.
                                if (dest == null) dest = TesIdString.Empty;
                            }
                            else
                            {
                                // With no second dialogue language the destination reuses the
                                // source text, so both columns of the map are the same.
                                dest = src;
                            }
                        }
                        else
                        {
                            src = dest = ev.Text;
                        }

                        TesVT2TransItem transItem = new TesVT2TransItem();
                        // The translation-list index comes from the record definitions, looked up
                        // by record type and field type.
                        transItem.Index = (byte)AppOptions.recDefItem.GetTrnsListIndex(ev.RecType, ev.FldType);
                        transItem.FormId = (uint)ev.FormId;
                        transItem.Edid = ev.EDID;
                        transItem.RecType = ev.RecType;
                        transItem.FldType = ev.FldType;
                        transItem.FldNum = ev.FldSeq;
                        transItem.StringId = ev.Text.Id;
                        transItem.SrcText = src.Text;
                        transItem.DestText = dest.Text;
                        transItem.SstType = TesVT2FileType.Xml;
                        sstList.Add(transItem);
                    });

                    // This Load drives all three events above, so sstList is complete only once it
                    // returns.
                    espReader.Load(plgPath, AppOptions.tesEnv, AppOptions.gameMode.LangItem.TesEnc);

                    // Name pattern: <KeyName>_map_<plugin file>_<SrcLang>_<DestLang>.xml. For
                    // example, key K, plugin C:\m\A.esp and languages S and D give
                    // "K_map_A.esp_S_D.xml" in RecStat.
                    string reportPath = Path.Combine(dirPath, plgResult.PluginVersion.KeyName + "_map_" + Path.GetFileName(plgPath) + "_" + sstInfo.SrcLang + "_" + sstInfo.DestLang + ".xml");
                    TesVT2FileUtil.ExportXml(reportPath, sstList, sstInfo, true, true);
                    LogFormat("Created {0}\r\n", reportPath);
                }
                catch (Exception ex)
                {
                    // Any exception for this plugin, including one from the event handlers during
                    // Load, is logged, and the next path is tried.
                    LogErrExpWrite(ex);
                }
            }
            // "Done" is logged even when some plugins were skipped or failed.
            LogInfoFormat("Done.\r\n");
        }

        /// <summary>
        /// Merges the record-stat text reports in RecStat. For each file named
        /// "&lt;a&gt;_map_&lt;b&gt;.txt", it collects the text before the first tab of every line
        /// into one sorted set per &lt;a&gt;, then writes each set to "_total_&lt;a&gt;.txt".
        /// </summary>
        private void DoDebugSummarizeRecordStat()
        {
            if (!AppOptions.debugRecStatMode) return;

            string dirPath = Path.Combine(AppOptions.exeFolder, "RecStat");

            if (!Directory.Exists(dirPath))
            {
                LogErrFormat("Folder {0} not found.\r\n", dirPath);
                return;
            }

            LogDebugWrite("Summarizing record statistics...\r\n" );

            // Both the dictionary and the sets use OrdinalIgnoreCase. Names or keys that differ
            // only in case are merged, and the casing seen first is the one kept.
            Dictionary<string, SortedSet<string>> merges = new Dictionary<string, SortedSet<string>>(StringComparer.OrdinalIgnoreCase);

            // The lazy first group stops at the first "_map_". For example, "A_map_B_map_C.txt"
            // gives group 1 "A" and group 2 "B_map_C".
            Regex regex = new Regex(@"^(.+?)_map_(.+?)\.txt$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            // Only the top level of RecStat is scanned. Text files whose names do not fit the
            // pattern are ignored.
            foreach (string reportPath in Directory.EnumerateFiles(dirPath, "*.txt", SearchOption.TopDirectoryOnly))
            {
                string baseName = Path.GetFileName(reportPath);
                Match match = regex.Match(baseName);
                // On a failed match the groups are empty, so the length checks reject the file.
                if (match.Groups.Count == 3 && match.Groups[1].Length != 0 && match.Groups[2].Length != 0)
                {
                    string espName = match.Groups[1].Value;
                    string keyName = match.Groups[2].Value;

                    if(!merges.ContainsKey(espName))
                    {
                        merges.Add(espName, new SortedSet<string>(StringComparer.OrdinalIgnoreCase));
                    }

                    // recNum counts every line that has a tab, duplicates included, so the logged
                    // number can exceed the keys actually added to the set.
                    int recNum = 0;

                    using (FileStream fs = new FileStream(reportPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        // The report is read as UTF-8.
                        using (StreamReader sr = new StreamReader(reportPath, Encoding.GetEncoding("utf-8")))
                        {
                            while (!sr.EndOfStream)
                            {
                                string line = sr.ReadLine();
                                if (line.Length == 0) continue;

                                // The merge key is everything before the first tab. Lines without
                                // a tab are neither merged nor counted.
                                int index = line.IndexOf('\t');
                                if (index >= 0)
                                {
                                    string mergeKey = line.Substring(0, index);
                                    merges[espName].Add(mergeKey);
                                    recNum++;
                                }
                            }
                        }
                    }
                    LogFormat("Merged {0} into {1}, {2} records\r\n", keyName, espName, recNum );
                }
            }

            foreach (string espname in merges.Keys)
            {
                // FileMode.Create overwrites any earlier total file for the same name.
                string reportPath = Path.Combine(dirPath, "_total_" + espname + ".txt");
                using (FileStream fs = new FileStream(reportPath, FileMode.Create, FileAccess.Write, FileShare.Read))
                {
                    using (StreamWriter sw = new StreamWriter(fs, Encoding.GetEncoding("utf-8")))
                    {
                        // Keys come out deduplicated and in case-insensitive ordinal order, one
                        // per line.
                        foreach (string mergedKey in merges[espname])
                        {
                            sw.WriteLine(mergedKey);
                        }
                    }
                }
                LogFormat("Created {0}\r\n", reportPath);
            }

            LogInfoFormat("Done.\r\n");
        }

        /// <summary>
        /// Dumps the dialogue response master and the voice file master to two tab-separated files
        /// with a .csv extension in the executable folder. Unlike the two methods above, it does
        /// not check the debug mode. The suffix lets several snapshots sit side by side; an equal
        /// suffix overwrites the earlier files.
        /// </summary>
        private void DoDebugDumpMasters(string suffix = "")
        {
            string reportPath = Path.Combine(AppOptions.exeFolder, "dumpPlugMaster" + suffix + ".csv");
            using (FileStream fs = new FileStream(reportPath, FileMode.Create, FileAccess.Write, FileShare.Read))
            {
                using (StreamWriter sw = new StreamWriter(fs, Encoding.GetEncoding("UTF-8")))
                {
                    // The header order must match the placeholders in the Format call below.
                    sw.WriteLine("Key\tPluginName\tFormId\tFormSeq\tRespNum\tIndex\tLocalized\tText1\tText2");

                    foreach(string key in m_dialogResponseMaster.Keys)
                    {
                        DialogResponseItem item = m_dialogResponseMaster[key];
                        // {2:X8} writes FormId as eight uppercase hex digits, so 0x1A2B becomes
                        // "00001A2B". The other fields use their default ToString.
                        sw.WriteLine(string.Format("{0}\t{1}\t{2:X8}\t{3}\t{4}\t{5}\t{6}\t{7}\t{8}",
                            key, item.FormOwner, item.FormId, item.FormSeq, item.ResponseNum, item.Index, item.Localized, item.Text1, item.Text2));
                    }
                }
            }
            LogInfoFormat("Created debug file : {0}\r\n", reportPath);

            reportPath = Path.Combine(AppOptions.exeFolder, "dumpFileMaster" + suffix + ".csv");
            using (FileStream fs = new FileStream(reportPath, FileMode.Create, FileAccess.Write, FileShare.Read))
            {
                using (StreamWriter sw = new StreamWriter(fs, Encoding.GetEncoding("UTF-8")))
                {
                    // The header order must match the twelve placeholders written for each voice
                    // file item.
                    sw.WriteLine("Key\tRelativePath\tPluginName\tVoiceType\tFormId\tRespNum\tHasAudioFile\tInBsa\tBasePath\tHasLipFile\tLipInBsa\tLipBasePath");

                    foreach (string key in m_voiceFileMaster.MasterItems.Keys)
                    {
                        VoiceFileItem item = m_voiceFileMaster.MasterItems[key];
                        // Here FormId is placeholder 4, again as eight hex digits. The Bsa and
                        // BasePath fields sit next to their HasAudioFile and HasLipFile flags.
                        sw.WriteLine(string.Format("{0}\t{1}\t{2}\t{3}\t{4:X8}\t{5}\t{6}\t{7}\t{8}\t{9}\t{10}\t{11}",
                            key, item.AudioRelativePath, item.PluginName, item.VoiceType, item.FormId, item.ResponseNum, item.HasAudioFile, item.AudioInBsa, item.AudioBasePath, item.HasLipFile, item.LipInBsa, item.LipBasePath));
                    }
                }
            }
            LogInfoFormat("Created debug file : {0}\r\n", reportPath);
        }

        #endregion

        #region "メイン リスト"

        /// <summary>
        /// Counts every row in the underlying table, regardless of filter; 0 before
        /// InitMainListData has run.
        /// </summary>
        private int m_recordsTotalCount
        {
            get
            {
                if (m_orgDataTable != null)
                {
                    return m_orgDataTable.Rows.Count;
                }
                return 0;
            }
        }

        /// <summary>
        /// Counts rows as seen through the binding source, so it can be lower than
        /// m_recordsTotalCount once a filter is applied; 0 before binding.
        /// </summary>
        private int m_viewTotalCount
        {
            get
            {
                if (m_bindingSource != null)
                {
                    return m_bindingSource.Count;
                }
                return 0;
            }
        }

        /// <summary>
        /// メインリストの初期化
        /// </summary>
        private void InitMainList()
        {
            //静的オプション
            BxDataGridViewAFOptions.UseSystemColumn = !AppOptions.debugMode;
            // These are static options of the filter-grid library, so they apply to every grid of
            // that library in the process. Set them before any of its columns are created.
            BxDataGridViewAFOptions.SystemColumnNamePrefix = "_";
            BxDataGridViewAFOptions.FilterMaxSelectCount = AppOptions.filterMaxSelectCount;
            // The customSortArrow option switches the sort marker to the LeftText style.
            BxDataGridViewAFOptions.DefaultSortArrowType = AppOptions.customSortArrow ? BxDataGridViewAFSortArrowType.LeftText : BxDataGridViewAFSortArrowType.Default;
            BxDataGridViewAFOptions.SortHeaderMenuColumnsList = AppOptions.sortHeaderMenuColumnsList;
            BxDataGridViewAFOptions.AllowAltKeyMenuClose = AppOptions.filterAllowAltKeyMenuClose;

            // The layout stays suspended until the ResumeLayout at the end of InitMainListColumns,
            // so InitMainList must be followed by InitMainListColumns.
            dataGridView1.SuspendLayout();

            //一般設定
            dataGridView1.AutoGenerateColumns = false;
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.AllowUserToDeleteRows = false;
            dataGridView1.AllowUserToOrderColumns = true;
            dataGridView1.AllowUserToResizeColumns = true;
            dataGridView1.AllowUserToResizeRows = true;
            dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            dataGridView1.MultiSelect = true;
            // The grid is view-only; rows can't be added, deleted or edited here.
            dataGridView1.ReadOnly = true;
            // The font, like the colours below, comes from the translation resources, with the
            // second argument used as the fallback value.
            dataGridView1.Font = Trns.GetFont("$MainList.Font", "Segoe UI,9");
            dataGridView1.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;

            //一般的な初期設定
            dataGridView1.BackgroundColor = Trns.GetColor("$MainList.BackColor", "_AppWorkspace");
            dataGridView1.DefaultCellStyle.WrapMode = DataGridViewTriState.False;
            dataGridView1.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridView1.RowsDefaultCellStyle.BackColor = Trns.GetColor("$MainList.RowsBackColor", "White");
            // Alternating rows get their own back colour; MainList_HighlightLine later overrides
            // it per row.
            dataGridView1.AlternatingRowsDefaultCellStyle.BackColor = Trns.GetColor("$MainList.AltRowsBackColor", "#F8E0F8");
            dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGridView1.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;


            //行の設定
            dataGridView1.RowHeadersWidth = 55;
            dataGridView1.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.EnableResizing;
            dataGridView1.TopLeftHeaderCell.Value = "#";
            dataGridView1.TopLeftHeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCellsExceptHeaders;

            dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCellsExceptHeaders;

            //行の高さを算出
            DataGridViewTextBoxColumn heighttestCol = new DataGridViewTextBoxColumn();
            // This column exists only to measure row heights. It is bound to a three-row table and
            // removed again before the real columns are built.
            heighttestCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            heighttestCol.FillWeight = 100;
            heighttestCol.Name = "Test";
            heighttestCol.ValueType = Type.GetType("System.String");
            heighttestCol.HeaderText = "Test";
            heighttestCol.DataPropertyName = heighttestCol.Name;
            heighttestCol.Visible = true;
            heighttestCol.Width = 200;
            heighttestCol.DisplayIndex = 0;
            heighttestCol.MinimumWidth = 50;
            heighttestCol.DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft; //上左
            heighttestCol.DefaultCellStyle.WrapMode = DataGridViewTriState.True; //改行する
            dataGridView1.Columns.Add(heighttestCol);
            DataTable heighttestDTable = new DataTable();
            heighttestDTable.Columns.Add(heighttestCol.Name, heighttestCol.ValueType);
            // The three rows hold one, two and three lines of text, so with wrapping on their
            // heights grow by one line each.
            heighttestDTable.Rows.Add(new string[] { " " });
            heighttestDTable.Rows.Add(new string[] { " \r\n " });
            heighttestDTable.Rows.Add(new string[] { " \r\n \r\n " });
            BindingSource heighttestBSource = new BindingSource();
            heighttestBSource.DataSource = heighttestDTable;
            dataGridView1.DataSource = heighttestBSource;
            // ResetBindings forces the grid to lay the rows out again, so the Height values read
            // below reflect the wrapped text and not the template height. Mono sizes only rows on
            // screen, and the grid is not shown yet, so the rows are also sized explicitly.
            heighttestBSource.ResetBindings(false); //サイズを強制的に再計算させる
            dataGridView1.AutoResizeRows(DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders);
            // The grid has no display yet, so these heights come from the explicit AutoResizeRows
            // call above.
            int RowHeightParam1 = dataGridView1.Rows[0].Height;
            int RowHeightParam2 = dataGridView1.Rows[1].Height;
            int RowHeightParam3 = dataGridView1.Rows[2].Height;
            // For example, heights of 22, 37 and 52 store 22 and 37, and an increment of 52 − 37 =
            // 15 per extra line.
            AppOptions.rowsHeightParam1 = RowHeightParam1;
            AppOptions.rowsHeightParam2 = RowHeightParam2;
            AppOptions.rowsHeightParam3Inc = RowHeightParam3 - RowHeightParam2;
            // Unbinding and clearing the columns leaves an empty grid for InitMainListColumns and
            // InitMainListData to fill.
            dataGridView1.DataSource = null;
            dataGridView1.Columns.Clear();

            //行の高さ算出のためにいったん AutoSize するがそのままずっとだとパフォーマンスが悪いので停止する
            dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;

            //イベントハンドラー
            dataGridView1.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(dataGridView1_DataBindingComplete);
            // Each handler is attached once here, so calling InitMainList twice would attach them
            // twice.
            dataGridView1.RowPostPaint += new DataGridViewRowPostPaintEventHandler(dataGridView1_RowPostPaint);
            dataGridView1.KeyDown += new KeyEventHandler(dataGridView1_KeyDown);
            dataGridView1.CellDoubleClick += new DataGridViewCellEventHandler(dataGridView1_CellDoubleClick);
            dataGridView1.CellMouseClick += new DataGridViewCellMouseEventHandler(dataGridView1_CellMouseClick);
            // Mono raises no CellMouseClick for the top-left corner cell; the grid's own click stands in.
            dataGridView1.MouseClick += (s, e) => { if (!listTopLeftMenu.Visible && dataGridView1.HitTest(e.X, e.Y).Type == DataGridViewHitTestType.TopLeftHeader) dataGridView1_CellMouseClick(dataGridView1, new DataGridViewCellMouseEventArgs(-1, -1, e.X, e.Y, e)); };
            dataGridView1.CellToolTipTextNeeded += new DataGridViewCellToolTipTextNeededEventHandler(dataGridView1_CellToolTipTextNeeded);
            dataGridView1.CellPainting += new DataGridViewCellPaintingEventHandler(dataGridView1_CellPainting);
            dataGridView1.CellLeave += new DataGridViewCellEventHandler(DataGridView1_CellLeave);
            dataGridView1.PreviewKeyDown += new PreviewKeyDownEventHandler(DataGridView1_PreviewKeyDown);
            // SelectionChanged is attached through a method group, unlike the explicit delegate
            // constructors above.
            dataGridView1.SelectionChanged += DataGridView1_SelectionChanged;
            dataGridView1.ShowCellToolTips = true;
        }

        private void DataGridView1_RowContextMenuStripNeeded(object sender, DataGridViewRowContextMenuStripNeededEventArgs e)
        {
            
        }

        private void DataGridView1_CellContextMenuStripNeeded(object sender, DataGridViewCellContextMenuStripNeededEventArgs e)
        {

        }

        /// <summary>
        /// メインリスト データの初期化
        /// </summary>
        public void InitMainListData()
        {
            // A new table and binding source replace any earlier ones. Grid columns bind by
            // DataPropertyName, which is the column name, so NewDataTable's column names must
            // match the names in columnDef.
            m_orgDataTable = NewDataTable();
            m_bindingSource = new BindingSource();
            m_bindingSource.DataSource = m_orgDataTable;
            dataGridView1.DataSource = m_bindingSource;
        }

        /// <summary>
        /// メインリスト 列の初期化
        /// </summary>
        private void InitMainListColumns()
        {
            // The Dialogue2 column is forced visible only when the loading game mode has a second
            // dialogue language; this overrides any saved visibility.
            AppOptions.columnDef["Dialogue2"].Visible = AppOptions.loadingGameMode.DialogueLangItem2 != TesGameLang.None;

            // One filter-capable text column is built for each columnDef entry. DisplayIndex is
            // set from the definition, not from the loop order.
            foreach (ColumnDefItem columnItem in AppOptions.columnDef.Values)
            {
                BxDataGridViewAFTextBoxColumn newColumn = new BxDataGridViewAFTextBoxColumn();

                //フィルタの設定
                if (columnItem.NoFilter)
                {
                    // Columns marked NoFilter show no filter menu.
                    newColumn.FilteringEnabled = false;
                }
                if (columnItem.PartialFilter)
                {
                    // Partial filtering searches within the cell text; PartialDefaultEnabled is
                    // OR-ed in so the partial mode starts switched on.
                    newColumn.FilterOptions = BxDataGridViewAFFilterOptions.Partial;
                    if (columnItem.PartialFilterDefaultOn)
                    {
                        newColumn.FilterOptions = newColumn.FilterOptions | BxDataGridViewAFFilterOptions.PartialDefaultEnabled;
                    }

                    if(columnItem.Name == "Conditions")
                    {
                        // The Conditions column uses exact matching on normalized items. The
                        // pattern strips a leading "( " or two spaces and a trailing " or" or "
                        // )", so "( X == 1 or" becomes "X == 1".
                        newColumn.PartialFilterMatchingMode = BxDataGridViewAFPartialFilterMatchingMode.ExactMatch;
                        newColumn.SetPartialFilterNormalizePattern(@"^(\(\ |\ \ |)(.+?)(\ or|\ \)|)$", "$2", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                        // Builds a DataView-style filter that accepts a value that equals the
                        // search, starts it and is followed by the separator, sits between
                        // separators, ends after a separator, or appears with a space on each
                        // side. With separator ";" and search A, it matches "A", "A;B", "B;A;C",
                        // "B;A" and "x A y".
                        newColumn.EventBuildSqlPartialFilterExactMatch = delegate(BxDataGridViewAFColumnHeaderCell headerCell, string propName, string searchValue)
                        {
                            return string.Format("(([{0}]='{1}') OR ([{0}] LIKE '{2}*') OR ([{0}] LIKE '*{3}*') OR ([{0}] LIKE '*{4}') OR ([{0}] LIKE '*{5}*'))",
                                propName, 
                                BxDataGridViewAFUtil.EscapeSqlValue(searchValue), 
                                BxDataGridViewAFUtil.EscapeSqlLike(searchValue + headerCell.PartialFilterSeparator), 
                                BxDataGridViewAFUtil.EscapeSqlLike(headerCell.PartialFilterSeparator + searchValue + headerCell.PartialFilterSeparator),
                                BxDataGridViewAFUtil.EscapeSqlLike(headerCell.PartialFilterSeparator + searchValue), 
                                BxDataGridViewAFUtil.EscapeSqlLike(" " + searchValue + " ")
                            );
                        };
                    }

                    // The library's default separator is kept unless the definition supplies a
                    // non-empty one.
                    if (!string.IsNullOrEmpty(columnItem.PartialFilterSeparator))
                    {
                        newColumn.PartialFilterSeparator = columnItem.PartialFilterSeparator;
                    }
                }

                //列の幅を調整するか
                if (AppOptions.fitColumnsToWindow && columnItem.Fill)
                {
                    // Fill mode needs both the global fit-to-window option and the column's own
                    // Fill flag.
                    newColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    newColumn.FillWeight = columnItem.FillWeight;
                }

                newColumn.ValueType = columnItem.ValueType;

                //下方のセルスタイル設定の前に書くこと
                if (columnItem.Alignment < 0)
                {
                    // Only the sign of Alignment matters: −1 gives TopLeft, 0 gives TopCenter and
                    // 5 gives TopRight.
                    newColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;
                }
                else if (columnItem.Alignment == 0)
                {
                    newColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
                }
                else if (columnItem.Alignment > 0)
                {
                    newColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopRight;
                }

                if (columnItem.Wrap)
                {
                    // Wrapping is only switched on here; columns without Wrap inherit the grid's
                    // no-wrap default.
                    newColumn.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
                }

                if (columnItem.Format != null)
                {
                    newColumn.DefaultCellStyle.Format = columnItem.Format;
                }

                if (columnItem.NullValue != null)
                {
                    // NullValue is what the cell shows when the bound value is null or DBNull.
                    newColumn.DefaultCellStyle.NullValue = columnItem.NullValue;
                }

                //ヘッダ文字列・ツールチップ
                newColumn.Name = columnItem.Name;
                newColumn.ValueType = columnItem.ValueType;
                // System columns keep their internal name as header and tooltip; other columns get
                // a translated header below.
                newColumn.HeaderText = newColumn.ToolTipText = newColumn.Name;

                //システム列以外の属性設定
                if (!columnItem.System)
                {
                    //カラム名
                    newColumn.ToolTipText = newColumn.HeaderText = Trns.Get("$ColumnName." + newColumn.Name + "," + newColumn.Name);

                    //ローカライズ言語
                    if (AppOptions.loadingGameMode != AppGameMode.None)
                    {
                        // When the game supports localization, the dialogue headers get language
                        // codes appended, such as "Dialogue - S". Otherwise Dialogue1 shows the
                        // main language name and Dialogue2 shows the second dialogue language
                        // name.
                        if (AppOptions.loadingGameMode.TesEnv.IsSupportLocalization())
                        {
                            if (newColumn.Name == "Dialogue1")
                            {
                                newColumn.ToolTipText = newColumn.HeaderText = newColumn.HeaderText + " - " + AppOptions.loadingGameMode.DialogueLangItem1.LangCode;
                            }
                            else if (newColumn.Name == "Dialogue2")
                            {
                                newColumn.ToolTipText = newColumn.HeaderText = newColumn.HeaderText + " - " + AppOptions.loadingGameMode.DialogueLangItem2.LangCode;
                            }
                        }
                        else
                        {
                            if (newColumn.Name == "Dialogue1")
                            {
                                newColumn.ToolTipText = newColumn.HeaderText = newColumn.HeaderText + " - " + AppOptions.loadingGameMode.LangItem.Name;
                            }
                            else if (newColumn.Name == "Dialogue2")
                            {
                                newColumn.ToolTipText = newColumn.HeaderText = newColumn.HeaderText + " - " + AppOptions.loadingGameMode.DialogueLangItem2.Name;
                            }
                        }
                    }
                }

                // Binding uses the column name, which ties each grid column to the table column of
                // the same name.
                newColumn.DataPropertyName = newColumn.Name;
                newColumn.Visible = columnItem.Visible;
                newColumn.Width = columnItem.Width;
                newColumn.DisplayIndex = columnItem.DisplayIndex;
                newColumn.MinimumWidth = 20;
                // A FilterMenuWidth of 0 or less keeps the library's default width;
                // MainListSaveStatus stores 0 for that case.
                if (columnItem.FilterMenuWidth > 0)
                {
                    newColumn.FilterMenuWidth = columnItem.FilterMenuWidth;
                }

                dataGridView1.Columns.Add(newColumn);
            }

            //行の高さ設定
            MainListUpdateRowsHeight();

            // This ResumeLayout balances the SuspendLayout in InitMainList.
            dataGridView1.ResumeLayout(true);
            // Header cells are repainted so the filter and sort glyphs reflect the new columns.
            BxDataGridViewAFColumnHeaderCell.InvalidateHeaderCells(dataGridView1); //再描画を要求する    
        }

        /// <summary>
        /// メインリスト 列のリセット
        /// </summary>
        private void MainListResetColumnsToDefault()
        {
            // Replaces the whole column definition dictionary with entries built from the
            // defaults, keyed by Name. ToDictionary throws if two defaults share a name.
            AppOptions.columnDef = ColumnConst.DefaultColumnDef.ToDictionary(item => { return item.Name; }, item => { return new ColumnDefItem(item); });

            // Passing true also rebuilds the headers and the Dialogue2 visibility for the loaded
            // game mode.
            MainListUpdateColumns(true);
        }

        /// <summary>
        /// メインリスト フィルタ、ソートのリセット
        /// </summary>
        private void MainListResetFilterAndSort()
        {
            // Clears every column filter, then drops the binding source's sort expression.
            BxDataGridViewAFColumnHeaderCell.RemoveFilter(dataGridView1);
            m_bindingSource.Sort = null;
        }

        /// <summary>
        /// メインリスト フィルタのリセット
        /// </summary>
        private void MainListResetFilter()
        {
            BxDataGridViewAFColumnHeaderCell.RemoveFilter(dataGridView1);
        }

        /// <summary>
        /// メインリスト ソートのリセット
        /// </summary>
        private void MainListResetSort()
        {
            // Setting Sort to null returns the rows to the data table's order.
            m_bindingSource.Sort = null;
        }

        /// <summary>
        /// メインリストの状態を保存
        /// </summary>
        private void MainListSaveStatus()
        {
            // Copies the user's layout from the grid back into columnDef. Every grid column needs
            // an entry there, or the dictionary indexer throws KeyNotFoundException.
            foreach (DataGridViewColumn viewColumn in dataGridView1.Columns)
            {
                ColumnDefItem columnItem = AppOptions.columnDef[viewColumn.Name];
                columnItem.DisplayIndex = viewColumn.DisplayIndex;
                columnItem.Width = viewColumn.Width;
                columnItem.Visible = viewColumn.Visible;
                if (columnItem.Fill)
                {
                    // FillWeight is kept only for Fill columns, since other columns size by Width.
                    columnItem.FillWeight = viewColumn.FillWeight;
                }
                // The exact type is compared, so a header cell of a subclass is skipped.
                if (viewColumn.HeaderCell.GetType() == typeof(BxDataGridViewAFColumnHeaderCell))
                {
                    BxDataGridViewAFColumnHeaderCell headerCell = (BxDataGridViewAFColumnHeaderCell)viewColumn.HeaderCell;
                    if (headerCell.FilterMenuWidth != BxDataGridViewAFOptions.DefaultFilterFormWidth)
                    {
                        // Only a width the user changed from the library default is saved; the
                        // default is stored as 0.
                        columnItem.FilterMenuWidth = headerCell.FilterMenuWidth;
                    }
                    else
                    {
                        columnItem.FilterMenuWidth = 0;
                    }
                }
            }
        }

        /// <summary>
        /// メインリストの状態を更新
        /// </summary>
        private void MainListUpdateColumns(bool updateCellLangName = false)
        {
            // This is the reverse of MainListSaveStatus: columnDef values are pushed onto the
            // existing grid columns.
            dataGridView1.SuspendLayout();

            if (updateCellLangName)
            {
                // Here Dialogue2 also requires a loaded game mode and localization support, which
                // is stricter than the check in InitMainListColumns.
                AppOptions.columnDef["Dialogue2"].Visible = AppOptions.loadingGameMode != AppGameMode.None && AppOptions.loadingTesEnv.IsSupportLocalization() && AppOptions.loadingGameMode.DialogueLangItem2 != TesGameLang.None;
            }

            foreach (DataGridViewColumn viewColumn in dataGridView1.Columns)
            {
                ColumnDefItem columnItem = AppOptions.columnDef[viewColumn.Name];
                viewColumn.DisplayIndex = columnItem.DisplayIndex;
                viewColumn.Width = columnItem.Width;
                viewColumn.Visible = columnItem.Visible;

                if (AppOptions.fitColumnsToWindow && columnItem.Fill)
                {
                    viewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    viewColumn.FillWeight = columnItem.FillWeight;
                }
                else
                {
                    // Resetting to NotSet lets a column leave Fill mode when fit-to-window or its
                    // Fill flag has been turned off.
                    viewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
                }

                if (updateCellLangName && !columnItem.System && AppOptions.loadingGameMode != AppGameMode.None)
                {
                    // Every non-system header is re-translated here. The tooltip is changed only
                    // for the two dialogue columns below.
                    viewColumn.HeaderText = Trns.Get("$ColumnName." + viewColumn.Name + "," + viewColumn.Name);

                    if (AppOptions.loadingTesEnv.IsSupportLocalization())
                    {
                        if (viewColumn.Name == "Dialogue1")
                        {
                            viewColumn.ToolTipText = viewColumn.HeaderText = viewColumn.HeaderText + " - " + AppOptions.loadingGameMode.DialogueLangItem1.LangCode;
                        }
                        else if (viewColumn.Name == "Dialogue2")
                        {
                            viewColumn.ToolTipText = viewColumn.HeaderText = viewColumn.HeaderText + " - " + AppOptions.loadingGameMode.DialogueLangItem2.LangCode;
                        }
                    }
                    else
                    {
                        if (viewColumn.Name == "Dialogue1")
                        {
                            viewColumn.ToolTipText = viewColumn.HeaderText = viewColumn.HeaderText + " - " + AppOptions.loadingGameMode.LangItem.Name;
                        }
                        else if (viewColumn.Name == "Dialogue2")
                        {
                            viewColumn.ToolTipText = viewColumn.HeaderText = viewColumn.HeaderText + " - " + AppOptions.loadingGameMode.DialogueLangItem2.Name;
                        }
                    }
                }

            }

            // Layout resumes after all columns change, so the grid lays out once.
            dataGridView1.ResumeLayout(true);
        }

        /// <summary>
        /// メインリストの RowsTemplate を更新
        /// </summary>
        private void MainListUpdateRowsHeight()
        {
            // The template height applies only to rows created after this point.
            dataGridView1.RowTemplate.Height = AppOptions.rowsHeightPixels;

            // A rowsHeight below 1 (for example 0) means automatic height for displayed rows; any
            // other value uses the fixed template height without auto-sizing.
            if (AppOptions.rowsHeight < 1)
            {
                dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCellsExceptHeaders;
            }
            else
            {
                dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            }
        }

        /// <summary>
        /// メインリスト カレントのセルを設定
        /// </summary>
        private void MainList_SetCurrentCell(int columnIndex, int rowIndex)
        {
            // The grid's SetCurrentCellAddressCore method is not public, so it is looked up and
            // invoked by reflection. Both indices are grid indices, not data table indices.
            Type dataGridViewType = typeof(DataGridView);
            BindingFlags privateInstanceMethodBindingAttr = BindingFlags.Static | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
            dataGridViewType.GetMethod("SetCurrentCellAddressCore", privateInstanceMethodBindingAttr).Invoke(dataGridView1, new object[] { columnIndex, rowIndex, true, true, true });
        }

        /// <summary>
        /// メインリストを行ごとを強調表示する
        /// </summary>
        private void MainList_HighlightLine(int rowIndex)
        {
            // A per-row back colour overrides both the default and the alternating row colours
            // until MainList_UnhighlightLine clears it.
            dataGridView1.Rows[rowIndex].DefaultCellStyle.BackColor = AppFormat.List_HighlightRowsBackColor;
        }

        /// <summary>
        /// メインリスト 行ごとを強調表示を元に戻す
        /// </summary>
        private void MainList_UnhighlightLine(int rowIndex)
        {
            // Color.Empty removes the row's own colour, so the row goes back to the default or
            // alternating colour.
            dataGridView1.Rows[rowIndex].DefaultCellStyle.BackColor = System.Drawing.Color.Empty;
        }

        #endregion
    }
}
