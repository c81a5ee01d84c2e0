/*
 * Handles the main result grid's events, its context menus and the voice actions they trigger, and
 * runs the search that filters the grid. Each grid row carries a hidden _RecordKey cell, and most
 * handlers use it to look up the row's CheckResultItem in m_checkResult and, through that, its
 * voice file. Menu clicks and shortcut keys call the Do* methods, which pass the selected item to
 * m_voiceOperator or act on every selected row, and log failures instead of throwing.
 * DoFindByClipboard turns one line of text into a search target, mode and text, then starts a
 * search through m_searchManager. SearchAsync filters the source table on a worker thread and
 * swaps the binding source's data on the UI thread. The static Log* methods write coloured lines
 * to the form's log box from any thread.
 */
using AlbeTix.DataGridViewAF;
using AlbeTix.FormEx;
using AlbeTix.Misc;
using NAudio.Wave;
using NAudio.Wave.SampleProviders;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
#pragma warning disable CA1416

namespace LazyVoiceFinder
{
    /// <summary>
    /// メインフォーム
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// リストのデータ文脈メニューを表示する
        /// </summary>
        /// <param name="columnIndex"></param>
        /// <param name="rowIndex"></param>
        /// <param name="location"></param>
        /// <param name="calcLocation"></param>
        private void MainList_ShowContextMenu(int columnIndex, int rowIndex, Point location, bool calcLocation = false)
        {
            // Index -1 stands for a header, so anything below -1 is not a real cell and no menu is
            // shown.
            if (columnIndex < -1 || rowIndex < -1) { return; }
            // A header index gives that header's rectangle here, so the offset below works for
            // header cells as well as data cells.
            Rectangle cellRect = dataGridView1.GetCellDisplayRectangle(columnIndex, rowIndex, false);
            // For a keyboard request the menu opens under the cell's bottom-left corner. For a
            // mouse click, e.Location is relative to the cell, so adding the cell's origin turns
            // it into grid coordinates.
            if (calcLocation) { location = new Point(cellRect.Left, cellRect.Bottom); }
            else { location.Offset(cellRect.Location); }
            // Only the top-left corner cell (-1,-1) opens the list menu. A row header or column
            // header alone matches neither branch, so no menu is shown.
            if (rowIndex < 0 && columnIndex < 0)
            {
                dataGridView1.Focus();
                // Each item is enabled only when there is something to undo: a sorted column, or
                // an active auto-filter on any column.
                listTopLeftMenu_ResetSort.Enabled = dataGridView1.SortedColumn != null;
                listTopLeftMenu_RemoveAllFilters.Enabled = BxDataGridViewAFColumnHeaderCell.GetIsFiltered(dataGridView1);
                listTopLeftMenu.Show(dataGridView1, location);
                return;
            }
            if (rowIndex >= 0 && columnIndex >= 0)
            {
                dataGridView1.Focus();
                DataGridViewCellCollection cells = dataGridView1.Rows[rowIndex].Cells;
                DataGridViewCell cell = cells[columnIndex];
                // Right-clicking inside the current selection keeps a multi-row selection, so the
                // menu acts on all of it. Clicking outside it drops the old selection so the menu
                // acts on the clicked cell alone.
                if (!dataGridView1.SelectedCells.Contains(cell)) { dataGridView1.ClearSelection(); }

                MainList_SetCurrentCell(columnIndex, rowIndex);
                cell.Selected = true;
                MainList_HighlightLine(rowIndex);

                // _RecordKey maps the visible row, whatever the sort or filter, back to its index
                // in m_checkResult.
                int realIndex = (int)cells["_RecordKey"].Value;
                var vfItem = m_checkResult[realIndex].VoiceFileRef;

                // A result with no voice file has nothing to play or copy, so only plain text
                // copying is left enabled.
                if (vfItem == null)
                {
                    foreach (ToolStripItem item in listDataMenu.Items) { item.Enabled = false; }
                    listDataMenuItem_CopySelectedText.Enabled = true;
                }
                else
                {
                    foreach (ToolStripItem item in listDataMenu.Items) { item.Enabled = true; }
                    // Play, edit and WAV copy all need the encoder path to be set and the item to
                    // have an audio file. Editing also needs the sound editor path.
                    listDataMenuItem_PlaySound.Enabled = AppOptions.xwmaEncodePath.Length > 0 && vfItem.HasAudioFile;
                    listDataMenuItem_EditSound.Enabled = AppOptions.xwmaEncodePath.Length > 0 && AppOptions.soundEditorPath.Length > 0 && vfItem.HasAudioFile;
                    listDataMenuItem_CopySourceFiles.Enabled = vfItem.HasAudioFile || vfItem.HasLipFile;
                    listDataMenuItem_CopyWaveFile.Enabled = AppOptions.xwmaEncodePath.Length > 0 && vfItem.HasAudioFile;
                    // Renaming also needs a valid file name on the clipboard, checked each time
                    // the menu opens.
                    listDataMenuItem_RenameCopySourceFilesWithClipboardText.Enabled = (vfItem.HasAudioFile || vfItem.HasLipFile) && m_voiceOperator.IsValidFileNameInClipboard();
                    // Export is hidden, not just greyed out, when no export folder is set, and it
                    // uses the same condition for Visible and Enabled.
                    listDataMenuItem_ExportSelectedFiles.Visible = AppOptions.exportFolder.Length > 0 && (vfItem.HasAudioFile || vfItem.HasLipFile);
                    listDataMenuItem_ExportSelectedFiles.Enabled = AppOptions.exportFolder.Length > 0 && (vfItem.HasAudioFile || vfItem.HasLipFile);
                }
                listDataMenu.Show(dataGridView1, location);
            }
        }

        /// <summary>
        /// 音声を操作する:再生
        /// </summary>
        private void DoSoundPlay()
        {
            // The UI state is refreshed in finally so controls match the new state whether or not
            // playing threw.
            try { m_voiceOperator.Play(GetSelectedResultItem()); }
            catch (Exception exp) { LogErrExpWrite(exp); }
            finally { UpdateUIStatusByItemChange(); }
        }

        /// <summary>
        /// 音声を操作する:編集
        /// </summary>
        private void DoSoundEdit()
        {
            // Editing can take a while, so a wait cursor and the busy message cover the call.
            // Closing the busy message in finally means a failure can't leave the status bar
            // stuck.
            using (BxWaitCursor busyCursor = new BxWaitCursor())
            {
                try
                {
                    BeginBusyStatusMessage();
                    m_voiceOperator.Edit(GetSelectedResultItem());
                }
                catch (Exception exp) { LogErrExpWrite(exp); }
                finally
                {
                    EndBusyStatusMessage();
                    UpdateStatusMessage(0);
                }
            }
        }

        /// <summary>
        /// 音声を操作する:展開先を開く
        /// </summary>
        private void DoSoundOpenExtractedFolder()
        {
            try { m_voiceOperator.OpenExtractedFolder(GetSelectedResultItem()); }
            catch (Exception exp) { LogErrExpWrite(exp); }
        }

        /// <summary>
        /// 音声を操作する:ソース先を開く
        /// </summary>
        private void DoSoundOpenSourceFolder()
        {
            try { m_voiceOperator.OpenSourceFolder(GetSelectedResultItem()); }
            catch (Exception exp) { LogErrExpWrite(exp); }
        }

        /// <summary>
        /// 音声を操作する:テキストをコピー
        /// </summary>
        private void DoSoundCopySelectedText()
        {
            // Copies the selected cells' text as the grid formats it. Unlike the menu items below,
            // this works for rows with no voice file.
            try { Clipboard.SetDataObject(dataGridView1.GetClipboardContent()); }
            catch (Exception exp) { LogErrExpWrite(exp); }
        }

        /// <summary>
        /// 音声を操作する:ファイル名をコピー（表示上）
        /// </summary>
        private void DoSoundCopySelectedFileNames()
        {
            using (BxWaitCursor busyCursor = new BxWaitCursor())
            {
                try
                {
                    BeginBusyStatusMessage();
                    StringBuilder builder = new StringBuilder();
                    // Many selected cells in one row give one entry. The sorted set also puts the
                    // rows in on-screen order, e.g. cells in rows 7, 2 and 7 give lines for rows 2
                    // and 7.
                    SortedSet<int> lineMap = new SortedSet<int>();
                    foreach (DataGridViewCell cell in dataGridView1.SelectedCells)
                    {
                        lineMap.Add(cell.RowIndex);
                    }
                    foreach (int lineIndex in lineMap)
                    {
                        int realIndex = (int)dataGridView1.Rows[lineIndex].Cells["_RecordKey"].Value;
                        // Rows whose record key is negative, and results with no voice file, are
                        // skipped and add no empty line.
                        if (realIndex >= 0)
                        {
                            CheckResultItem checkRet = m_checkResult[realIndex];
                            if (checkRet != null && checkRet.VoiceFileRef != null)
                            {
                                builder.AppendLine(checkRet.VoiceFileRef.DisplayFileName);
                            }
                        }
                    }
                    // The clipboard is set only when at least one name was gathered, so a
                    // selection with no voice files leaves it as it was.
                    if (builder.Length > 0) { Clipboard.SetText(builder.ToString(), TextDataFormat.UnicodeText); }
                }
                catch (Exception exp) { LogErrExpWrite(exp); }
                finally
                {
                    EndBusyStatusMessage();
                    UpdateStatusMessage(0);
                }
            }
        }

        /// <summary>
        /// 音声を操作する:アセットパスをコピー（表示上）
        /// </summary>
        private void DoSoundCopySelectedAssetPaths()
        {
            using (BxWaitCursor busyCursor = new BxWaitCursor())
            {
                try
                {
                    BeginBusyStatusMessage();
                    StringBuilder builder = new StringBuilder();
                    // Same row gathering as the file name copy, but it collects the display
                    // relative path of each row's voice file.
                    SortedSet<int> lineMap = new SortedSet<int>();
                    foreach (DataGridViewCell cell in dataGridView1.SelectedCells)
                    {
                        lineMap.Add(cell.RowIndex);
                    }
                    foreach (int lineIndex in lineMap)
                    {
                        int realIndex = (int)dataGridView1.Rows[lineIndex].Cells["_RecordKey"].Value;
                        if (realIndex >= 0)
                        {
                            CheckResultItem checkRet = m_checkResult[realIndex];
                            if (checkRet != null && checkRet.VoiceFileRef != null)
                            {
                                builder.AppendLine(checkRet.VoiceFileRef.DisplayRelativePath);
                            }
                        }
                    }
                    // Nothing is written unless some path was found, so the clipboard keeps its
                    // old content otherwise.
                    if (builder.Length > 0) { Clipboard.SetText(builder.ToString(), TextDataFormat.UnicodeText); }
                }
                catch (Exception exp) { LogErrExpWrite(exp); }
                finally
                {
                    EndBusyStatusMessage();
                    UpdateStatusMessage(0);
                }
            }
        }

        /// <summary>
        /// 音声を操作する:ソースファイルをコピー
        /// </summary>
        private void DoSoundCopySourceFiles()
        {
            try { m_voiceOperator.CopySourceFiles(GetSelectedResultItem()); }
            catch (Exception exp) { LogErrExpWrite(exp); }
        }

        /// <summary>
        /// 音声を操作する:WAVファイルをコピー
        /// </summary>
        private void DoSoundCopyWaveFile()
        {
            try { m_voiceOperator.CopyWaveFile(GetSelectedResultItem()); }
            catch (Exception exp) { LogErrExpWrite(exp); }
        }

        /// <summary>
        /// 音声を操作する:ソースファイルの名称変更してコピー
        /// </summary>
        private void DoSoundRenameCopySourceFilesWithClipboardText()
        {
            try { m_voiceOperator.RenameCopySourceFilesWithClipboardText(GetSelectedResultItem()); }
            catch (Exception exp) { LogErrExpWrite(exp); }
        }

        /// <summary>
        /// 音声を操作する:選択アイテムを一括出力
        /// </summary>
        private void DoExportSelectedFiles()
        {
            using (BxWaitCursor busyCursor = new BxWaitCursor())
            {
                try
                {
                    // Exports each selected row's source files one at a time. Unlike the copy
                    // methods, rows go into a plain hash set, so the export order is not tied to
                    // the row order.
                    bool canceled = false;
                    BeginBusyStatusMessage(true);
                    HashSet<int> lineMap = new HashSet<int>();
                    foreach (DataGridViewCell cell in dataGridView1.SelectedCells)
                    {
                        lineMap.Add(cell.RowIndex);
                    }
                    foreach (int lineIndex in lineMap)
                    {
                        // The cancel key is checked before each row. Rows already exported stay
                        // exported, and only the rest are skipped.
                        if (IsCancelKeyPressed()) { canceled = true; break; } // 処理中断
                        int realIndex = (int)dataGridView1.Rows[lineIndex].Cells["_RecordKey"].Value;
                        if (realIndex >= 0)
                        {
                            CheckResultItem checkRet = m_checkResult[realIndex];
                            if (checkRet != null && checkRet.VoiceFileRef != null)
                            {
                                m_voiceOperator.DoExportSourceFile(checkRet);
                            }
                        }
                    }
                    // The log line tells whether the loop was broken off or ran through every
                    // gathered row. An exception skips both lines and is logged below instead.
                    if (canceled) { LogWarnWrite(Trns.Get("$Msg.ProcessCenceled,Canceled.", false) + "\r\n", false); }
                    else { LogInfoWrite(Trns.Get("$Msg.ProcessDone,Done.", false) + "\r\n", false); } // Done.
                }
                catch (Exception exp) { LogErrExpWrite(exp); }
                finally
                {
                    EndBusyStatusMessage();
                    UpdateStatusMessage(0);
                }
            }
        }

        #region データグリッドイベント
        ///-------------------------------------

        /// <summary>データグリッドイベント：バインディング完了後</summary>
        private void dataGridView1_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            // Refreshes the status text after each rebind, e.g. after a search replaces the data
            // source. The 0 is the selected-row count passed on.
            UpdateStatusMessage(0);
        }

        /// <summary>データグリッドイベント：セルのツールチップリクエスト</summary>
        private void dataGridView1_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
        {
            // Header cells get no tooltip. Columns not named here keep whatever tooltip the grid
            // would give.
            if (e.ColumnIndex >= 0 && e.RowIndex >= 0)
            {
                DataGridView gridList = (DataGridView)sender;
                string columnName = gridList.Columns[e.ColumnIndex].Name;
                // The tooltip comes from the result item, not the cell text. Path columns fall
                // back to the shared no-voice text when the row has no voice file.
                int realIndex = (int)gridList.Rows[e.RowIndex].Cells["_RecordKey"].Value;
                var vfItem = m_checkResult[realIndex].VoiceFileRef;
                if (columnName == "FileName")
                {
                    e.ToolTipText = vfItem != null ? vfItem.TipFileName : VoiceFileItem.TipNoVoice;
                }
                else if (columnName == "RelativePath")
                {
                    e.ToolTipText = vfItem != null ? vfItem.TipRelativePath : VoiceFileItem.TipNoVoice;
                }
                else if (columnName == "FullPath")
                {
                    e.ToolTipText = vfItem != null ? vfItem.TipFullPath : VoiceFileItem.TipNoVoice;
                }
                else if (columnName == "BasePath")
                {
                    e.ToolTipText = vfItem != null ? vfItem.TipBasePath : VoiceFileItem.TipNoVoice;
                }
                else if (columnName == "State")
                {
                    // The State column's tooltip spells out the result state that the painted
                    // icons stand for.
                    e.ToolTipText = m_checkResult[realIndex].State.ToDisplayString();
                }
            }
        }

        /// <summary>データグリッドイベント：行のポストペイント</summary>
        private void dataGridView1_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            DataGridView grid = dataGridView1;
            TextFormatFlags flags = TextFormatFlags.Right | TextFormatFlags.VerticalCenter;
            Rectangle rect = e.RowBounds;
            // Draws the 1-based row number right-aligned in the row header area, e.g. row index 0
            // shows "1". The width is narrowed to the header so the text does not land on the data
            // cells.
            rect.Width = grid.RowHeadersWidth;
            // Selected rows use the selection fore colour so the number stays readable against the
            // highlight.
            Color foreColor = e.State.HasFlag(DataGridViewElementStates.Selected) ? e.InheritedRowStyle.SelectionForeColor : e.InheritedRowStyle.ForeColor;
            // Mono gives the row style no colour; the grid's own is taken then.
            if (foreColor.IsEmpty) foreColor = grid.ForeColor;
            // The row style's font can be null, in which case the grid's own font is used.
            TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(), e.InheritedRowStyle.Font ?? grid.Font, rect, foreColor, flags);
        }

        /// <summary>キーイベント：検索値リストでのキーダウン</summary>
        private void dataGridView1_KeyDown(object sender, KeyEventArgs e)
        {
            // Alt+Down or Alt+Up opens the auto-filter menu of the current cell's column. This
            // works only when that header is the auto-filter header cell type.
            if (e.Modifiers == Keys.Alt && (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up))
            {
                if (dataGridView1.CurrentCell != null)
                {
                    BxDataGridViewAFColumnHeaderCell cell = dataGridView1.CurrentCell.OwningColumn.HeaderCell as BxDataGridViewAFColumnHeaderCell;
                    if (cell != null) // ヘッダのオートフィルターフォームを開く
                    {
                        cell.ShowFilterMenu();
                        e.Handled = true;
                    }
                }
            }
            else if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Space || (e.Modifiers == Keys.Control && e.KeyCode == Keys.P))
            {
                if (dataGridView1.CurrentCell != null && dataGridView1.CurrentCell.RowIndex >= 0)
                {
                    MainList_HighlightLine(dataGridView1.CurrentCell.RowIndex);
                    DoSoundPlay();
                    e.Handled = true;
                }
            }
            else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.E)
            {
                if (dataGridView1.CurrentCell != null && dataGridView1.CurrentCell.RowIndex >= 0)
                {
                    MainList_HighlightLine(dataGridView1.CurrentCell.RowIndex);
                    DoSoundEdit();
                    e.Handled = true;
                }
            }
            else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.O)
            {
                if (dataGridView1.CurrentCell != null && dataGridView1.CurrentCell.RowIndex >= 0)
                {
                    MainList_HighlightLine(dataGridView1.CurrentCell.RowIndex);
                    DoSoundOpenExtractedFolder();
                    e.Handled = true;
                }
            }
            // This check starts a second if/else chain, so it is tested even when one of the
            // branches above has already run. The Apps key branch belongs to this chain.
            if (e.Modifiers == (Keys.Shift | Keys.Control) && e.KeyCode == Keys.C)
            {
                // Ctrl+Shift+C copies the current row's source files. It reaches this handler only
                // because the preview handler below marks it as an input key.
                if (dataGridView1.CurrentCell != null && dataGridView1.CurrentCell.RowIndex >= 0)
                {
                    MainList_HighlightLine(dataGridView1.CurrentCell.RowIndex);
                    DoSoundCopySourceFiles();
                    e.Handled = true;
                }
            }
            else if (e.KeyCode == Keys.Apps)
            {
                if (dataGridView1.CurrentCell != null)
                {
                    // The context menu key has no mouse position, so the menu is placed under the
                    // current cell.
                    MainList_ShowContextMenu(dataGridView1.CurrentCell.ColumnIndex, dataGridView1.CurrentCell.RowIndex, Point.Empty, true);
                }
            }
        }

        /// <summary>データグリッドイベント：プレビューキーダウン</summary>
        private void DataGridView1_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.Modifiers == (Keys.Shift | Keys.Control) && e.KeyCode == Keys.C)
            {
                // Ctrl + Shift + C をプレビューで入力キー扱いにし、KeyDownで処理する
                e.IsInputKey = true;
            }
        }

        /// <summary>データグリッドイベント：セルダブルクリック時</summary>
        private void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A double-click on a column header gives a negative row index and must not play
            // anything.
            if (e.RowIndex < 0) { return; }
            MainList_HighlightLine(e.RowIndex);
            DoSoundPlay();
        }

        /// <summary>
        /// データグリッドイベント：セルリーブ時
        /// </summary>
        private void DataGridView1_CellLeave(object sender, DataGridViewCellEventArgs e)
        {
            // Removes the highlight set by play, edit or the context menu when the focus moves to
            // another cell.
            MainList_UnhighlightLine(e.RowIndex);
        }

        /// <summary>
        /// データグリッドイベント：セルのマウスクリック時
        /// </summary>
        private void dataGridView1_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Only the right button opens the menu. The event's location is relative to the cell,
            // and MainList_ShowContextMenu converts it.
            DataGridView grid = (DataGridView)sender;
            if (e.Button == MouseButtons.Right)
            {
                MainList_ShowContextMenu(e.ColumnIndex, e.RowIndex, e.Location);
            }
        }


        /// <summary>
        /// データグリッドイベント：セルの描画
        /// </summary>
        private void dataGridView1_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Only the State column of data rows is painted here. Any other cell, and any cell
            // with a null value, returns early and gets default painting.
            if (e.Value == null) { return; }
            if (e.ColumnIndex < 0 || e.RowIndex < 0) { return;}
            DataGridView grid = (DataGridView)sender;
            string colName = grid.Columns[e.ColumnIndex].Name;
            if (colName != "State") { return; }
            // The icons come from the hidden _StateValue cell, a bit set, not from the displayed
            // State text.
            int state = (int)grid.Rows[e.RowIndex].Cells["_StateValue"].Value;
            bool selected = (e.State & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected;
            // The background is painted first, with the selection colour when selected, so the
            // icons sit over the highlight.
            e.PaintBackground(e.CellBounds, selected);

            int iconSpacingX = 0;
            int iconSpacingY = 0;
            int padding = 1;
            int baseX = e.CellBounds.X + padding;
            int x = baseX;
            int y = e.CellBounds.Y + padding;
            int iconW = 16;
            // Once the next icon would start past 13 pixels before the right edge, drawing wraps
            // to a new line one icon height lower.
            int xLimit = Math.Max(0, e.CellBounds.Right - 13);

            // Bits 0 to 9 map to images 0 to 9 of the state image list. For example, state 5 (bits
            // 0 and 2) draws image 0 and then image 2, 16 pixels to its right.
            for (int i = 0; i <= 9; ++i)
            {
                int enumvalue = 1 << i;
                if ((state & enumvalue) == enumvalue)
                {
                    e.Graphics.DrawImageUnscaled(stateImgList.Images[i], x, y);
                    x += iconW + iconSpacingX;
                    if (x > xLimit) { x = baseX; y += iconW + iconSpacingY; }
                }
            }

            // Marking the event handled stops the grid from also drawing the cell's text over the
            // icons.
            e.Handled = true;
        }

        /// <summary>
        /// データグリッドイベント：選択の変更時
        /// </summary>
        private void DataGridView1_SelectionChanged(object sender, EventArgs e)
        {
            int selectedCellCount = 0;
            // When every cell is selected, the count is the view's total row count, so no cells
            // need to be walked.
            if (dataGridView1.AreAllCellsSelected(false)) { selectedCellCount = m_viewTotalCount; }
            else
            {
                int lineIndex = -1;
                HashSet<int> lineMap = new HashSet<int>();
                foreach (DataGridViewCell cell in dataGridView1.SelectedCells)
                {
                    // Cells are counted per row, not per cell. Skipping a cell in the same row as
                    // the one before only saves a set lookup, since the hash set already drops
                    // repeats.
                    if (lineIndex != cell.RowIndex) { lineMap.Add(cell.RowIndex); lineIndex = cell.RowIndex; }
                }
                selectedCellCount = lineMap.Count;
            }
            // The status bar shows the number of selected rows, and the action buttons are
            // refreshed for the new current item.
            UpdateStatusMessage(selectedCellCount);
            UpdateUIStatusByItemChange();
        }
        #endregion
        #region メニューイベント
        ///-------------------------------------

        /// <summary>リストメニューイベント：リストの操作:フィルターの解除</summary>
        private void listTopLeftMenu_RemoveAllFilters_Click(object sender, EventArgs e)
        {
            // Clears every column's auto-filter. This is enabled only when a filter is active, see
            // MainList_ShowContextMenu.
            MainListResetFilter();
        }

        /// <summary>リストメニューイベント：リストの操作:並び順をリセット</summary>
        private void listTopLeftMenu_ResetSort_Click(object sender, EventArgs e)
        {
            // Restores the unsorted order. This is enabled only when a column is sorted.
            MainListResetSort();
        }

        /// <summary>データメニューイベント：音声を操作する:再生</summary>
        private void listDataMenuItem_PlaySound_Click(object sender, EventArgs e)
        {
            // Each data menu handler below calls the matching Do* method, which reads the
            // selection itself.
            DoSoundPlay();
        }

        /// <summary>データメニューイベント：音声を操作する:編集</summary>
        private void listDataMenuItem_EditSound_Click(object sender, EventArgs e)
        {
            DoSoundEdit();
        }

        /// <summary>データメニューイベント：音声を操作する:展開先を開く</summary>
        private void listDataMenuItem_OpenExtractedFolder_Click(object sender, EventArgs e)
        {
            DoSoundOpenExtractedFolder();
        }

        /// <summary>データメニューイベント：音声を操作する:ソース先を開く</summary>
        private void listDataMenuItem_OpenSourceFolder_Click(object sender, EventArgs e)
        {
            DoSoundOpenSourceFolder();
        }

        /// <summary>データメニューイベント：音声を操作する:テキストをコピー</summary>
        private void listDataMenuItem_CopySelectedText_Click(object sender, EventArgs e)
        {
            DoSoundCopySelectedText();
        }

        /// <summary>データメニューイベント：音声を操作する:ファイル名をコピー（表示上）</summary>
        private void listDataMenuItem_CopySelectedFileName_Click(object sender, EventArgs e)
        {
            // Copies the voice file names shown in the list, one line per selected row.
            DoSoundCopySelectedFileNames();
        }

        /// <summary>データメニューイベント：音声を操作する:アセットパスをコピー（表示上）</summary>
        private void listDataMenuItem_CopySelectedAssetPath_Click(object sender, EventArgs e)
        {
            // Copies the relative paths shown in the list, one line per selected row.
            DoSoundCopySelectedAssetPaths();
        }

        /// <summary>データメニューイベント：音声を操作する:ソースファイルをコピー</summary>
        private void listDataMenuItem_CopySourceFiles_Click(object sender, EventArgs e)
        {
            DoSoundCopySourceFiles();
        }

        /// <summary>データメニューイベント：音声を操作する:WAVファイルをコピー</summary>
        private void listDataMenuItem_CopyWaveFile_Click(object sender, EventArgs e)
        {
            DoSoundCopyWaveFile();
        }

        /// <summary>データメニューイベント：音声を操作する:ソースファイルの名称変更してコピー</summary>
        private void listDataMenuItem_RenameCopySourceFilesWithClipboardText_Click(object sender, EventArgs e)
        {
            DoSoundRenameCopySourceFilesWithClipboardText();
        }

        /// <summary>データメニューイベント：音声を操作する:選択アイテムを一括出力</summary>
        private void listDataMenuItem_ExportSourceFiles_Click(object sender, EventArgs e)
        {
            // Exports every selected row, not just the current one.
            DoExportSelectedFiles();
        }

        #endregion

        ///-------------------------------------
        /// <summary>
        /// 検索値が16進値文字列か調べる
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private bool IsHexString(string value)
        {
            string hex = "0123456789ABCDEFabcdef";
            // Any character outside 0-9 and A-F (either case) makes this false. An empty string
            // gives true, but both callers pass exactly eight characters.
            return value.All(c => hex.IndexOf(c) >= 0);
        }

        /// <summary>
        /// クリップボードから文字列を抽出して検索する
        /// </summary>
        /// <param name="strParam"></param>
        /// <returns></returns>
        private void DoFindByClipboard(string strParam)
        {
            try
            {
                // ----------------------------------------
                // FormID 判定
                bool detect = false;
                string strFind;
                // The search starts from the last target chosen in the find dialogue and partial
                // matching. Each check below may override these, and the first one that matches
                // sets detect and blocks the later ones.
                SearchTarget searchTarget = AppOptions.lastFindDialogueTarget;
                SearchMode searchMode = SearchMode.Partial;

                // 先頭行のみ使用
                int linefeedIndex = strParam.IndexOfAny(new char[] { '\r', '\n' });
                if (linefeedIndex >= 0)
                {
                    strFind = strParam.Substring(0, linefeedIndex).Trim();
                }
                else { strFind = strParam.Trim(); }
                // Text starting with eight hex digits is taken as a FormID. The first two digits
                // are dropped, and the other six are matched at the end of the FormID column as a
                // regex. For example, "0100ABCD foo" becomes "00ABCD$".
                if (strFind.Length >= 8 && IsHexString(strFind.Substring(0, 8)))
                {
                    strFind = strFind.Substring(2, 6) + "$";
                    searchTarget = SearchTarget.FormId;
                    searchMode = SearchMode.Regex;
                    detect = true;
                }
                // ----------------------------------------
                // [FormID] 判定
                if (!detect && strFind.Length >= 10 && strFind.StartsWith("[") && strFind[9] == ']' && IsHexString(strFind.Substring(1, 8)))
                {
                    strFind = strFind.Substring(3, 6) + "$";
                    searchTarget = SearchTarget.FormId;
                    searchMode = SearchMode.Regex;
                    detect = true;
                }
                // ----------------------------------------
                // EditorID 判定
                if (!detect && strFind.Length >= 3 && strFind.StartsWith("<"))
                {
                    int p;
                    p = strFind.IndexOf('>', 1);
                    if (p >= 0)
                    {
                        strFind = strFind.Substring(1, p - 1);
                        searchTarget = SearchTarget.Edid;
                        detect = true;
                    }
                }
                // ----------------------------------------
                // 拡張子付きサウンドボイス
                if (!detect && strFind.Length > 5 && AppOptions.loadingGameMode != AppGameMode.None
                    && AppOptions.loadingTesEnv.GetVoiceFileExtensions().Any(item => strFind.EndsWith(item)))
                {
                    string tmpBuf = strFind;
                    int p;
                    p = tmpBuf.LastIndexOfAny(new char[] { '\\', ':' });
                    // If the text has a path separator or drive colon, everything before
                    // "sound\voice\" is cut off, when that part is present. The extension is then
                    // stripped, and the relative path column is searched.
                    if (p >= 0)
                    {
                        // <game>\Data\sound\voice\foo.esp\FooInGameFolder\01001234_1.mp3
                        // sound\voice\foo.esp\FooInGameFolder\01001234_1.mp3
                        // -> sound\voice\foo.esp\FooInGameFolder\01001234
                        if (Regex.IsMatch(tmpBuf, @"sound\\voice\\", RegexOptions.IgnoreCase | RegexOptions.Singleline))
                        {
                            tmpBuf = Regex.Replace(tmpBuf, @"^.*(sound\\voice\\.*)$", "$1", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                        }
                        // Only the last extension is removed, and only if it contains no separator
                        // or dot. For example, "x\a.b.ext" becomes "x\a.b".
                        tmpBuf = Regex.Replace(tmpBuf, @"^(.*)\.[^\\:\.]+$", "$1", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                        if (tmpBuf.Length > 0)
                        {
                            strFind = tmpBuf;
                            searchTarget = SearchTarget.RelativePath;
                            detect = true;
                        }
                    }
                    else if (BxPath.IsValidFileName(tmpBuf))
                    {
                        tmpBuf = BxPath.GetFileNameWithoutExtension(tmpBuf).Trim();
                        if (tmpBuf.Length > 0)
                        {
                            strFind = tmpBuf;
                            searchTarget = SearchTarget.FileName;
                            detect = true;
                        }
                    }
                }
                // サウンドボイスの文字列
                if (!detect && strFind.Length > 5 && AppOptions.loadingGameMode != AppGameMode.None)
                {
                    // Any other text longer than five characters that contains a backslash is
                    // searched as a relative path. If it has no "sound\voice\" part, the regex
                    // leaves it unchanged.
                    if (strFind.Count(ch => ch == '\\') > 0)
                    {
                        strFind = Regex.Replace(strFind, @"^.*(sound\\voice\\.*)$", "$1", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                        searchTarget = SearchTarget.RelativePath;
                        detect = true;
                    }
                }
                // ボイスファイル名の文字列
                if (!detect && strFind.Length > 5 && AppOptions.loadingGameMode != AppGameMode.None
                    && Regex.IsMatch(strFind, @"^\w+_\w*?_[0-9A-Za-z]{8}_\d+$", RegexOptions.IgnoreCase | RegexOptions.Singleline))
                {
                    searchTarget = SearchTarget.FileName;
                    detect = true;
                }

                // ----------------------------------------
                // 有効な検索だったら
                if (strFind.Length > 0)
                {
                    // The target, mode and text are changed while the manager is disabled, and
                    // finally re-enables it even if a change throws. The search then starts once,
                    // after all three are set.
                    m_searchManager.Enabled = false; // インテリセンス無効化
                    try
                    {
                        m_searchManager.ChangeSearchTarget(searchTarget);
                        m_searchManager.ChangeSearchMode(searchMode);
                        toolBarItem_SearchTextBox.Text = strFind;
                    }
                    finally
                    {
                        m_searchManager.Enabled = true; // インテリセンス有効化
                    }
                    // When nothing was detected, the trimmed first line is still searched with the
                    // last dialogue target and partial matching.
                    m_searchManager.StartSearch(); // 検索
                }
            }
            catch (Exception exp) { LogErrExpWrite(exp); }
        }

        /*
         * キャンセル確認付きの正規表現マッチ
         */
        private bool SearchAsync_RegexIsMatch(CancellationTokenSource cts, Regex regex, string value)
        {
            // Called for every row inside the parallel query, so a cancel request stops matching
            // at the next row instead of after the whole table.
            cts.Token.ThrowIfCancellationRequested();
            return regex.IsMatch(value);
        }

        /*
         * 検索処理
         */
        private async void SearchAsync(AppSearchCondition searchCondition, bool forceStartEvenSameCondition = false)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();
            try
            {
                LogDebugFormat("start SearchExec( {0} )\r\n", searchCondition.Pattern);

                // A search with the same condition as the last successful one is skipped unless
                // forced. Since the condition is stored only on success, a cancelled or failed
                // search can be run again.
                if (!forceStartEvenSameCondition && searchCondition.Equals(AppOptions.lastSearchCondition))
                { LogDebugFormat("Reject: same as last condition\r\n"); return; }
                // Without a loaded game or source rows there is nothing to filter. This return
                // happens before the busy message starts, so the finally block still ends a busy
                // state that was never begun.
                if (AppOptions.loadingGameMode == AppGameMode.None || m_orgDataTable == null || m_orgDataTable.Rows.Count == 0)
                { LogDebugFormat("Reject: data is empty\r\n"); return; }

                BeginBusyStatusMessage();
                using (BxWaitCursor waitCursor = new BxWaitCursor())
                {
                    /*
                     * ソースをフィルタする
                     */
                    // Mono keeps the grid's sorted column after the binding source drops its sort
                    // (Reset Sort, a rebind), so the binding source tells whether the list is sorted.
                    DataGridViewColumn preSortedColumn = m_bindingSource.SortProperty != null ? dataGridView1.SortedColumn : null;
                    SortOrder preSortOrder = dataGridView1.SortOrder;
                    // The token source is taken from the search manager, which lets a newer search
                    // cancel this one while it is still matching.
                    CancellationTokenSource cts = m_searchManager.GetCTS();
                    await Task.Run(() =>
                    {
                        try
                        {
                            // An empty pattern restores the full source table and resets the
                            // bindings, so any earlier filter result is dropped.
                            if (searchCondition.Pattern.Length == 0)
                            {
                                // The binding source is bound to the grid, so it is only touched
                                // through Invoke on the UI thread, not from the worker thread.
                                Invoke(new MethodInvoker(() => { m_bindingSource.DataSource = m_orgDataTable; }));
                                Invoke(new MethodInvoker(() => { m_bindingSource.ResetBindings(false); }));
                            }
                            else
                            {
                                Regex regex = null;
                                // A pattern that does not parse as a regex is rethrown with a
                                // readable message. The outer catch logs it.
                                try { regex = searchCondition.GetRegex(); }
                                catch (Exception exp) { throw new ApplicationException(Trns.Get("$Msg.SearchTextError,Search text error.", false), exp); }
                                /*
                                 * Parallel LINQ
                                 * http://msdn.microsoft.com/ja-jp/library/dd460703.aspx
                                 */
                                EnumerableRowCollection<DataRow> queryRows = m_orgDataTable.AsEnumerable();
                                // AsOrdered keeps the matches in source table order, so the
                                // unsorted view matches the full list. The column searched is
                                // chosen by the current search target.
                                var results = queryRows.AsParallel().AsOrdered().WithCancellation(cts.Token)
                                    .Where(matchingItem => SearchAsync_RegexIsMatch(cts, regex, matchingItem.Field<string>(ColumnConst.SearchTargetColumnNames[(int)AppOptions.searchTarget])));
                                cts.Token.ThrowIfCancellationRequested();
                                Stopwatch sw2 = new Stopwatch(); sw2.Start();
                                // The query is deferred. Count runs the matching, and
                                // CopyToDataTable inside Invoke enumerates the query again on the
                                // UI thread.
                                int itemCount = results.Count();
                                if (itemCount == 0)
                                {
                                    // CopyToDataTable throws on an empty sequence, so no match
                                    // binds a new empty table with the same columns instead.
                                    Invoke(new MethodInvoker(() => { m_bindingSource.DataSource = NewDataTable(); }));
                                }
                                else
                                {
                                    Invoke(new MethodInvoker(() => { m_bindingSource.DataSource = results.CopyToDataTable(); }));
                                }
                                LogDebugFormat("  update DataSource() {0:F2} sec.\r\n", sw2.Elapsed.TotalSeconds);
                            }
                        }
                        catch (OperationCanceledException)
                        {
                            LogDebugWrite("  canceled.\r\n");
                            // A cancel is logged here and rethrown, so the outer handler skips
                            // storing the condition and reapplying the sort.
                            throw;
                        }
                    });
                    // ソート欄を再適用する
                    if (preSortedColumn != null && preSortOrder != SortOrder.None)
                    {
                        // The sort is reapplied only when the grid no longer shows it or the
                        // binding source has lost its sort property. For example, a descending
                        // sort on FileName is sorted again descending after the rebind.
                        if (dataGridView1.SortedColumn != preSortedColumn || dataGridView1.SortOrder != preSortOrder || m_bindingSource.SortProperty == null)
                        {
                            ListSortDirection sortDirection = preSortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending;
                            dataGridView1.Sort(preSortedColumn, sortDirection);
                        }
                    }
                    // The condition is recorded and added to the history only after the data is
                    // bound and the sort restored.
                    AppOptions.lastSearchCondition = searchCondition;
                    m_searchManager.AddSearchConditionHistory(searchCondition);
                }
            }
            catch (OperationCanceledException)
            {
                // Cancelling is a normal outcome and is not logged as an error. The finally block
                // still clears the busy state.
                LogDebugWrite("  canceled #2.\r\n");
                return;
            }
            catch (Exception exp)
            {
                LogErrExpWrite(exp);
                return;
            }
            finally
            {
                // This always runs, even on the early rejections, so the status and the focus on
                // the find box are restored in every case.
                EndBusyStatusMessage();
                UpdateStatusMessage(0);
                m_searchManager.FocusToFindText();
                sw.Stop();
                LogDebugFormat("end SearchAsync() {0:F2} sec.\r\n", sw.Elapsed.TotalSeconds);
            }
        }

        ///-------------------------------------
        /// <summary>ログ出力委託</summary>
        /// <param name="color">出力色</param>
        /// <param name="msg">出力メッセージ</param>
        /// <param name="noHeader">ヘッダ無し</param>
        public static string _LogWriteByColor(Color color, string msg, bool noHeader = false)
        {
            // A call from another thread gets a thread ID prefix and is then run again on the UI
            // thread with the same noHeader value. The timestamp is added on that second pass, so
            // a worker's line reads "[HH:mm:ss] [id] msg".
            if (AppOptions.mainForm.textLog.InvokeRequired)
            {
                if (!noHeader) { msg = "[" + Thread.CurrentThread.ManagedThreadId + "] " + msg; }
                LogWriteCallback d = new LogWriteCallback(_LogWriteByColor);
                AppOptions.mainForm.Invoke(d, new object[] { color, msg, noHeader });
            }
            else
            {
                // 同一スレッドで共用できるが、スレッドハンドリング対象にしておく
                lock (m_logLocker)
                {
                    string strDateTime = DateTime.Now.ToString("[HH:mm:ss] ");
                    // Moving the caret to the end before setting the colour makes the colour apply
                    // to the appended text only, not to earlier lines.
                    AppOptions.mainForm.textLog.Select(AppOptions.mainForm.textLog.Text.Length, 0);
                    AppOptions.mainForm.textLog.SelectionColor = color;
                    if (!noHeader) { AppOptions.mainForm.textLog.AppendText(strDateTime + msg); }
                    else { AppOptions.mainForm.textLog.AppendText(msg); }
                    AppOptions.mainForm.textLog.ScrollToCaret();
                }
            }
            // Returns the message as changed on this call: with the thread prefix when called off
            // the UI thread, and without the timestamp in either case.
            return msg;
        }
        /// <summary>ログ出力(RAWインターフェイス)</summary>
        /// <param name="color">通常色</param>
        /// <param name="msg">メッセージ</param>
        /// <param name="noHeader">ヘッダを付けない場合に真</param>
        /// <returns>出力したメッセージ</returns>
        public static string LogRawWrite(Color color, string msg, bool noHeader = false)
        {
            // Each raw write adds one to the log window's count. The null checks skip the count
            // when the form or its log window manager is not set.
            AppOptions.mainForm?.m_logWindowManager?.AddOkCount(1);
            return _LogWriteByColor(color, msg, noHeader);
        }
        /// <summary>ログ出力(通常)</summary>
        /// <param name="msg">メッセージ</param>
        /// <param name="noHeader">ヘッダを付けない場合に真</param>
        /// <returns>出力したメッセージ</returns>
        public static string LogWrite(string msg, bool noHeader = false)
        {
            AppOptions.mainForm?.m_logWindowManager?.AddOkCount(1);
            // Same as LogRawWrite, but with the normal log colour.
            return _LogWriteByColor(AppFormat.Log_NormalColor, msg, noHeader);
        }
        /// <summary>ログ出力(情報)</summary>
        /// <param name="msg">メッセージ</param>
        /// <param name="noHeader">ヘッダを付けない場合に真</param>
        /// <returns>出力したメッセージ</returns>
        public static string LogInfoWrite(string msg, bool noHeader = false)
        {
            AppOptions.mainForm?.m_logWindowManager?.AddOkCount(1);
            // Same count increment as the other writers, but with the info colour.
            // DoExportSelectedFiles uses it for its completion message.
            return _LogWriteByColor(AppFormat.Log_InfoColor, msg, noHeader);
        }
    }
}
