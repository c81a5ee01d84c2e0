/*
 * Carries out the main form's commands: checking the games and tools, the recent-files menu,
 * starting and stopping playback, opening mod files, settings, the readme, CSV export and
 * disposal. Opening files from the dialog and dropping files both hand the paths to DoCheckMain.
 * Most commands catch any exception and report it through LogErrExpWrite instead of letting it
 * reach the UI. CSV export runs DoExportCsv, then GetCsvTextWithSplit, which builds its cells with
 * EscapeCsvCell and orders columns with DoExportCsv_ColumnComparer; each returned chunk is then
 * written to its own file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Media;
using System.Text;
using System.Windows.Forms;
using AlbeTix.Misc;

namespace LazyVoiceFinder
{
	/// <summary>
	/// アプリケーションのメインフォームです。
	/// </summary>
	public partial class MainForm : Form
	{
		// ゲーム情報をチェックします。
		private void DoCheckEnvironment()
		{
			// Each known game logs its install folder, or a not-installed note, and refreshes its
			// menu button before the overall UI state is updated.
			foreach(AppGameMode gameMode in AppOptions.gameModeList) {
				LogFormat( "{0} - {1}\r\n", gameMode.GetLongName(), gameMode.TesEnv.IsInstalled() ? gameMode.TesEnv.GetInstallFolder() : Trns.Get("$Msg.NotInstalled,Not Installed"));
				gameMode.UpdateMenuButtonItem();
			}
			UpdateUIStatus();

			if(AppOptions.noGamesInstalled) {
				LogWarnWrite( Trns.Get("$Msg.NoGamesInstalled,") + "\r\n");
			}
			// An empty encoder path is logged as an error, while a missing or wrong sound editor
			// path only gives a warning.
			if(AppOptions.xwmaEncodePath.Length == 0) {
				LogErrWrite( Trns.Get("$Msg.NoXWMAEncode,No xWMAEncode.exe installed. Play/edit functions are not available.") + "\r\n");
			}
			if(AppOptions.soundEditorPath.Length > 0) {
				if(File.Exists(AppOptions.soundEditorPath) == false) {
					LogWarnWrite( Trns.Get("$Msg.BadSoundEditorPath,Incorrect sound editor's path. To edit the sounds, correct the sound editor's path in settings.") + "\r\n");
				}
			}
			else {
				LogWarnWrite( Trns.Get("$Msg.NoSoundEditorPath,To edit the sounds, set the sound editor's path in settings dialogue.") + "\r\n");
			}
		}

		#region [ AddRecentFiles ]

		/// <summary>
		/// 履歴メニューにアイテムを追加します。
		/// </summary>
		private void AddRecentFiles(AppRecentFilesItem recentFileItem, bool reverse = false)
		{
			// The key identifies an entry, so adding an item that is already listed moves it
			// instead of duplicating it.
			string key = recentFileItem.GetKeyString();

			// 重複を削除する
			if(mainMenuItem_File_RecentFiles.DropDownItems.ContainsKey(key)) {
				mainMenuItem_File_RecentFiles.DropDownItems.RemoveByKey(key);
			}

			ToolStripMenuItem menu = new ToolStripMenuItem(recentFileItem.ToString(), recentFileItem.GameMode.TesEnv.GetGameBitmap16());
			menu.Name = key;
			menu.Tag = recentFileItem;
			menu.ToolTipText = recentFileItem.GetToolTipString();

			// In reverse mode items go to the bottom and are dropped once the list is full;
			// otherwise they go to the top and the oldest bottom entry is trimmed. For example,
			// with a maximum of 3 and the list A, B, C, adding B again gives B, A, C.
			if(reverse) {
				if(mainMenuItem_File_RecentFiles.DropDownItems.Count < AppOptions.recentFilesMaxCount) {
					mainMenuItem_File_RecentFiles.DropDownItems.Add(menu);
				}
			}
			else {
				mainMenuItem_File_RecentFiles.DropDownItems.Insert(0, menu);
				if(mainMenuItem_File_RecentFiles.DropDownItems.Count > AppOptions.recentFilesMaxCount) {
					// 最大数を超えたものを削除する
					mainMenuItem_File_RecentFiles.DropDownItems.RemoveAt(mainMenuItem_File_RecentFiles.DropDownItems.Count - 1);
				}
			}
		}
		#endregion

		#region [ DoStartPlayback ]

		/// <summary>
		/// 現在選択されているボイスを再生します。
		/// </summary>
		private void DoStartPlayback()
		{
			// Playback needs both a playable state and a current cell; if either is missing the
			// call does nothing.
			if(IsPlayableState() == false) {
				return;
			}

			if(dataGridView1 == null || dataGridView1.CurrentCell == null) {
				return;
			}

			// 再生位置を明示する
			MainList_HighlightLine(dataGridView1.CurrentCell.RowIndex);

			// 再生する
			DoSoundPlay();
		}
		#endregion

		#region [ DoStopPlaybackSearch ]

		/// <summary>
		/// ボイスの再生を停止します。検索も停止します。
		/// </summary>
		private void DoStopPlaybackSearch()
		{
			SoundPlayer player = new SoundPlayer();
			player.Stop();

			// ボイスの再生を停止
			if(m_voiceOperator != null) {
				m_voiceOperator.Stop();
			}

			// UIのステータスを更新
			UpdateUIStatusByItemChange();

			// 検索の停止
			m_searchManager.SearchCancel();
		}
		#endregion

		#region [ DoFileDrop ]

		/// <summary>
		/// ファイルがドロップされたときの処理を行います。
		/// </summary>
		private void DoFileDrop(List<string> dropFiles)
		{
			try {
				DoCheckMain(dropFiles);
			}
			catch(Exception ex) {
				LogErrExpWrite(ex);
			}
		}
		#endregion

		#region [ DoOpenFile ]

		/// <summary>
		/// ESM/ESPファイルを開きます。
		/// </summary>
		private void DoOpenFile()
		{
			try {
				// With no game selected there is no plugin extension list for the filter, so the
				// dialog is not shown.
				if(AppOptions.gameMode == AppGameMode.None) {
					return ;
				}

				OpenFileDialog dlg = new OpenFileDialog();
				dlg.FileName = "";
				dlg.InitialDirectory = AppOptions.openFileLastFolder;
				// The filter lists every plugin extension of the current game with a leading
				// asterisk, joined by semicolons.
				dlg.Filter = Trns.GetFormat("$MainForm.OpenDialogFilter,Mod files ({0})|{0}|All files (*.*)|*.*", string.Join(";", AppOptions.tesEnv.GetPluginExtensions().Select(val => { return "*" + val; })));
				dlg.FilterIndex = 0;
				dlg.Multiselect = true;
				dlg.Title = Trns.Get("$MainForm.OpenDialogTitle,Open esm/esp file");
				dlg.RestoreDirectory = true;
				if(dlg.ShowDialog() == DialogResult.OK) {
					// The folder of the first chosen file is remembered as the start folder for
					// the next open.
					AppOptions.openFileLastFolder = Path.GetDirectoryName(dlg.FileName);

					DoCheckMain(new List<string>(dlg.FileNames));
				}
			}
			catch(Exception ex) {
				LogErrExpWrite(ex);
			}
		}
		#endregion

		#region [ DoSettings ]

		/// <summary>
		/// 設定ダイアログを表示します。
		/// </summary>
		private void DoSettings(OptionForm.InitialPage initialPage)
		{
			try {
				OptionForm form = new OptionForm(initialPage);

				if(DialogResult.OK == form.ShowDialog(this)) {
					// Settings are saved before the restart so that the new instance starts with
					// them.
					if(form.IsRestartRequired == true) {
						// 保存する
						DoSaveSettings();

						// 再起動
						Application.Restart();
					}

					// ゲーム情報をチェック
					DoCheckEnvironment();
				}
			}
			catch(Exception ex) {
				LogErrExpWrite(ex);
			}
		}
		#endregion

		#region [ DoOpenReadme ]

		/// <summary>
		/// readme.txtを開きます。
		/// </summary>
		private void DoOpenReadme()
		{
			try {
				// The readme file name is looked up through the translation table, so each
				// language can name its own file.
				string readmePath = Path.Combine(AppOptions.exeFolder, Trns.Get("$FileNames.README,README.TXT"));
				if(File.Exists(readmePath) == true) {
					Process.Start("\"" + readmePath + "\"");
				}
			}
			catch(Exception ex) {
				LogErrExpWrite(ex);
			}
		}
		#endregion

		/// <summary>
		/// 表示順で列をソート
		/// </summary>
		public static int DoExportCsv_ColumnComparer(DataGridViewColumn x, DataGridViewColumn y)
		{
			// Columns are ordered by their on-screen DisplayIndex rather than their position in
			// the Columns collection, so the CSV follows what the user sees.
			if(x == null && y == null) {
				return 0;
			}
			return x.DisplayIndex.CompareTo(y.DisplayIndex);
		}

		#region [ DoExportCsv ]

		/// <summary>
		/// 文字列をCSVの1セルにふさわしい形式にエスケープして返します。
		/// </summary>
		private string EscapeCsvCell(string value, Type valueType, bool googleCsv = false)
		{
			// Empty values are returned unchanged, so they get neither quotes nor the leading
			// single quote.
			if(0 == value.Length) {
				return value;
			}

			// 文字列型、または、数値と解釈できない文字を含む場合
			bool isString = (valueType != Type.GetType("System.Int32") && valueType != Type.GetType("System.Single") && valueType != Type.GetType("System.Double"));

			// Googleスプレッドシートで文字列型のセルで数値に見える文字列があると数値としての扱われてしまうのを避けるため、
			// 文字列型の値先頭にシングルクオートを付ける
			/// @note ネイティブのExcel/OpenOfficeではこれをするとシングルクオートまで出力されてしまうのでこの処理を入れている
			/// @see https://support.google.com/docs/answer/41736?co=GENIE.Platform%3DDesktop&hl=ja
			bool isGiveSingleQuote = (googleCsv && isString);

			// (ここでの「特々殊文字」とはカンマ、ダブルクオート、改行)
			// 文字列型なら無条件で囲み記号で囲む
			// 数値型でも特殊文字が含まれる場合は囲み記号で囲む
			bool isEscape = isString || value.LastIndexOfAny(new char[] { ',', '"', '\r', '\n' }) >= 0;

			// Examples: an Int32 value 12 stays 12; a text value say "hi" becomes "say ""hi""";
			// with googleCsv, the text value 007 becomes "'007".
			string result;

			if(isGiveSingleQuote) {
				result = "'" + value;
			}
			else {
				result = value;
			}

			if(isEscape) {
				// " は "" に置き換え
				result = "\"" + result.Replace("\"", "\"\"") + "\"";
			}

			return result;
		}

		/// <summary>
		/// 現在のDataGridViewの内容を表示順でソートしてCSVテキストを作り指定の行数単位で分割して返します。
		/// 返値は文字列リストです。その表示しているセル内容(内部値)のCSV文字列の分割リストとなります。
		/// lineNumsはそのCSVのデータ行数です。
		/// 
		/// The content of DataGridView is converted to the CVS text sorted by the display order.
		/// The value returns in the split list of the CSV characters string of the displayed cell contents (internal value) then.
		/// lineNums is the data line number of the CSV.
		/// </summary>
		/// <returns>成功したらCSVテキストの文字列リスト</returns>
		private List<string> GetCsvTextWithSplit(out List<int> lineNums, bool googleCsv = false)
		{
			// Each string in the result is one CSV chunk that starts with the header row, and the
			// entry at the same index in lineNums is that chunk's data row count.
			List<string> resultList = new List<string>();

			// ソート用情報作成
			lineNums = new List<int>();
			List<DataGridViewColumn> columns = new List<DataGridViewColumn>();
			foreach(DataGridViewColumn column in dataGridView1.Columns) {
				if(column.Visible) {
					columns.Add(column);
				}
			}
			// If no column is visible, an empty list is returned, and the caller takes that as
			// nothing to export.
			if(columns.Count == 0) {
				return resultList;
			}
			columns.Sort(DoExportCsv_ColumnComparer);

			// 項目名行
			string header = string.Join(",", columns.Select(item => { return EscapeCsvCell(item.HeaderText, Type.GetType("System.String"), googleCsv); }));

			// 表示している順でDataTableを並び替えます
			DataTable data = ((DataView)m_bindingSource.List).ToTable();

			// 表示しているすべてのレコードについて内部値をCSVに変わす
			int lineNum = 0;
			var builder = new StringBuilder();
			// Rows come from the binding source's view, so they keep its current sort and filter.
			// Values are read by the grid column's Index, which assumes that index matches the
			// table column.
			foreach(DataRow row in data.Rows) {
				string line = "";

				// 指定の行数を超えたら区切る
				if(AppOptions.exportCsvMaxLineCount > 0) {
					// With a limit of 2 and 5 rows, chunks are flushed before rows 3 and 5, giving
					// lineNums of 2, 2 and 1. A limit of 0 or less keeps everything in one chunk.
					if(lineNum >= AppOptions.exportCsvMaxLineCount) {
						resultList.Add(builder.ToString());
						lineNums.Add(lineNum);
						builder.Clear(); // リセット
						lineNum = 0;     // リセット
					}
				}

				// 行0なら項目名挿入
				if(0 == lineNum) {
					builder.Append(header + "\r\n");
				}

				bool first = true;
				foreach(DataGridViewColumn column in columns) {
					if(!first) {
						line += ",";
					}
					first = false;
					line += EscapeCsvCell(row[column.Index].ToString(), column.ValueType, googleCsv);
				}
				builder.Append(line + "\r\n");
				lineNum++;
			}

			// 残りを追加
			if(lineNum >= 0) {
				// The last chunk is always added. With no data rows it is an empty string with a
				// count of 0.
				resultList.Add(builder.ToString());
				lineNums.Add(lineNum);
				builder.Clear(); // リセット
				lineNum = 0;     // リセット
			}

			return resultList;
		}

		/// <summary>
		/// CSVファイルとしてエクスポートします。
		/// </summary>
		private void DoExportCsv()
		{
			// Nothing is exported when the view has no rows.
			if(m_viewTotalCount < 1) {
				return;
			}

			try {
				SaveFileDialog dialog = new SaveFileDialog();
				if(AppOptions.lastExportedCsvPath.Length > 0) {
					dialog.FileName = AlbeTix.Misc.BxPath.GetFileName(AppOptions.lastExportedCsvPath);
					dialog.InitialDirectory = AlbeTix.Misc.BxPath.GetDirectoryName(AppOptions.lastExportedCsvPath);
				}
				else {
					dialog.FileName = "LazyVoiceFinder_export";
					dialog.InitialDirectory = "";
				}
				dialog.Filter = Trns.Get("$MainForm.ExportCsvDialogFilter,CSV for Excel/OpenOffice (*.csv)|*.csv|CSV for Google Spreadsheet (*.csv)|*.csv");
				// FilterIndex counts from 1, so index 2 is the Google Spreadsheet entry, and that
				// turns on googleCsv below.
				dialog.FilterIndex = AppOptions.lastExportedCsvFilter;
				dialog.AddExtension = false; // コンボボックスで選ばれた拡張子を使うように。
				dialog.Title = Trns.Get("$MainForm.ExportCsvDialogTitle,Export CSV file");
				dialog.RestoreDirectory = true;
				dialog.OverwritePrompt = true;
				dialog.CheckPathExists = true;
				if(dialog.ShowDialog() != DialogResult.OK) {
					return;
				}
				string exportPath = dialog.FileName; // 最大行数を超えたら複数ファイルになる
				AppOptions.lastExportedCsvPath = dialog.FileName;
				AppOptions.lastExportedCsvFilter = dialog.FilterIndex;

				// ここから時間がかかる
				var _wait_cursor = new AlbeTix.FormEx.BxWaitCursor(null);
				try {
					var stopwatch = new Stopwatch();
					stopwatch.Start();

					// ステータスバー表示
					BeginBusyStatusMessage(false);

					// 現在のテーブルからCSVテキスト作成
					List<int> lineNums = new List<int>(); // 分割時の各行数
					// Returning early here still runs both finally blocks, so the busy status and
					// the wait cursor are cleared.
					List<string> csvTextList = GetCsvTextWithSplit(out lineNums, AppOptions.lastExportedCsvFilter == 2);
					if(csvTextList.Count == 0) {
						return;
					}

					// 出力
					Encoding ecoding = Encoding.GetEncoding("UTF-8");
					int totalLineNum = 0;
					for(int i = 0; i < lineNums.Count; ++i) {
						// The first chunk keeps the chosen name and later ones get an index
						// suffix; for export.csv they become export_1.csv, export_2.csv and so on.
						string outPath = exportPath;
						if(i > 0) {
							outPath = Path.Combine(Path.GetDirectoryName(exportPath), Path.GetFileNameWithoutExtension(exportPath) + "_" + i.ToString() + Path.GetExtension(exportPath));
						}
						// 1つずつ出力します。
						using(var fs = new FileStream(outPath, FileMode.Create, FileAccess.Write, FileShare.Read)) {
							using(var sw = new StreamWriter(fs, ecoding)) {
								sw.Write(csvTextList[i]);
							}
						}
						LogInfoFormat(Trns.Get("$Msg.CsvExported,CSV file exported to '{0}'. {1:#,0} lines.") + "\r\n", outPath, lineNums[i]);
						totalLineNum += lineNums[i];
					}

					LogInfoFormat(Trns.Get("$Msg.CsvExportFinished,Export finished. {0:#,0} lines - {1:F2} sec.") + "\r\n", totalLineNum, stopwatch.Elapsed.TotalSeconds);
				}
				finally {
					EndBusyStatusMessage();
					UpdateStatusMessage(0);

					_wait_cursor.Dispose();
				}
			}
			catch(Exception ex) {
				LogErrExpWrite(ex);
			}
			finally {
				// Whatever the outcome, focus goes back to the search text box.
				m_searchManager.FocusToFindText(false);
			}
		}
		#endregion

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The container exists only when designer components were created, so it is disposed
			// only when present.
			if(disposing && components != null) {
				components.Dispose();
				// Mono doesn't dispose a menu item's drop-down with the item; the volume slider in
				// it would otherwise be finalized after the window system is gone.
				mainMenuItem_Options_PlaybackVolume.DropDown.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
