/*
 * Describes one game installation and the rules a mod tool needs for it. Derived classes supply
 * the per-game lists through abstract hooks, and the constructor copies them into case-insensitive
 * sets. From the install folder, taken from the registry or forced by the caller, the code derives
 * the Data, INI and Creation Club list paths. It classifies plugin files and picks which BSA
 * archives load for system or user plugins through wildcard name rules. It also builds localized
 * strings file names, ranks raw voice formats, and composes an icon that reflects whether the game
 * is installed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;
using System.Resources;
using System.ComponentModel;

using AlbeTix.Misc;

namespace AlbeTix.Tes
{
    /// <summary>
    /// Tesゲーム環境の情報
    /// 
    /// _RegKeyBase32()
    /// _RegKeyBase64()
    /// _RegKeyInstallPathKey()
    /// の戻り値はレジストリキーが pluginstall/3 だった頃の Skyrim
    /// </summary>
    public abstract class TesEnvironment
    {
        //------------------------------------
        // メンバ変数
        //------------------------------------

        /// <summary>
        /// ゲームのフォルダ
        /// </summary>
        private string m_currentInstallFolder;
        /// <summary>
        /// ゲームの強制設定フォルダ
        /// </summary>
        private string m_forceInstallFolder;

        /// <summary>
        /// システムプラグインの名前
        /// </summary>
        private HashSet<string> m_sysPluginNames;
        /// <summary>
        /// DLCプラグインの名前
        /// </summary>
        private HashSet<string> m_dlcPluginNames;
        /// <summary>
        /// システム/DLCプラグインの名前
        /// </summary>
        private HashSet<string> m_sysDlcPluginNames;

        /// <summary>
        /// システムBSAのフィルター規則を適用するシステム/ユーザプラグインの名前
        /// ＊HearthFiresのユーザプラグインがデフォルトルールでロードされない件の対処
        /// </summary>
        private HashSet<string> m_applySysBsaRulePluginNames;

        /// <summary>
        /// Sys/Userプラグインに適用するBSA名のフィルタ規則
        /// </summary>
        private HashSet<string> m_sysBsaNameRules;
        /// <summary>
        /// Active rules for ordinary user plugins, where &lt;basename&gt; in a rule stands for the
        /// plugin's name; SetUserBsaNameRules replaces the whole set.
        /// </summary>
        private HashSet<string> m_userBsaNameRules;
        /// <summary>
        /// Unchanged copy of the game's system rules, kept so IsDefaultSysBsaNameRules can compare
        /// against it and GetDefaultSysBsaNameRules can hand out copies.
        /// </summary>
        private HashSet<string> m_defaultSysBsaNameRules;
        /// <summary>
        /// Unchanged copy of the game's user rules, used the same way as the system defaults above.
        /// </summary>
        private HashSet<string> m_defaultUserBsaNameRules;

        /// <summary>
        /// プラグインファイルの拡張子
        /// </summary>
        private HashSet<string> m_pluginExtensions;

        /// <summary>
        /// Creation Club Content の名前(ccShortName.esl)
        /// </summary>
        private HashSet<string> m_creationClubContentNames;
        /// <summary>
        /// Creation Club Content の名前の辞書
        /// </summary>
        private Dictionary<string, string> m_creationClubContentDict;

        /// <summary>
        /// 音声ファイルの拡張子
        /// </summary>
        private HashSet<string> m_voiceFileExtensions;
        /// <summary>
        /// 無加工音声ファイルの拡張子
        /// </summary>
        private HashSet<string> m_rawVoiceFileExtensions;
        /// <summary>
        /// 無加工音声ファイルの拡張子の優先順位
        /// </summary>
        private Dictionary<string, int> m_rawVoiceFilExtensionPriorities;

        /// <summary>
        /// 文字列テーブルファイルの拡張子
        /// </summary>
        private HashSet<string> m_stringsFileExtensions;


        /// <summary>
        /// GameBmp16
        /// 初期化時にリソースから読み込む
        /// </summary>
        private Bitmap m_gameBmp16;
        /// <summary>
        /// GameNotInstalledBmp16
        /// 初期化時にリソースから読み込む
        /// </summary>
        private Bitmap m_gameNotInstalledBmp16;

        //------------------------------------
        // ゲームごとの情報(派生クラスで実装)
        //------------------------------------
        /// <summary>
        /// キー名
        /// </summary>
        public abstract string GetKeyName();
        /// <summary>
        /// 短い名前
        /// </summary>
        public abstract string GetShortName();
        /// <summary>
        /// 長い名前
        /// </summary>
        public abstract string GetLongName();
        /// <summary>
        /// プラグインのバージョン
        /// </summary>
        public abstract TesPluginVersion GetPluginVersion();
        /// <summary>
        /// 設定INIファイル名
        /// </summary>
        public abstract string GetIniFileName();
        /// <summary>
        /// ゲーム設定書き込みINIファイル名
        /// </summary>
        public abstract string GetPrefsIniFileName();
        /// <summary>
        /// 現在の言語
        /// </summary>
        public abstract string GetCurrentNativeLang();
        /// <summary>
        /// 言語リソース対応
        /// </summary>
        public abstract bool IsSupportLocalization();
        /// <summary>
        /// プラグインファイルの拡張子の一覧
        /// </summary>
        protected abstract string[] _GamePluginExtensions();
        /// <summary>
        /// CC情報ファイル名
        /// </summary>
        protected abstract string _GameCreationClubContent();
        /// <summary>
        /// BSAファイルの拡張子
        /// </summary>
        public abstract string GetBsaFileExtension();
        /// <summary>
        /// レジストリ上のゲーム名
        /// </summary>
        protected abstract string _GameRegistryName();
        /// <summary>
        /// My Games 以下のフォルダ名
        /// </summary>
        protected abstract string _GameMyGamesName();
        /// <summary>
        /// AppData 以下のフォルダ名
        /// </summary>
        protected abstract string _GameAppDataName();
        /// <summary>
        /// システムプラグイン(Master)の名前一覧
        /// </summary>
        protected abstract string[] _GameSysPluginNames();
        /// <summary>
        /// DLCプラグイン名の一覧
        /// </summary>
        protected abstract string[] _GameDlcPluginNames();
        /// <summary>
        /// システムBSAのフィルター規則を適用するプラグイン名の一覧
        /// </summary>
        protected abstract string[] _GameApplySysBsaRulePluginNames();
        /// <summary>
        /// システムプラグイン用BSA名フィルタリングルールのデフォルト
        /// </summary>
        protected abstract string[] _GameDefaultSysBsaNameRules();
        /// <summary>
        /// ユーザプラグイン用BSA名フィルタリングルールのデフォルト
        /// </summary>
        protected abstract string[] _GameDefaultUserBsaNameRules();
        /// <summary>
        /// 音声ファイルの拡張子の一覧
        /// </summary>
        protected abstract string[] _GameVoiceFileExtensions();
        /// <summary>
        /// 無加工の音声ファイルの拡張子の一覧
        /// </summary>
        protected abstract string[] _GameRawVoiceFileExtensions();
        /// <summary>
        /// 文字列ファイルの拡張子の一覧
        /// </summary>
        protected abstract string[] _GameStringsFileExtensions();

        //------------------------------------
        // CCファイル名の判定
        //------------------------------------
        private Regex _RegexCreationClubContentFileName = new Regex(
            @"^cc[A-Z]{3}(sse|fo4)\d{3}-\S+\.esl$", RegexOptions.IgnoreCase
        );
        /// <summary>
        /// Matches a bare prefix such as "ccXYZsse001". IsCCPrefix uses it only when no Creation
        /// Club list was loaded.
        /// </summary>
        private Regex _RegexCreationClubContentPrefix = new Regex(
            @"^cc[A-Z]{3}(sse|fo4)\d{3}$", RegexOptions.IgnoreCase
        );
        /// <summary>
        /// Eleven characters: "cc", three letters, "sse" or "fo4", three digits. Both game tags are
        /// three characters long, so one length fits both patterns.
        /// </summary>
        private int _CreationClubContentPrefixLength = "ccAAAsse001".Length;

        //------------------------------------
        // コンストラクタ
        //------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        protected TesEnvironment()
        {
            //------------------------
            // メンバ変数を初期化
            //------------------------
            m_currentInstallFolder = GetDefaultInstallFolder();
            // An empty string means nothing is forced; SetForceInstallFolder fills this field, and
            // an empty path there clears it again.
            m_forceInstallFolder = "";

            //------------------------
            // クリエーションクラブ
            //------------------------
            m_creationClubContentNames = new HashSet<string>(
                StringComparer.OrdinalIgnoreCase
            );
            // Both collections must exist before the next call, because _LoadCreationClubContent
            // clears them first. It also needs m_currentInstallFolder, set just above, to build
            // the list file path.
            m_creationClubContentDict = new Dictionary<string, string>(
                StringComparer.OrdinalIgnoreCase
            );
            // Reads the game's Creation Club list file from the install folder. If the game is not
            // installed or has no such file, the sets stay empty and CC checks fall back to the
            // file-name regex.
            _LoadCreationClubContent();

            //------------------------
            // プラグインファイルの拡張子
            //------------------------
            m_pluginExtensions = new HashSet<string>(
                _GamePluginExtensions(),
                StringComparer.OrdinalIgnoreCase
            );

            //------------------------
            // システム/DLCプラグイン
            //------------------------
            m_sysPluginNames = new HashSet<string>(
                 _GameSysPluginNames(),
                StringComparer.OrdinalIgnoreCase
            );
            // All of these hooks are overrides called from the base constructor, before any
            // derived constructor body runs. They must therefore return constants and not depend
            // on state set in a derived constructor.
            m_dlcPluginNames = new HashSet<string>(
                _GameDlcPluginNames(),
                StringComparer.OrdinalIgnoreCase
            );
            // Starts the union as a copy of the system names, so adding the DLC names next leaves
            // m_sysPluginNames untouched.
            m_sysDlcPluginNames = new HashSet<string>(
                m_sysPluginNames,
                StringComparer.OrdinalIgnoreCase
            );
            // After this, a name in either list is found here, compared without regard to case.
            m_sysDlcPluginNames.AddRange(m_dlcPluginNames);

            // Plugins named here get the system BSA rules rather than the user rules in
            // GetUserBsaPaths.
            m_applySysBsaRulePluginNames = new HashSet<string>(
                _GameApplySysBsaRulePluginNames(),
                StringComparer.OrdinalIgnoreCase
            );

            //------------------------
            // BSAファイル名のフィルタルール
            //------------------------
            m_sysBsaNameRules = new HashSet<string>(
                _GameDefaultSysBsaNameRules(),
                StringComparer.OrdinalIgnoreCase
            );
            // The active and default sets are separate objects built from separate hook calls, so
            // replacing the active rules never alters the defaults.
            m_userBsaNameRules = new HashSet<string>(
                _GameDefaultUserBsaNameRules(),
                StringComparer.OrdinalIgnoreCase
            );
            // Defaults come from the same hook as the active set above, so the two start with the
            // same contents.
            m_defaultSysBsaNameRules = new HashSet<string>(
                _GameDefaultSysBsaNameRules(),
                StringComparer.OrdinalIgnoreCase
            );
            m_defaultUserBsaNameRules = new HashSet<string>(
                _GameDefaultUserBsaNameRules(),
                StringComparer.OrdinalIgnoreCase
            );

            //------------------------
            // 言語リソース
            //------------------------
            m_voiceFileExtensions = new HashSet<string>(
                _GameVoiceFileExtensions(),
                StringComparer.OrdinalIgnoreCase
            );
            // Extensions that differ only in case collapse into one entry here, so the priority
            // loop below never adds a duplicate key.
            m_rawVoiceFileExtensions = new HashSet<string>(
                _GameRawVoiceFileExtensions(),
                StringComparer.OrdinalIgnoreCase
            );
            // Maps each raw voice extension to its position in the set, and a lower number means a
            // higher priority. CompareRawVoiceFilePriority reads these numbers.
            m_rawVoiceFilExtensionPriorities = new Dictionary<string, int>(
               StringComparer.OrdinalIgnoreCase
            );
            // ElementAt walks the set from the start on each pass; the set holds only a few
            // extensions, so this stays cheap.
            for(int i_ext = 0; i_ext < m_rawVoiceFileExtensions.Count; ++i_ext) {
                // The position in the set's enumeration order becomes the priority value.
                m_rawVoiceFilExtensionPriorities.Add(
                    m_rawVoiceFileExtensions.ElementAt(i_ext),
                    i_ext
                );
            }

            // Live set handed out by GetStringsFileExtensions and used to build one strings file
            // name per extension.
            m_stringsFileExtensions = new HashSet<string>(
                _GameStringsFileExtensions(),
                StringComparer.OrdinalIgnoreCase
            );

            //------------------------
            // ゲームアイコンイメージ
            //------------------------
            var bmpStream = AlbeTixDataFile.GetDataFileStream(
                "GameBmp16_" + GetKeyName() + ".bmp"
            );
            // A bitmap file found in the data files, named from the key name, takes precedence
            // over the built-in resource. The same name without ".bmp" is the resource key.
            if(bmpStream != null) {
                // GameBmpStreamフォルダにDataファイルがある(リソースを上書きしている)場合
                m_gameBmp16 = (Bitmap)Image.FromStream(bmpStream);
            }
            else {
                // リソースからの読み込み
                ComponentResourceManager rsrcMgr = new ComponentResourceManager(typeof(TesEnvironment));
                // The resource lookup uses the same key pattern; if neither source has the image,
                // m_gameBmp16 stays null and no icons are built.
                m_gameBmp16 = (Bitmap)rsrcMgr.GetObject(
                    "GameBmp16_" + GetKeyName()
                );
            }

            // アイコンイメージがなければスキップ
            if(m_gameBmp16 != null) {
                // Magenta pixels become transparent, so magenta marks the background in these
                // 16-pixel images.
                m_gameBmp16.MakeTransparent(Color.Magenta);

                // 未インストール用オーバーレイイメージをリソースから読み込む
                ComponentResourceManager rsrcMgr = new ComponentResourceManager(typeof(TesEnvironment));
                // The overlay resource is shared by every game; it is drawn over the game icon to
                // mark it as not installed.
                var gameNotInstalledBmpOverlay16 = (Bitmap)rsrcMgr.GetObject(
                    "GameBmpNotInstalledOverlay16"
                );
                // The overlay is keyed with magenta in the same way, so only its non-magenta
                // pixels cover the base icon.
                gameNotInstalledBmpOverlay16.MakeTransparent(Color.Magenta);

                // The composite has the base icon's size; the overlay is drawn at its own size
                // from the top-left corner, so any part wider or taller than the base is cut off.
                m_gameNotInstalledBmp16 = new Bitmap(
                    m_gameBmp16.Width, m_gameBmp16.Height
                );
                // Drawing goes into the new bitmap only; m_gameBmp16 keeps its original pixels.
                Graphics g = Graphics.FromImage(m_gameNotInstalledBmp16);

                // The base goes down first so the overlay lands on top of it.
                g.DrawImage(m_gameBmp16, 0, 0);
                // Drawn at the overlay's own width and height with no scaling.
                g.DrawImage(gameNotInstalledBmpOverlay16,
                    0, 0, gameNotInstalledBmpOverlay16.Width, gameNotInstalledBmpOverlay16.Height
                );

                // Releases the drawing surface; the composite bitmap stays alive in
                // m_gameNotInstalledBmp16.
                g.Dispose();
            }
        }

        /// <summary>
        /// Equalsオーバーライド
        /// </summary>
        public override bool Equals(object obj)
        {
            //nullか異なるクラスならfalse
            if(obj == null || GetType() != obj.GetType()) {
                // Two instances count as equal only when they are of the exact same runtime type.
                return false;
            }

            // The cast is safe because the types were just checked to match.
            var po = (TesEnvironment)obj;
            // Equal short and long names make two same-typed instances equal, whatever their
            // install folders or rules.
            if((GetShortName() == po.GetShortName()) &&
               (GetLongName() == po.GetLongName())
            ) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Hash用のGetHashCodeオーバーライド
        /// </summary>
        public override int GetHashCode()
        {
            // Built from the same two names Equals compares, so equal instances always produce the
            // same hash code.
            return GetShortName().GetHashCode() ^ GetLongName().GetHashCode();
        }

        /// <summary>
        /// ゲームがインストールされているかどうか
        /// </summary>
        public bool IsInstalled()
        {
            // The current folder is empty only when the registry lookup failed and nothing valid
            // was forced.
            return !string.IsNullOrEmpty(m_currentInstallFolder);
        }

        //-------------------------------------
        // レジストリキーを返す仮想関数
        //-------------------------------------
        /// <summary>
        /// (仮想)32bit版レジストリキー
        /// </summary>
        protected virtual string _RegKeyBase32()
        {
            // The game's registry name is appended to this base. GetDefaultInstallFolder tries
            // this 32-bit view first.
            return (@"SOFTWARE\Bethesda Softworks\");
        }
        /// <summary>
        /// (仮想)64bit版レジストリキー
        /// </summary>
        protected virtual string _RegKeyBase64()
        {
            // Second attempt, under the Wow6432Node branch of HKLM, used when the first key is
            // missing.
            return (@"SOFTWARE\Wow6432Node\Bethesda Softworks\");
        }
        /// <summary>
        /// (仮想)インストールフォルダ取得のためのキー
        /// </summary>
        protected virtual string _RegKeyInstallPathKey()
        {
            // Value name read under the game's key to get its install path.
            return ("installed path");
        }

        //-------------------------------------
        // Installフォルダ関連の取得/設定
        //-------------------------------------
        /// <summary>
        /// ゲームのインストールフォルダをレジストリから取得して返す
        /// 取得できなかったら""
        /// </summary>
        public string GetDefaultInstallFolder()
        {
            //-------------------------------
            // レジストリからインストールパスを取得
            //-------------------------------
            string regKey32 = _RegKeyBase32() + _GameRegistryName();
            // The key names are built from the overridable bases plus the game's registry name, so
            // a derived class can move them.
            string regKey64 = _RegKeyBase64() + _GameRegistryName();
            // Name of the value that holds the path, not a key path.
            string regKeyPath = _RegKeyInstallPathKey();

            RegistryKey rk = null;
            // Both keys are opened read-only under HKEY_LOCAL_MACHINE.
            rk = Registry.LocalMachine.OpenSubKey(regKey32, false);

            if(rk == null) {
                // Used only when the first key is missing. If the first key exists but lacks the
                // value, this fallback is never tried.
                rk = Registry.LocalMachine.OpenSubKey(regKey64, false);
            }
            if(rk != null) {
                // A missing value gives null and falls through to "".
                var installPath = (string)rk.GetValue(regKeyPath);
                if(installPath != null) {
                    // Trimming and removing the trailing separator give paths in the same form as
                    // forced folders, so later Path.Combine and comparisons behave the same.
                    installPath = BxPath.RemoveLastDirChar(
                        installPath.Trim()
                    ); // 日本語化MODのレジストリには、最後に￥が付いていた。

                    // パスのチェック
                    if(IsValidInstallFolder(installPath)) {
                        // A registry path is accepted only if it passes the same checks as a
                        // forced folder, including the Data subfolder.
                        return installPath;
                    }
                }
            }

            // An empty string signals "not found"; IsInstalled and GetDataFolder treat it as not
            // installed.
            return ("");
        }
        /// <summary>
        /// インストールフォルダの取得
        /// </summary>
        public string GetInstallFolder()
        {
            return m_currentInstallFolder;
        }

        /// <summary>
        /// インストールフォルダのチェック
        /// </summary>
        public bool IsValidInstallFolder(string path)
        {
            // Surrounding spaces are ignored, so "  C:\Game  " is checked as "C:\Game".
            path = path.Trim();
            // Needs a non-empty absolute path to an existing folder that itself holds a "Data"
            // subfolder. A relative path fails even if it exists.
            if((path.Length > 0) &&
               Path.IsPathRooted(path) &&
               Directory.Exists(path) &&
               Directory.Exists(BxPath.Combine(path, "Data"))
            ) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// インストール場所の強制設定
        /// </summary>
        public bool SetForceInstallFolder(string path)
        {
            // Stays false only when a non-empty path fails validation; that case changes no state.
            bool result = false;

            path = path.Trim();
            if(path.Length == 0) {
                // Clearing the forced folder puts the registry location back in effect.
                m_forceInstallFolder = "";
                m_currentInstallFolder = GetDefaultInstallFolder();
                // The Creation Club list lives in the install folder, so every change of folder
                // reloads it.
                _LoadCreationClubContent();
                result = true;
            }
            else {
                if(IsValidInstallFolder(path)) {
                    // Validation runs on the form with the separator, and the stored value drops
                    // it: "C:\Game\" is stored as "C:\Game".
                    path = BxPath.RemoveLastDirChar(path);
                    // Both fields get the same value, so GetInstallFolder and
                    // GetForceInstallFolder agree while a folder is forced.
                    m_forceInstallFolder = m_currentInstallFolder = path;
                    // Reloaded only after the folder is stored, because the list path is built
                    // from GetInstallFolder.
                    _LoadCreationClubContent();
                    result = true;
                }
            }

            // False means the path was rejected and the previous folders and Creation Club list
            // remain.
            return result;
        }
        /// <summary>
        /// 強制設定されているインストールパスの取得
        /// </summary>
        public string GetForceInstallFolder()
        {
            // Empty when no folder is forced, even if the game was found in the registry.
            return m_forceInstallFolder;
        }

        /// <summary>
        /// データフォルダの取得
        /// </summary>
        public string GetDataFolder()
        {
            // Reads the current folder, which is either the forced one or the registry one.
            string ifolder = GetInstallFolder();
            if(ifolder.Length > 0) {
                // Existence is not checked again here, because every stored install folder passed
                // IsValidInstallFolder.
                return Path.Combine(ifolder, "Data");
            }
            // Callers such as _GetMatchRuleBsaFilePaths and IsInDataFolder treat "" as no Data
            // folder.
            return "";
        }

        //-------------------------------------
        // INIフォルダ/PATH関連の取得
        //-------------------------------------
        /// <summary>
        /// INIフォルダ( Documents/MyGames/ある場所)の取得
        /// </summary>
        public string GetIniFolder()
        {
            // Personal is the user's Documents folder, so this builds Documents\My Games\<game
            // folder name>.
            string iniPath = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                "My Games",
                _GameMyGamesName()
            );
            // Returns "" when the folder is missing, which the INI path getters and
            // GetCurrentNativeLang use to give up early.
            if(Directory.Exists(iniPath)) {
                return iniPath;
            }
            return "";
        }

        /// <summary>
        /// Appdataフォルダ( LocalApplicationData/ある場所)の取得
        /// </summary>
        public string GetAppDataFolder()
        {
            // Built under the local (non-roaming) application data folder from the game's AppData
            // name.
            string appDataPath = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                _GameAppDataName()
            );
            // As with the INI folder, a missing folder gives "" rather than a path.
            if(Directory.Exists(appDataPath)) {
                return appDataPath;
            }
            return "";
        }

        /// <summary>
        /// ゲーム設定INIファイルのパスを得る
        /// </summary>
        public string GetIniFilePath()
        {
            // Only the folder is checked for existence; the INI file itself may still be missing.
            string iniFolder = GetIniFolder();
            string iniFileName = GetIniFileName();
            // Both parts must be non-empty, so a game with no INI file name gives "".
            if((iniFolder.Length > 0) &&
               (iniFileName.Length > 0)
            ) {
                // Result is <My Games folder>\<INI name>.
                return Path.Combine(iniFolder, iniFileName);
            }
            return "";
        }

        /// <summary>
        /// ゲーム設定書き込みINIファイルのパスを得る
        /// </summary>
        public string GetPrefsIniPath()
        {
            // Same rule as GetIniFilePath, applied to the preferences INI name.
            string iniFolder = GetIniFolder();
            string prefsIniFileName = GetPrefsIniFileName();
            if((iniFolder.Length > 0) &&
               (prefsIniFileName.Length > 0)
            ) {
                // Result is <My Games folder>\<prefs INI name>.
                return Path.Combine(iniFolder, prefsIniFileName);
            }
            return "";
        }

        //--------------------------
        // レイアウト設定ファイル関連
        //--------------------------
        /// <summary>
        /// ファイル名からロードオーダー優先順位を取得する
        /// 小さい方が早い
        /// 指定した名前が分からない場合には 99
        /// </summary>
        public int GetPluginLoadOrderRankByName(string plgPath)
        {
            // Masters rank first: any .esm file gives 0.
            if(IsEsmFile(plgPath)) return 0;
            // CCの.eslはCCプラグインとしてロードされるので、専用の順位にする
            if(IsEslFile(plgPath)) {
                // A listed or pattern-matching Creation Club .esl gets 2, so it sorts between
                // masters and ordinary plugins. For example, "ccXYZsse001-Example.esl" gives 2 and
                // "MyLight.esl" gives 20.
                if(IsCCFile(plgPath)) return 2;
                else return 20;
            }
            // Plain .esp files share rank 20 with ordinary .esl files.
            if(IsEspFile(plgPath)) return 20;

            // Any other extension, or none, gives 99 so it sorts last.
            return 99;
        }

        //------------------------------
        // プラグインファイルチェック
        //------------------------------
        /// <summary>
        /// プラグインファイルかどうか
        /// </summary>
        public bool IsPluginFile(string path)
        {
            // GetExtension includes the dot, so entries in the set are expected in ".esp" form.
            var ext = Path.GetExtension(path);
            // The comparison ignores case, so "Foo.ESP" matches ".esp".
            return m_pluginExtensions.Contains(ext);
        }

        /// <summary>
        /// プラグインファイルの拡張子を得る
        /// </summary>
        public HashSet<string> GetPluginExtensions()
        {
            // Returns the live set, not a copy, so changes made by a caller affect this
            // environment.
            return m_pluginExtensions;
        }

        /// <summary>
        /// esmファイルかどうか
        /// </summary>
        public bool IsEsmFile(string path)
        {
            // Only the extension is checked; the file need not exist.
            return (Path.GetExtension(path).Equals(
                ".esm",
                StringComparison.OrdinalIgnoreCase
            ));
        }
        /// <summary>
        /// espファイルかどうか
        /// </summary>
        public bool IsEspFile(string path)
        {
            // Case-insensitive match on the last extension only: "a.esp.bak" is not an .esp file.
            return (Path.GetExtension(path).Equals(
                ".esp",
                StringComparison.OrdinalIgnoreCase
            ));
        }

        /// <summary>
        /// eslファイルかどうか
        /// </summary>
        public bool IsEslFile(string path)
        {
            // Says nothing about Creation Club status; IsCCFile decides that.
            return (Path.GetExtension(path).Equals(
                ".esl",
                StringComparison.OrdinalIgnoreCase
            ));
        }

        /// <summary>
        /// システムプラグインの名前を取得
        /// </summary>
        public HashSet<string> GetSysPluginNames()
        {
            // Live set, not a copy, unlike the BSA rule getters.
            return m_sysPluginNames;
        }

        /// <summary>
        /// DLCプラグインの名前を取得
        /// </summary>
        public HashSet<string> GetDlcPluginNames()
        {
            // Live set, not a copy.
            return m_dlcPluginNames;
        }

        /// <summary>
        /// システム/DLCプラグインの名前を取得
        /// </summary>
        public HashSet<string> GetSysDlcPluginNames()
        {
            // Live union set; changes made through it do not reach the separate system and DLC
            // sets.
            return m_sysDlcPluginNames;
        }

        /// <summary>
        /// 指定のファイルがデータファイル直下にあるものかどうか
        /// 厳密には、パスが一致しているのは確認できるが
        /// ゲーム設定のフォルダがデフォルトからずれていると判定できないので注意。
        /// </summary>
        public bool IsInDataFolder(string path)
        {
            // The trailing separator is removed so the form matches what the directory part of a
            // file path looks like.
            var dataFolder = BxPath.RemoveLastDirChar(GetDataFolder());
            // Not installed means no Data folder, so nothing can be inside it.
            if(string.IsNullOrEmpty(dataFolder)) return false;

            // Only files directly inside Data match: "...\Data\Foo.esp" gives true and
            // "...\Data\Sub\Foo.esp" gives false, because only the immediate parent folder is
            // compared, ignoring case.
            if(dataFolder.Equals(
                   BxPath.GetDirectoryName(path),
                   StringComparison.OrdinalIgnoreCase
               )
            ) {
                return true;
            }
            return false;
        }


        //------------------------------
        // CCファイルチェック
        //------------------------------

        /// <summary>
        /// CCプラグインに対応しているか
        /// </summary>
        public bool IsSupportCC()
        {
            // A game supports Creation Club content exactly when its hook names a list file.
            return !string.IsNullOrEmpty(_GameCreationClubContent());
        }

        /// <summary>
        /// CC情報ファイル名を得る
        /// </summary>
        public string GetCreationClubContentFileName()
        {
            // Just the file name; GetCreationClubContentFilePath joins it to the install folder.
            return _GameCreationClubContent();
        }

        /// <summary>
        /// CC情報ファイルパスを得る
        /// </summary>
        public string GetCreationClubContentFilePath()
        {
            // Null, not "", when the game is missing or the list is not supported;
            // _LoadCreationClubContent checks for both.
            if(!IsInstalled() || !IsSupportCC()) return null;

            // The list file sits directly in the install folder, not in Data.
            return Path.Combine(
                GetInstallFolder(),
                _GameCreationClubContent()
            );
        }

        /// <summary>
        /// CCプラグイン名リストを得る
        /// </summary>
        public HashSet<string> GetCreationClubContentNames()
        {
            // A copy, so callers cannot change the loaded list.
            return new HashSet<string>(
                m_creationClubContentNames,
                StringComparer.OrdinalIgnoreCase
            );
        }

        /// <summary>
        /// Creation club/(ゲーム略称)に対応してるかどうか
        /// </summary>
        public bool IsCCFile(string path, out string prefix)
        {
            // The prefix is "" unless the file is recognized as Creation Club content.
            prefix = "";
            bool isCC = false;

            // Null or empty paths, and games without Creation Club support, always give false.
            if(!string.IsNullOrEmpty(path) && IsSupportCC()) {
                var fileName = Path.GetFileName(path);

                // ccファイルかどうかを判定
                if(m_creationClubContentNames.Count > 0) {
                    // 確認済みリストがあるなら、そちらで判定
                    isCC = m_creationClubContentNames.Contains(fileName);
                }
                else {
                    // 確認済みリストの読み込みに失敗した場合、ファイル名の形式で判定
                    isCC = _RegexCreationClubContentFileName.IsMatch(fileName);
                }

                if(isCC) {
                    // Takes the first 11 characters of the file name: "ccXYZsse001-Example.esl"
                    // gives "ccXYZsse001".
                    prefix = Path.GetFileName(path).Substring(
                        0, _CreationClubContentPrefixLength
                    );
                }
            }

            return isCC;
        }
        /// <summary>
        /// Creation club/(ゲーム略称)に対応してるかどうか
        /// </summary>
        public bool IsCCFile(string path)
        {
            // The prefix is discarded; only the yes/no answer is returned.
            string tmp;
            return IsCCFile(path, out tmp);
        }
        /// <summary>
        /// Creation club/(ゲーム略称) prefixかどうか
        /// </summary>
        public bool IsCCPrefix(string prefix)
        {
            // False for games without Creation Club support.
            bool result = false;
            if(IsSupportCC()) {
                // With a loaded list, only prefixes seen in the list count; without one, any
                // well-formed prefix passes.
                if(m_creationClubContentNames.Count > 0) {
                    // The dictionary holds only prefixes of lines that matched the file-name
                    // pattern, so a listed but oddly named file adds no prefix.
                    if(m_creationClubContentDict.ContainsKey(prefix)) {
                        // The dictionary ignores case, so "CCXYZSSE001" also matches.
                        result = true;
                    }
                }
                else {
                    // Fallback check used when no list was loaded, for example because the list
                    // file was missing or unreadable.
                    result = _RegexCreationClubContentPrefix.IsMatch(prefix);
                }
            }
            // False covers unsupported games, unknown prefixes and malformed prefixes alike.
            return result;
        }

        /// <summary>
        /// Creation club/(ゲーム略称)をロードする
        /// </summary>
        private void _LoadCreationClubContent()
        {
            // Cleared first so a failed or missing load leaves both sets empty, which switches
            // IsCCFile and IsCCPrefix to the regex fallback.
            m_creationClubContentNames.Clear();
            // Emptied together with the name set so the two never describe different lists.
            m_creationClubContentDict.Clear();

            // Null when not installed or not supported, which ends the load right away.
            string ccPath = GetCreationClubContentFilePath();
            // Either null or "" ends the load with both sets left empty.
            if(string.IsNullOrEmpty(ccPath)) return;

            // An error while opening or reading stops the load, keeping any lines read before it.
            try {
                // Shared read-write access lets the file be read while another process has it
                // open.
                using(FileStream fs = new FileStream(
                          ccPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite
                      )
                ) {
                    // Read as ASCII, one file name per line.
                    using(StreamReader sr = new StreamReader(fs, Encoding.ASCII)) {
                        while(!sr.EndOfStream) {
                            // Trimming removes surrounding spaces and any stray carriage return,
                            // so names compare cleanly.
                            string line = sr.ReadLine().Trim();
                            // Blank lines are skipped and never become entries.
                            if(line.Length == 0) continue;

                            // Every non-blank line is listed, even one that does not match the
                            // naming pattern.
                            m_creationClubContentNames.Add(line);

                            // Only well-formed names add a prefix entry, so the 11-character
                            // Substring below always has enough characters.
                            if(_RegexCreationClubContentFileName.IsMatch(line)) {
                                var prefix = line.Substring(0, _CreationClubContentPrefixLength);
                                // When several files share a prefix, the first one listed is kept.
                                if(!m_creationClubContentDict.ContainsKey(prefix)) {
                                    m_creationClubContentDict.Add(
                                        prefix,
                                        line
                                    );
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception) {
                // エラーの場合はデフォルト処理に任せたいので、何もしない
            }
        }

        #region フィルタリング関連

        /// <summary>
        /// Skyrimのルール文字列 -> Regexオブジェクト 変換関数
        /// (pluginNameに<Basename>が含まれていたら置換)
        /// 失敗時には null が返る
        /// </summary>
        private Regex _CreateNameRuleRegex(string rule, string pluginName = null)
        {
            // Null means the rule was rejected or could not be compiled.
            Regex result = null;

            // Any failure in substitution, validation or compilation is swallowed and gives null.
            try {
                string ruleExt = rule;
                // Without a plugin name, any "<basename>" text stays in the rule as written.
                if(!string.IsNullOrEmpty(pluginName)) {
                    // Case-insensitive substitution: with "MyMod.esp", the rule "<Basename>*.bsa"
                    // becomes "MyMod*.bsa".
                    ruleExt = Regex.Replace(
                        ruleExt, "<basename>",
                        Path.GetFileNameWithoutExtension(pluginName),
                        RegexOptions.IgnoreCase
                    );
                }
                // Wildcards are swapped for '_' only to test the rule as a file name; the rule
                // text itself keeps them.
                string patternName = ruleExt.Replace('*', '_').Replace('?', '_');

                // Extension of the test form; "MyMod*.bsa" is checked as "MyMod_.bsa", which gives
                // ".bsa".
                var ext = BxPath.GetExtension(patternName);

                // ルールがBSA拡張子と異なる場合、
                // GetFileName()できない文字の場合はスキップ
                if(BxPath.IsValidFileName(patternName) &&
                   ext.Equals(GetBsaFileExtension(), StringComparison.OrdinalIgnoreCase)) {
                    // Escaping first makes dots and other characters literal, and turns '*' and
                    // '?' into "\*" and "\?", which the next two lines replace.
                    ruleExt = Regex.Escape(ruleExt);
                    // '*' matches any run of characters, including none.
                    ruleExt = ruleExt.Replace("\\*", ".*?");
                    // '?' matches exactly one character.
                    ruleExt = ruleExt.Replace("\\?", ".");
                    // Anchoring forces the whole file name to match. "MyMod*.bsa" becomes
                    // "^MyMod.*?\.bsa$", which matches "MyMod - Textures.bsa" but not
                    // "xMyMod.bsa".
                    ruleExt = "^" + ruleExt + "$";

                    // Matching ignores case; Singleline lets '.' match any character.
                    result = new Regex(
                        ruleExt,
                        RegexOptions.IgnoreCase | RegexOptions.Singleline
                    );
                }
            }
            catch(Exception) {
                // Noop
            }

            // The caller gets either a compiled regex or null.
            return result;
        }

        /// <summary>
        /// BSAネームフィルタリングルールに合致するかどうか
        /// 合致したルールindexを返す
        /// 合致しなかったら-1
        /// </summary>
        private int _MatchBsaNameRules(
            HashSet<string> bsaNameRules, string testPath, string pluginName = null
        ) {
            // Only the file name is tested, not the folder part.
            string testFileName = Path.GetFileName(testPath);
            // Rules are tried in the set's enumeration order, and the first match wins.
            for(int i = 0; i < bsaNameRules.Count; ++i) {
                // ElementAt walks the set from its start for each index.
                var bsaRule = bsaNameRules.ElementAt(i);

                // The regex is rebuilt for every rule on every call, with the plugin name
                // substituted each time.
                var regex = _CreateNameRuleRegex(bsaRule, pluginName);
                if(regex != null) {
                    // The returned index names the matching rule's position, which picks a bucket
                    // in _GetMatchRuleBsaFilePaths.
                    if(regex.IsMatch(testFileName)) return i;
                }
            }
            // -1 when no rule matches, or when every rule failed to compile.
            return -1;
        }

        /// <summary>
        /// BSAファイルフィルタリングルールに合致するファイルパス一覧を返す
        /// </summary>
        private HashSet<string> _GetMatchRuleBsaFilePaths(
            HashSet<string> bsaNameRules, string targetFolder, string pluginName = null
        ) {
            // Paths are kept once each, ignoring case.
            HashSet<string> result = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            // An empty folder, meaning not installed, or an empty rule set gives an empty result
            // without touching the disk.
            if(targetFolder.Length > 0 && bsaNameRules.Count > 0) {
                try {
                    // One bucket per rule, created on demand, so files group by the rule they
                    // first matched.
                    HashSet<string>[] bsaNames_rules = new HashSet<string>[bsaNameRules.Count];

                    // Only files directly in the folder with the BSA extension are examined;
                    // subfolders are ignored.
                    foreach(string bsaPath in Directory.EnumerateFiles(
                                targetFolder, "*" + GetBsaFileExtension(),
                                SearchOption.TopDirectoryOnly
                            )
                    ) {
                        // Each archive goes to the first rule it matches and is never counted
                        // twice.
                        int match = _MatchBsaNameRules(bsaNameRules, bsaPath, pluginName);
                        // Files matching no rule are left out.
                        if(match >= 0) {
                            // Buckets of rules that never match stay null and are skipped below.
                            if(bsaNames_rules[match] == null) {
                                bsaNames_rules[match] = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                            }
                            // The full path is stored; GetSysBsaNames and GetUserBsaNames cut it
                            // down to the file name.
                            bsaNames_rules[match].Add(bsaPath);
                        }
                    }

                    // BSAの読み込みルールに沿って並び替え
                    foreach(var bsaPaths in bsaNames_rules) {
                        // Skips rules that matched nothing.
                        if((bsaPaths != null) && bsaPaths.Count > 0) {
                            // AddRange appends the bucket's paths to the result set.
                            result.AddRange(bsaPaths);
                        }
                    }
                }
                catch { }
            }

            // Because the result is filled only after enumeration ends, a failure while listing
            // files leaves it empty.
            return result;
        }

        /// <summary>
        /// システムプラグイン用BSA名フィルタリングルールのデフォルトを取得する
        /// </summary>
        public HashSet<string> GetDefaultSysBsaNameRules()
        {
            // A copy, so callers cannot change the stored defaults.
            return new HashSet<string>(
                m_defaultSysBsaNameRules,
                StringComparer.OrdinalIgnoreCase
            );
        }
        /// <summary>
        /// ユーザプラグイン用BSA名フィルタリングルールのデフォルトを取得する
        /// </summary>
        public HashSet<string> GetDefaultUserBsaNameRules()
        {
            // A copy of the user defaults.
            return new HashSet<string>(
                m_defaultUserBsaNameRules,
                StringComparer.OrdinalIgnoreCase
            );
        }

        /// <summary>
        /// システムプラグイン用BSA名フィルタリングルールを取得する
        /// </summary>
        public HashSet<string> GetSysBsaNameRules()
        {
            // A copy of the active rules; SetSysBsaNameRules is the way to change them.
            return new HashSet<string>(
                m_sysBsaNameRules,
                StringComparer.OrdinalIgnoreCase
            );
        }
        /// <summary>
        /// ユーザプラグイン用BSA名フィルタリングルールを取得する
        /// </summary>
        public HashSet<string> GetUserBsaNameRules()
        {
            // A copy of the active user rules.
            return new HashSet<string>(
                m_userBsaNameRules,
                StringComparer.OrdinalIgnoreCase
            );
        }

        /// <summary>
        /// デフォルトと同じかどうか
        /// </summary>
        public bool IsDefaultSysBsaNameRules()
        {
            // SequenceEqual compares the two sets element by element in enumeration order, with
            // the default string comparison, which is case-sensitive.
            return (m_sysBsaNameRules.SequenceEqual(m_defaultSysBsaNameRules));
        }
        /// <summary>
        /// デフォルトと同じかどうか
        /// </summary>
        public bool IsDefaultUserBsaNameRules()
        {
            // Same comparison as IsDefaultSysBsaNameRules, for the user rules.
            return (m_userBsaNameRules.SequenceEqual(m_defaultUserBsaNameRules));
        }

        /// <summary>
        /// システムプラグイン用BSA名フィルタリングルールを設定
        /// </summary>
        public bool SetSysBsaNameRules(List<string> bsaNameRules)
        {
            // The whole list is validated first, so a single bad rule leaves the current rules
            // unchanged.
            if(CheckSysBsaNameRules(bsaNameRules)) {
                // Empty entries are dropped, and entries differing only in case collapse into one.
                m_sysBsaNameRules = new HashSet<string>(
                    bsaNameRules.Where(item => (item.Length > 0)),
                    StringComparer.OrdinalIgnoreCase
                );
                // A list that is empty or all blank is accepted and leaves no rules, so
                // GetSysBsaPaths then finds nothing.
                return true;
            }
            // False means the old rules remain in effect.
            return false;
        }
        /// <summary>
        /// ユーザプラグイン用BSA名フィルタリングルールを設定
        /// </summary>
        public bool SetUserBsaNameRules(List<string> bsaNameRules)
        {
            // Validated with the user check, which substitutes a placeholder for <basename>.
            if(CheckUserBsaNameRules(bsaNameRules)) {
                // Built the same way as the system rules: blank entries dropped and the comparison
                // ignores case.
                m_userBsaNameRules = new HashSet<string>(
                    bsaNameRules.Where(item => (item.Length > 0)),
                    StringComparer.OrdinalIgnoreCase
                );
                return true;
            }
            // Rejected lists change nothing.
            return false;
        }

        /// <summary>
        /// システムプラグイン用BSA名フィルタリングルールのチェック
        /// </summary>
        public bool CheckSysBsaNameRules(List<string> bsaNameRules)
        {
            // Stops at the first rule that fails to compile.
            foreach(string ruleStr in bsaNameRules) {
                // Blank entries are ignored here as they are in the setter.
                if(ruleStr.Length <= 0) continue;

                // Checked without a plugin name, so the rule text is tested as written.
                var regex = _CreateNameRuleRegex(ruleStr);
                if(regex == null) return false;
            }

            // True also for an empty list.
            return true;
        }
        /// <summary>
        /// ユーザプラグイン用BSA名フィルタリングルールのチェック
        /// </summary>
        public bool CheckUserBsaNameRules(List<string> bsaNameRules)
        {
            foreach(string ruleStr in bsaNameRules) {
                if(ruleStr.Length <= 0) continue;

                // A placeholder plugin name fills in <basename>, so "<basename>*.bsa" is checked
                // in its substituted form.
                var regex = _CreateNameRuleRegex(ruleStr, "dummyname");
                if(regex == null) return false;
            }

            // True when every non-blank rule compiles.
            return true;
        }

        /// <summary>
        /// システムプラグインのルールに沿ったBSAファイル名の一覧
        /// </summary>
        public HashSet<string> GetSysBsaNames()
        {
            // The same search as GetSysBsaPaths, reduced to file names.
            var bsaPaths = GetSysBsaPaths();
            // Names are kept once each, ignoring case.
            return new HashSet<string>(
                bsaPaths.Select(
                    path => Path.GetFileName(path)
                ),
                StringComparer.OrdinalIgnoreCase
            );
        }
        /// <summary>
        /// システムプラグインのルールに沿ったBSAファイルパスの一覧
        /// </summary>
        public HashSet<string> GetSysBsaPaths()
        {
            // System rules are matched in the game's Data folder with no plugin name, so
            // <basename> is never substituted here.
            return _GetMatchRuleBsaFilePaths(
                m_sysBsaNameRules, GetDataFolder()
            );
        }
        /// <summary>
        /// ユーザプラグインのルールに沿ったBSAファイル名の一覧
        /// </summary>
        public HashSet<string> GetUserBsaNames(string pluginPath)
        {
            // The same search as GetUserBsaPaths, reduced to file names.
            var bsaPaths = GetUserBsaPaths(pluginPath);
            return new HashSet<string>(
                bsaPaths.Select(
                    path => Path.GetFileName(path)
                ),
                StringComparer.OrdinalIgnoreCase
            );
        }
        /// <summary>
        /// ユーザプラグインのルールに沿ったBSAファイルパスの一覧
        /// </summary>
        public HashSet<string> GetUserBsaPaths(string pluginPath)
        {
            // Archives are looked for next to the plugin, in whatever folder it lives in, not
            // necessarily the game's Data folder.
            string dataFolder = Path.GetDirectoryName(pluginPath);
            // Only the file name is used to look up the list of plugins that get system rules.
            string plgName = Path.GetFileName(pluginPath);

            // Plugins on the game's list get the system rules, per the note on
            // m_applySysBsaRulePluginNames.
            if(m_applySysBsaRulePluginNames.Contains(plgName)) {
                // No plugin name is passed, matching how GetSysBsaPaths uses these rules.
                return _GetMatchRuleBsaFilePaths(
                    m_sysBsaNameRules,  dataFolder
                );
            }
            else {
                // The full path is passed; _CreateNameRuleRegex strips folder and extension before
                // substituting <basename>.
                return _GetMatchRuleBsaFilePaths(
                    m_userBsaNameRules, dataFolder, pluginPath
                );
            }
        }
        #endregion // フィルタリング関連

        //------------------------------
        // 文字列ファイル関連
        //------------------------------

        /// <summary>
        /// 文字列ファイルの拡張子を得る
        /// </summary>
        public HashSet<string> GetStringsFileExtensions()
        {
            // Live set, shared with the constructor-built field.
            return m_stringsFileExtensions;
        }

        /// <summary>
        /// 文字列ファイル名を得る
        ///   <plgNamekey>_<langCode>[.ext]
        /// </summary>
        public string GetStringsFileName(string langCode, string plgName, string ext="")
        {
            // The plugin's extension is dropped: ("english", "MyMod.esp", ".strings") gives
            // "MyMod_english.strings".
            string basePlgName = Path.GetFileNameWithoutExtension(plgName);
            // An empty ext gives just "MyMod_english".
            return (basePlgName + "_" + langCode + ext);
        }
        /// <summary>
        /// 文字列ファイル名を得る
        ///   <plgNamekey>_<langCode>[.ext]
        /// </summary>
        public string GetStringsFileName(TesGameLangItem gameLangItem, string plgName, string ext="")
        {
            // Uses the item's language code with the string overload.
            return GetStringsFileName(gameLangItem.LangCode, plgName, ext);
        }
        /// <summary>
        /// 文字列ファイルの名前一覧を得る
        ///   <plgNamekey>_<langCode>.*
        /// </summary>
        public HashSet<string> GetStringsFileNames(TesGameLangItem gameLangItem, string plgName)
        {
            // One name per strings extension, kept once each, ignoring case.
            return new HashSet<string> (
                GetStringsFileExtensions().Select(
                    ext => GetStringsFileName(gameLangItem, plgName, ext)
                ),
                StringComparer.OrdinalIgnoreCase
            );
        }

        /// <summary>
        /// 文字列ファイルのアセットパスを得る
        ///   <Data相対フォルダ>/strings/<plgNamekey>_<langCode>[.ext]
        /// </summary>
        public string GetStringsFileAssetPath(string langCode, string plgName, string ext="")
        {
            // Prefixed with "Strings\" and lowercased as a whole: "MyMod.esp" with "english" and
            // ".strings" gives "strings\mymod_english.strings".
            return ("Strings\\" + GetStringsFileName(langCode, plgName, ext)).ToLower();
        }
        /// <summary>
        /// 文字列ファイルのアセットパスを得る
        ///   <Data相対フォルダ>/strings/<plgNamekey>_<langCode>[.ext]
        /// </summary>
        public string GetStringsFileAssetPath(TesGameLangItem gameLangItem, string plgName, string ext="")
        {
            // Delegates with the item's language code.
            return GetStringsFileAssetPath(gameLangItem.LangCode, plgName, ext);
        }
        /// <summary>
        /// 文字列ファイルのアセットパスの一覧を得る
        ///   <Data相対フォルダ>/strings/<plgNamekey>_<langCode>.*
        /// </summary>
        public HashSet<string> GetStringsFileAssetPaths(string langCode, string plgName)
        {
            // One lowercased asset path per strings extension.
            return new HashSet<string> (
                GetStringsFileExtensions().Select(
                    ext => GetStringsFileAssetPath(langCode, plgName, ext)
                ),
                StringComparer.OrdinalIgnoreCase
            );
        }
        /// <summary>
        /// 文字列ファイルのアセットパスの一覧を得る
        ///   <Data相対フォルダ>/strings/<plgNamekey>_<langCode>.*
        /// </summary>
        public HashSet<string> GetStringsFileAssetPaths(TesGameLangItem gameLangItem, string plgName)
        {
            // Delegates with the item's language code.
            return GetStringsFileAssetPaths(gameLangItem.LangCode, plgName);
        }

        //------------------------------
        // 音声ファイル関連
        //------------------------------
        /// <summary>
        /// 音声ファイルの拡張子を得る
        /// </summary>
        public HashSet<string> GetVoiceFileExtensions()
        {
            // A copy, so callers cannot change the stored extensions.
            return new HashSet<string>(
                m_voiceFileExtensions,
                StringComparer.OrdinalIgnoreCase
            );
        }

        /// <summary>
        /// 無加工音声ファイルの拡張子を得る
        /// </summary>
        public HashSet<string> GetRawVoiceFileExtensions()
        {
            // A copy; the priorities themselves stay in m_rawVoiceFilExtensionPriorities.
            return new HashSet<string>(
                m_rawVoiceFileExtensions,
                StringComparer.OrdinalIgnoreCase
            );
        }

        /// <summary>
        /// 無加工音声ファイルの拡張子の優先度比較
        /// 左の方が高いなら負、右の方が高いなら正、同じなら0
        /// </summary>
        public int CompareRawVoiceFilePriority(string ext1, string ext2)
        {
            // -1 stands for an empty or unknown extension.
            int index1 = -1;
            int index2 = -1;

            if(!string.IsNullOrEmpty(ext1) &&
               m_rawVoiceFilExtensionPriorities.ContainsKey(ext1)
            ) {
                // Lookup ignores case, so ".WAV" finds ".wav".
                index1 = m_rawVoiceFilExtensionPriorities[ext1];
            }

            if(!string.IsNullOrEmpty(ext2) &&
               m_rawVoiceFilExtensionPriorities.ContainsKey(ext2)
            ) {
                index2 = m_rawVoiceFilExtensionPriorities[ext2];
            }

            // The difference of positions gives the sign. If .xwm is at 0 and .wav at 1, (".xwm",
            // ".wav") gives -1, so .xwm ranks higher. An unknown extension has -1, so it ranks
            // above every known one.
            return (index1 - index2);
        }

        //------------------------------
        // アイコン関連
        //------------------------------

        /// <summary>
        /// ゲームアイコンBitmapを得る(通常イメージ)
        /// </summary>
        public Bitmap GetGameBitmap16()
        {
            // Null when no icon was found in the data files or the resources.
            return m_gameBmp16;
        }

        /// <summary>
        /// ゲームアイコンBitmapを得る(インストール状態対応)
        /// </summary>
        public Bitmap GetGameStatedBitmap16()
        {
            // The composite icon is used while not installed; it is null too if the base icon is
            // missing.
            if(!IsInstalled()) return m_gameNotInstalledBmp16;
            // An installed game shows the plain icon.
            return m_gameBmp16;
        }

        //------------------------------
        // 言語リソース関連
        //------------------------------
        /// <summary>
        /// 現在の言語アイテムを取得をする
        /// </summary>
        public TesGameLangItem GetCurrentLangItem()
        {
            // Looks up the language read by GetCurrentNativeLang in this game's language table.
            return this.GetGameLang().GetLangItemByCode(
                GetCurrentNativeLang(), false
            );
        }

        //-------------------------------
        // GameRecDef関連のアクセッサ
        //-------------------------------

        /// <summary>
        /// Tesゲームごとのレコード定義定義の取得
        /// </summary>
        public TesGameRecDefItem GetRecDefItem()
        {
            // The definitions come from a shared instance keyed by this environment, so Equals and
            // GetHashCode decide which entry is used.
            return TesGameRecDef.Instance.GetDef(this);
        }

        /// <summary>
        /// Tesゲーム文字リソース一覧の取得
        /// </summary>
        public TesGameLang GetGameLang()
        {
            // Fetched from a shared manager keyed by this environment.
            return TesGameLangMgr.Instance.GetGameLang(this);
        }
    }

    /// <summary>
    /// Skyrimファミリ
    /// (ゲーム固有の情報はTesEnvironmentの派生クラスで設定する。
    /// Skyrimファミリ固有の情報はここで設定する。)
    /// </summary>
    public abstract class TesEnvSkyrimBase : TesEnvironment
    {
        /// <summary>
        /// Empty body: all setup runs in the base constructor, which calls the overrides below.
        /// </summary>
        public TesEnvSkyrimBase()
        {
        }

        /// <summary>
        /// システムプラグイン(Master)の名前一覧
        /// </summary>
        protected override string[] _GameSysPluginNames()
        {
            // Names are matched ignoring case once copied into the base class's sets.
            return new string[] {
                "Skyrim.esm",
                "Update.esm",
            };
        }
        /// <summary>
        /// DLCプラグイン名の一覧
        /// </summary>
        protected override string[] _GameDlcPluginNames()
        {
            // Merged with the system names into the union set by the base constructor.
            return new string[] {
                "Dawnguard.esm",
                "HearthFires.esm",
                "Dragonborn.esm",
            };
        }

        /// <summary>
        /// 音声ファイルの拡張子の一覧
        /// </summary>
        protected override string[] _GameVoiceFileExtensions()
        {
            // Both processed and raw forms of voice files.
            return (new string[] {
                ".fuz",
                ".xwm",
                ".wav",
                ".lip",
            });
        }
        /// <summary>
        /// 無加工の音声ファイルの拡張子の一覧
        /// </summary>
        protected override string[] _GameRawVoiceFileExtensions()
        {
            // The base constructor numbers these by their position in the set built from this
            // array, and lower numbers rank higher.
            return (new string[] {
                ".xwm",
                ".wav",
            });
        }

        /// <summary>
        /// 文字列ファイルの拡張子の一覧
        /// </summary>
        protected override string[] _GameStringsFileExtensions()
        {
            // Shared list of strings file extensions, used for every strings name and asset path.
            return (TesFileExts.StringsExts);
        }

        /// <summary>
        /// 共通の親フォルダ直下にある設定INIファイル名(ゲームによって置き場所が異なる)
        /// </summary>
        public override string GetIniFileName()
        {
            // GetIniFilePath joins this name to the My Games folder.
            return ("Skyrim.ini");
        }
        /// <summary>
        /// 共通の親フォルダ直下にあるゲーム設定書き込みINIファイル名(ゲームによって置き場所が異なる)
        /// </summary>
        public override string GetPrefsIniFileName()
        {
            // Joined to the same My Games folder by GetPrefsIniPath.
            return ("SkyrimPrefs.ini");
        }

        /// <summary>
        /// 現在の言語を設定INIファイルから読み込み
        /// </summary>
        public override string GetCurrentNativeLang()
        {
            // Without a My Games folder, the language defaults to English without reading any
            // file.
            if(GetIniFolder().Length == 0) return ("English");

            var bxIni = new BxResFile(false, "=");
            // Read in the system's default ANSI code page.
            bxIni.Load(GetIniFilePath(), Encoding.Default);
            // Reads sLanguage from the [General] section, defaulting to "English", then trims and
            // lowercases it.
            string sLang = bxIni.GetString(
                "General", "sLanguage", "English"
            ).Trim().ToLower();

            if(sLang.Length > 0) {
                // Capitalizes only the first letter: "JAPANESE" becomes "japanese" and then
                // "Japanese".
                sLang = sLang.Substring(0, 1).ToUpper() + sLang.Substring(1);
            }

            // An empty setting stays empty here.
            return sLang;
        }

        /// <summary>
        /// 言語リソース対応
        /// </summary>
        public override bool IsSupportLocalization()
        {
            // Every game in this family reports localization support.
            return true;
        }
    }
}
