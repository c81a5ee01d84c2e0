/*
 * Shows a modal dialog where the user ticks plugins from a TesPluginList and gets the result back
 * in the three Selected* sets. Each list row is the TesPluginListItem object itself, and the
 * item's Checked flag holds the shared state: ItemCheck writes every tick change into it, and the
 * bulk buttons, the count label and OK read it from the whole PluginList, not just the visible
 * rows. Typing in the search box either rebuilds the list from matching items (narrowing) or only
 * highlights and greys rows. When a BxResFile is given, window layout and an optional per-game
 * last selection are restored in the constructor, and saved at OK and FormClosing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;

using AlbeTix.FormEx;
using AlbeTix.Misc;

namespace AlbeTix.Tes
{
	//-------------------------------------------------------------------------
	/// <summary>プラグインの選択</summary>
	public class TesFormSelectPlugins : Form
	{
		// property
		public TesPluginList PluginList { get; set; }
		/// <summary>
		/// Filled by btnOk_Click from every checked item in PluginList, including items hidden by
		/// the search filter; cleared again each time the form is shown.
		/// </summary>
		public HashSet<TesPluginListItem> SelectedPlugins { get; set; }
		/// <summary>
		/// Names and paths are compared with OrdinalIgnoreCase, so two items differing only in case
		/// yield one entry.
		/// </summary>
		public HashSet<string> SelectedPluginNames { get; set; }
		public HashSet<string> SelectedPluginPaths { get; set; }

		/// <summary>
		/// When true, double-clicking a row makes that plugin the only selection and runs the OK
		/// path.
		/// </summary>
		public bool EnableDoubleClickSelection {
			get { return _enableDoubleClickSelection; }
			set { _enableDoubleClickSelection = value; }
		}
		protected bool _enableDoubleClickSelection = false;	// ダブルクリック時に選択して完了する

		/// <summary>
		/// Also needs a BxResFile; without one the remember checkbox stays hidden and nothing is
		/// stored.
		/// </summary>
		public bool EnableRememberSelection {
			get { return _enableRememberSelection; }
			set { _enableRememberSelection = value; }
		}
		protected bool _enableRememberSelection = true;	// 「選択を記憶しておく」を許可するか

		/// <summary>
		/// Read-only after construction. True rebuilds the list from matches while typing; false
		/// keeps every row and greys the non-matching ones in DrawItem.
		/// </summary>
		public bool EnableFilterNarrowing {
			get { return _enableFilterNarrowing; }
		}
		protected bool _enableFilterNarrowing = true;
		
		// field
		protected Color _colorMasterText;			// マスタープラグインの色
		/// <summary>
		/// Used only when filter narrowing is off, for rows whose text does not contain the search
		/// string.
		/// </summary>
		protected Color _colorGrayedBack;			// 非表示項目の背景色
		protected Color _colorInfoText;			// 情報項目の色
		protected Color _colorErrText;				// エラー表示の色
		protected Color _colorDiffGameMark;		// 他のゲームのデータだった場合に表示するマークの色
		protected Color _colorLocalizedMark;		// ローカライズされているファイルだった場合に表示するマークの色

		/// <summary>
		/// Public fields read by DrawItem. The two mark strings are overwritten by DoLocalize
		/// during construction, so values set before the constructor returns do not stick.
		/// </summary>
		public bool ShowLocalizedMark = true;
		public string LocalizedMark = "[Localized]";
		public bool ShowDifferentGameMark = true;
		public string DifferentGameMark = "[Ver. Mismatch]";

		protected Font _normalFont;
		protected Font _boldFont;
		
		/// <summary>
		/// Null means no persistence: every read and write of layout or selection is guarded by a
		/// null check on this field.
		/// </summary>
		protected BxResFile _resFile;		// iniファイル
		protected string _sectionName;		// レジストリエントリのトップ
		protected string _entryPrefix;		// プレフィックス

		/// <summary>
		/// Per-game key prefix, so each game environment keeps its own remember flag and last
		/// selection under the same section.
		/// </summary>
		protected string _entryGamePrefix;	// ゲームごとの記憶に使用するプレフィックス

		
		private TesPluginList m_emptyPluginList = null;		// 検索時に使用する空のリスト

		// 絞り込みキャッシュ
		private BxFilterCache<List<TesPluginListItem>> m_filterCache;

		/// <summary>
		/// One-shot debounce: ReservationUpdateSelCount restarts it, and the Tick handler stops it
		/// and recounts once.
		/// </summary>
		private Timer m_selCountUpdateTimer;		// 選択中のプラグイン数更新を少し遅れて行う

		/// <summary>
		/// When set, UpdateFilter cancels it and clears it before rebuilding the list.
		/// </summary>
		private System.Threading.CancellationTokenSource m_cts = null;


		//---------------------------------------------------------------------
		/// <summary>コンストラクタ</summary>
		public TesFormSelectPlugins(TesPluginList pluginList,
			BxResFile resFile = null, string sectionName = null/*自動*/, bool enableDoubleClickSelection = false , bool enableRememberSelection = true , bool enableFilterNarrowing = true )
		{
			// The wait cursor covers the whole setup, including restoring a saved selection over a
			// possibly long plugin list.
			using( BxWaitCursor wc = new BxWaitCursor() ) {
				InitializeComponent();

				_enableDoubleClickSelection = enableDoubleClickSelection;
				_enableRememberSelection = enableRememberSelection;
				_enableFilterNarrowing = enableFilterNarrowing;

				// PluginList must not be null; its TesEnv is read just below and in DoLocalize.
				PluginList = pluginList;

				SelectedPlugins = new HashSet<TesPluginListItem>();
				// Result sets use case-insensitive comparison, matching how saved names are looked
				// up in DoInitForm.
				SelectedPluginPaths = new HashSet<string>( StringComparer.OrdinalIgnoreCase );
				SelectedPluginNames = new HashSet<string>( StringComparer.OrdinalIgnoreCase );

				// 空のリスト
				m_emptyPluginList = TesPluginList.Create( PluginList.TesEnv );

				// 絞り込みキャッシュ
				m_filterCache = new BxFilterCache<List<TesPluginListItem>>( 5, 1 );

				// 選択中のプラグイン数更新を少し遅れて行う
				m_selCountUpdateTimer = new Timer( components );
				// The timer is only started by ReservationUpdateSelCount; stopping it here keeps
				// it idle until the first tick change.
				m_selCountUpdateTimer.Stop();
				m_selCountUpdateTimer.Interval = 50;			// 50msec
				m_selCountUpdateTimer.Tick += new EventHandler( SelCountUpdateTimer_Tick );

				// Keys are built only when persistence is on. Example: a section name left null
				// becomes the full type name, and a TesEnv key name "A B" gives the game prefix
				// "TesFormSelectPlugins_A_B".
				if( resFile != null ) {
					_resFile = resFile;
					_sectionName = sectionName;
					if( string.IsNullOrEmpty( _sectionName ) ) { _sectionName = GetType().FullName; }
					// Uses the runtime type name, so a derived form stores its settings under its
					// own entries.
					_entryPrefix = GetType().Name;
					_entryGamePrefix = _entryPrefix + "_" + PluginList.TesEnv.GetKeyName().Replace( " ", "_" );
				}

				// DoLocalize must run before DoInitForm and before the first DrawItem, since both
				// rely on the fonts and colours set there.
				DoLocalize();
				DoInitForm();
			}
		}

		//---------------------------------------------------------------------
		// ローカライズ
		private void DoLocalize()
		{
			_normalFont = Trns.GetFont( "$AlbeTix.TesFormSelectPlugins.Font", "Segoe UI,9" );
			// The bold variant keeps the localized font's family and size; it marks master plugins
			// in the list and headings in the info pane.
			_boldFont = new Font( _normalFont.FontFamily , _normalFont.Size , _normalFont.Style | System.Drawing.FontStyle.Bold );
			Font = _normalFont;

			// The window title includes the long name of the current game environment.
			Text = Trns.GetFormat( "$AlbeTix.TesFormSelectPlugins.Title,Plugin selection : {0}" , PluginList.TesEnv.GetLongName() );
			labelSearch.Text = Trns.Get( "$AlbeTix.TesFormSelectPlugins.Search,&Search:" );
			btnSelectAll.Text = Trns.Get( "$AlbeTix.TesFormSelectPlugins.SelectAll,Select &All" );
			btnSelectNone.Text = Trns.Get( "$AlbeTix.TesFormSelectPlugins.SelectNone,Select &None" );
			btnInvertSelection.Text = Trns.Get( "$AlbeTix.TesFormSelectPlugins.InvertSelection,&Invert Selection" );
			btnSelectVanilla.Text = Trns.Get( "$AlbeTix.TesFormSelectPlugins.SelectVanilla,Select &Vanilla" );
			btnSelectMaster.Text = Trns.Get( "$AlbeTix.TesFormSelectPlugins.SelectMaster,Select &Master" );
			chkRememberSelection.Text = Trns.Get( "$AlbeTix.TesFormSelectPlugins.RememberSelection,&Remember Selection" );
			chkShowInfo.Text = Trns.Get( "$AlbeTix.TesFormSelectPlugins.ShowInfo,Show In&fo" );
			btnOk.Text = Trns.Get( "$AlbeTix.TesFormSelectPlugins.OK,OK" );
			btnCancel.Text = Trns.Get( "$AlbeTix.TesFormSelectPlugins.Cancel,Cancel" );

			// Each colour has a separate default argument used by Trns.GetColor.
			_colorMasterText = Trns.GetColor( "$AlbeTix.TesFormSelectPlugins.MasterTextColor", "#0000FF" );
			_colorGrayedBack = Trns.GetColor( "$AlbeTix.TesFormSelectPlugins.GrayedBackColor", "_Control" );
			_colorInfoText = Trns.GetColor( "$AlbeTix.TesFormSelectPlugins.InfoTextColor", "#0000D0" );
			_colorErrText = Trns.GetColor( "$AlbeTix.TesFormSelectPlugins.ErrorTextColor", "#D00000" );
			_colorLocalizedMark = Trns.GetColor( "$AlbeTix.TesFormSelectPlugins.LocalizedMarkColor", "#00D000" );
			_colorDiffGameMark = Trns.GetColor( "$AlbeTix.TesFormSelectPlugins.DiffGameMarkColor", "#D00000" );

			LocalizedMark = Trns.Get( "$AlbeTix.TesFormSelectPlugins.LocalizedMark,[Localized]" );

			// These replace the field initializers, so DrawItem shows the localized mark texts.
			DifferentGameMark = Trns.Get( "$AlbeTix.TesFormSelectPlugins.DifferentGameMark,[Ver. Mismatch]" );
		}

		//---------------------------------------------------------------------
		/// <summary>フォームの初期化</summary>
		private void DoInitForm()
		{
			// ダブルバッファ
			this.SetDoubleBuffering( true );
			checkedListPlugins.SetDoubleBuffering( true );
			richPluginInfo.SetDoubleBuffering( true );
			richPluginInfo.LanguageOption = RichTextBoxLanguageOptions.UIFonts;	// 日本語の表示改善

			// 一応見えなくしておく
			chkRememberSelection.Visible = false;

			// Layout values are clamped to the designer's minimums. Example: a stored width of 300
			// becomes 430 from MinimumSize, and a stored split of 100 becomes 260 from
			// Panel1MinSize.
			if( _resFile != null ) {
				// プロファイルから値を得る
				int width = Math.Max( _resFile.GetInt( _sectionName , _entryPrefix + "_WinWidth" , 450 ) , this.MinimumSize.Width );
				int height =  Math.Max( _resFile.GetInt( _sectionName , _entryPrefix + "_WinHeight" , 500 ) , this.MinimumSize.Height );
				int splitpos = Math.Max( _resFile.GetInt( _sectionName , _entryPrefix + "_SplitPos" , 295 ) , splitContainer1.Panel1MinSize );
				bool showinfo = _resFile.GetBool( _sectionName , _entryPrefix + "_ShowInfo" , true );

				Size = new Size( width , height );
				splitContainer1.SplitterDistance = splitpos;
				chkShowInfo.Checked = showinfo;

				// ゲームごとの選択状態を記憶する機能
				if( EnableRememberSelection ) {
					// 前の選択状態を復元(記憶する指定だった場合)
					chkRememberSelection.Visible = true;	// このチェックボックスは復元する設定に依存するので手動で反映しておく。
					// The remember flag is stored per game, so turning it on for one environment
					// does not restore selections for another.
					bool remember = _resFile.GetBool( _sectionName , _entryGamePrefix + "_RememberSelection" , false );
					chkRememberSelection.Checked = remember;
					if( remember ) {
						List<string> selectedPlugins = _resFile.GetStringList( _sectionName , _entryGamePrefix+"_LastSelection" , null );
						if( selectedPlugins != null && selectedPlugins.Count > 0 ) {
							// 高速化してみる(大文字小文字無視)
							HashSet<string> hashSelectedPlugins = new HashSet<string>( selectedPlugins.Where( (item) => { return (item.Trim().Length > 0); } ).Select( (item) => { return item.Trim(); } ) , StringComparer.OrdinalIgnoreCase );
							foreach( TesPluginListItem pluginInfo in PluginList.Items ) {
								// Every item's Checked is overwritten, so items absent from the
								// stored list end up unchecked whatever state they had on entry.
								pluginInfo.Checked = hashSelectedPlugins.Contains( pluginInfo.PluginName );
							}
						}
					}
				}
			}

			// オーナードローイベント
			checkedListPlugins.DrawItem += new DrawItemEventHandler( checkedListPlugins_DrawItem );
		}

		//---------------------------------------------------------------------
		/// <summary>
		///	選択数を更新
		/// </summary>
		private void UpdateSelCount()
		{
			// 下準備...
			var query_sel = from row in PluginList.Items.AsParallel().AsOrdered()
								 where row.Checked
								 select row.PluginName;
			// The query is deferred and runs again for each of Count, Take, Skip and Join below;
			// AsOrdered keeps the results in PluginList order so the tooltip lists the first and
			// last names in list order.
			int co_sel = query_sel.Count();
			int co_list = checkedListPlugins.Items.Count;
			int co_max = PluginList.Items.Count;

			labelSelCount.Text = co_sel.ToString() + " / " + co_max.ToString();

			// ツールとっぷ
			string tooltip = "";
			// Long selections are shortened. Example: with 50 checked, the tooltip shows names 1
			// to 20, a "(...)" line, then Skip(30) gives names 31 to 50.
			if( co_sel > 40 ) {
				tooltip =  string.Join( "\r\n" , query_sel.Take(20) ) +	"\r\n(...)\r\n" + string.Join( "\r\n" , query_sel.Skip(co_sel-20) );
			} else if( co_sel > 0 ) {
				tooltip = string.Join( "\r\n" , query_sel );
			}
			toolTip1.SetToolTip( labelSelCount , tooltip );

			// ボタンの有効/無効(disable)操作
			btnOk.Enabled = (co_sel > 0);
			btnSelectMaster.Enabled = (co_sel > 0);
			btnSelectAll.Enabled = (co_list > 0);
			btnSelectNone.Enabled = (co_list > 0);
			btnInvertSelection.Enabled = (co_list > 0);
			btnSelectVanilla.Enabled = (co_max > 0);
		}

		//---------------------------------------------------------------------
		/// <summary>選択数更新の予約</summary>
		private void ReservationUpdateSelCount()
		{
			// Stop then Start restarts the 50 ms interval, so a burst of ItemCheck events (e.g.
			// Select All over hundreds of rows) produces one recount 50 ms after the last change.
			if( m_selCountUpdateTimer != null ) {
				m_selCountUpdateTimer.Stop();
				m_selCountUpdateTimer.Start();
			}
		}

		//---------------------------------------------------------------------
		/// <summary>選択数の遅延更新</summary>
		private void SelCountUpdateTimer_Tick( object sender , EventArgs e )
		{
			// Stopping first makes the timer fire once per reservation.
			m_selCountUpdateTimer.Stop();
			UpdateSelCount();
		}

		//---------------------------------------------------------------------
		/// <summary>リストの更新</summary>
		private void UpdateFilter( bool textChange = false )
		{
			// 非同期処理があればキャンセル
			if( m_cts != null ) {
				// Cancelling here means any pending work started earlier does not run against the
				// list about to be rebuilt.
				m_cts.Cancel();
				m_cts = null;
			}

			// While typing, the lighter AppStarting cursor is used instead of the full wait
			// cursor.
			using( BxWaitCursor wc = (textChange ? new BxWaitCursor(Cursors.AppStarting) : new BxWaitCursor()) ) {
				try {
					checkedListPlugins.BeginUpdate();
					// The list is rebuilt from scratch; check states come from each item's
					// Checked, so ticks survive filtering.
					checkedListPlugins.Items.Clear();

					// With narrowing on but an empty search box, the else branch shows every
					// plugin.
					if( EnableFilterNarrowing && textSearch.TextLength > 0 ) {
						// キャッシュ検索
						bool complete = false;
						// Whatever the cache returns is filtered again below by the full search
						// text, so a cached list only needs to contain all matches; on a miss
						// (null) the whole PluginList is searched.
						var rows_0 = m_filterCache.Find( textSearch.Text , out complete );
						if( rows_0 == null ) { rows_0 = PluginList.Items; }

						// フィルタリング
						var rows = from r in rows_0.AsParallel().AsOrdered()
									where ( r.PluginName.IndexOf( textSearch.Text , StringComparison.OrdinalIgnoreCase ) >= 0 )
									select r;

						// Materialises the parallel query once, keeping PluginList order because
						// of AsOrdered.
						List<TesPluginListItem> rows_list = rows.ToList();
						
						// リストアクセスをリストにキャッシュ(↑は遅延実行されているので foreach の中でリスト操作くり返しになり遅い、事前にキャッシュしておく)
						List<TesPluginListItem> filterItems = new List<TesPluginListItem>();
						foreach( var r in rows_list ) {
							filterItems.Add( r );
							checkedListPlugins.Items.Add( r , r.Checked );
						}
						// キャッシュで得られなかったケースならキャッシュに登録
						if( ! complete ) { m_filterCache.Add( textSearch.Text , filterItems ); }
						
					} else {
						// Adding each item with its Checked value raises no ItemCheck, so the
						// model is not touched while filling.
						foreach( TesPluginListItem plugin in PluginList.Items ) {
							checkedListPlugins.Items.Add( plugin , plugin.Checked );
						}
					}

				} finally {
					// In finally so list painting resumes even if filling throws.
					checkedListPlugins.EndUpdate();
				}
			}
		}

		//---------------------------------------------------------------------
		/// <summary>フォームが閉じられた際に行う後処理</summary>
		private void Cleanup()
		{
			// Called before Close on both OK and Cancel, dropping cached result lists and list
			// rows.
			m_filterCache.Clear();
			checkedListPlugins.Items.Clear();
		}

		//---------------------------------------------------------------------
		/// <summary>フォームがロードされたときのコールバック</summary>
		private void TesFormSelectPlugins_Load(object sender, EventArgs e)
		{
		}

		//---------------------------------------------------------------------
		/// <summary>フォームが表示開始時のコールバック</summary>
		private void TesFormSelectPlugins_Shown(object sender, EventArgs e)
		{
			// Clears results of an earlier showing, so a cancelled reopen does not return stale
			// selections.
			SelectedPlugins.Clear();
			SelectedPluginPaths.Clear();
			SelectedPluginNames.Clear();

			// リストの展開 & 選択数の計算と反映
			textSearch.Text = null;
			// Explicit rebuild and recount, since setting the text may raise no TextChanged when
			// the box is already empty.
			UpdateFilter();
			UpdateSelCount();

			// 最初の項目を選択
			if( checkedListPlugins.Items.Count > 0 ) {
				// Selecting the first row also fills the info pane through SelectedIndexChanged.
				checkedListPlugins.SetSelected( 0 , true );
			}

			// 絞り込み窓へフォーカスを移動
			textSearch.Focus();
		}


		//---------------------------------------------------------------------
		/// <summary>フォームが閉じられ開始時のコールバック</summary>
		private void TesFormSelectPlugins_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Layout is saved on every close, including Cancel and the window's close box; the
			// selection list itself is written only in btnOk_Click.
			if( _resFile != null ) {
				// レジストリへ保存する
				_resFile.Write( _sectionName , _entryPrefix + "_WinWidth" , this.Size.Width );
				_resFile.Write( _sectionName , _entryPrefix + "_WinHeight" , this.Size.Height );
				_resFile.Write( _sectionName , _entryPrefix + "_SplitPos" , splitContainer1.SplitterDistance );
				_resFile.Write( _sectionName , _entryPrefix + "_ShowInfo" , chkShowInfo.Checked );

				// ゲームごとの選択状態を記憶する機能
				if( EnableRememberSelection ) {
					// 選択情報を保存しておく(するしないはチェックボックスの設定に依存)
					_resFile.Write( _sectionName , _entryGamePrefix+"_RememberSelection" , chkRememberSelection.Checked );
				}
			}
		}

		//---------------------------------------------------------------------
		/// <summary>選択 - 全て選択</summary>
		private void btnSelectAll_Click(object sender, EventArgs e)
		{
			using( BxWaitCursor wc = new BxWaitCursor() ) {
				try {
					checkedListPlugins.BeginUpdate();
					// Each SetItemChecked raises ItemCheck, which updates the item's Checked and
					// reserves a recount; only rows currently in the list are affected.
					for( int i = 0 ; i < checkedListPlugins.Items.Count ; i++ ) {
						checkedListPlugins.SetItemChecked( i , true ); 
					}
				} finally {
					checkedListPlugins.EndUpdate();
					// Recounts right away in finally so buttons and label reflect the change
					// without waiting for the timer.
					UpdateSelCount();
				}
			}
		}

		//---------------------------------------------------------------------
		/// <summary>選択 - 全て選択解除</summary>
		private void btnSelectNone_Click(object sender, EventArgs e)
		{
			using( BxWaitCursor wc = new BxWaitCursor() ) {
				try {
					checkedListPlugins.BeginUpdate();
					for( int i = 0 ; i < checkedListPlugins.Items.Count ; i++ ) {
						checkedListPlugins.SetItemChecked( i , false ); 
					}
				} finally {
					checkedListPlugins.EndUpdate();
					UpdateSelCount();
				}
			}
		}

		//---------------------------------------------------------------------
		/// <summary>選択 - 選択反転</summary>
		private void btnInvertSelection_Click(object sender, EventArgs e)
		{
			using( BxWaitCursor wc = new BxWaitCursor() ) {
				try {
					checkedListPlugins.BeginUpdate();
					for( int i = 0 ; i < checkedListPlugins.Items.Count ; i++ ) {
						// Flips only visible rows; plugins hidden by the filter keep their state.
						bool check = checkedListPlugins.GetItemChecked(i);
						checkedListPlugins.SetItemChecked( i , ! check ); 
					}
				} finally {
					checkedListPlugins.EndUpdate();
					UpdateSelCount();
				}
			}
		}

		//---------------------------------------------------------------------
		/// <summary>選択 - バニラ(snf同梱分 + DLC分)を選択</summary>
		private void btnSelectVanilla_Click(object sender, EventArgs e)
		{
			using( BxWaitCursor wc = new BxWaitCursor() ) {
				try {
					checkedListPlugins.BeginUpdate();
					
					// 公式プラグインを得る
					HashSet<string> sysPlugins = PluginList.TesEnv.GetSysDlcPluginNames();

					// 選択状態更新
					var query_sel =
						from row in PluginList.Items.AsParallel()
						where ( (! row.Checked) && sysPlugins.Contains(row.PluginName) )
						select row ;
					// Checks in the model every not-yet-checked official plugin, including ones
					// hidden by the current filter; ForAll runs in parallel and each row is
					// written once.
					query_sel.ForAll( (row) => { row.Checked = true; } );

					// 画面反映
					foreach( string item in sysPlugins ) {
						// FindStringExact searches only the rows now shown, so this step updates
						// the on-screen checks; hidden rows were already set in the model above.
						int index = checkedListPlugins.FindStringExact( item );
						if( index >= 0 ) { checkedListPlugins.SetItemChecked( index , true ); }
					}

				} finally {
					checkedListPlugins.EndUpdate();
					UpdateSelCount();
				}
			}
		}

		//---------------------------------------------------------------------
		/// <summary>選択 - 選択されているmasterプラグインを選択</summary>
		private void btnSelectMaster_Click(object sender, EventArgs e)
		{
			using( BxWaitCursor wc = new BxWaitCursor() ) {
				try {
					checkedListPlugins.BeginUpdate();

					// 選択されているプラグインのマスターリストを作る
					var queryNames = from row in PluginList.Items.AsParallel() where row.Checked select row.MasterNames;
					HashSet<string> masterList = new HashSet<string>( StringComparer.OrdinalIgnoreCase );
					foreach( HashSet<string> names in queryNames ) {
						masterList.UnionWith( names );
					}
					
					// masterプラグインに含まれているものを選択
					var query_sel =
						from row in PluginList.Items.AsParallel()
						where ( (! row.Checked) && masterList.Contains(row.PluginName) )
						select row ;
					query_sel.ForAll( (row) => { row.Checked = true; } );

					// 画面反映
					foreach( string item in masterList ) {
						int index = checkedListPlugins.FindStringExact( item );
						if( index >= 0 ) { checkedListPlugins.SetItemChecked( index , true ); }
					}

				} finally {
					checkedListPlugins.EndUpdate();
					UpdateSelCount();
				}
			}
		}
		
		//---------------------------------------------------------------------
		// 「情報を表示する」チェックボックス
		private void chkShowInfo_CheckedChanged( object sender , EventArgs e )
		{
			// Hides or shows the lower info pane; the splitter distance is kept for when it
			// reappears.
			splitContainer1.Panel2Collapsed = ! chkShowInfo.Checked;
		}

		//---------------------------------------------------------------------
		// チェック状態の変更をプラグイン情報へ反映
		private void checkedListPlugins_ItemCheck( object sender , ItemCheckEventArgs e )
		{
			// NewValue is the state the row is about to get; copying it into the item keeps the
			// model in step with the list.
			if( e.Index >= 0 ) {
				((TesPluginListItem)(checkedListPlugins.Items[e.Index])).Checked = ( e.NewValue == CheckState.Checked );
			}
			ReservationUpdateSelCount();
		}
		
		//---------------------------------------------------------------------
		// 情報画面を表示
		private void checkedListPlugins_SelectedIndexChanged( object sender , EventArgs e )
		{
			// Skips work while the list is hidden.
			if( ! this.checkedListPlugins.Visible ) { return; }	// 非表示中の処理は無し
			if( checkedListPlugins.SelectedIndex < 0 ) { return; }
			TesPluginListItem item = (TesPluginListItem)(checkedListPlugins.Items[checkedListPlugins.SelectedIndex]);

			// Repaints all rows so DrawItem recolours the masters of the newly selected plugin.
			this.checkedListPlugins.Invalidate();
			ShowPluginInfo( item );
		}

		// プラグイン情報を表示
		private void ShowPluginInfo( TesPluginListItem item )
		{
			// The info pane is rebuilt from empty for each selected plugin.
			richPluginInfo.BeginUpdate();
			richPluginInfo.Clear();
			AddPluginInfoLine( Trns.Get( "$AlbeTix.TesFormSelectPlugins.InfoPluginName,Plugin Name:" ) , item.PluginName );
			// A single space passes the empty check in AddPluginInfoLine so the heading is
			// written; the game name is then appended in the error colour when the item is for a
			// different game.
			AddPluginInfoLine( Trns.Get( "$AlbeTix.TesFormSelectPlugins.InfoGameType,Game Type:" ) , " " );
			richPluginInfo.Select( richPluginInfo.TextLength , 0 );
			richPluginInfo.SelectionColor = ( item.ForDifferentGame ?  _colorErrText : SystemColors.ControlText );
			richPluginInfo.AppendText( item.GameName );
			AddPluginInfoLine( Trns.Get( "$AlbeTix.TesFormSelectPlugins.InfoHeaderFormVersion,Header Version/Form Version:" ) , item.FileVersion.ToString() + " / " + item.FormVersion.ToString() );
			List<string> badges = new List<string>();
			if( item.MasterFlag ) { badges.Add( Trns.Get( "$AlbeTix.TesFormSelectPlugins.InfoFlagMaster,Master" ) ); }
			if( item.LightMasterFlag ) { badges.Add( Trns.Get( "$AlbeTix.TesFormSelectPlugins.InfoFlagLightMaster,Light Master" ) ); }
			if( item.CreationClubContent ) { badges.Add( Trns.Get( "$AlbeTix.TesFormSelectPlugins.InfoFlagCreationClub,Creation Club" ) ); }
			if( item.Localized ) { badges.Add( Trns.Get( "$AlbeTix.TesFormSelectPlugins.InfoFlagLocalized,Localized" ) ); }
			AddPluginInfoLine( Trns.Get( "$AlbeTix.TesFormSelectPlugins.InfoFlags,Flags:" ) , string.Join( ", " , badges ) );
			AddPluginInfoLine( Trns.Get( "$AlbeTix.TesFormSelectPlugins.InfoMasters,Masters:" ) , string.Join( ", " , item.MasterNames ) );
			AddPluginInfoLine( Trns.Get( "$AlbeTix.TesFormSelectPlugins.InfoAuthor,Author:" ) , item.Author );
			AddPluginInfoLine( Trns.Get( "$AlbeTix.TesFormSelectPlugins.InfoDescription,Description:" ) , item.Description );
			richPluginInfo.EndUpdate();
			richPluginInfo.Invalidate();
		}

		// 情報行の追加
		private void AddPluginInfoLine( string header , string value , bool preLineFeed = true )
		{
			// Lines with an empty value are left out entirely, e.g. a plugin with no author shows
			// no "Author:" line.
			if( string.IsNullOrEmpty(header) || string.IsNullOrEmpty(value) ) { return; }
			// A newline goes before every line except the first, so the pane has no leading blank
			// line.
			if( preLineFeed && richPluginInfo.TextLength > 0 ) { richPluginInfo.AppendText( "\n" ); }
			
			// Flattens values to one line. Example: "a\r\nb\tc" becomes "a b c".
			value = value.Replace( "\r\n" , "\n" ).Replace( "\t" , " " ).Replace( "\n" , " " );
			
			// 見出し
			richPluginInfo.Select( richPluginInfo.TextLength , 0 );
			richPluginInfo.SelectionFont = _boldFont;
			richPluginInfo.SelectionColor = _colorInfoText;
			richPluginInfo.AppendText( header + " " );

			// 本文
			richPluginInfo.Select( richPluginInfo.TextLength , 0 );
			richPluginInfo.SelectionFont = _normalFont;
			richPluginInfo.SelectionColor = SystemColors.ControlText;
			richPluginInfo.AppendText( value );
		}


		//---------------------------------------------------------------------
		// リストボックスのダブルクリック時に クリックした項目のみを選択して完了とする
		private void checkedListPlugins_DoubleClick(object sender, EventArgs e)
		{
			// Off by default; the caller turns it on through the constructor or property.
			if( ! EnableDoubleClickSelection ) { return; }		// ダブルクリックでの選択完了は使用しないフラグが有効なら
			
			// マウスクリック位置のアイテムを選択して完了とする
			if( checkedListPlugins.SelectedIndex < 0 ) { return; }
			// Unticks every row before the clicked one is ticked, so the double-clicked plugin
			// becomes the only choice. btnSelectNone_Click only unticks rows shown in the list, so
			// plugins hidden by the filter are unticked here as well.
			btnSelectNone_Click( null , null );
			foreach( TesPluginListItem plugin in PluginList.Items ) { plugin.Checked = false; }
			((TesPluginListItem)(checkedListPlugins.Items[checkedListPlugins.SelectedIndex])).Checked = true;
			// Recounts at once instead of via the timer, then hands over to the OK path, which
			// collects the one checked item, stores it and closes.
			UpdateSelCount();

			// synthetic onClick!
			btnOk_Click( sender , e );
		}

		//---------------------------------------------------------------------
		/// <summary>オーナードローイベント(チェック欄に色を付ける)</summary>
		private void checkedListPlugins_DrawItem( object sender , DrawItemEventArgs e )
		{
			// Guards against the -1 index the list box can pass when it has no rows.
			if( e.Index < 0 || checkedListPlugins.Items.Count == 0 ) { return; }

			// 描画に必要な各変数を算出しておく
			Size sz = CheckBoxRenderer.GetGlyphSize( e.Graphics , System.Windows.Forms.VisualStyles.CheckBoxState.MixedNormal );
			// Centres the glyph vertically in the row; the same value is used as the left offset
			// of the check box.
			int y_margin = (e.Bounds.Height - sz.Width) / 2;
			bool Checked = checkedListPlugins.GetItemChecked( e.Index );
			
			bool isFiltered = false;	// フィルタから除外されている状態か
			TesPluginListItem item = (TesPluginListItem)(checkedListPlugins.Items[e.Index]);
			// Greying applies only when narrowing is off, because with narrowing on every shown
			// row already matches.
			if( (! EnableFilterNarrowing) && textSearch.Text.Length > 0 && (item.ToString().IndexOf( textSearch.Text , StringComparison.OrdinalIgnoreCase ) < 0) ) { isFiltered = true; }	// 絞り込みをしない検索の場合は非表示色を付ける
			
			// True when this row is one of the masters of the currently selected plugin; such rows
			// get the master text colour.
			bool isMaster = (checkedListPlugins.SelectedIndex >= 0 ? ((TesPluginListItem)(checkedListPlugins.Items[checkedListPlugins.SelectedIndex])).MasterNames.Contains( item.ToString() ) : false );

			bool isSelect = ( e.State & DrawItemState.Selected ) == DrawItemState.Selected;



			// ■背景を描画

			if( isFiltered && ! isSelect ) {
				// フィルタから除外されているアイテム = 灰色系背景
				using( Brush b = new SolidBrush( _colorGrayedBack ) ) {
					e.Graphics.FillRectangle( b , e.Bounds );
				}
			} else if( Checked && ! isSelect ) {
				// Checkedのとき背景色を薄い黄色に
				using( Brush b = new SolidBrush( Color.LightYellow ) ) {
					e.Graphics.FillRectangle( b , e.Bounds );
				}
			} else {
				// 未チェックなら通常の背景描画
				e.DrawBackground();
				e.DrawFocusRectangle();
			}

			// ■チェック欄を描画

			if( Application.RenderWithVisualStyles ) {
				// 通常描画
				CheckBoxRenderer.DrawCheckBox( e.Graphics , new Point( y_margin , e.Bounds.Top + y_margin ) , ( (Checked) ? System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal : System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal ) );
			} else {
				// クラシックスタイル描画
				ControlPaint.DrawCheckBox( e.Graphics , new Rectangle( y_margin , e.Bounds.Top + y_margin , sz.Width , sz.Height ) , ( (Checked) ? ButtonState.Checked : ButtonState.Normal ) );
			}

			// ■テキストを描画

			// 左端位置をX軸に加算しておく
			Point ptText = new Point( e.Bounds.Height , e.Bounds.Top );
			TextFormatFlags tff = TextFormatFlags.NoPrefix;

			// プラグイン名
			Font font = e.Font;
			// Plugins with the master flag are drawn bold.
			if( item.MasterFlag ) { font = _boldFont; }
			TextRenderer.DrawText( e.Graphics , item.ToString() , font , ptText , ( isMaster ? _colorMasterText : e.ForeColor ) , tff );

			// チェック欄の幅を減算しておく
			int wd = e.Bounds.Width - e.Bounds.Height;
			Size ztSize = new Size( wd , e.Bounds.Height );

			// プラグイン名の幅を測る
			Size szRet = TextRenderer.MeasureText( e.Graphics , item.ToString() , font , ztSize , tff );
			Point ptMark = new Point( ptText.X , ptText.Y );
			// Marks are placed right after the measured name, each one pushed further right by its
			// own measured width.
			ptMark.Offset( szRet.Width , 0 );
			
			// ローカライズされているらしきプラグイン名か
			if( item.Localized && ShowLocalizedMark && LocalizedMark.Length > 0 ) {
				// [Localized] 押し出す
				TextRenderer.DrawText( e.Graphics , LocalizedMark , e.Font , ptMark , ( isSelect ? e.ForeColor : _colorLocalizedMark ) , tff );
				szRet = TextRenderer.MeasureText( e.Graphics , LocalizedMark , e.Font , ztSize , tff );
				ptMark.Offset( szRet.Width , 0 );
			}

			// 該当Gameに対応していないデータか
			if( item.ForDifferentGame && ShowDifferentGameMark && DifferentGameMark.Length > 0 ) {
				// [Ver. Mismatch] 押し出す
				TextRenderer.DrawText( e.Graphics , DifferentGameMark , e.Font , ptMark , ( isSelect ? e.ForeColor : _colorDiffGameMark ) , tff );
				szRet = TextRenderer.MeasureText( e.Graphics , DifferentGameMark , e.Font , ztSize , tff );
				ptMark.Offset( szRet.Width , 0 );
			}
		}

		//---------------------------------------------------------------------
		/// <summary>絞り込み文字列変更時</summary>
		private void textSearch_TextChanged(object sender, EventArgs e)
		{
			// With narrowing on, the list is rebuilt, counted and its first match selected.
			if( EnableFilterNarrowing ) {
				UpdateFilter(true);
				UpdateSelCount();
				if( checkedListPlugins.Items.Count > 0 ) { checkedListPlugins.SetSelected( 0 , true ); }
			} else {
				// Without narrowing, rows stay and only repaint so DrawItem can grey non-matches;
				// the first matching row is then selected.
				checkedListPlugins.Invalidate();	// 文字色を反転表示させているので再描画

				// 条件に合致するアイテムのインデックス
				if( textSearch.TextLength > 0 ) {
					for( int i = 0 ; i < checkedListPlugins.Items.Count ; i++ ) {
						if( checkedListPlugins.Items[i].ToString().IndexOf( textSearch.Text , StringComparison.OrdinalIgnoreCase ) >= 0 ) {
							checkedListPlugins.SelectedIndex = i;
							break;	// 最初に見つかったアイテムを選択状態にする
						}
					}
				}
			}
		}

		//---------------------------------------------------------------------
		/// <summary>OKボタン</summary>
		private void btnOk_Click(object sender, EventArgs e)
		{
			SelectedPlugins.Clear();
			SelectedPluginPaths.Clear();
			SelectedPluginNames.Clear();
			// Reads from PluginList rather than the visible rows, so checked plugins hidden by the
			// filter are included.
			foreach( TesPluginListItem item in PluginList.Items ) {
				if( item.Checked ) {
					SelectedPlugins.Add( item );
					SelectedPluginPaths.Add( item.PluginPath );
					SelectedPluginNames.Add( item.PluginName );
				}
			}

			// １件以上選択されている時に限り,Okボタンが操作可能となっている
			if( SelectedPlugins.Count == 0 ) { return; }

			// プロファイルへの保存
			if( _resFile != null ) {
				// ゲームごとの選択状態を記憶する機能
				if( EnableRememberSelection ) {
					// プラグインリストの配置順序で記録してしまう
					_resFile.WriteStringList( _sectionName , _entryGamePrefix+"_LastSelection" , (chkRememberSelection.Checked ? SelectedPluginNames.ToList() : null) );
				}
			}

			// Setting DialogResult before Close is what ShowDialog returns to the caller.
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
			Cleanup();
			Close();
		}

		//---------------------------------------------------------------------
		/// <summary>cancel!</summary>
		private void btnCancel_Click( object sender, EventArgs e )
		{
			// The designer also sets Cancel on this button, and the form's CancelButton routes Esc
			// here.
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			Cleanup();
			Close();
		}

		#region Windows フォーム デザイナで生成されたコード

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
		protected override void Dispose( bool disposing )
		{
			// The components container also holds the selection-count timer and the tooltip, so
			// both are disposed with the form.
			if( disposing && ( components != null ) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.labelSelCount = new System.Windows.Forms.Label();
			this.chkRememberSelection = new System.Windows.Forms.CheckBox();
			this.btnSelectMaster = new System.Windows.Forms.Button();
			this.btnSelectVanilla = new System.Windows.Forms.Button();
			this.checkedListPlugins = new AlbeTix.FormEx.BxCheckedListBoxEx();
			this.textSearch = new AlbeTix.FormEx.BxSearchTextBox();
			this.labelSearch = new System.Windows.Forms.Label();
			this.btnInvertSelection = new System.Windows.Forms.Button();
			this.btnSelectNone = new System.Windows.Forms.Button();
			this.btnSelectAll = new System.Windows.Forms.Button();
			this.richPluginInfo = new AlbeTix.FormEx.RichTextBoxEx();
			this.chkShowInfo = new System.Windows.Forms.CheckBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip( this.components );
			( (System.ComponentModel.ISupportInitialize)( this.splitContainer1 ) ).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point( 323 , 518 );
			this.btnCancel.Margin = new System.Windows.Forms.Padding( 3 , 4 , 3 , 4 );
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size( 103 , 29 );
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler( this.btnCancel_Click );
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.btnOk.Location = new System.Drawing.Point( 213 , 518 );
			this.btnOk.Margin = new System.Windows.Forms.Padding( 3 , 4 , 3 , 4 );
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size( 103 , 29 );
			this.btnOk.TabIndex = 2;
			this.btnOk.Text = "OK";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler( this.btnOk_Click );
			// 
			// splitContainer1
			// 
			this.splitContainer1.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
			| System.Windows.Forms.AnchorStyles.Left )
			| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
			this.splitContainer1.Location = new System.Drawing.Point( 0 , 0 );
			this.splitContainer1.Margin = new System.Windows.Forms.Padding( 3 , 4 , 3 , 4 );
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add( this.labelSelCount );
			this.splitContainer1.Panel1.Controls.Add( this.chkRememberSelection );
			this.splitContainer1.Panel1.Controls.Add( this.btnSelectMaster );
			this.splitContainer1.Panel1.Controls.Add( this.btnSelectVanilla );
			this.splitContainer1.Panel1.Controls.Add( this.checkedListPlugins );
			this.splitContainer1.Panel1.Controls.Add( this.textSearch );
			this.splitContainer1.Panel1.Controls.Add( this.labelSearch );
			this.splitContainer1.Panel1.Controls.Add( this.btnInvertSelection );
			this.splitContainer1.Panel1.Controls.Add( this.btnSelectNone );
			this.splitContainer1.Panel1.Controls.Add( this.btnSelectAll );
			this.splitContainer1.Panel1MinSize = 260;
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add( this.richPluginInfo );
			this.splitContainer1.Panel2MinSize = 30;
			this.splitContainer1.Size = new System.Drawing.Size( 434 , 510 );
			this.splitContainer1.SplitterDistance = 403;
			this.splitContainer1.TabIndex = 0;
			// 
			// labelSelCount
			// 
			this.labelSelCount.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.labelSelCount.Location = new System.Drawing.Point( 304 , 11 );
			this.labelSelCount.Name = "labelSelCount";
			this.labelSelCount.Size = new System.Drawing.Size( 122 , 19 );
			this.labelSelCount.TabIndex = 3;
			this.labelSelCount.Text = "0 / 0";
			this.labelSelCount.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// chkRememberSelection
			// 
			this.chkRememberSelection.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.chkRememberSelection.Location = new System.Drawing.Point( 304 , 247 );
			this.chkRememberSelection.Margin = new System.Windows.Forms.Padding( 3 , 4 , 3 , 4 );
			this.chkRememberSelection.Name = "chkRememberSelection";
			this.chkRememberSelection.Size = new System.Drawing.Size( 122 , 42 );
			this.chkRememberSelection.TabIndex = 9;
			this.chkRememberSelection.Text = "&Remember Selection";
			this.chkRememberSelection.UseVisualStyleBackColor = true;
			// 
			// btnSelectMaster
			// 
			this.btnSelectMaster.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.btnSelectMaster.Location = new System.Drawing.Point( 304 , 197 );
			this.btnSelectMaster.Margin = new System.Windows.Forms.Padding( 3 , 4 , 3 , 4 );
			this.btnSelectMaster.Name = "btnSelectMaster";
			this.btnSelectMaster.Size = new System.Drawing.Size( 122 , 29 );
			this.btnSelectMaster.TabIndex = 8;
			this.btnSelectMaster.Text = "Select &Master";
			this.btnSelectMaster.UseVisualStyleBackColor = true;
			this.btnSelectMaster.Click += new System.EventHandler( this.btnSelectMaster_Click );
			// 
			// btnSelectVanilla
			// 
			this.btnSelectVanilla.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.btnSelectVanilla.Location = new System.Drawing.Point( 304 , 149 );
			this.btnSelectVanilla.Margin = new System.Windows.Forms.Padding( 3 , 4 , 3 , 4 );
			this.btnSelectVanilla.Name = "btnSelectVanilla";
			this.btnSelectVanilla.Size = new System.Drawing.Size( 122 , 43 );
			this.btnSelectVanilla.TabIndex = 7;
			this.btnSelectVanilla.Text = "Select\r\n&Vanilla + DLC";
			this.btnSelectVanilla.UseVisualStyleBackColor = true;
			this.btnSelectVanilla.Click += new System.EventHandler( this.btnSelectVanilla_Click );
			// 
			// checkedListPlugins
			// 
			this.checkedListPlugins.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
			| System.Windows.Forms.AnchorStyles.Left )
			| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.checkedListPlugins.CheckOnClick = true;
			this.checkedListPlugins.FormattingEnabled = true;
			this.checkedListPlugins.HorizontalScrollbar = true;
			this.checkedListPlugins.IntegralHeight = false;
			this.checkedListPlugins.Location = new System.Drawing.Point( 8 , 35 );
			this.checkedListPlugins.Margin = new System.Windows.Forms.Padding( 3 , 4 , 3 , 4 );
			this.checkedListPlugins.Name = "checkedListPlugins";
			this.checkedListPlugins.Size = new System.Drawing.Size( 287 , 364 );
			this.checkedListPlugins.TabIndex = 2;
			this.checkedListPlugins.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler( this.checkedListPlugins_ItemCheck );
			this.checkedListPlugins.SelectedIndexChanged += new System.EventHandler( this.checkedListPlugins_SelectedIndexChanged );
			this.checkedListPlugins.DoubleClick += new System.EventHandler( this.checkedListPlugins_DoubleClick );
			// 
			// textSearch
			// 
			this.textSearch.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
			| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.textSearch.ButtonStyle = AlbeTix.FormEx.BxSearchTextBoxStyles.ToggleSearchCancel;
			this.textSearch.CueBannerText = null;
			this.textSearch.ImageCancel = null;
			this.textSearch.ImageDropDown = null;
			this.textSearch.ImageSearch = null;
			this.textSearch.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.textSearch.Location = new System.Drawing.Point( 73 , 7 );
			this.textSearch.Margin = new System.Windows.Forms.Padding( 3 , 4 , 3 , 4 );
			this.textSearch.Name = "textSearch";
			this.textSearch.Size = new System.Drawing.Size( 222 , 23 );
			this.textSearch.TabIndex = 1;
			this.textSearch.TextChanged += new System.EventHandler( this.textSearch_TextChanged );
			// 
			// labelSearch
			// 
			this.labelSearch.AutoSize = true;
			this.labelSearch.Location = new System.Drawing.Point( 5 , 11 );
			this.labelSearch.Name = "labelSearch";
			this.labelSearch.Size = new System.Drawing.Size( 45 , 15 );
			this.labelSearch.TabIndex = 0;
			this.labelSearch.Text = "&Search:";
			// 
			// btnInvertSelection
			// 
			this.btnInvertSelection.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.btnInvertSelection.Location = new System.Drawing.Point( 304 , 103 );
			this.btnInvertSelection.Margin = new System.Windows.Forms.Padding( 3 , 4 , 3 , 4 );
			this.btnInvertSelection.Name = "btnInvertSelection";
			this.btnInvertSelection.Size = new System.Drawing.Size( 122 , 29 );
			this.btnInvertSelection.TabIndex = 6;
			this.btnInvertSelection.Text = "&Invert Selection";
			this.btnInvertSelection.UseVisualStyleBackColor = true;
			this.btnInvertSelection.Click += new System.EventHandler( this.btnInvertSelection_Click );
			// 
			// btnSelectNone
			// 
			this.btnSelectNone.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.btnSelectNone.Location = new System.Drawing.Point( 304 , 69 );
			this.btnSelectNone.Margin = new System.Windows.Forms.Padding( 3 , 4 , 3 , 4 );
			this.btnSelectNone.Name = "btnSelectNone";
			this.btnSelectNone.Size = new System.Drawing.Size( 122 , 29 );
			this.btnSelectNone.TabIndex = 5;
			this.btnSelectNone.Text = "Select &None";
			this.btnSelectNone.UseVisualStyleBackColor = true;
			this.btnSelectNone.Click += new System.EventHandler( this.btnSelectNone_Click );
			// 
			// btnSelectAll
			// 
			this.btnSelectAll.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.btnSelectAll.Location = new System.Drawing.Point( 304 , 35 );
			this.btnSelectAll.Margin = new System.Windows.Forms.Padding( 3 , 4 , 3 , 4 );
			this.btnSelectAll.Name = "btnSelectAll";
			this.btnSelectAll.Size = new System.Drawing.Size( 122 , 29 );
			this.btnSelectAll.TabIndex = 4;
			this.btnSelectAll.Text = "Select &All";
			this.btnSelectAll.UseVisualStyleBackColor = true;
			this.btnSelectAll.Click += new System.EventHandler( this.btnSelectAll_Click );
			// 
			// richPluginInfo
			// 
			this.richPluginInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.richPluginInfo.Location = new System.Drawing.Point( 0 , 0 );
			this.richPluginInfo.Margin = new System.Windows.Forms.Padding( 3 , 4 , 3 , 4 );
			this.richPluginInfo.Name = "richPluginInfo";
			this.richPluginInfo.ReadOnly = true;
			this.richPluginInfo.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			this.richPluginInfo.Size = new System.Drawing.Size( 434 , 103 );
			this.richPluginInfo.TabIndex = 0;
			this.richPluginInfo.Text = "";
			// 
			// chkShowInfo
			// 
			this.chkShowInfo.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
			this.chkShowInfo.AutoSize = true;
			this.chkShowInfo.Checked = true;
			this.chkShowInfo.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkShowInfo.Location = new System.Drawing.Point( 8 , 524 );
			this.chkShowInfo.Margin = new System.Windows.Forms.Padding( 3 , 4 , 3 , 4 );
			this.chkShowInfo.Name = "chkShowInfo";
			this.chkShowInfo.Size = new System.Drawing.Size( 119 , 19 );
			this.chkShowInfo.TabIndex = 1;
			this.chkShowInfo.Text = "Show &Plugin Info.";
			this.chkShowInfo.UseVisualStyleBackColor = true;
			this.chkShowInfo.CheckedChanged += new System.EventHandler( this.chkShowInfo_CheckedChanged );
			// 
			// toolTip1
			// 
			this.toolTip1.AutoPopDelay = 30000;
			this.toolTip1.InitialDelay = 500;
			this.toolTip1.ReshowDelay = 100;
			// 
			// TesFormSelectPlugins
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF( 7F , 15F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size( 434 , 554 );
			this.Controls.Add( this.chkShowInfo );
			this.Controls.Add( this.splitContainer1 );
			this.Controls.Add( this.btnCancel );
			this.Controls.Add( this.btnOk );
			this.Font = new System.Drawing.Font( "Segoe UI" , 9F );
			this.Margin = new System.Windows.Forms.Padding( 3 , 4 , 3 , 4 );
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size( 430 , 465 );
			this.Name = "TesFormSelectPlugins";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Plugin selection";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.TesFormSelectPlugins_FormClosing );
			this.Load += new System.EventHandler( this.TesFormSelectPlugins_Load );
			this.Shown += new System.EventHandler( this.TesFormSelectPlugins_Shown );
			this.splitContainer1.Panel1.ResumeLayout( false );
			this.splitContainer1.Panel1.PerformLayout();
			this.splitContainer1.Panel2.ResumeLayout( false );
			( (System.ComponentModel.ISupportInitialize)( this.splitContainer1 ) ).EndInit();
			this.splitContainer1.ResumeLayout( false );
			this.ResumeLayout( false );
			this.PerformLayout();

		}

		#endregion
		
		/// <summary>
		/// Owns the timer and tooltip created with it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.Button btnSelectMaster;
		private System.Windows.Forms.Button btnSelectVanilla;
		/// <summary>
		/// List rows are the TesPluginListItem objects; DrawItem paints them and ItemCheck mirrors
		/// tick changes into them.
		/// </summary>
		private BxCheckedListBoxEx checkedListPlugins;
		/// <summary>
		/// Its TextChanged either narrows the list or highlights matches, depending on
		/// EnableFilterNarrowing.
		/// </summary>
		private BxSearchTextBox textSearch;
		private System.Windows.Forms.Label labelSearch;
		private System.Windows.Forms.Button btnInvertSelection;
		private System.Windows.Forms.Button btnSelectNone;
		private System.Windows.Forms.Button btnSelectAll;
		/// <summary>
		/// Read-only pane filled by ShowPluginInfo for the selected row.
		/// </summary>
		private RichTextBoxEx richPluginInfo;
		/// <summary>
		/// Hidden unless persistence and EnableRememberSelection are both on.
		/// </summary>
		private System.Windows.Forms.CheckBox chkRememberSelection;
		private System.Windows.Forms.CheckBox chkShowInfo;
		/// <summary>
		/// Shows "checked / total" over the whole plugin list, with the checked names in its
		/// tooltip.
		/// </summary>
		private System.Windows.Forms.Label labelSelCount;
		private System.Windows.Forms.ToolTip toolTip1;
	}
}
