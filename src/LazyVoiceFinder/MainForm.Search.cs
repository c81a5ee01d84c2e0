/*
 * SearchManager links the main form's search toolbar to the search run. The text box, the target
 * and mode buttons, and the Match Case, Match Word and Migemo buttons call handlers that schedule
 * a delayed search or start one at once. StartSearch builds an AppSearchCondition from the toolbar
 * and hands it to MainForm.SearchAsync. StartSearch and the timer and text handlers return early
 * while Enabled is false, and RestoreSearchCondition relies on this to refill the toolbar without
 * starting searches. Target and mode live in AppOptions and are mirrored into the split buttons,
 * whose Tag holds the current enum value. A context menu keeps the search history above a
 * separator and a Clear item; the constructor must run before Initialize.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text.RegularExpressions;


using AlbeTix.FormEx;
using AlbeTix.Misc;

namespace LazyVoiceFinder
{
	public partial class MainForm : Form
	{
		private partial class SearchManager
		{
			protected MainForm m_mainForm;
			/// <summary>
			/// The automatic-search delay timer; its Tick calls StartSearch, which stops the timer
			/// first, so a tick that starts a search does not repeat.
			/// </summary>
			protected System.Windows.Forms.Timer m_startSearchTimer;
			private ContextMenuStrip m_searchHistoryMenu;
			private ToolStripSeparator m_searchHistoryMenu_Separator;
			private ToolStripMenuItem m_searchHistoryMenu_Clear;
			/// <summary>
			/// Token source of the latest search. GetCTS replaces it and SearchCancel cancels it,
			/// both under m_ctsSearchLocker.
			/// </summary>
			private CancellationTokenSource m_ctsSearch;
			protected bool m_enabled;
			private Object m_ctsSearchLocker = new Object();
			/// <summary>
			/// DateTime ticks (100 ns each) taken when each menu last closed. They are compared
			/// with AppConst.MenuReopenDelayTicks so the click that closed a menu does not reopen
			/// it at once.
			/// </summary>
			private long m_lastSearchHistoryMenuClosedTicks;
			private long m_lastMigemoModeMenuClosedTicks;

			public bool Enabled
			{
				get
				{
					return m_enabled;
				}
				set
				{
					// Turning Enabled off stops any pending delayed search and cancels a running
					// one. The null check is needed because the constructor sets Enabled before
					// the timer exists.
					if (!value)
					{
						if (m_startSearchTimer != null)
						{
							m_startSearchTimer.Stop();
						}
						SearchCancel();
					}
					m_enabled = value;
				}
			}

			public SearchManager(MainForm mainForm)
			{
				// Starts disabled, so toolbar events raised during setup start no search until
				// Enabled is set to true.
				Enabled = false;
				m_mainForm = mainForm;
				// タイマー初期化
				m_startSearchTimer = new System.Windows.Forms.Timer();
				m_startSearchTimer.Stop();
				m_startSearchTimer.Interval = AppOptions.autoSearchStartDelay;
				// 自動検索しないテキストボックスは要らないけどFocus機能を拝借する
				m_mainForm.toolBarItem_SearchTextBox.AllowAutoSearchStart = false;
				// 検索履歴メニュー初期化
				m_searchHistoryMenu = new ContextMenuStrip();
				m_searchHistoryMenu.BackColor = SystemColors.Window;
				m_searchHistoryMenu.Name = "searchHistoryMenu";
				m_searchHistoryMenu.ShowImageMargin = true; // 画像(履歴アイコン)を表示
				m_searchHistoryMenu.ShowCheckMargin = false; // optionバージョンで利用しないチェック策は省略しておく
				m_searchHistoryMenu.ShowItemToolTips = true; // 検索条件をツールチップ表示
				// 検索履歴メニューに入れる色々
				m_searchHistoryMenu_Separator = new ToolStripSeparator();
				// The separator and the Clear item share this name, and
				// SearchHistoryMenu_ItemClicked treats any clicked item with it as Clear.
				m_searchHistoryMenu_Separator.Name = "$System";
				m_searchHistoryMenu_Clear= new ToolStripMenuItem(Trns.Get("$SearchHistoryMenu.ClearHistory,Clear Search History"));
				m_searchHistoryMenu_Clear.Name = "$System";
				m_searchHistoryMenu.Items.Add(m_searchHistoryMenu_Separator);
				m_searchHistoryMenu.Items.Add(m_searchHistoryMenu_Clear);
				// ハンドラ登録
				m_mainForm.toolBarItem_SearchTextBox.TextChanged += new EventHandler(TB_SearchTextBox_TextChanged);
				m_mainForm.toolBarItem_SearchTextBox.StartSearch += new EventHandler(TB_SearchTextBox_StartSearch);
				m_mainForm.toolBarItem_SearchTextBox.DropDown += new EventHandler(TB_SearchTextBox_DropDown);
				m_mainForm.toolBarItem_SearchTarget.DropDownItemClicked += new ToolStripItemClickedEventHandler(TB_SearchTarget_DropDownItemClicked);
				m_mainForm.toolBarItem_SearchTarget.ButtonClick += new EventHandler(TB_SearchTarget_ButtonClick);
				m_mainForm.toolBarItem_SearchMode.DropDownItemClicked += new ToolStripItemClickedEventHandler(TB_SearchMode_DropDownItemClicked);
				m_mainForm.toolBarItem_SearchMode.ButtonClick += new EventHandler(TB_SearchMode_ButtonClick);
				m_mainForm.toolBarItem_MatchCase.Click += new EventHandler(TB_MatchCase_Click);
				m_mainForm.toolBarItem_MatchWord.Click += new EventHandler(TB_MatchWord_Click);
				m_mainForm.toolBarItem_MatchMigemo.Click += new EventHandler(TB_MatchMigemo_Click);
				m_mainForm.toolBarItem_MatchMigemo.MouseUp += new MouseEventHandler(TB_MatchMigemo_MouseUp);
				// This Tag is a bool that is true while the Migemo mode menu is open from a right
				// click.
				m_mainForm.toolBarItem_MatchMigemo.Tag = false;
				m_mainForm.migemoModeMenu.ItemClicked += new ToolStripItemClickedEventHandler(MigemoModeMenu_ItemClicked);
				m_mainForm.migemoModeMenu.Closed += new ToolStripDropDownClosedEventHandler(MigemoModeMenu_Closed);
				m_searchHistoryMenu.Closed += new ToolStripDropDownClosedEventHandler(SearchHistoryMenu_Closed);
				m_searchHistoryMenu.ItemClicked += new ToolStripItemClickedEventHandler(SearchHistoryMenu_ItemClicked);
				m_startSearchTimer.Tick += new EventHandler(StartSearchTimer_Event);
			}

			public void Initialize()
			{
			// Migemoの初期化
				BxSearchEnv.MatchMigemoMinimumLength = AppOptions.migemoMatchMinimumLength;
				AppOptions.migemoObj.QueryTweaks = BxMigemoQueryTweaks.None;
				AppOptions.migemoObj.DictTweaks = AppOptions.migemoDictTweaks;
				// Migemo is readied before the target and mode are restored, because
				// ChangeSearchTarget calls UpdateUIStatus, which reads BxSearchEnv.MigemoEnabled
				// to show and enable the Migemo button.
				AppOptions.migemoObj.Initialize(BxPath.Combine("Migemo", "dict", "cp932"), BxPath.Combine("Migemo", "x86", "Migemo.dll"), BxPath.Combine("Migemo", "x64", "Migemo.dll"), false, true);
				BxSearchEnv.MigemoObj = AppOptions.migemoObj;
				if (BxSearchEnv.MigemoEnabled)
				{
					m_mainForm.toolBarItem_MatchMigemo.Visible = true;
					MainForm.LogWrite("Migemo feature ready.\r\n");
				}
			// 保存している検索対象とモードに戻す
				ChangeSearchTarget(AppOptions.searchTarget, true);
				// force is true so the button text, image, Tag and autocomplete source are filled
				// even when the saved value already equals the one in AppOptions.
				ChangeSearchMode(AppOptions.searchMode, true);
				RestoreSearchCondition(AppOptions.initialSearchCondition);
			}

			public void StartSearchTimer_Event(Object sender, EventArgs e)
			{
				// Ticks are ignored while disabled; the Enabled setter also stops the timer.
				if (!this.Enabled)
				{
					return;
				}
				StartSearch();
			}

			private void TB_SearchTextBox_TextChanged(object sender, EventArgs e)
			{
				if (!this.Enabled)
				{
					return;
				}
				// CreateSearchCondition also recolors the text box and sets its tooltip, so a bad
				// pattern shows its error while typing and schedules no search.
				if (CreateSearchCondition() != null)
				{
					ReservationDelayedSearch(AppOptions.autoSearchStartDelay);
				}
				return;
			}

			private void TB_SearchTextBox_StartSearch(object sender, EventArgs e)
			{
			// 中身が変更された状態でやられるとおかしくなるので戻しておく
				SwitchSearchTargetIfNeeded();
				StartSearch();
			}

			private void TB_SearchTarget_DropDownItemClicked(Object sender, ToolStripItemClickedEventArgs e)
			{
				ChangeSearchTarget((SearchTarget)e.ClickedItem.Tag);
				// Toolbar option changes use autoSearchStartDelay2 instead of the typing delay
				// autoSearchStartDelay.
				ReservationDelayedSearch(AppOptions.autoSearchStartDelay2);
				FocusToFindText();
			}

			private void TB_SearchMode_DropDownItemClicked(Object sender, ToolStripItemClickedEventArgs e)
			{
				ChangeSearchMode((SearchMode)e.ClickedItem.Tag);
				ReservationDelayedSearch(AppOptions.autoSearchStartDelay2);
				FocusToFindText();
			}

			private void TB_SearchTarget_ButtonClick(Object sender, EventArgs e)
			{
				// Tag holds the current target, copied from the drop-down item by
				// ChangeSearchTarget, so the next index wraps past the last enum name; with three
				// names, index 2 steps to 3 and wraps to 0.
				int idx = (int)m_mainForm.toolBarItem_SearchTarget.Tag + 1;
				if (idx >= Enum.GetNames(typeof(SearchTarget)).Length)
				{
					idx = 0;
				}
				ChangeSearchTarget((SearchTarget)idx);
				ReservationDelayedSearch(AppOptions.autoSearchStartDelay2);
				FocusToFindText();
			}

			private void TB_SearchMode_ButtonClick(Object sender, EventArgs e)
			{
				// Steps to the next mode and wraps to 0 after Exact, the last one.
				int idx = (int)m_mainForm.toolBarItem_SearchMode.Tag + 1;
				if (idx > (int)SearchMode.Exact)
				{
					idx = 0;
				}
				ChangeSearchMode((SearchMode)idx);
				ReservationDelayedSearch(AppOptions.autoSearchStartDelay2);
				FocusToFindText();
			}

			private void TB_MatchCase_Click(Object sender, EventArgs e)
			{
				ReservationDelayedSearch(AppOptions.autoSearchStartDelay2);
				FocusToFindText();
			}

			private void TB_MatchWord_Click(Object sender, EventArgs e)
			{
				ReservationDelayedSearch(AppOptions.autoSearchStartDelay2);
				FocusToFindText();
			}

			private void TB_MatchMigemo_Click(Object sender, EventArgs e)
			{
				// The Migemo on/off choice is saved per language only for the two dialogue
				// targets, keyed by the name from GetSearchTargetLangName.
				if (BxSearchEnv.MigemoEnabled)
				{
					if (AppOptions.searchTarget == SearchTarget.Dialogue1 || AppOptions.searchTarget == SearchTarget.Dialogue2)
					{
						var langName = GetSearchTargetLangName();
						AppOptions.loadingGameMode.SetMatchMigemoByLang(langName, m_mainForm.toolBarItem_MatchMigemo.Checked);
					}
				}
				ReservationDelayedSearch(AppOptions.autoSearchStartDelay2);
				FocusToFindText();
			}

			private void TB_MatchMigemo_MouseUp(Object sender, MouseEventArgs e)
			{
				// A right click opens the mode menu only when it is not already open (Tag false)
				// and did not close within MenuReopenDelayTicks. The item whose MigemoMode Tag
				// equals the language's current mode is checked.
				if (e.Button == MouseButtons.Right && !(bool)m_mainForm.toolBarItem_MatchMigemo.Tag)
				{
					if (DateTime.Now.Ticks - m_lastMigemoModeMenuClosedTicks > AppConst.MenuReopenDelayTicks)
					{
						var langName = GetSearchTargetLangName();
						var curMode = AppOptions.loadingGameMode.GetMigemoModeByLang(langName);
						foreach (ToolStripMenuItem item in m_mainForm.migemoModeMenu.Items)
						{
							item.Checked = ((MigemoMode)item.Tag == curMode);
						}
						m_mainForm.toolBarItem_MatchMigemo.Tag = true;
						var migemoButton = m_mainForm.toolBarItem_MatchMigemo;
						m_mainForm.migemoModeMenu.Show(m_mainForm.toolBar, new System.Drawing.Point(migemoButton.Bounds.Left, migemoButton.Bounds.Bottom));
						return;
					}
				}
				// Any other mouse-up, including a right click just after the menu closed, closes
				// the menu and clears the close time, so the next right click opens it again.
				m_mainForm.toolBarItem_MatchMigemo.Tag = false;
				m_mainForm.migemoModeMenu.Close();
				m_lastMigemoModeMenuClosedTicks = 0;
			}

			private void MigemoModeMenu_Closed(Object sender, ToolStripDropDownClosedEventArgs e)
			{
				m_mainForm.toolBarItem_MatchMigemo.Tag = false;
				// Close time used by the reopen check in TB_MatchMigemo_MouseUp.
				m_lastMigemoModeMenuClosedTicks = DateTime.Now.Ticks;
			}

			private void MigemoModeMenu_ItemClicked(Object sender, ToolStripItemClickedEventArgs e)
			{
				if (e.ClickedItem == null)
				{
					return;
				}
				var langName = GetSearchTargetLangName();
				// Stores the chosen mode for the target's language, then refreshes the Migemo UI
				// and schedules a search.
				AppOptions.loadingGameMode.SetMigemoModeByLang(langName, (MigemoMode)e.ClickedItem.Tag);
				UpdateMigemoUIStatus();
				ReservationDelayedSearch(AppOptions.autoSearchStartDelay2);
				FocusToFindText();
			}

			private void TB_SearchTextBox_DropDown(Object sender, EventArgs e)
			{
				bool menuShown = false;
				// The drop-down works as a toggle. If the menu is open, or closed within
				// MenuReopenDelayTicks (the closing click itself), it is closed and the close time
				// cleared instead of reopening.
				if (m_mainForm.toolBarItem_SearchTextBox.DropDownChecked || DateTime.Now.Ticks - m_lastSearchHistoryMenuClosedTicks <= AppConst.MenuReopenDelayTicks)
				{
					m_searchHistoryMenu.Close();
					m_mainForm.toolBarItem_SearchTextBox.DropDownChecked = false;
					m_lastSearchHistoryMenuClosedTicks = 0;
				}
				else if (m_searchHistoryMenu.Items.Count > 2)
				{
					// More than two items means at least one history entry besides the separator
					// and Clear; with none, no menu opens and focus returns to the text box.
					m_searchHistoryMenu_Clear.Enabled = (m_searchHistoryMenu.Items.Count > 2);
				    Rectangle workingArea = Screen.GetWorkingArea(m_mainForm);
				    var ctrlPoint = m_mainForm.toolBarItem_SearchTextBox.Control.Parent.PointToScreen(m_mainForm.toolBarItem_SearchTextBox.Control.Location);
					Point menuOffset;
					ToolStripDropDownDirection direction;
				    // The menu opens below the text box when it fits above the working area's
				    // bottom edge, or when there is less room above the box than the menu's
				    // height; otherwise it opens upward from the box's top.
				    if (ctrlPoint.Y + m_mainForm.toolBarItem_SearchTextBox.Height + m_searchHistoryMenu.Height < workingArea.Bottom || ctrlPoint.Y < m_searchHistoryMenu.Height)
					{
						menuOffset = new Point(0, m_mainForm.toolBarItem_SearchTextBox.Height);
						direction = ToolStripDropDownDirection.BelowRight;
					}
					else
					{
						menuOffset = new Point(0, 0);
						direction = ToolStripDropDownDirection.AboveRight;
					}
					// Marks the drop-down as pressed; SearchHistoryMenu_Closed clears the mark.
					m_mainForm.toolBarItem_SearchTextBox.DropDownChecked = true;
					m_searchHistoryMenu.Show(m_mainForm.toolBarItem_SearchTextBox.Control, menuOffset, direction);
					m_searchHistoryMenu.Focus();
					menuShown = true;
				}
				if (!menuShown)
				{
					FocusToFindText();
				}
			}

			private void SearchHistoryMenu_ItemClicked(Object sender, ToolStripItemClickedEventArgs e)
			{
				// Clear empties the menu and puts back only the separator and the Clear item, so
				// they stay the last two items that the history counts rely on.
				if (e.ClickedItem.Name == "$System")
				{
					m_searchHistoryMenu.Items.Clear();
					m_searchHistoryMenu.Items.Add(m_searchHistoryMenu_Separator);
					m_searchHistoryMenu.Items.Add(m_searchHistoryMenu_Clear);
				}
				else
				{
					// A history item's Tag is its AppSearchCondition. It is restored with searches
					// suppressed, then exactly one search is started here.
					var sc = (AppSearchCondition)e.ClickedItem.Tag;
					RestoreSearchCondition(sc);
					StartSearch();
				}
				FocusToFindText();
			}

			private void SearchHistoryMenu_Closed(Object sender, ToolStripDropDownClosedEventArgs e)
			{
				m_mainForm.toolBarItem_SearchTextBox.DropDownChecked = false;
				m_lastSearchHistoryMenuClosedTicks = DateTime.Now.Ticks;
				FocusToFindText();
			}

			public void SearchCancel()
			{
				lock (m_ctsSearchLocker)
				{
					// Only signals cancellation; the source stays in place until GetCTS replaces
					// it.
					if (m_ctsSearch != null)
					{
						m_ctsSearch.Cancel();
					}
				}
			}

			public CancellationTokenSource GetCTS()
			{
				lock (m_ctsSearchLocker)
				{
					// Each call disposes the previous source and creates a new one, so
					// SearchCancel reaches only the most recently issued token.
					if (m_ctsSearch != null)
					{
						m_ctsSearch.Dispose();
						m_ctsSearch = null;
					}
					m_ctsSearch = new CancellationTokenSource();
				}
				return m_ctsSearch;
			}

			public void FocusToFindText(bool forceSelect = false)
			{
				// Focus is set only when missing, and SelectAll runs only on request, so the usual
				// calls keep the caret where it was.
				if (!m_mainForm.toolBarItem_SearchTextBox.Focused)
				{
					m_mainForm.toolBarItem_SearchTextBox.Focus();
				}
				if (forceSelect)
				{
					m_mainForm.toolBarItem_SearchTextBox.SelectAll();
				}
			}

			public void ChangeSearchTarget(SearchTarget newTarget, bool force = false)
			{
				// Nothing changes unless forced or different. The drop-down items must be in enum
				// order, because both DropDownItems and autoCompArray are indexed by the target's
				// int value.
				if (force || AppOptions.searchTarget != newTarget)
				{
					AppOptions.searchTarget = newTarget;
					var dropDownItem = m_mainForm.toolBarItem_SearchTarget.DropDownItems[(int)newTarget];
					m_mainForm.toolBarItem_SearchTarget.Text = Trns.Get("$SearchTarget,Search Target") + ": " + dropDownItem.Text;
					m_mainForm.toolBarItem_SearchTarget.Image = dropDownItem.Image;
					m_mainForm.toolBarItem_SearchTarget.Tag = dropDownItem.Tag;
					m_mainForm.toolBarItem_SearchTextBox.AutoCompleteCustomSource = AppOptions.autoCompArray[(int)AppOptions.searchTarget];
					UpdateUIStatus();
				}
			}

			public void ChangeSearchMode(SearchMode newMode, bool force = false)
			{
				// Same rule as for the target: mode drop-down items must be in SearchMode order,
				// because they are indexed by the mode's int value.
				if (force || AppOptions.searchMode != newMode)
				{
					AppOptions.searchMode = newMode;
					var dropDownItem = m_mainForm.toolBarItem_SearchMode.DropDownItems[(int)newMode];
					m_mainForm.toolBarItem_SearchMode.Text = Trns.Get("$SearchMode,Search Mode") + ": " + dropDownItem.Text;
					m_mainForm.toolBarItem_SearchMode.Image = dropDownItem.Image;
					m_mainForm.toolBarItem_SearchMode.Tag = dropDownItem.Tag;
					UpdateUIStatus();
				}
			}

			/// <summary>検索開始処理。</summary>
			/// <remarks>
			/// 検索を開始する。<br />
			/// 引数の forceStartEvenSameCondition にfalseを設定さした場合、検索条件が前回の検索条件と同一なら検索を行わない。<br />
			/// </remarks>
			/// <param name='forceStartEvenSameCondition'>検索条件が前回と同一でも検索を行う場合はtrue</param>
			///
			public void StartSearch(bool forceStartEvenSameCondition = false)
			{
				// A pending delayed search and a running search are stopped before Enabled is
				// checked, so even a disabled manager stops them; a null condition (invalid
				// pattern) then ends the call.
				m_startSearchTimer.Stop();
				this.SearchCancel();
				if (!this.Enabled)
				{
					return;
				}
				var condition = CreateSearchCondition();
				if (condition == null)
				{
					return;
				}
				m_mainForm.SearchAsync(condition, forceStartEvenSameCondition);
			}

			/// <summary>検索条件(AppSearchConditionクラス)を作成する。</summary>
			/// <remarks>
			/// メイン画面の状態から、検索条件(AppSearchConditionクラス)を作成する。<br />
			/// 生成可能でない場合はnullを返す。<br />
			/// (検索対象テキストがない場合、正規表現が不正な場合...etc.)<br />
			/// 文字列検索リストからであれば、omitPatternにtrueをセットすることで、検索条件文字列を省略する。<br />
			/// </remarks>
			/// <param name="omitPattern">文字列検索リストからの場合はtrue</param>
			/// <returns>作成された検索条件のオブジェクト</returns>
			///
			public AppSearchCondition CreateSearchCondition(bool omitPattern = false)
			{
				// Target and mode come from AppOptions and the three flags from the toolbar.
				// CombinationCheck runs only after every field, MigemoMode included, is set.
				AppSearchCondition condition = new AppSearchCondition();
				condition.SearchTarget = AppOptions.searchTarget;
				condition.SearchMode = AppOptions.searchMode;
				condition.MatchCase = m_mainForm.toolBarItem_MatchCase.Checked;
				condition.MatchWord = m_mainForm.toolBarItem_MatchWord.Checked;
				condition.MatchMigemo = m_mainForm.toolBarItem_MatchMigemo.Checked;
				// omitPattern leaves Pattern unset and also skips the regex check and the text box
				// coloring below.
				if (!omitPattern)
				{
					condition.Pattern = m_mainForm.toolBarItem_SearchTextBox.Text;
				}
				var langName = GetSearchTargetLangName();
				condition.MigemoMode = AppOptions.loadingGameMode.GetMigemoModeByLang(langName);
				condition.CombinationCheck();
				if (!omitPattern)
				{
					Regex reg = null;
					try
					{
						// Building the regex validates the pattern. Success resets the back color
						// and, with Migemo on, shows the generated regex cut by SnipMiddle(200) as
						// the tooltip; any exception paints the error color, shows its message and
						// returns null.
						reg = condition.GetRegex();
						m_mainForm.toolBarItem_SearchTextBox.BackColor = SystemColors.Window;
						m_mainForm.toolBarItem_SearchTextBox.ToolTipText = condition.MatchMigemo ? reg.ToString().SnipMiddle(200) : "";
					}
					catch (Exception ex)
					{
						m_mainForm.toolBarItem_SearchTextBox.BackColor = AppFormat.Text_ErrBackColor;
						m_mainForm.toolBarItem_SearchTextBox.ToolTipText = Trns.Get("$Msg.SearchTextError,Search text error.") + " " + ex.Message.SnipMiddle(200);
						return null;
					}
				}
				return condition;
			}

			/// <summary>検索条件を復元する。</summary>
			/// <remarks>
			/// 指定された検索条件を復元する。<br />
			/// 復元中は、検索のトリガーとなるUI操作による検索が行われないようにする。<br />
			/// Enabledプロパティへの値設定を利用し、復元中はfalseになるようにして、処理を抜けるときは元に戻す。<br />
			/// </remarks>
			/// <param name="searchCondition">検索条件</param>
			///
			public void RestoreSearchCondition(AppSearchCondition searchCondition)
			{
				// The previous Enabled value is restored in finally, so an exception during the
				// restore still re-enables searching. Disabling also stops the timer and cancels a
				// running search, and the Text assignment's TextChanged returns early.
				bool enabled = this.Enabled;
				try
				{
					this.Enabled = false;
					ChangeSearchTarget(searchCondition.SearchTarget);
					ChangeSearchMode(searchCondition.SearchMode);
					m_mainForm.toolBarItem_MatchCase.Checked = searchCondition.MatchCase;
					m_mainForm.toolBarItem_MatchWord.Checked = searchCondition.MatchWord;
					m_mainForm.toolBarItem_SearchTextBox.Text = searchCondition.Pattern;
				}
				finally
				{
					this.Enabled = enabled;
				}
			}

			/// <summary>検索履歴メニューに検索条件を追加する。</summary>
			/// <remarks>
			/// 検索条件のオブジェクトを、検索履歴メニューに追加する。<br />
			/// 一致する検索条件が検索履歴メニューにすでにあれば、古い方を削除しておく。<br />
			/// 検索条件は最大数が設定されており、これを超える場合は最初の方にある履歴が削除される。<br />
			/// </remarks>
			/// <param name="searchCondition">検索条件</param>
			///
			public void AddSearchConditionHistory(AppSearchCondition searchCondition, bool reverse = false)
			{
				// 文字無しは記録不要
				if (searchCondition.Pattern.Length <= 0)
				{
					return;
				}
				// 重複確認
				string keyStr = searchCondition.GetKeyString();
				// Items are keyed by GetKeyString, so an equal condition is removed first and the
				// new entry takes its place.
				if (m_searchHistoryMenu.Items.ContainsKey(keyStr))
				{
					m_searchHistoryMenu.Items.RemoveByKey(keyStr);
				}
				// 新規追加
				var item = new ToolStripMenuItem(searchCondition.ToString(), searchCondition.GetHistoryMenuBitmap());
				item.Name = keyStr;
				item.Tag = searchCondition;
				item.ImageScaling = ToolStripItemImageScaling.None;
				item.ToolTipText = searchCondition.GetToolTipString();
				if (reverse)
				{
					// 逆順に追加するので、最古かOverならスキップ
					if (m_searchHistoryMenu.Items.Count - 2 < AppOptions.searchConditionHistoryMaxCount)
					{
						// Reverse mode appends just above the separator, so a list given
						// first-to-top keeps its order. Items.Count - 2 is the number of history
						// entries, and entries past searchConditionHistoryMaxCount are dropped.
						int insIdx = m_searchHistoryMenu.Items.IndexOf(m_searchHistoryMenu_Separator);
						m_searchHistoryMenu.Items.Insert(insIdx, item);
					}
				}
				else
				{
					m_searchHistoryMenu.Items.Insert(0, item);
					// 上限で分かれば古い方を削除
					if (m_searchHistoryMenu.Items.Count - 2 > AppOptions.searchConditionHistoryMaxCount)
					{
						// Normal mode puts the newest entry at the top. With a limit of 10 and 10
						// entries, the insert makes Count 13, and 13 - 2 = 11 > 10, so the item
						// just above the separator, the oldest, is removed.
						int separatorIndex = m_searchHistoryMenu.Items.IndexOf(m_searchHistoryMenu_Separator);
						m_searchHistoryMenu.Items.RemoveAt(separatorIndex - 1);
					}
				}
			}

			/// <summary>検索条件の履歴一覧を、検索履歴メニューに追加する。</summary>
			/// <remarks>
			/// 検索条件の履歴一覧を、検索履歴メニューに追加する。<br />
			/// 一覧は逆順で追加していく。<br />
			/// </remarks>
			/// <param name="list">検索条件履歴一覧</param>
			///
			public void SetSearchConditionHistoryList(List<AppSearchCondition> list)
			{
				// Every entry goes through reverse mode, so the first list item ends up at the top
				// and the list is cut at searchConditionHistoryMaxCount.
				foreach (var item in list)
				{
					AddSearchConditionHistory(item, true);
				}
			}

			/// <summary>検索履歴メニューから検索条件の履歴一覧を取得する。</summary>
			/// <remarks>
			/// 検索履歴メニューから検索条件の履歴一覧を取得する。<br />
			/// 順序は、検索履歴メニューの順序がそのまま反映される。<br />
			/// </remarks>
			/// <returns>検索条件履歴一覧</returns>
			///
			public List<AppSearchCondition> GetSearchConditionHistoryList()
			{
				List<AppSearchCondition> list = new List<AppSearchCondition>();
				foreach (ToolStripItem item in m_searchHistoryMenu.Items)
				{
					// Only history items carry a Tag; the separator and Clear have none, so the
					// list runs top to bottom over history entries only.
					if (item.Tag != null)
					{
						list.Add((AppSearchCondition)item.Tag);
					}
				}
				return list;
			}

			protected string GetSearchTargetLangName()
			{
				// Returns "" when no game is loaded or the target is not one of the two dialogue
				// targets.
				string langName = "";
				if (AppOptions.loadingGameMode != AppGameMode.None)
				{
					if (AppOptions.searchTarget == SearchTarget.Dialogue1)
					{
						langName = AppOptions.loadingGameMode.DialogueLangItem1.Name;
					}
					else if (AppOptions.searchTarget == SearchTarget.Dialogue2)
					{
						langName = AppOptions.loadingGameMode.DialogueLangItem2.Name;
					}
				}
				return langName;
			}

			/// <summary>UI部品の状態を確認し、使用可不可、チェック状態をセットしておく</summary>
			/// <remarks>
			/// 利用前にUI部品の状態・設定値を再確認しておき、使用可不可、チェック状態をセットする。<br />
			/// 文字列検索では、その状態に応じて、使用可不可、チェック状態を再セットしておく。<br />
			/// </remarks>
			///
			public void UpdateUIStatus()
			{
				// Match Case applies to both dialogue targets and Edid. Match Word applies only to
				// dialogue targets in modes other than Regex and Exact.
				m_mainForm.toolBarItem_MatchCase.Enabled = (AppOptions.searchTarget == SearchTarget.Dialogue1)
				                                        || (AppOptions.searchTarget == SearchTarget.Dialogue2)
				                                        || (AppOptions.searchTarget == SearchTarget.Edid);
				m_mainForm.toolBarItem_MatchWord.Enabled = (AppOptions.searchMode != SearchMode.Regex)
				                                        && (AppOptions.searchMode != SearchMode.Exact)
				                                        && (AppOptions.searchTarget == SearchTarget.Dialogue1
				                                         || AppOptions.searchTarget == SearchTarget.Dialogue2);
				m_mainForm.toolBarItem_MatchMigemo.Visible = BxSearchEnv.MigemoEnabled;
				// Migemo is enabled only when it is loaded, the mode is not Regex, the target is a
				// dialogue target and a game is loaded. Its check state comes from the
				// per-language setting.
				m_mainForm.toolBarItem_MatchMigemo.Enabled = BxSearchEnv.MigemoEnabled
				                                          && AppOptions.searchMode != SearchMode.Regex
				                                          && (AppOptions.searchTarget == SearchTarget.Dialogue1
				                                           || AppOptions.searchTarget == SearchTarget.Dialogue2)
				                                          && AppOptions.loadingGameMode != AppGameMode.None;
				m_mainForm.toolBarItem_MatchMigemo.Checked = BxSearchEnv.MigemoEnabled
				                                          && (AppOptions.searchTarget == SearchTarget.Dialogue1
				                                           || AppOptions.searchTarget == SearchTarget.Dialogue2)
				                                          && AppOptions.loadingGameMode.GetMatchMigemoByLang(GetSearchTargetLangName());
				UpdateMigemoUIStatus();
			}
		}
    }
}
