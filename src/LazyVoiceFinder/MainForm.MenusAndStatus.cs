/*
 * Runs the main window's lifecycle, its menus, tool bar and status bar, mostly by reading and
 * toggling the shared AppOptions settings. InitFormData restores the saved layout, builds one menu
 * item and one tool button per game mode, and creates the search, volume and log-window managers,
 * the tool tip and the drop timer. The Load and Shown handlers and later menu handlers use these
 * objects, so InitFormData must run before them. Shown finishes set-up, and only then registers
 * drag-drop and clipboard events and enables searching. Closing writes the state back into
 * AppOptions, and a nesting counter chooses the status bar's text.
 */
using System;
using System.Collections.Generic;
using AlbeTix.FormEx;
using AlbeTix.Misc;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Security.Policy;
using System.Linq;
using System.Security.AccessControl;


namespace LazyVoiceFinder {
	public partial class MainForm : Form
	{

		/// <summary>
		/// Creates the voice operator and applies saved window, splitter and search-box settings.
		/// Builds the per-game-mode menu and tool bar items and sets up the helper objects and
		/// handlers used by the rest of the form.
		/// </summary>
		void InitFormData()
		{
			m_voiceOperator = new VoiceMasterOperator();

			// The saved top-left corner is pulled back so at least 100 px stay on screen: on a
			// 1920×1080 screen a saved X of 2500 becomes 1820. Only values beyond the limit are
			// changed.
			int screenWidth = Screen.GetBounds(this).Width - 100;
			int screenHeight = Screen.GetBounds(this).Height - 100;
			if (AppOptions.winRect.X > screenWidth)
			{
				AppOptions.winRect.X = screenWidth;
			}
			if (AppOptions.winRect.Y > screenHeight)
			{
				AppOptions.winRect.Y = screenHeight;
			}
			this.Bounds = AppOptions.winRect;
			this.WindowState = AppOptions.winState;

			splitContainer2.SplitterDistance = AppOptions.splitPos2;
			toolBarItem_SearchTextBox.CustomWidth = AppOptions.searchBoxWidth;

			// Game modes are inserted in list order, at the top of the Game Mode menu and just
			// after toolBarItem_Separator4 on the tool bar. If that separator is absent, IndexOf
			// gives -1 and the buttons start at index 0.
			int insertOffset = 0;
			int statPos = toolBar.Items.IndexOf(toolBarItem_Separator4) + 1;
			foreach (var gameMode in AppOptions.gameModeList)
			{
				#region Main Menu

				// The game mode is kept in Tag because both click handlers cast it back to
				// AppGameMode. The item and the button are also stored on the game mode so
				// SwitchGameModeButtons can reach them.
				var item = new ToolStripMenuItem("", gameMode.TesEnv.GetGameStatedBitmap16(), mainMenuItem_GameMode_Submenu_Click);
				item.Tag = gameMode;
				if (gameMode.ShortcutKeys != Keys.None)
				{
					item.ShortcutKeys = gameMode.ShortcutKeys;
					item.ShowShortcutKeys = true;
				}
				mainMenuItem_GameMode.DropDown.Items.Insert(insertOffset, item);
				gameMode.MainMenuItem = item;

				#endregion

				#region Tool Button

				var btn = new ToolStripButton("", gameMode.TesEnv.GetGameStatedBitmap16(), toolBarItem_GameMode_Click);
				btn.Tag = gameMode;
				btn.DisplayStyle = ToolStripItemDisplayStyle.Image;
				toolBar.Items.Insert(statPos + insertOffset, btn);
				gameMode.ToolButtonItem = btn;

				#endregion

				// Called only after both the menu item and the tool button are attached to the
				// game mode.
				gameMode.UpdateMenuButtonItem();
				insertOffset++;

			}

			#region SearchManager
			
			// The manager is only constructed here. Its Initialize call and Enabled = true wait
			// until the Shown handler.
			m_searchManager = new MainForm.SearchManager(this);
			toolBarItem_SearchTextBox.AutoCompleteMode = AppOptions.autoCompleteMode;
			toolBarItem_SearchTextBox.AutoCompleteSource = AutoCompleteSource.CustomSource;
			m_searchManager.SetSearchConditionHistoryList(AppOptions.searchConditionHistory);

			#endregion

			#region RecentFiles
			
			// Re-adds each saved recent-file entry in stored order. DoSaveSettings later rebuilds
			// AppOptions.recentFiles from the resulting menu items.
			foreach(var item in AppOptions.recentFiles)
			{
				AddRecentFiles(item, true);
			}

			#endregion

			#region ContextMenu おまじない(?)

			// When the option is set, the access-key underlines of these four context menus are
			// always drawn.
			if (AppOptions.alwaysShowContextMenuMnemonic)
			{
				BxContextMenuStripExtender.SetAlwaysShowMnemonic(listDataMenu, true);
				BxContextMenuStripExtender.SetAlwaysShowMnemonic(listTopLeftMenu, true);
				BxContextMenuStripExtender.SetAlwaysShowMnemonic(logMenu, true);
				BxContextMenuStripExtender.SetAlwaysShowMnemonic(migemoModeMenu, true);
			}

			#endregion

			#region ToolTip

			// Timings are in milliseconds: a tip stays up 30 s, appears after 0.5 s and reappears
			// 100 ms after moving between items. The status bar items show it by hand in their
			// hover handlers.
			this.toolTip1 = new ToolTip(components);
			toolTip1.AutoPopDelay = 30000;
			toolTip1.InitialDelay = 500;
			toolTip1.ReshowDelay = 100;

			statusBarItem_LoadingFileIcon.FixMouseHoverBehavior = true;
			statusBarItem_LoadingFileIcon.MouseHover += new System.EventHandler(this.statusBar_ToolStripItem_MouseHover);
			statusBarItem_LoadingFileIcon.MouseLeave += new System.EventHandler(this.statusBar_ToolStripItem_MouseLeave);

			statusBarItem_LoadingFiles.FixMouseHoverBehavior = true;
			statusBarItem_LoadingFiles.MouseHover += new System.EventHandler(this.statusBar_ToolStripItem_MouseHover);
			statusBarItem_LoadingFiles.MouseLeave += new System.EventHandler(this.statusBar_ToolStripItem_MouseLeave);

			#endregion

			#region PlaybackVolumeMenu

			// AutoSize is off on both the drop-down and the slider, so the fixed size holds. It is
			// the slider plus 17 px each way, so a 100×30 slider gives a 117×47 drop-down.
			playbackVolumeMenu.RenderMode = ToolStripRenderMode.System;
			playbackVolumeMenu.AutoSize = false;
			playbackVolumeMenu.Padding = Padding.Empty;
			playbackVolumeMenu_Slider.AutoSize = false;
			playbackVolumeMenu.Size = new Size(playbackVolumeMenu_Slider.Width + 17, playbackVolumeMenu_Slider.Height + 17);

			#endregion

			#region VolumeManager

			m_volumeManager = new MainForm.VolumeManager();
			m_volumeManager.Initialize(this);

			#endregion

			// The collapsed state is read from AppOptions here, and DoSaveSettings writes it back
			// on closing.
			this.m_logWindowManager = new LogWindowManager(this);
			this.m_logWindowManager.LogCollapsed = AppOptions.logWindowCollapsed;

			// Disabled until a drop occurs. It then fires once after 100 ms, because its tick
			// handler stops it first.
			m_dragDropTimer = new Timer();
			m_dragDropTimer.Enabled = false;
			m_dragDropTimer.Interval = 100;
			m_dragDropTimer.Tick += new System.EventHandler(this.DragDropTimer_Event);
		}


		/// <summary>
		/// The main list is built in three steps: list, then columns, then data. After that, the
		/// saved word-wrap and top-most options are applied.
		/// </summary>
		void MainForm_Load(object sender, EventArgs e)
		{
			// Mono sizes the top tool strip panel to its first row alone, which hides the tool bar;
			// the panel is fixed to hold the menu and the tool bar.
			toolStripContainer1.TopToolStripPanel.AutoSize = false;
			// The panel gets exactly the combined height of the menu and the tool bar.
			toolStripContainer1.TopToolStripPanel.Height = mainMenu.Height + toolBar.Height;
			InitMainList();
			InitMainListColumns();
			InitMainListData();

			DoWordWrapLog();
			DoTopMost();
		}

		void MainForm_Shown(object sender, EventArgs e)
		{
			this.Refresh();
			// Mono leaves the tool bar's window under the menu although its bounds are below it; a
			// change of size moves the window.
			toolBar.Height++;
			toolBar.Height--;

			// Runs once the form is visible. Searching stays disabled until the end of this
			// handler.
			m_searchManager.Initialize();

			m_toolTipTester.Test(statusBar);

			DoCheckEnvironment();

			// Brings the tool buttons, the log, the title and the status text in line with the
			// current game mode, with no rows selected.
			SwitchGameModeButtons();
			ShowSelectedGameMode();
			ShowLoadingGameModeTitles();
			UpdateStatusMessage(0);

			// UI状態更新
			UpdateUIStatus();

			// The log reports that set-up has finished.
			LogInfoWrite(Trns.Get("$Msg.Initialized,Initialized.") + "\r\n");

			// Event登録
			this.AllowDrop = true;
			// Drops and clipboard changes are handled only from here on, after the managers are
			// ready.
			this.DragEnter += new DragEventHandler(this.MainForm_DragEnter);
			this.DragLeave += new System.EventHandler(this.MainForm_DragLeave);
			this.DragDrop += new DragEventHandler(this.MainForm_DragDrop);
			BxClipboardListner.ClipboardUpdate += new System.EventHandler(OnClipboardUpdate);

			// 準備完了。
			m_searchManager.Enabled = true;
			// The search box gets the focus last, once searching is enabled.
			m_searchManager.FocusToFindText(false);
		}


		/// <summary>
		/// Settings are saved here, before FormClosed disposes the timer and cleans up the voice
		/// operator.
		/// </summary>
		void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			DoSaveSettings();
		}

		void MainForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (m_dragDropTimer != null)
			{
				m_dragDropTimer.Dispose();
			}

			m_voiceOperator.Cleanup();
		}


		/// <summary>
		/// Escape and F2 move the focus to the search box. Pause stops playback or search. Alt+C,
		/// Alt+W and Alt+M click the match toggles through PerformClick, so their own click
		/// handlers run. HasFlag means a combination that also holds Ctrl or Shift still matches.
		/// </summary>
		private void MainForm_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape || e.KeyCode == Keys.F2)
			{
				e.Handled = true;
				m_searchManager.FocusToFindText(false);
				return;
			}

			if (e.KeyCode == Keys.Pause)
			{
				DoStopPlaybackSearch();
				e.Handled = true;
				e.SuppressKeyPress = true;
				return;
			}

			if (e.Modifiers.HasFlag(Keys.Alt) && e.KeyCode == Keys.C)
			{
				toolBarItem_MatchCase.PerformClick();
				e.Handled = true;
				e.SuppressKeyPress = true;
				return;
			}

			if (e.Modifiers.HasFlag(Keys.Alt) && e.KeyCode == Keys.W)
			{
				toolBarItem_MatchWord.PerformClick();
				e.Handled = true;
				e.SuppressKeyPress = true;
				return;
			}

			if (e.Modifiers.HasFlag(Keys.Alt) && e.KeyCode == Keys.M)
			{
				toolBarItem_MatchMigemo.PerformClick();
				e.Handled = true;
				e.SuppressKeyPress = true;
				return;
			}
		}

		/// <summary>
		/// The null check covers activation before InitFormData has created the search manager.
		/// </summary>
		private void MainForm_Activated(object sender, EventArgs e)
		{
			if (m_searchManager != null)
			{
				m_searchManager.FocusToFindText(true);
			}
		}

		private void MainForm_Deactivate(object sender, EventArgs e)
		{
			toolBarItem_SearchTextBox.Invalidate();
		}




		/// <summary>
		/// Only decides the cursor effect. It offers Copy when the form can take focus, file paths
		/// are dragged, a game mode is selected, and at least one path is not a directory and
		/// passes IsPluginFile. A folder together with a text file gets None.
		/// </summary>
		void MainForm_DragEnter(object sender, DragEventArgs e)
		{
			// ドラッグ確認：判定するだけ
			if (!this.CanFocus || !e.Data.GetDataPresent(DataFormats.FileDrop) || AppOptions.gameMode == AppGameMode.None)
			{
				e.Effect = DragDropEffects.None;
				return;
			}

			bool found = false;
			var fileSource = new List<string>((string[])e.Data.GetData(DataFormats.FileDrop, false));
			foreach (string file in fileSource)
			{
				if (!Directory.Exists(file) && AppOptions.tesEnv.IsPluginFile(file))
				{
					found = true;
					break;
				}
			}

			e.Effect = found ? DragDropEffects.Copy : DragDropEffects.None;
		}
		void MainForm_DragLeave(object sender, EventArgs e)
		{

		}
		/// <summary>
		/// The paths are stored and handled 100 ms later by the timer, so this handler returns to
		/// the drag source before any loading starts.
		/// </summary>
		void MainForm_DragDrop(object sender, DragEventArgs e)
		{
			m_dragDropFiles = new List<string>((string[])e.Data.GetData(DataFormats.FileDrop, false));
			m_dragDropTimer.Start();
		}
		/// <summary>
		/// Stops the timer so it fires once per drop. It filters again because the game mode may
		/// have changed during the delay, and calls DoFileDrop only if a plugin file remains.
		/// </summary>
		public void DragDropTimer_Event(object sender, EventArgs e)
		{
			m_dragDropTimer.Stop();

			if (m_dragDropFiles != null)
			{
				var fileList = (from file in m_dragDropFiles
								where !Directory.Exists(file) && AppOptions.gameMode != AppGameMode.None && AppOptions.tesEnv.IsPluginFile(file)
								select file).ToList();

				if (fileList.Count > 0)
				{
					DoFileDrop(fileList);
				}
			}
		}


		/// <summary>
		/// Searches with the clipboard text only when the option is on, no form of this application
		/// is active, and the clipboard holds non-empty Unicode text.
		/// </summary>
		void OnClipboardUpdate(object sender, EventArgs e)
		{
			// クリップボードの監視　前面状態では監視しない
			if (AppOptions.searchByClipboard && Form.ActiveForm == null && Clipboard.ContainsText(TextDataFormat.UnicodeText))
			{
				string clipis = Clipboard.GetText(TextDataFormat.UnicodeText);
				if (clipis.Length > 0)
				{
					DoFindByClipboard(clipis);
				}
			}
		}


		#region LogMenu

		/// <summary>
		/// Enables Copy only with a selection and Clear All only with text, and shows the word-wrap
		/// setting.
		/// </summary>
		private void logMenu_Opening(object sender, CancelEventArgs e)
		{
			logMenuItem_Copy.Enabled = textLog.SelectionLength > 0;
			logMenuItem_ClearAll.Enabled = textLog.TextLength > 0;
			logMenuItem_WordWrap.Checked = AppOptions.wordWrapLog;
		}
		private void logMenuItem_Copy_Click(object sender, EventArgs e)
		{
			if (textLog.SelectionLength > 0)
			{
				textLog.Copy();
			}
		}
		private void logMenuItem_ClearAll_Click(object sender, EventArgs e)
		{
			if (textLog.TextLength > 0)
			{
				LogClear();
			}
		}
		/// <summary>
		/// The item's Checked value at click time becomes the new setting, and it is applied to the
		/// log at once.
		/// </summary>
		private void logMenuItem_WordWrap_Click(object sender, EventArgs e)
		{
			AppOptions.wordWrapLog = logMenuItem_WordWrap.Checked;
			DoWordWrapLog();
		}

		#endregion

		#region MainMenu

		/// <summary>
		/// Open Data needs an installed game mode and Open File any game mode. Recent Files needs
		/// entries, Reload needs a last-loaded set, and Export CSV needs at least one row in view.
		/// </summary>
		private void mainMenuItem_File_DropDownOpening(object sender, EventArgs e)
		{
			mainMenuItem_File_OpenData.Enabled = (AppOptions.gameMode != AppGameMode.None) && AppOptions.gameMode.Installed;
			mainMenuItem_File_OpenFile.Enabled = AppOptions.gameMode != AppGameMode.None;
			mainMenuItem_File_RecentFiles.Enabled = mainMenuItem_File_RecentFiles.DropDownItems.Count > 0;
			mainMenuItem_File_ReloadCurrentFiles.Enabled = AppOptions.lastRecentFiles != null;
			mainMenuItem_File_ExportCsv.Enabled = m_viewTotalCount > 0;
		}

		private void mainMenuItem_File_OpenFile_Click(object sender, EventArgs e)
		{
			if (AppOptions.gameMode != AppGameMode.None)
			{
				DoOpenFile();
				m_searchManager.FocusToFindText(false);
			}
		}
		private void mainMenuItem_File_OpenData_Click(object sender, EventArgs e)
		{
			if (AppOptions.gameMode != AppGameMode.None && AppOptions.gameMode.Installed)
			{
				DoCheckMain();
				m_searchManager.FocusToFindText(false);
			}
		}
		/// <summary>
		/// Every recent-file entry carries its AppRecentFilesItem in Tag. An item without a Tag
		/// does nothing.
		/// </summary>
		private void mainMenuItem_File_RecentFiles_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			var item = (AppRecentFilesItem)e.ClickedItem.Tag;
			if (item != null)
			{
				DoCheckMain(recentFileItem: item);
				m_searchManager.FocusToFindText(false);
			}
		}
		private void mainMenuItem_File_ReloadCurrentFiles_Click(object sender, EventArgs e)
		{
			if (AppOptions.lastRecentFiles != null)
			{
				DoCheckMain(recentFileItem: AppOptions.lastRecentFiles);
				m_searchManager.FocusToFindText(false);
			}
		}

		private void mainMenuItem_File_ExportCsv_Click(object sender, EventArgs e)
		{
			if (m_viewTotalCount > 0)
			{
				DoExportCsv();
				m_searchManager.FocusToFindText(false);
			}
		}

		private void mainMenuItem_File_Exit_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Ticks the menu item whose Tag equals the current game mode. The exact type check and the
		/// Tag check skip separators and untagged items such as the auto-selection entry.
		/// </summary>
		private void mainMenuItem_GameMode_DropDownOpening(object sender, EventArgs e)
		{
			foreach (ToolStripItem item in mainMenuItem_GameMode.DropDown.Items)
			{
				if (item.GetType() == typeof(ToolStripMenuItem) && item.Tag != null)
				{
					((ToolStripMenuItem)item).Checked = AppOptions.gameMode == (AppGameMode)item.Tag;
				}
			}
			mainMenuItem_GameMode_AutoSelectionByPluginType.Checked = AppOptions.autoSelectionByPluginType;
		}

		/// <summary>
		/// Choosing the mode that is already selected does nothing. Otherwise the mode is stored
		/// and the tool buttons' checks follow it. The menu checks are set the next time the menu
		/// opens.
		/// </summary>
		private void mainMenuItem_GameMode_Submenu_Click(object sender, EventArgs e)
		{
			AppGameMode nextGameMode = (AppGameMode)((ToolStripMenuItem)sender).Tag;
			if (AppOptions.gameMode == nextGameMode)
			{
				return;
			}
			AppOptions.gameMode = nextGameMode;
			SwitchGameModeButtons();
		}

		private void mainMenuItem_GameMode_AutoSwitchingByPluginType_Click(object sender, EventArgs e)
		{
			AppOptions.autoSelectionByPluginType = !AppOptions.autoSelectionByPluginType;
		}

		/// <summary>
		/// Reflects the options, the log window's state, and whether a selected row can be played
		/// or something is playing.
		/// </summary>
		private void mainMenuItem_Options_DropDownOpening(object sender, EventArgs e)
		{
			mainMenuItem_Options_SearchByClipboard.Checked = AppOptions.searchByClipboard;
			mainMenuItem_Options_UseAutoComplete.Checked = AppOptions.useAutoComplete;
			mainMenuItem_Options_TopMost.Checked = AppOptions.topMost;
			mainMenuItem_Options_FitColumnsToWindow.Checked = AppOptions.fitColumnsToWindow;
			mainMenuItem_Options_ShowLogWindow.Checked = !m_logWindowManager.LogCollapsed;
			mainMenuItem_Options_StartPlayback.Enabled = IsPlayableState();
			mainMenuItem_Options_StopPlaybackSearch.Enabled = IsPlayingState();
		}
		private void mainMenuItem_Options_GeneralSettings_Click(object sender, EventArgs e)
		{
			DoSettings(OptionForm.InitialPage.General);
			m_searchManager.FocusToFindText(false);
		}
		private void mainMenuItem_Options_GameSpecificSettings_Click(object sender, EventArgs e)
		{
			DoSettings(OptionForm.InitialPage.GameSpecific);
			m_searchManager.FocusToFindText(false);
		}

		/// <summary>
		/// Each drop-down entry must be a ToolStripMenuItem whose Tag is a numeric string such as
		/// "24", or the cast or int.Parse throws. The entry equal to the current height is ticked.
		/// </summary>
		private void mainMenuItem_Options_RowsHeight_DropDownOpening(object sender, EventArgs e)
		{
			foreach (var item in mainMenuItem_Options_RowsHeight.DropDownItems)
			{
				var tsmi = (ToolStripMenuItem)item;
				int rowh = int.Parse((string)tsmi.Tag);
				tsmi.Checked = rowh == AppOptions.rowsHeight;

			}
		}
		/// <summary>
		/// A new height is applied to the list and the search is run again. The focus returns to
		/// the search box even when nothing changed.
		/// </summary>
		private void mainMenuItem_Options_RowsHeight_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			ToolStripMenuItem clickedItem = (ToolStripMenuItem)e.ClickedItem;
			if (clickedItem != null)
			{
				int rowh = int.Parse((string)clickedItem.Tag);
				if (rowh != AppOptions.rowsHeight)
				{
					AppOptions.rowsHeight = rowh;
					MainListUpdateRowsHeight();
					m_searchManager.StartSearch(true);
				}
			}
			m_searchManager.FocusToFindText(false);
		}

		private void mainMenuItem_Options_SearchByClipboard_Click(object sender, EventArgs e)
		{
			AppOptions.searchByClipboard = !AppOptions.searchByClipboard;
		}

		/// <summary>
		/// AutoCompleteMode is read back from AppOptions, which derives it from the new flag.
		/// </summary>
		private void mainMenuItem_Options_UseAutoComplete_Click(object sender, EventArgs e)
		{
			AppOptions.useAutoComplete = !AppOptions.useAutoComplete;
			toolBarItem_SearchTextBox.AutoCompleteMode = AppOptions.autoCompleteMode;
		}

		private void mainMenuItem_Options_TopMost_Click(object sender, EventArgs e)
		{
			AppOptions.topMost = !AppOptions.topMost;
			DoTopMost();
		}
		/// <summary>
		/// The current column state is saved first, so the columns are rebuilt from it under the
		/// new fitting mode.
		/// </summary>
		private void mainMenuItem_Options_FitColumnsToWindow_Click(object sender, EventArgs e)
		{
			AppOptions.fitColumnsToWindow = !AppOptions.fitColumnsToWindow;
			MainListSaveStatus();
			MainListUpdateColumns(false);
		}
		private void mainMenuItem_Options_ShowLogWindow_Click(object sender, EventArgs e)
		{
			m_logWindowManager.LogCollapsed = !m_logWindowManager.LogCollapsed;
		}
		/// <summary>
		/// Restores the default columns and clears any filter and sort on the list.
		/// </summary>
		private void mainMenuItem_Options_ResetColumns_Click(object sender, EventArgs e)
		{
			MainListResetColumnsToDefault();
			MainListResetFilterAndSort();

		}

		private void mainMenuItem_Options_StartPlayback_Click(object sender, EventArgs e)
		{
			DoStartPlayback();
		}
		private void mainMenuItem_Options_StopPlaybackSearch_Click(object sender, EventArgs e)
		{
			DoStopPlaybackSearch();
		}


		private void mainMenuItem_Help_OpenReadme_Click(object sender, EventArgs e)
		{
			DoOpenReadme();
			m_searchManager.FocusToFindText(false);
		}
		/// <summary>
		/// Modal. The focus returns to the search box after the dialog closes.
		/// </summary>
		private void mainMenuItem_Help_About_Click(object sender, EventArgs e)
		{
			var f = new AboutForm();
			f.ShowDialog(this);
			m_searchManager.FocusToFindText(false);
		}


		#endregion

		#region ToolBar



		private void toolBarItem_OpenData_Click(object sender, EventArgs e)
		{
			DoCheckMain();
			m_searchManager.FocusToFindText(false);
		}
		private void toolBarItem_OpenFile_Click(object sender, EventArgs e)
		{
			DoOpenFile();
			m_searchManager.FocusToFindText(false);
		}

		/// <summary>
		/// Does nothing until a set of files has been loaded at least once.
		/// </summary>
		private void toolBarItem_ReloadCurrentFiles_Click(object sender, EventArgs e)
		{
			if (AppOptions.lastRecentFiles != null)
			{
				DoCheckMain(recentFileItem: AppOptions.lastRecentFiles);
				m_searchManager.FocusToFindText(false);
			}
		}

		private void toolBarItem_GeneralSettings_Click(object sender, EventArgs e)
		{
			DoSettings(OptionForm.InitialPage.General);
			m_searchManager.FocusToFindText(false);
		}
		private void toolBarItem_GameSpecificSettings_Click(object sender, EventArgs e)
		{
			DoSettings(OptionForm.InitialPage.GameSpecific);
			m_searchManager.FocusToFindText(false);
		}

		private void toolBarItem_StartPlayback_Click(object sender, EventArgs e)
		{
			DoStartPlayback();
		}

		private void toolBarItem_StopPlaybackSearch_Click(object sender, EventArgs e)
		{
			DoStopPlaybackSearch();
		}

		/// <summary>
		/// Same as the menu version, but the search box gets the focus back afterwards.
		/// </summary>
		private void toolBarItem_GameMode_Click(object sender, EventArgs e)
		{
			AppGameMode nextGameMode = (AppGameMode)((ToolStripButton)sender).Tag;
			if (AppOptions.gameMode == nextGameMode)
			{
				return;
			}
			AppOptions.gameMode = nextGameMode;
			SwitchGameModeButtons();
			m_searchManager.FocusToFindText(false);
		}

		/// <summary>
		/// A left click on an unchecked button opens the drop-down below it, but only if more than
		/// 300 ms have passed since it last closed (10,000 ticks per ms × 300 = 3,000,000). A click
		/// on the button while the drop-down is open closes it through Closed and then arrives
		/// here. Without the delay it would reopen at once. Any other click closes it and resets
		/// the time, so the next click opens it.
		/// </summary>
		private void toolBarItem_PlaybackVolume_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left && !toolBarItem_PlaybackVolume.Checked)
			{
				if ((DateTime.Now.Ticks - m_lastPlaybackMenuClosedTicks) > (10000L * 300L))
				{
					toolBarItem_PlaybackVolume.Checked = true;
					playbackVolumeMenu.Show(toolBar, toolBarItem_PlaybackVolume.Bounds.Left, toolBarItem_PlaybackVolume.Bounds.Bottom);
					return;
				}
			}
			toolBarItem_PlaybackVolume.Checked = false;
			playbackVolumeMenu.Close();
			m_lastPlaybackMenuClosedTicks = 0;
		}

		/// <summary>
		/// Records when the drop-down closed, for the delay check in the MouseUp handler.
		/// </summary>
		private void playbackVolumeMenu_Closed(object sender, ToolStripDropDownClosedEventArgs e)
		{
			toolBarItem_PlaybackVolume.Checked = false;
			m_lastPlaybackMenuClosedTicks = DateTime.Now.Ticks;
		}
		#endregion
		#region StatusBar



		/// <summary>
		/// Shows the item's tip 16 px right of the cursor, with its top at minus its computed
		/// height, so the tip sits just above the status bar. A tip 50 px tall is drawn at y = -50.
		/// </summary>
		private void statusBar_ToolStripItem_MouseHover(object sender, EventArgs e)
		{
			ToolStripItem item = (ToolStripItem)sender;
			if (item != null && !string.IsNullOrEmpty(item.ToolTipText))
			{
				var cTip = m_toolTipTester.CalcToolTipHeight(item.ToolTipText);
				var pt = statusBar.PointToClient(Cursor.Position);
				toolTip1.Show(item.ToolTipText, statusBar, pt.X + 16, -cTip);
			}
		}

		private void statusBar_ToolStripItem_MouseLeave(object sender, EventArgs e)
		{
			toolTip1.Hide(statusBar);
		}
		#endregion

		/// <summary>
		/// GetAsyncKeyState sets the sign bit while the key is down, so a negative value means
		/// Pause is currently held. This is the key the cancelable busy message names.
		/// </summary>
		private bool IsCancelKeyPressed()
		{
			return GetAsyncKeyState((int)Keys.Pause) < 0;
		}
		

		private void DoTopMost()
		{
			this.TopMost = AppOptions.topMost;
		}
		/// <summary>
		/// After the wrap mode changes, the caret moves to the end and scrolls so the newest log
		/// line stays in view.
		/// </summary>
		private void DoWordWrapLog()
		{
			textLog.WordWrap = AppOptions.wordWrapLog;
			textLog.SetTabStops(2, 2, 2);
			textLog.Select(textLog.Text.Length, 0);
			textLog.ScrollToCaret();
		}

		/// <summary>
		/// Only the button of the current game mode ends up checked. Game modes without a button
		/// are skipped.
		/// </summary>
		private void SwitchGameModeButtons()
		{
			foreach (var gameMode in AppOptions.gameModeList)
			{
				if (gameMode.ToolButtonItem != null)
				{
					gameMode.ToolButtonItem.Checked = (gameMode == AppOptions.gameMode);
				}
			}
		}
		private void ShowSelectedGameMode()
		{
			LogFormat("{0} : {1}\r\n", Trns.Get("$Msg.GameMode, Game Mode"), AppOptions.gameMode.GetLongName());
		}

		/// <summary>
		/// The title is the application name and version, then " - " and the loading game mode.
		/// With a recent-file item, the status bar shows its icon, its text and its tool tip.
		/// Without one, these are cleared.
		/// </summary>
		private void ShowLoadingGameModeTitles(AppRecentFilesItem recentFileItem = null)
		{
			string ver = "Lazy Voice Finder " + AppConst.AppVersion + "";
			string acceptingGameMode = "";

			string loadingGameMode = AppOptions.loadingGameMode.ToString();

			string appTitle = ver + (acceptingGameMode.Length > 0 ? " " : "") + " - " + loadingGameMode;

			this.Text = appTitle;
			UpdateUIStatus();

			if (recentFileItem != null)
			{
				statusBarItem_LoadingFileIcon.Image = recentFileItem.GameMode.TesEnv.GetGameBitmap16();

				statusBarItem_LoadingFiles.Text = recentFileItem.ToString();
				statusBarItem_LoadingFiles.ToolTipText = recentFileItem.GetToolTipString();

				// Each plugin line reads "Index : Name". Target plugins get "* " before the name,
				// and LoadAsAny plugins add " | " with their folder and a trailing separator, or
				// the not-found text.
				var pluginNameList = new List<string>();
				foreach (var p in PluginLoadOrder.Values)
				{
					string extHint = "";

					if (p.LoadAsAny)
					{
						extHint += (" | ");
						if (!string.IsNullOrEmpty(p.FullPath))
						{
							extHint += (BxPath.AddLastDirChar(Path.GetDirectoryName(p.FullPath)));
						}
						else
						{
							extHint += (Trns.Get("$Msg.NotFound,Not found"));
						}
					}

					pluginNameList.Add(string.Format("{0} : {1}{2}{3}", p.Index, p.LoadAsTarget ? "* " : " ", p.Name, extHint));
				}

				if (pluginNameList.Count > 40)
				{
					statusBarItem_LoadingFileIcon.ToolTipText =
						string.Join("\r\n", pluginNameList.Take(20)) + "\r\n(...)\r\n" +
						string.Join("\r\n", pluginNameList.Skip(pluginNameList.Count - 20));
				}
				else if (pluginNameList.Count > 0)
				{
					statusBarItem_LoadingFileIcon.ToolTipText = string.Join("\r\n", pluginNameList);
				}
				else
				{
					statusBarItem_LoadingFileIcon.ToolTipText = "";
				}
			}
			else
			{
				statusBarItem_LoadingFiles.Text = "";
				statusBarItem_LoadingFiles.ToolTipText = "";
				statusBarItem_LoadingFileIcon.Image = null;
				statusBarItem_LoadingFileIcon.ToolTipText = "";
			}
		}


		private void ShowInitialMessage()
		{
		}


		/// <summary>
		/// The tool bar's Open Data checks the environment's IsInstalled, while the menu item
		/// checks the game mode's Installed flag.
		/// </summary>
		void UpdateUIStatus()
		{
			toolBarItem_ReloadCurrentFiles.Enabled = AppOptions.lastRecentFiles != null;
			toolBarItem_OpenData.Enabled = AppOptions.gameMode != AppGameMode.None && AppOptions.tesEnv.IsInstalled();
			mainMenuItem_File_OpenData.Enabled = AppOptions.gameMode.Installed;
			UpdateUIStatusByItemChange();
		}
		public void UpdateUIStatusByItemChange()
		{
			toolBarItem_StartPlayback.Enabled = IsPlayableState();
			toolBarItem_StopPlaybackSearch.Enabled = IsPlayingState();
		}
		public bool IsPlayableState()
		{
			var item = GetSelectedResultItem();
			return item != null && item.VoiceFileRef != null;
		}
		public bool IsPlayingState()
		{
			return m_voiceOperator != null && m_voiceOperator.IsPlaying();
		}
		/// <summary>
		/// Busy calls nest by counter. The first Begin clears the cancelable flag, and any
		/// Begin(true) sets it. After Begin(true) and Begin(false) the counter is 2 and the text is
		/// still cancelable. The flag clears when the second End brings it to 0.
		/// </summary>
		private void BeginBusyStatusMessage(bool cancelable = false)
		{
			if (UpdateStatusMessage_counter < 1)
			{
				UpdateStatusMessage_cancelable = false;
			}
			UpdateStatusMessage_counter++;
			if (cancelable)
			{
				UpdateStatusMessage_cancelable = cancelable;
			}
			UpdateStatusMessage();
		}

		/// <summary>
		/// The counter never goes below zero. When it reaches zero the cancel flag clears and the
		/// item counts return.
		/// </summary>
		private void EndBusyStatusMessage()
		{
			if (UpdateStatusMessage_counter > 0)
			{
				UpdateStatusMessage_counter--;
			}
			if (UpdateStatusMessage_counter < 1)
			{
				UpdateStatusMessage_cancelable = false;
			}
			UpdateStatusMessage();
		}
		/// <summary>
		/// While busy, shows the working text, with the Pause hint if cancelable. Otherwise it
		/// shows rows in view and total records with group separators, such as "1,234 / 56,789
		/// items". A selection of two or more rows is added. Refresh repaints at once, even while
		/// long work is under way on the UI thread.
		/// </summary>
		private void UpdateStatusMessage(int selectedRows = 0)
		{
			if (UpdateStatusMessage_counter > 0)
			{
				if (UpdateStatusMessage_cancelable)
				{
					statusBarItem_Message.Text = Trns.Get("$Msg.NowWorkingCancelable,Working (Press 'Pause' key to cancel) ...");
				}
				else
				{
					statusBarItem_Message.Text = Trns.Get("$Msg.NowWorking,Now working. Wait a minute...");
				}
			}
			else
			{
				var text = string.Format("{0:#,0} / {1:#,0} {2}", m_viewTotalCount, m_recordsTotalCount, Trns.Get("$Msg.Items,items"));
				if (selectedRows > 1)
				{
					text += string.Format(", {0:#,0} {1}", selectedRows, Trns.Get("$Msg.RowsSelected,rows selected"));
				}
				statusBarItem_Message.Text = text;
			}
			statusBar.Refresh();
		}


		/// <summary>
		/// Empties every result and master table, the plugin load order, the filter, sort and
		/// search text, and the voice operator. The reserved "Player" reference is seeded again
		/// under its GetKey key right after the reference master is cleared. First() throws if
		/// GetSysPluginNames returns no names.
		/// </summary>
		void DoClearResult()
		{
			m_checkResult.Clear();
			m_dialogResponseMaster.Clear();
			m_dialogTopicMaster.Clear();
			m_dialogInfoMaster.Clear();
			m_genericObjectMaster.Clear();
			m_genericReferenceMaster.Clear();
			if (AppOptions.tesEnv != null)
			{
				var reference = new GenericReferenceItem();
				reference.FormId = 0x00000014;
				reference.FormOwner = AppOptions.tesEnv.GetSysPluginNames().First();
				reference.Edid = "Player";
				reference.SysReserved = true;
				reference.RecordType = "";

				m_genericReferenceMaster.Add(reference.GetKey(), reference);
			}
			m_stringsMaster.Clear();
			m_voiceFileMaster.Clear();
			m_orgDataTable.Clear();

			PluginLoadOrder.Clear();

			MainListResetFilterAndSort();
			toolBarItem_SearchTextBox.Text = "";
			AppOptions.lastSearchCondition = null;

			m_voiceOperator.Cleanup();
		}



		/// <summary>
		/// When minimized or maximized, RestoreBounds keeps the normal-size rectangle, so the
		/// window reopens at its normal size. Recent files are rebuilt from the menu items' Tags in
		/// menu order. A failure while saving is shown as a warning rather than thrown, so the form
		/// still closes.
		/// </summary>
		void DoSaveSettings()
		{
			AppOptions.winState = this.WindowState;
			if (WindowState != FormWindowState.Normal)
			{
				AppOptions.winRect = this.RestoreBounds;
			}
			else
			{
				AppOptions.winRect = this.Bounds;
			}
			AppOptions.splitPos2 = splitContainer2.SplitterDistance;
			AppOptions.logWindowCollapsed = m_logWindowManager.LogCollapsed;
			AppOptions.searchBoxWidth = this.toolBarItem_SearchTextBox.CustomWidth;
			AppOptions.searchConditionHistory = m_searchManager.GetSearchConditionHistoryList();

			AppOptions.initialSearchCondition = m_searchManager.CreateSearchCondition(true);

			AppOptions.recentFiles.Clear();
			foreach (ToolStripItem item in mainMenuItem_File_RecentFiles.DropDownItems)
			{
				AppOptions.recentFiles.Add((AppRecentFilesItem)item.Tag);
			}

			try
			{
				MainListSaveStatus();
				AppOptions.Save();
			}
			catch (Exception ex)
			{
				BxMessageBox.Show(this,
					Trns.Get("$Msg.IniFileSaveError,INI file could not saved.")
							+ "\r\n" + ex.Message,
					Trns.Get("$MsgBox.Caption.Error,Error"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		/// <summary>
		/// Returns null without a grid, current cell, rows or results. The grid row's position is
		/// not used: the hidden _RecordKey cell gives the index into m_checkResult, and it is
		/// range-checked.
		/// </summary>
		private CheckResultItem GetSelectedResultItem()
		{
			if (this.dataGridView1 == null
				|| this.dataGridView1.CurrentCell == null
				|| this.dataGridView1.Rows.Count < 1
				|| this.dataGridView1.CurrentCell.RowIndex < 0
				|| m_checkResult.Count < 1)
			{
				return null;
			}

			int index = (int)this.dataGridView1.Rows[this.dataGridView1.CurrentCell.RowIndex].Cells["_RecordKey"].Value;
			if (index >= 0 && index < m_checkResult.Count)
			{
				return m_checkResult[index];
			}
			return null;
		}
	}
}
