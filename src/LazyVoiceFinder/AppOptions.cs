/*
 * Holds the application's settings as static state shared by the whole program, read from and
 * written to an INI file through the BxResFile kept in m_resFile. Load must run first. It creates
 * that file object, makes the executable's folder the current directory, and reads the General
 * section. It then reads each game mode's own section, the Columns section and the two history
 * sections, clamping values as it goes. Save writes the same sections back and calls the file's
 * Save once at the end. Game-dependent values are reached through gameMode, or through
 * loadingGameMode while resources load; volume and mute share one ReaderWriterLock.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using AlbeTix.Misc;
using NAudio.Wave;
using AlbeTix.Tes;

namespace LazyVoiceFinder
{
    /// <summary>
    /// Every member is static and no instance is created; the static constructor fills gameModeDict
    /// before any member is first used.
    /// </summary>
    public class AppOptions
    {
        ///////////////////////////////////////////////////////////////////
        // INIファイル

        private static BxResFile m_resFile = null;

        /// <summary>
        /// Stays null until Load assigns m_resFile, so any code reading or writing entries through
        /// it must run after Load.
        /// </summary>
        public static BxResFile ResFile
        {
            get { return m_resFile; }
        }

        ///////////////////////////////////////////////////////////////////
        // テンポラリフォルダ

        public static BxTempFiles TempFiles = new BxTempFiles();

        ///////////////////////////////////////////////////////////////////
        // 一時的に使用する動的に変化するパラメータ
        ///////////////////////////////////////////////////////////////////

        // UIスレッドのメインフォーム
        public static MainForm mainForm = null;

        ///////////////////////////////////////////////////////////////////
        // アプリケーション実行ファイルのパス

        public static string exeFolder = "";

        ///////////////////////////////////////////////////////////////////
        // Migemo辞書

        public static BxMigemo migemoObj = new BxMigemo();
        /// <summary>
        /// True only when a BxMigemo object exists and reports itself enabled; the null check means
        /// setting migemoObj to null disables Migemo without callers failing.
        /// </summary>
        public static bool migemoEnabled
        {
            get { return migemoObj != null && migemoObj.IsEnabled(); }
        }

        ///////////////////////////////////////////////////////////////////
        // 検索対象リストを表示するゲーム
        public static AppGameMode gameMode = AppGameMode.None;

        ///////////////////////////////////////////////////////////////////
        // 現ゲームモードのパラメータ
        public static TesEnvironment tesEnv
        {
            // These three read through gameMode on every call, so assigning a new gameMode changes
            // what all of them return at once.
            get { return AppOptions.gameMode.TesEnv; }
        }
        public static TesGameRecDefItem recDefItem
        {
            get { return AppOptions.gameMode.RecDefItem; }
        }
        public static TesGameLang gameLang
        {
            get { return AppOptions.gameMode.GameLang; }
        }

        ///////////////////////////////////////////////////////////////////
        // いくつかのゲームのパラメータ

        public static AppGameMode gameModeOblivion = new AppGameMode(
            AppGameModeId.Oblivion, new TesEnvOblivion() )
        { ShortcutKeys=Keys.F1|Keys.Control };

        /// <summary>
        /// Each mode pairs its id with its own TesEnvironment and a Ctrl+F-key shortcut, numbered
        /// F1 to F7 in the same order the modes appear in gameModeList.
        /// </summary>
        public static AppGameMode gameModeFO3 = new AppGameMode(
            AppGameModeId.Fo3, new TesEnvFallout3() )
        { ShortcutKeys = Keys.F2 | Keys.Control };

        public static AppGameMode gameModeFONV = new AppGameMode(
            AppGameModeId.Fonv, new TesEnvFalloutNV() )
        { ShortcutKeys = Keys.F3 | Keys.Control };

        public static AppGameMode gameModeLE = new AppGameMode(
            AppGameModeId.Le, new TesEnvSkyrimLE() )
        { ShortcutKeys = Keys.F4 | Keys.Control };

        public static AppGameMode gameModeSE = new AppGameMode(
            AppGameModeId.Se, new TesEnvSkyrimSE() )
        { ShortcutKeys = Keys.F5 | Keys.Control };

        public static AppGameMode gameModeFO4 = new AppGameMode(
            AppGameModeId.Fo4, new TesEnvFallout4() )
        { ShortcutKeys = Keys.F6 | Keys.Control };

        public static AppGameMode gameModeFO76 = new AppGameMode(
            AppGameModeId.Fo76, new TesEnvFallout76() )
        { ShortcutKeys = Keys.F7 | Keys.Control };

        /// <summary>
        /// Order matters: the static constructor, Load and Save walk this array in this order, and
        /// Load's fallback picks the first suitable mode from it.
        /// </summary>
        public static AppGameMode[] gameModeList = new AppGameMode[] {
            gameModeOblivion, gameModeFO3, gameModeFONV,
            gameModeLE, gameModeSE, gameModeFO4, gameModeFO76 };

        /// <summary>
        /// Filled once by the static constructor, keyed by each mode's GetKeyName().
        /// </summary>
        public static Dictionary<string, AppGameMode> gameModeDict =
                                    new Dictionary<string, AppGameMode>();

        /// <summary>
        /// Load resets this to true and clears it as soon as any mode's TesEnv.IsInstalled()
        /// returns true; while it stays true the fallback picks the first mode in gameModeList.
        /// </summary>
        public static bool noGamesInstalled = true;

        /// <summary>
        /// Static field initializers run in textual order before this body, so gameModeList and
        /// gameModeDict already exist when the loop runs.
        /// </summary>
        static AppOptions()
        {
            foreach ( AppGameMode gmode in gameModeList )
            {
                // Dictionary.Add throws on a duplicate key, so two modes with the same key name
                // would make the type initializer fail.
                gameModeDict.Add( gmode.GetKeyName(), gmode );
            }
        }

        ///////////////////////////////////////////////////////////////////
        // リソースロード中の、ロード対象ゲーム情報
        // loadingGameModeをAppGameMode.Noneにしていると、
        // loadingTesEnv、loadingRecDefItem、loadingGameLangが
        // ゲームモードgameMode内のパラメータを返すようになるので、
        // 切り替えは処理中断ボタンやアプリ終了時のために一時的。

        private static AppGameMode _loadingGameMode = AppGameMode.None;

        /// <summary>
        /// Returns the stored mode unless it is AppGameMode.None, in which case it falls back to
        /// gameMode; e.g. after assigning None, reading this property yields the current gameMode.
        /// </summary>
        public static AppGameMode loadingGameMode
        {
            get { return _loadingGameMode != AppGameMode.None ? _loadingGameMode : AppOptions.gameMode; }
            // Stores the value as given; assigning AppGameMode.None is how the loading* properties
            // are made to follow gameMode again.
            set { _loadingGameMode = value; }
        }

        /// <summary>
        /// Like tesEnv and its siblings, but resolved through loadingGameMode on each call, so they
        /// follow whichever mode is being loaded.
        /// </summary>
        public static TesEnvironment loadingTesEnv
        {
            get { return AppOptions.loadingGameMode.TesEnv; }
        }
        public static TesGameRecDefItem loadingRecDefItem
        {
            get { return AppOptions.loadingGameMode.RecDefItem; }
        }
        public static TesGameLang loadingGameLang
        {
            get { return AppOptions.loadingGameMode.GameLang; }
        }


        ///////////////////////////////////////////////////////////////////
        // 重複ボイスファイルを上書きするかどうか
        public static bool overrideDupVoiceFiles = true;
        /// <summary>
        /// Has no storage of its own; it returns overrideDupVoiceFiles.
        /// </summary>
        public static bool overrideVoiceFormat
        {
			get { return AppOptions.overrideDupVoiceFiles; }
		}

        ///////////////////////////////////////////////////////////////////
        // マスターファイルから台詞とボイスファイルを読み込むかどうか
        public static bool readMasterRecords = true;
        /// <summary>
        /// Load reads this key only when readMasterRecords is true; otherwise it keeps its current
        /// value, which is false at startup.
        /// </summary>
        public static bool readVoicePathMasterRecords = false;

        ///////////////////////////////////////////////////////////////////
        // ボイスファイルに対応する台詞が無い場合に表示するかどうか
        public static bool showDialoguesWithoutVoice = false;

        ///////////////////////////////////////////////////////////////////
        // 台詞に対応するボイスファイルが無い場合に表示するかどうか
        public static bool showVoicesWithoutDialogue = true;

        /// <summary>
        /// Read and written under the same key name in the General section.
        /// </summary>
        public static bool ignoreLooseVoiceFilesInDataFolder = false;

        ///////////////////////////////////////////////////////////////////
        // FormIDが本来存在しない拡張領域に設定されている場合の処理。
        //   False: オリジナルのFormIDを使用
        //   True : プラグインのマスター数に従い正しく変換
        public static bool recognizeMultipleFormId = false;

        ///////////////////////////////////////////////////////////////////
        // CSVファイルにエクスポートする行の最大数 [V1.3.7]
        public static int exportCsvMaxLineCount = 0;

        /// <summary>
        /// Read with GetEscapedString, so an escaped sequence in the INI can yield a control
        /// character; the default is a newline.
        /// </summary>
        public static string partialFilterSeparator_Conditions = "\n";

        ///////////////////////////////////////////////////////////////////
        // マウスカーソルが検索ボックス（Dialog/FormId/EDID等）上に
        // ある場合に、検索文字列をクリップボードから取得して表示し、
        // 検索を開始するかどうか
        public static bool searchByClipboard = false;

        ///////////////////////////////////////////////////////////////////
        // カラムの幅を自動調整して最大の幅がウィンドウの幅に
        // 収まるかどうか
        public static bool fitColumnsToWindow = false;

        ///////////////////////////////////////////////////////////////////
        // プラグイン種類別のフィルターの自動選択
        // (Option:自動的な検索条件を変更)
        public static bool autoSelectionByPluginType = true;

        ///////////////////////////////////////////////////////////////////
        // 抽出した音声ファイルも台詞ファイル名に変更するかどうか
        public static bool renameExtractedFileWithText = false;

        ///////////////////////////////////////////////////////////////////
        // 編集のために外部プログラムで開く音声ファイルも
        // 台詞ファイル名に変更するかどうか
        public static bool renameEditFileWithText = false;

        ///////////////////////////////////////////////////////////////////
        // ドラッグ＆ドロップのコピーで伝えるファイルも
        // 台詞ファイル名に変更するかどうか
        // クリップボードのコピーで伝えるファイルも台詞ファイル名にする。
        public static bool renameCopyFileWithText = false;

        ///////////////////////////////////////////////////////////////////
        // .wav再生をの時の外部アプリ全般
        public static bool playWavWithAssociatedPlayer = false;

        ///////////////////////////////////////////////////////////////////
        // プログラム起動時に検索を開始していいかどうか
        public static bool allowAutoSearchStart = true;

        ///////////////////////////////////////////////////////////////////
        // 検索文字列が変化してから（またはプログラム起動時から）、
        // 検索を開始するまでのms単位の待ち時間
        public static int autoSearchStartDelay = 800;

        ///////////////////////////////////////////////////////////////////
        // comboType変更後のtextChanged後、残った未確定検索を検索開始する
        // までのms単位の待ち時間
        public static int autoSearchStartDelay2 = 500;

        ///////////////////////////////////////////////////////////////////
        // アクセスキー描画を常に行うかどうか
        public static bool alwaysShowContextMenuMnemonic = true;

        ///////////////////////////////////////////////////////////////////
        // 最後に開いたルートフォルダ
        // (ファイルは開かずフォルダを指定した場合は、
        //  開いたフォルダをゲーム・プログラム問わず記録する)
        public static string openFileLastFolder = "";


        /// <summary>
        /// Last CSV export target; Load clamps lastExportedCsvFilter into the range 1..2.
        /// </summary>
        public static string lastExportedCsvPath = "";
        /// <summary>
        /// For example, a stored 0 becomes 1 and a stored 5 becomes 2 after Load's clamp.
        /// </summary>
        public static int lastExportedCsvFilter = 1;


        ///////////////////////////////////////////////////////////////////
        // リソース一時展開フォルダ
        public static string tempFolder = "";

        ///////////////////////////////////////////////////////////////////
        // 出力フォルダ
        public static string exportFolder = "";

        ///////////////////////////////////////////////////////////////////
        // true のときだけ	カスタムソートアロー表示
        public static bool customSortArrow = true;

        ///////////////////////////////////////////////////////////////////
        // ソートヘッダーをクリックすると表示されるメニューの先頭に、
        // 現在ビュー中にある列のリストを表示するかどうか
        public static bool sortHeaderMenuColumnsList = true;

        ///////////////////////////////////////////////////////////////////
        // フィルターメニュー表示中にAltキーを押すと、メニューを閉じるかどうか
        public static bool filterAllowAltKeyMenuClose = false;

        ///////////////////////////////////////////////////////////////////
        // 行の高さ
        public static int rowsHeight = 0;

        /// <summary>
        /// These three parameters feed rowsHeightPixels: a base height, the height for level 2, and
        /// the step added for each level above 2.
        /// </summary>
        public static int rowsHeightParam1 = 20;
        public static int rowsHeightParam2 = 33;
        public static int rowsHeightParam3Inc = 15;
        /// <summary>
        /// Maps the rowsHeight level to pixels; rowsHeight itself is not clamped on load, so this
        /// getter is what covers values below 2.
        /// </summary>
        public static int rowsHeightPixels
        {
            get
            {
                // Levels 0, 1 and any negative value all give the base height of 20.
                if ( AppOptions.rowsHeight < 2 )
                {
                    return AppOptions.rowsHeightParam1;
                }
                else if ( AppOptions.rowsHeight == 2 )
                {
                    // Level 2 gives 33.
                    return AppOptions.rowsHeightParam2;
                }

                // Above 2, each level adds 15; e.g. level 4 gives 33 + (4 - 2) * 15 = 63.
                return AppOptions.rowsHeightParam2 +
                    (AppOptions.rowsHeight - 2) * AppOptions.rowsHeightParam3Inc;
            }
        }

        ///////////////////////////////////////////////////////////////////
        // タブ切り替え前の直前一回だけの検索条件
        public static AppSearchCondition lastSearchCondition = null;

        ///////////////////////////////////////////////////////////////////
        // アプリ内部挙動の強化モード(通常は false)
        // true にするとコンソールデバッグログを出力
        public static bool debugMode = false;

        /// <summary>
        /// 看破モード
        /// true (debugMode=true と併用) にすると、リソース記録の生存確認処理も記録する
        /// </summary>
        public static bool debugRecStatMode = false;

        /////////////////////////////////////////////////////////////
        // 内部処理早期テスト(Private Funcのデバッグ用関数・ボタン表示)
        public static bool debugPrivateFunc = false;

        ///////////////////////////////////////////////////////////////////
        // アプリケーションのウィンドウサイズと位置
        public static Rectangle winRect = new Rectangle( 0, 0, 0, 0 );

        ///////////////////////////////////////////////////////////////////
        // アプリケーションのウィンドウの状態
        public static System.Windows.Forms.FormWindowState winState = FormWindowState.Normal;

        ///////////////////////////////////////////////////////////////////
        // 画面分割

        public static int splitPos2 = 0;

        /// <summary>
        /// Layout values read from the General section in Load and written back by Save under the
        /// same key names; searchBoxWidth stays 150 when its key is absent.
        /// </summary>
        public static bool logWindowCollapsed = false;

        public static int searchBoxWidth = 150;

        public static bool wordWrapLog = false;

        public static bool topMost = false;

        ///////////////////////////////////////////////////////////////////
        // フィルター最大選択数（超過するとテーブル描画が死む。)
        public static int filterMaxSelectCount = 50;

        // Audacityファイルパス
        public static string soundEditorPath = "";

        ///////////////////////////////////////////////////////////////////
        // xWMAEncodeパス
        public static string xwmaEncodePath = "";

        ///////////////////////////////////////////////////////////////////
        // INIファイル形式大幅変更が行われた時の為のバージョン
        public static string iniVersion = "1.3.7";

        ///////////////////////////////////////////////////////////////////
        // バグトラッキング用 逆アセンブルで行番号がわかるようにVS2015コンパイル時のみTrueにしている
        public static bool debugStackTrace = false;

        ///////////////////////////////////////////////////////////////////
        // Migemoで何文字までquery作成するか
        public static int migemoMatchMinimumLength = 2;

        ///////////////////////////////////////////////////////////////////
        // Migemo辞書のタートタイトル中にある半角逆スラッシュをSplitしない
        public static bool migemoTweakSeparatedQuery = true;
        /// <summary>
        /// Flag set for dictionary handling; Load replaces it only when the INI value is non-empty,
        /// parsing it with BxMigemoDictTweaksExtensions.Parse.
        /// </summary>
        public static BxMigemoDictTweaks migemoDictTweaks = BxMigemoDictTweaks.RemoveDictKeyBlanks | BxMigemoDictTweaks.EditDictKey;
		///////////////////////////////////////////////////////////////////
		// UI言語
		public static string uiLanguage = "English";
        ///////////////////////////////////////////////////////////////////
        // フィルターの各カラム

        // カラム定義リスト
        public static Dictionary<string, ColumnDefItem> columnDef = new Dictionary<string, ColumnDefItem>();

        ///////////////////////////////////////////////////////////////////
        // フィルター条件記録
        // (ユーザー操作補助機能)

		// フィルター検索条件記録可能数
        public static int searchConditionHistoryMaxCount = 40;

		// フィルター検索条件記録(FCON/FKIND/FSET/FSUB/FSCPT/FSTAT/FQ/FQIN/FQH)
        // 連続して同じ検索条件が記録されないように注意する
        public static List<AppSearchCondition> searchConditionHistory = new List<AppSearchCondition>();

        /// <summary>
        /// Load applies the INI list through SetIniValue only when the key exists, and Save writes
        /// GetIniValue() back under the same key.
        /// </summary>
        public static AppSearchCondition initialSearchCondition = new AppSearchCondition();

        ///////////////////////////////////////////////////////////////////
        // オープン履歴記録
        // (ユーザー操作補助機能)

		// 履歴記録可能数
        public static int recentFilesMaxCount = 10;

		// 最後にオープンに成功した履歴記録
        public static AppRecentFilesItem lastRecentFiles = null;
        /// <summary>
        /// Load appends accepted entries to this list, and Save writes at most recentFilesMaxCount
        /// of them, starting from index 0.
        /// </summary>
        public static List<AppRecentFilesItem> recentFiles = new List<AppRecentFilesItem>();

        ///////////////////////////////////////////////////////////////////
        // 検索文字列のオートコンプリート機能
        public static SearchTarget _findTarget = SearchTarget.Dialogue1;
        /// <summary>
        /// Besides storing the target, the setter remembers the most recent dialogue target. While
        /// another target such as FormId is active, lastFindDialogueTarget still holds Dialogue1 or
        /// Dialogue2.
        /// </summary>
        public static SearchTarget searchTarget
        {
            get { return _findTarget; }
            set
            {
                AppOptions._findTarget = value;
                // Only the two dialogue targets update lastFindDialogueTarget; every other target
                // leaves it unchanged.
                if ( value == SearchTarget.Dialogue1 || value == SearchTarget.Dialogue2 )
                {
                    AppOptions.lastFindDialogueTarget = value;
                }
            }
        }
        public static SearchTarget lastFindDialogueTarget = SearchTarget.Dialogue1;
        /// <summary>
        /// The same six targets, in the same order, as autoCompArray and autoCompColumnNames, so
        /// index i in each of the three arrays refers to the same search box.
        /// </summary>
        public static SearchTarget[] findTargetArray = new SearchTarget[] {
            SearchTarget.Dialogue1, SearchTarget.Dialogue2, SearchTarget.FormId,
            SearchTarget.Edid, SearchTarget.FileName, SearchTarget.RelativePath };

        public static SearchMode searchMode = SearchMode.Partial;

        public static bool useAutoComplete = true;
        /// <summary>
        /// Maps the useAutoComplete flag to Suggest when true and None when false; it is recomputed
        /// on every read.
        /// </summary>
        public static AutoCompleteMode autoCompleteMode
        {
            get
            {
                if ( AppOptions.useAutoComplete )
                {
                    return AutoCompleteMode.Suggest;
                }

                return AutoCompleteMode.None;
            }
        }

        // 各検索欄用の候補
        public static AutoCompleteStringCollection autoCompFindDialogue1 = new AutoCompleteStringCollection();
        public static AutoCompleteStringCollection autoCompFindDialogue2 = new AutoCompleteStringCollection();
        public static AutoCompleteStringCollection autoCompFindFormId = new AutoCompleteStringCollection();
        public static AutoCompleteStringCollection autoCompFindEdid = new AutoCompleteStringCollection();
        public static AutoCompleteStringCollection autoCompFindFileName = new AutoCompleteStringCollection();
        public static AutoCompleteStringCollection autoCompFindRelativePath = new AutoCompleteStringCollection();
        /// <summary>
        /// Holds references to the six collections above, not copies, so adding to autoCompArray[0]
        /// adds to autoCompFindDialogue1. Textual initializer order guarantees those fields are set
        /// when this array is built.
        /// </summary>
        public static AutoCompleteStringCollection[] autoCompArray = new AutoCompleteStringCollection[] {
            AppOptions.autoCompFindDialogue1,
            AppOptions.autoCompFindDialogue2,
            AppOptions.autoCompFindFormId,
            AppOptions.autoCompFindEdid,
            AppOptions.autoCompFindFileName,
            AppOptions.autoCompFindRelativePath,
        };
        /// <summary>
        /// Column names in the same order as findTargetArray and autoCompArray.
        /// </summary>
        public static string[] autoCompColumnNames = new string[] {
            "Dialogue1",
            "Dialogue2",
            "FormId",
            "Edid",
            "FileName",
            "RelativePath",
        };

        ///////////////////////////////////////////////////////////////////
        // 再生ボリューム
        private static ReaderWriterLock m_playbackVolume_lock = new ReaderWriterLock();
        /// <summary>
        /// 100 is full volume; Save removes the playbackVolume key when the volume equals this
        /// default, and Load falls back to it when the key is absent.
        /// </summary>
        private static int _playbackVolumeDefault = 100;
        /// <summary>
        /// Depends on _playbackVolumeDefault being declared above it, since static initializers run
        /// in textual order.
        /// </summary>
        private static int _playbackVolume = AppOptions._playbackVolumeDefault;
        /// <summary>
        /// The volume and the muted flag below are guarded by the same m_playbackVolume_lock.
        /// </summary>
        public static int playbackVolume
        {
            get 
            {
                try
                {
                    // A timeout of -1 waits indefinitely; the finally block releases the reader
                    // lock after the return value has been read.
                    m_playbackVolume_lock.AcquireReaderLock( -1 );
                    return AppOptions._playbackVolume;
                }
                finally
                {
                    m_playbackVolume_lock.ReleaseReaderLock();
                }
            }
            set
            {
                try
                {
                    m_playbackVolume_lock.AcquireWriterLock( -1 );
                    AppOptions._playbackVolume = value;
                }
                finally
                {
                    m_playbackVolume_lock.ReleaseReaderLock();
                }
            }
        }

        private static bool _playbackVolumeMutedDefault = false;
        private static bool _playbackVolumeMuted = AppOptions._playbackVolumeMutedDefault;
        /// <summary>
        /// Shares m_playbackVolume_lock with playbackVolume, so playbackVolumeFloat can read both
        /// values under one reader lock.
        /// </summary>
        public static bool playbackVolumeMuted
        {
            get
            {
                try
                {
                    m_playbackVolume_lock.AcquireReaderLock( -1 );
                    return AppOptions._playbackVolumeMuted;
                }
                finally
                {
                    m_playbackVolume_lock.ReleaseReaderLock();
                }
            }
            set
            {
                try
                {
                    m_playbackVolume_lock.AcquireWriterLock( -1 );
                    AppOptions._playbackVolumeMuted = value;
                }
                finally
                {
                    m_playbackVolume_lock.ReleaseReaderLock();
                }
            }
        }
        /// <summary>
        /// Combines mute state and volume into a playback gain.
        /// </summary>
        public static float playbackVolumeFloat
        {
            get
            {
                try
                {
                    m_playbackVolume_lock.AcquireReaderLock( -1 );
                    // Muted gives 0; otherwise the percentage is divided by 100, e.g. 75 gives
                    // 0.75. Load clamps the stored value to 0..100, so a loaded setting yields 0.0
                    // to 1.0.
                    return AppOptions._playbackVolumeMuted ? 0 : AppOptions._playbackVolume / 100f;
                }
                finally
                {
                    m_playbackVolume_lock.ReleaseReaderLock();
                }
            }
        }

        ///////////////////////////////////////////////////////////////////
        // iniファイルの書き込み処理

        private static void WriteCustomGameLangItem( string section, string entry, TesGameLangItem langItem, bool useLangCode )
        {
            // Writes a three-element list: the language code or an empty string, the encoding's
            // SimplifiedCodePage, and "autoDetectUtf8" or "none". This is the layout
            // ReadCustomGameLangItem requires when it checks Count == 3.
            List<string> valueList = new List<string>();

            if ( langItem.IsCustom && langItem.TesEnc != null )
            {
                // When useLangCode is false the first slot is still written as an empty string,
                // keeping the list at three elements.
                valueList.Add( useLangCode ? langItem.LangCode : "" );
                valueList.Add( langItem.TesEnc.SimplifiedCodePage );

                if ( langItem.TesEnc.Options.HasFlag( TesEncodingOptions.AutoDetectUtf8 ) )
                {
                    valueList.Add( "autoDetectUtf8" );
                }
                else
                {
                    valueList.Add( "none" );
                }

                // Only a custom item that has an encoding is written; anything else takes the else
                // branch and removes the entry.
                AppOptions.m_resFile.WriteStringList( section, entry, valueList );
            }
            else
            {
                // Removing the entry means a non-custom selection leaves no old custom encoding in
                // the file for the next Load.
                AppOptions.m_resFile.RemoveEntry( section, entry );
            }
        }

        ///////////////////////////////////////////////////////////////////
        // iniファイルの読み込み処理

        private static TesGameLangItem ReadCustomGameLangItem( AppGameMode gmode, string section, string entry, bool useLangCode )
        {
            // Always returns a "(Custom)" item. Its value is replaced only when the entry has
            // exactly three elements and the code page is non-empty. TesEncoding must also accept
            // that code page, and when useLangCode is set the language code must be non-empty.
            TesGameLangItem langItem = new TesGameLangItem( "(Custom)", "", "", null, true );

            // An empty list is the default, so a missing key yields Count 0 and skips parsing.
            List<string> valueList = AppOptions.m_resFile.GetStringList( section, entry, new List<string>() );
            string langCode = "";
            TesEncoding tesEnc = null;

            if ( valueList.Count == 3 )
            {
                if ( useLangCode )
                {
                    // The first element is read only for dialogue languages; for the default
                    // language it is ignored even if present.
                    langCode = valueList[0].Trim();
                }

                string codePage = valueList[1].Trim();

                string detOption = valueList[2].Trim();
                TesEncodingOptions opts = TesEncodingOptions.None;
                // A case-insensitive substring match, so "AutoDetectUtf8" also sets the flag;
                // "none" or any other text leaves the options at None.
                if ( detOption.IndexOf( "autoDetectUtf8", 0, StringComparison.OrdinalIgnoreCase ) >= 0 )
                {
                    opts |= TesEncodingOptions.AutoDetectUtf8;
                }

                if ( codePage.Length > 0 )
                {
                    // An unusable code page throws inside TesEncoding; the exception is swallowed
                    // and tesEnc stays null, so the item is left as constructed.
                    try
                    {
                        tesEnc = new TesEncoding( codePage, opts );
                    }
                    catch ( Exception )
                    {
                        // iniファイルからエンコードのロードに失敗
                    }
                }
            }

            // With useLangCode true and an empty language code, a valid encoding is still
            // discarded; with useLangCode false the code is not required.
            if ( !useLangCode || langCode.Length > 0 )
            {
                if ( tesEnc != null )
                {
                    langItem.ChangeCustomItemValue( langCode, tesEnc );
                }
            }

            return langItem;
        }


        
        /// <summary>
        /// Must run before Save and before any use of ResFile. It reads General settings, then each
        /// game mode's section, then Columns, and finally the two history sections.
        /// </summary>
        public static void Load()
        {
            m_resFile = new BxResFile( false, "=", false, null );
            m_resFile.Writable = true;
            AppOptions.m_resFile.Load( "LazyVoiceFinder.ini", null );

            ///////////////////////////////////////////////////////////////
            // アプリケーションフォルダを取得してカレントフォルダに設定
            AppOptions.exeFolder = System.IO.Path.GetDirectoryName( Application.ExecutablePath );
            // From here on, relative paths resolve against the executable's folder.
            System.IO.Directory.SetCurrentDirectory( AppOptions.exeFolder );

            ///////////////////////////////////////////////////////////////////
            // INIファイルの読み込み

            string section;

            section = "General";

            AppOptions.iniVersion = AppOptions.m_resFile.GetString( section, "iniVersion", "1.3.7" );
            AppOptions.iniVersion = "1.3.7";

            AppOptions.uiLanguage = AppOptions.m_resFile.GetString( section, "uiLanguage", "English" ).Trim();

            // debugMode is read here, before the Columns section, because the column loop uses it
            // to decide whether System columns are read.
            AppOptions.debugMode = AppOptions.m_resFile.GetBool( section, "debugMode", AppOptions.debugMode );
            AppOptions.debugStackTrace = AppOptions.m_resFile.GetBool( section, "debugStackTrace", false );

            AppOptions.debugRecStatMode = AppOptions.m_resFile.GetBool( section, "debugRecStatMode", false );
            AppOptions.debugPrivateFunc = AppOptions.m_resFile.GetBool( section, "debugPrivateFunc", false );

            // An empty tempFolder means exeFolder\Temp is created and used; any failure to create
            // it propagates out of Load.
            AppOptions.tempFolder = AppOptions.m_resFile.GetString( section, "tempFolder", "" );
            if ( AppOptions.tempFolder.Length == 0 )
            {
                string workTempFolder = System.IO.Path.Combine( AppOptions.exeFolder, "Temp" );

                try
                {
                    System.IO.Directory.CreateDirectory( workTempFolder );
                    AppOptions.tempFolder = workTempFolder;
                }
                catch ( Exception )
                {
                    // ログ未初期化なのでハンドルしない
                    throw;
                }
            }

            if ( AppOptions.tempFolder.Length == 0 )
            {
                AppOptions.tempFolder = System.IO.Path.GetTempPath();
            }

            // The temporary-file root is set only after the folder has been decided.
            AppOptions.TempFiles.SetTempRootFolder( AppOptions.tempFolder );


            // Same scheme as tempFolder: an empty value creates and uses exeFolder\Export, and a
            // failure propagates out of Load.
            AppOptions.exportFolder = AppOptions.m_resFile.GetString( section, "exportFolder", "" ).Trim();

            if ( AppOptions.exportFolder.Length == 0 )
            {
                string workExpFolder = System.IO.Path.Combine( AppOptions.exeFolder, "Export" );

                try
                {
                    System.IO.Directory.CreateDirectory( workExpFolder );
                    AppOptions.exportFolder = workExpFolder;
                }
                catch ( Exception )
                {
                    // ログ未初期化なのでハンドルしない
                    throw;
                }
            }


            // ini-file record[ウィンドウサイズ, 位置]
            int winWidth = AppOptions.m_resFile.GetInt( section, "winWidth", 1000 );
            int winHeight = AppOptions.m_resFile.GetInt( section, "winHeight", 640 );

            // Width and height are floored at 20 pixels each.
            if ( winWidth < 20 )
            {
                winWidth = 20;
            }
            if ( winHeight < 20 )
            {
                winHeight = 20;
            }

            int winX = 0, winY = 0;
            // When neither winX nor winY exists, the window is centered on the primary screen. For
            // example, 1920x1080 with the default 1000x640 gives x = 460, y = 220.
            if ( !AppOptions.m_resFile.IsExistsEntry( section, "winX" ) &&
                 !AppOptions.m_resFile.IsExistsEntry( section, "winY" ) )
            {
                Size scrSize = Screen.PrimaryScreen.Bounds.Size;

                winX = (scrSize.Width - winWidth) / 2;
                winY = (scrSize.Height - winHeight) / 2;
            }
            else
            {
                // If only one of the two keys exists, both are read and the missing one defaults
                // to 0.
                winX = AppOptions.m_resFile.GetInt( section, "winX", 0 );
                winY = AppOptions.m_resFile.GetInt( section, "winY", 0 );
            }
            // Negative positions, including centering a window larger than the screen, are clamped
            // to 0.
            if ( winX < 0 )
                winX = 0;
            if ( winY < 0 )
                winY = 0;

            AppOptions.winRect = new Rectangle( winX, winY, winWidth, winHeight );

            AppOptions.splitPos2 = AppOptions.m_resFile.GetInt( section, "winSplitPos2", 450 );

            AppOptions.logWindowCollapsed = AppOptions.m_resFile.GetBool( section, "logWindowCollapsed",
                                                                          AppOptions.logWindowCollapsed );
            AppOptions.searchBoxWidth = AppOptions.m_resFile.GetInt( section, "searchBoxWidth", AppOptions.searchBoxWidth );

            int winStateValue = AppOptions.m_resFile.GetInt( section, "winState", 0 );

            // Any positive value restores Maximized and everything else restores Normal; Save
            // writes only 1 or 0.
            if ( winStateValue > 0 )
            {
                AppOptions.winState = FormWindowState.Maximized;
            }
            else
            {
                AppOptions.winState = FormWindowState.Normal;
            }

            AppOptions.topMost = AppOptions.m_resFile.GetBool( section, "topMost", false );
            AppOptions.wordWrapLog = AppOptions.m_resFile.GetBool( section, "wordWrapLog", false );

            AppOptions.filterMaxSelectCount = AppOptions.m_resFile.GetInt( section, "filterMaxSelectCount", AppOptions.filterMaxSelectCount );

            AppOptions.customSortArrow = AppOptions.m_resFile.GetBool( section, "customSortArrow", AppOptions.customSortArrow );
            AppOptions.sortHeaderMenuColumnsList = AppOptions.m_resFile.GetBool( section, "sortHeaderMenuColumnsList", AppOptions.sortHeaderMenuColumnsList );
            AppOptions.filterAllowAltKeyMenuClose = AppOptions.m_resFile.GetBool( section, "filterAllowAltKeyMenuClose", AppOptions.filterAllowAltKeyMenuClose );


            // 検索条件の記録最大数
            AppOptions.searchConditionHistoryMaxCount = AppOptions.m_resFile.GetInt( section, "searchConditionHistoryMaxCount", AppOptions.searchConditionHistoryMaxCount );
            // Floored at 0; with 0, LoadSearchConditionHistory reads nothing and
            // SaveSearchConditionHistory writes nothing.
            AppOptions.searchConditionHistoryMaxCount = Math.Max( 0, AppOptions.searchConditionHistoryMaxCount );

            AppOptions.migemoMatchMinimumLength = AppOptions.m_resFile.GetInt( section, "migemoMatchMinimumLength", AppOptions.migemoMatchMinimumLength );
            // Floored at 1, so at least one character is required.
            AppOptions.migemoMatchMinimumLength = Math.Max( 1, AppOptions.migemoMatchMinimumLength );
            AppOptions.migemoTweakSeparatedQuery = AppOptions.m_resFile.GetBool( section, "migemoTweakSeparatedQuery", AppOptions.migemoTweakSeparatedQuery );

			string migemoDictTweaks = AppOptions.m_resFile.GetString( section, "migemoDictTweaks", "" );
            if ( !string.IsNullOrEmpty( migemoDictTweaks ) )
            {
                AppOptions.migemoDictTweaks = BxMigemoDictTweaksExtensions.Parse( migemoDictTweaks );
            }

            AppOptions.recentFilesMaxCount = AppOptions.m_resFile.GetInt( section, "recentOpenHistoryMaxCount", AppOptions.recentFilesMaxCount );
            AppOptions.recentFilesMaxCount = Math.Max( 0, AppOptions.recentFilesMaxCount );


            // A null default tells an absent key apart from an empty one; an absent key leaves
            // initialSearchCondition as constructed.
            List<string> strList = AppOptions.m_resFile.GetStringList(section, "initialSearchCondition", null);
            if ( strList != null )
            {
                AppOptions.initialSearchCondition.SetIniValue( strList );
            }


            AppOptions.overrideDupVoiceFiles = AppOptions.m_resFile.GetBool( section, "overrideDupVoiceFiles", true );
            AppOptions.readMasterRecords = AppOptions.m_resFile.GetBool( section, "readMasterRecords", true );
            // The voice-path key is read only when master records are enabled, and then defaults
            // to true.
            if ( AppOptions.readMasterRecords )
            {
                AppOptions.readVoicePathMasterRecords = AppOptions.m_resFile.GetBool( section, "readVoicePathMasterRecords", true );
            }

            AppOptions.showDialoguesWithoutVoice = AppOptions.m_resFile.GetBool( section, "showDialoguesWithoutVoice", true );
            AppOptions.showVoicesWithoutDialogue = AppOptions.m_resFile.GetBool( section, "showVoicesWithoutDialogue", true );

            AppOptions.recognizeMultipleFormId = AppOptions.m_resFile.GetBool( section, "recognizeMultipleFormId", false );
            AppOptions.ignoreLooseVoiceFilesInDataFolder = AppOptions.m_resFile.GetBool( section, "ignoreLooseVoiceFilesInDataFolder", false );

            AppOptions.rowsHeight = AppOptions.m_resFile.GetInt( section, "rowsHeight", 0 );

            AppOptions.searchByClipboard = AppOptions.m_resFile.GetBool( section, "searchByClipboard", false );

            AppOptions.useAutoComplete = AppOptions.m_resFile.GetBool( section, "useAutoComplete", AppOptions.useAutoComplete );

            AppOptions.fitColumnsToWindow = AppOptions.m_resFile.GetBool( section, "fitColumnsToWindow", true );

            AppOptions.autoSelectionByPluginType = AppOptions.m_resFile.GetBool( section, "autoSelectionByPluginType", true );

            AppOptions.renameExtractedFileWithText = AppOptions.m_resFile.GetBool( section, "renameExtractedFileWithText", false );
            AppOptions.renameEditFileWithText = AppOptions.m_resFile.GetBool( section, "renameEditFileWithText", false );
            AppOptions.renameCopyFileWithText = AppOptions.m_resFile.GetBool( section, "renameCopyFileWithText", false );

            AppOptions.playWavWithAssociatedPlayer = AppOptions.m_resFile.GetBool( section, "playWavWithAssociatedPlayer", false );

            AppOptions.allowAutoSearchStart = AppOptions.m_resFile.GetBool( section, "allowAutoSearchStart", AppOptions.allowAutoSearchStart );
            // Both delays are in milliseconds and floored at 0, so a negative INI value becomes 0.
            AppOptions.autoSearchStartDelay = Math.Max( 0, AppOptions.m_resFile.GetInt( section, "autoSearchStartDelay", AppOptions.autoSearchStartDelay ) );
            AppOptions.autoSearchStartDelay2 = Math.Max( 0, AppOptions.m_resFile.GetInt( section, "autoSearchStartDelay2", AppOptions.autoSearchStartDelay2 ) );

            AppOptions.alwaysShowContextMenuMnemonic = AppOptions.m_resFile.GetBool( section, "alwaysShowContextMenuMnemonic", AppOptions.alwaysShowContextMenuMnemonic );

            AppOptions.openFileLastFolder = AppOptions.m_resFile.GetString( section, "openFileLastFolder", "" );

            AppOptions.lastExportedCsvPath = AppOptions.m_resFile.GetString( section, "lastExportedCsvPath", "" );
            AppOptions.lastExportedCsvFilter = AppOptions.m_resFile.GetInt( section, "lastExportedCsvFilter", 1 );
            // Clamped into 1..2 by combining Min and Max.
            AppOptions.lastExportedCsvFilter = Math.Max( 1, Math.Min( 2, AppOptions.lastExportedCsvFilter ) );

            AppOptions.exportCsvMaxLineCount = Math.Max( 0, AppOptions.m_resFile.GetInt( section, "exportCsvMaxLineCount", 0 ) );

            AppOptions.partialFilterSeparator_Conditions = AppOptions.m_resFile.GetEscapedString( section, "partialFilterSeparator_Conditions",
                                                                                                  AppOptions.partialFilterSeparator_Conditions );

            // The INI value is clamped to 0..100, e.g. 150 becomes 100 and -5 becomes 0. It is
            // assigned to the backing field directly, not through the locked property.
            AppOptions._playbackVolume = Math.Max( 0, Math.Min( 100, AppOptions.m_resFile.GetInt( section, "playbackVolume", _playbackVolumeDefault ) ) );
            AppOptions._playbackVolumeMuted = AppOptions.m_resFile.GetBool( section, "playbackVolumeMuted", AppOptions._playbackVolumeMutedDefault );

            AppOptions.soundEditorPath = AppOptions.m_resFile.GetString( section, "soundEditorPath", "" );
            // An empty path falls back to BxAudacityUtil.GetExePath().
            if ( AppOptions.soundEditorPath.Length == 0 )
            {
                AppOptions.soundEditorPath = BxAudacityUtil.GetExePath();
            }

            // This path is not read from the INI; it is set only when lib\xWMAEncode.exe exists
            // under the executable's folder.
            string workPath = System.IO.Path.Combine( AppOptions.exeFolder, "lib", "xWMAEncode.exe" );
            if ( System.IO.File.Exists( workPath ) )
            {
                // パスは正しいファイルなら絶対パスにする。
                AppOptions.xwmaEncodePath = workPath;
            }

            ////////////////////////////////////////
            // 起動時ゲームモードをINIで選択
            AppOptions.gameMode = AppGameMode.None;
            string modeName = AppOptions.m_resFile.GetString( section, "gameMode", "" );
            AppOptions.noGamesInstalled = true;

            // Each game mode reads its own section named by its KeyName; section is reassigned
            // here and later reassigned to "Columns".
            foreach ( AppGameMode gmode in AppOptions.gameModeList )
            {
                section = gmode.KeyName;

                // カスタム言語
                gmode.CustomLangItem = ReadCustomGameLangItem( gmode, section,
                                                               "defaultLanguageCustom", false );
                gmode.CustomDialogueLangItem1 = ReadCustomGameLangItem( gmode, section,
                                                                        "dialogueLanguage1Custom", true );
                gmode.CustomDialogueLangItem2 = ReadCustomGameLangItem( gmode, section,
                                                                        "dialogueLanguage2Custom", true );

                // 言語
                string langName = AppOptions.m_resFile.GetString( section, "defaultLanguage", "" );
                // Otherwise the stored name is passed to GameLang.GetLangItem, including an empty
                // name when the key is absent.
                if ( langName == "(Custom)" && gmode.CustomLangItem.TesEnc != null )
                {
                    gmode.LangItem = gmode.CustomLangItem;
                }
                else
                {
                    gmode.LangItem = gmode.GameLang.GetLangItem( langName, false );
                }


                langName = AppOptions.m_resFile.GetString( section, "dialogueLanguage1", "" );
                if ( langName == "(Custom)" && gmode.CustomDialogueLangItem1.TesEnc != null )
                {
                    gmode.DialogueLangItem1 = gmode.CustomDialogueLangItem1;
                }
                else
                {
                    gmode.DialogueLangItem1 = gmode.GameLang.GetLangItem( langName, false );
                }


                langName = AppOptions.m_resFile.GetString( section, "dialogueLanguage2", "" );
                if ( langName == "(Custom)" && gmode.CustomDialogueLangItem2.TesEnc != null )
                {
                    gmode.DialogueLangItem2 = gmode.CustomDialogueLangItem2;
                }
                else
                {
                    gmode.DialogueLangItem2 = gmode.GameLang.GetLangItem( langName, true );
                }


                // インストールディレクトリ
                string forceInstFolder = AppOptions.m_resFile.GetString( section, "installFolder", "" );
                // Passed even when empty, which is the value for an absent key.
                gmode.TesEnv.SetForceInstallFolder( forceInstFolder );


                // BSA名ルール

                List<string> workBsaRuleList;

                // A null default tells an absent key apart from an empty list; rules are replaced
                // only when the key exists.
                workBsaRuleList = AppOptions.m_resFile.GetStringList( section, "sysBsaNameRules", null );
                if ( workBsaRuleList != null )
                {
                    gmode.TesEnv.SetSysBsaNameRules( workBsaRuleList );
                }

                workBsaRuleList = AppOptions.m_resFile.GetStringList( section, "userBsaNameRules", null );
                if ( workBsaRuleList != null )
                {
                    gmode.TesEnv.SetUserBsaNameRules( workBsaRuleList );
                }

                // 言語記録の読替

                List<string> workLangCodes = AppOptions.m_resFile.GetStringList( section, "matchMigemoLangs", null );
                if ( workLangCodes != null )
                {
                    // AddRange appends to the existing list without clearing it first.
                    gmode.MatchMigemoLangs.AddRange( workLangCodes );
                }

                // Bank種類→使用Migemo辞書

                List<string> migemoModePairs = AppOptions.m_resFile.GetStringList( section, "migemoModes", null );
                if ( migemoModePairs != null )
                {
                    foreach ( string pair in migemoModePairs )
                    {
                        // Each item must split on ':' into exactly two non-empty parts, so "a:b:c"
                        // or ":x" is skipped. A repeated key overwrites the earlier value through
                        // the indexer.
                        string[] pair_parts = pair.Split( ':' );
                        if ( pair_parts.Length == 2 && pair_parts[0].Length > 0 && pair_parts[1].Length > 0 )
                        {
                            gmode.MigemoModes[pair_parts[0]] = MigemoModeExtensions.Parse( pair_parts[1] );
                        }
                    }
                }

                // 起動時のゲームモード
                if ( gmode.TesEnv.IsInstalled() )
                {
                    AppOptions.noGamesInstalled = false;
                }
                // The first mode whose KeyName equals the stored gameMode value wins, whether or
                // not it is installed.
                if ( AppOptions.gameMode == AppGameMode.None && modeName == gmode.KeyName )
                {
                    AppOptions.gameMode = gmode;
                }
            }

            // When the INI names no known mode, the first installed mode in gameModeList is
            // chosen, or the first mode in the list when none is installed. For example, with only
            // Fallout 4 installed, gameModeFO4 is chosen.
            if ( AppOptions.gameMode == AppGameMode.None )
            {
                foreach ( AppGameMode gmode in AppOptions.gameModeList )
                {
                    if ( AppOptions.noGamesInstalled || gmode.TesEnv.IsInstalled() )
                    {
                        AppOptions.gameMode = gmode;
                        break;
                    }
                }
            }

            // Keeps the loading* properties in step with the selected mode.
            AppOptions.loadingGameMode = AppOptions.gameMode;


            // カラム定義リスト

            section = "Columns";

            // Rebuilt from ColumnConst.DefaultColumnDef on every Load, wrapping each default in a
            // new ColumnDefItem; ToDictionary throws if two defaults share a Name.
            AppOptions.columnDef = ColumnConst.DefaultColumnDef.ToDictionary(
                                            item => item.Name,
                                            item => new ColumnDefItem( item ) );
            foreach ( ColumnDefItem colItem in AppOptions.columnDef.Values )
            {
                // System columns are read only in debug mode; Save uses the same condition, so
                // their settings round-trip only then.
                if ( !colItem.System || AppOptions.debugMode )
                {
                    colItem.Visible = AppOptions.m_resFile.GetBool( section,
                                "column_" + colItem.Name + "_Visible", colItem.Visible );
                    colItem.Width = AppOptions.m_resFile.GetInt( section,
                                "column_" + colItem.Name + "_Width", colItem.Width );
                    // Floors keep the column usable: width at least 1, DisplayIndex at least 0,
                    // and FillWeight at least 20 for Fill columns only.
                    if ( colItem.Width < 1 )
                        colItem.Width = 1;

                    colItem.DisplayIndex = AppOptions.m_resFile.GetInt( section,
                                "column_" + colItem.Name + "_DisplayIndex", colItem.DisplayIndex );
                    if ( colItem.DisplayIndex < 0 )
                        colItem.DisplayIndex = 0;

                    if ( colItem.Fill )
                    {
                        colItem.FillWeight = AppOptions.m_resFile.GetFloat( section,
                                    "column_" + colItem.Name + "_FillWeight", colItem.FillWeight );
                        if ( colItem.FillWeight < 20.0f )
                            colItem.FillWeight = 20.0f;
                    }

                    colItem.FilterMenuWidth = AppOptions.m_resFile.GetInt( section,
                                "column_" + colItem.Name + "_FilterMenuWidth", colItem.FilterMenuWidth );
                }
            }

            // History is loaded last because it depends on the maximum counts read from the
            // General section above.
            AppOptions.LoadSearchConditionHistory();
            AppOptions.LoadRecentOpenHistroy();
        }

        /// <summary>
        /// Throws if Load has not run, since m_resFile is still null. It writes General, each game
        /// mode's section, Columns and the histories, then calls the file's Save once.
        /// </summary>
        public static void Save()
        {
            string section;

            section = "General";

            AppOptions.m_resFile.Write( section, "iniVersion", AppOptions.iniVersion );

            AppOptions.m_resFile.Write( section, "uiLanguage", AppOptions.uiLanguage );
            AppOptions.m_resFile.Write( section, "debugStackTrace", AppOptions.debugStackTrace );

            AppOptions.m_resFile.Write( section, "winX", AppOptions.winRect.X );
            AppOptions.m_resFile.Write( section, "winY", AppOptions.winRect.Y );
            AppOptions.m_resFile.Write( section, "winWidth", AppOptions.winRect.Width );
            AppOptions.m_resFile.Write( section, "winHeight", AppOptions.winRect.Height );

            // Writes 1 for Maximized and 0 otherwise, matching Load's greater-than-zero check.
            AppOptions.m_resFile.Write( section, "winState", (AppOptions.winState == FormWindowState.Maximized ? 1 : 0) );

            AppOptions.m_resFile.Write( section, "winSplitPos2", AppOptions.splitPos2 );

            AppOptions.m_resFile.Write( section, "logWindowCollapsed", AppOptions.logWindowCollapsed );
            AppOptions.m_resFile.Write( section, "searchBoxWidth", AppOptions.searchBoxWidth );
            AppOptions.m_resFile.Write( section, "topMost", AppOptions.topMost );
            AppOptions.m_resFile.Write( section, "wordWrapLog", AppOptions.wordWrapLog );

            AppOptions.m_resFile.Write( section, "overrideDupVoiceFiles", AppOptions.overrideDupVoiceFiles );
            AppOptions.m_resFile.Write( section, "readMasterRecords", AppOptions.readMasterRecords );
            AppOptions.m_resFile.Write( section, "readVoicePathMasterRecords", AppOptions.readVoicePathMasterRecords );

            AppOptions.m_resFile.Write( section, "showDialoguesWithoutVoice", AppOptions.showDialoguesWithoutVoice );
            AppOptions.m_resFile.Write( section, "showVoicesWithoutDialogue", AppOptions.showVoicesWithoutDialogue );
            AppOptions.m_resFile.Write( section, "ignoreLooseVoiceFilesInDataFolder", AppOptions.ignoreLooseVoiceFilesInDataFolder );

            AppOptions.m_resFile.Write( section, "searchByClipboard", AppOptions.searchByClipboard );

            AppOptions.m_resFile.Write( section, "useAutoComplete", AppOptions.useAutoComplete );

            AppOptions.m_resFile.Write( section, "fitColumnsToWindow", AppOptions.fitColumnsToWindow );

            AppOptions.m_resFile.Write( section, "autoSelectionByPluginType", AppOptions.autoSelectionByPluginType );

            AppOptions.m_resFile.Write( section, "renameExtractedFileWithText", AppOptions.renameExtractedFileWithText );
            AppOptions.m_resFile.Write( section, "renameEditFileWithText", AppOptions.renameEditFileWithText );

            AppOptions.m_resFile.Write( section, "rowsHeight", AppOptions.rowsHeight );

            AppOptions.m_resFile.Write( section, "openFileLastFolder", AppOptions.openFileLastFolder );

            AppOptions.m_resFile.Write( section, "lastExportedCsvPath", AppOptions.lastExportedCsvPath );
            AppOptions.m_resFile.Write( section, "lastExportedCsvFilter", AppOptions.lastExportedCsvFilter );

            AppOptions.m_resFile.Write( section, "soundEditorPath", AppOptions.soundEditorPath );

            AppOptions.m_resFile.WriteStringList( section, "initialSearchCondition",
                                                  AppOptions.initialSearchCondition.GetIniValue() );

            // The key is removed when the volume equals the default, and Load falls back to that
            // default when the key is absent, so the round trip keeps the value.
            if ( AppOptions._playbackVolume == _playbackVolumeDefault )
            {
                AppOptions.m_resFile.RemoveEntry( section, "playbackVolume" );
            }
            else
            {
                AppOptions.m_resFile.Write( section, "playbackVolume", AppOptions._playbackVolume );
            }

            if ( AppOptions._playbackVolumeMuted == _playbackVolumeMutedDefault )
            {
                AppOptions.m_resFile.RemoveEntry( section, "playbackVolumeMuted" );
            }
            else
            {
                AppOptions.m_resFile.Write( section, "playbackVolumeMuted", AppOptions._playbackVolumeMuted );
            }

            // 最後に読み込んだゲームモード
            AppOptions.m_resFile.Write( section, "gameMode",
                                        (AppOptions.gameMode != AppGameMode.None ?
                                          AppOptions.gameMode.KeyName : "" ) );


            foreach ( AppGameMode gmode in AppOptions.gameModeList )
            {
                section = gmode.KeyName;

                // A custom selection is written as "(Custom)", the name its item was constructed
                // with, which is the string Load compares against.
                AppOptions.m_resFile.Write( section, "defaultLanguage", gmode.LangItem.Name );
                AppOptions.m_resFile.Write( section, "dialogueLanguage1", gmode.DialogueLangItem1.Name );
                AppOptions.m_resFile.Write( section, "dialogueLanguage2", gmode.DialogueLangItem2.Name );

                AppOptions.WriteCustomGameLangItem( section, "defaultLanguageCustom", gmode.CustomLangItem, false );
                AppOptions.WriteCustomGameLangItem( section, "dialogueLanguage1Custom", gmode.CustomDialogueLangItem1, true );
                AppOptions.WriteCustomGameLangItem( section, "dialogueLanguage2Custom", gmode.CustomDialogueLangItem2, true );

                // An empty forced install folder removes the key instead of writing an empty
                // value.
                if ( String.IsNullOrEmpty( gmode.TesEnv.GetForceInstallFolder() ) )
                {
                    AppOptions.m_resFile.RemoveEntry( section, "installFolder" );
                }
                else
                {
                    AppOptions.m_resFile.Write( section, "installFolder", gmode.TesEnv.GetForceInstallFolder() );
                }

                // Rule sets still at their defaults are passed as null instead of being listed.
                AppOptions.m_resFile.WriteStringList( section, "sysBsaNameRules",
                                                      gmode.IsDefaultSysBsaNameRules() ?
                                                        null : gmode.TesEnv.GetSysBsaNameRules().ToList() );
                AppOptions.m_resFile.WriteStringList( section, "userBsaNameRules",
                                                      (gmode.IsDefaultUserBsaNameRules() ?
                                                        null : gmode.TesEnv.GetUserBsaNameRules().ToList()) );

                AppOptions.m_resFile.WriteStringList( section, "matchMigemoLangs",
                                                      (gmode.MatchMigemoLangs == null || gmode.MatchMigemoLangs.Count == 0 ?
                                                        null : gmode.MatchMigemoLangs.ToList()) );

                // Each pair is written as key + ":" + value, the form Load splits on ':'. A key
                // that contains ':' would therefore fail Load's two-part check.
                AppOptions.m_resFile.WriteStringList( section, "migemoModes",
                                                      (gmode.MigemoModes == null || gmode.MigemoModes.Count == 0 ?
                                                        null : gmode.MigemoModes.Keys.Select( key => key + ":" + gmode.MigemoModes[key] ).ToList()) );
            }

            section = "Columns";

            foreach ( ColumnDefItem colItem in AppOptions.columnDef.Values )
            {
                // Same condition as Load, so System columns are written only in debug mode.
                if ( !colItem.System || AppOptions.debugMode )
                {
                    AppOptions.m_resFile.Write( section,
                                "column_" + colItem.Name + "_Visible", colItem.Visible );
                    AppOptions.m_resFile.Write( section,
                                "column_" + colItem.Name + "_Width", colItem.Width );
                    AppOptions.m_resFile.Write( section,
                                "column_" + colItem.Name + "_DisplayIndex", colItem.DisplayIndex );
                    if ( colItem.Fill )
                    {
                        AppOptions.m_resFile.Write( section,
                                    "column_" + colItem.Name + "_FillWeight", colItem.FillWeight );
                    }
                    // A FilterMenuWidth of 0 removes the key, so Load keeps the column's default.
                    if ( colItem.FilterMenuWidth == 0 )
                    {
                        AppOptions.m_resFile.RemoveEntry( section,
                                    "column_" + colItem.Name + "_FilterMenuWidth" );
                    }
                    else
                    {
                        AppOptions.m_resFile.Write( section,
                                    "column_" + colItem.Name + "_FilterMenuWidth", colItem.FilterMenuWidth );
                    }
                }
            }

            // History sections are rebuilt after the other entries and before the single file
            // save.
            AppOptions.SaveSearchConditionHistory();
            AppOptions.SaveRecentOpenHistroy();

            // Runs after all sections have been written, so every change above is included in the
            // saved file.
            AppOptions.m_resFile.Save( null, null );
        }



        /////////////////////////////////////////////////////////////////
        // フィルター検索条件の記録

        private static void LoadSearchConditionHistory()
        {
            // Reads keys "0", "1" and so on, stopping at the first missing key or at the maximum
            // count. Entries rejected by SetIniValue are skipped without stopping, and accepted
            // ones are appended to searchConditionHistory.
            string section = "SearchConditionHistory";

            for ( int i=0; i<AppOptions.searchConditionHistoryMaxCount; i++ )
            {
                AppSearchCondition cond = new AppSearchCondition();
                List<string> strList = AppOptions.m_resFile.GetStringList( section, i.ToString(), null );
                if ( strList == null )
                {
                    break;
                }

                if ( cond.SetIniValue( strList ) )
                {
                    AppOptions.searchConditionHistory.Add( cond );
                }
            }
        }

        /// <summary>
        /// The section is removed first, so entries beyond the new count do not remain. Then the
        /// first min(Count, max) conditions are written under keys 0, 1 and so on.
        /// </summary>
        private static void SaveSearchConditionHistory()
        {
            string section = "SearchConditionHistory";
            AppOptions.m_resFile.RemoveSection( section );

            for ( int i=0; i<Math.Min( AppOptions.searchConditionHistory.Count, AppOptions.searchConditionHistoryMaxCount ); i++ )
            {
                AppOptions.m_resFile.WriteStringList( section, i.ToString(),
                                                      AppOptions.searchConditionHistory[i].GetIniValue() );
            }
        }

        /////////////////////////////////////////////////////////////////
        // 最近開いたファイルの記録

        private static void LoadRecentOpenHistroy()
        {
            // Same scheme as the search history: sequential numeric keys, stopping at the first
            // missing key. Rejected entries are skipped without stopping.
            string section = "RecentFiles";

            for ( int i=0; i<AppOptions.recentFilesMaxCount; i++ )
            {
                AppRecentFilesItem item = new AppRecentFilesItem();
                List<string> strList = AppOptions.m_resFile.GetStringList( section, i.ToString(), null );
                if ( strList == null )
                {
                    break;
                }

                if ( item.SetIniValue( strList ) )
                {
                    AppOptions.recentFiles.Add( item );
                }
            }
        }

        /// <summary>
        /// Clears the section and writes at most recentFilesMaxCount items; e.g. with 12 items and
        /// a maximum of 10, keys 0 to 9 are written.
        /// </summary>
        private static void SaveRecentOpenHistroy()
        {
            string section = "RecentFiles";
            AppOptions.m_resFile.RemoveSection( section );

            for ( int i=0; i<System.Math.Min( AppOptions.recentFiles.Count, AppOptions.recentFilesMaxCount ) ; i++ )
            {
                AppOptions.m_resFile.WriteStringList( section, i.ToString(),
                                                      AppOptions.recentFiles[i].GetIniValue() );
            }
        }
    } // Class AppOptions
} 
