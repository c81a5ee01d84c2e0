/*
 * Describes the Fallout 3 setup to the program through fixed-value overrides of TesEnvironment
 * members: display names, plugin and archive extensions, master and DLC plugin lists, archive
 * naming patterns, voice file extensions and INI file names. Only GetCurrentNativeLang reads
 * anything from disk; it opens the INI file that GetIniFilePath gives and takes the language from
 * it. The registry, My Games and local app data folder names all reuse KeyName. No Creation Club
 * file is given, and the strings extension list is empty.
 */
using System;
using System.Text;

using AlbeTix.Misc;


namespace AlbeTix.Tes
{
    //-----------------------------------------------------------------------
    // Fallout3 のゲーム環境
    //-----------------------------------------------------------------------
    public class TesEnvFallout3 : TesEnvironment
    {
        //-------------------------------------------------------------------
        // メンバ定数
        //-------------------------------------------------------------------
        public const string KeyName = "Fallout3";

        /// <summary>
        /// ShortName and LongName are the same text for this game. KeyName has no space.
        /// </summary>
        public const string ShortName = "Fallout 3";
        public const string LongName = "Fallout 3";

        //-------------------------------------------------------------------
        // コンストラクタ
        //-------------------------------------------------------------------
        public TesEnvFallout3()
        {
        }

        // キー名
        public override string GetKeyName()
        { return KeyName; }

        // 省略名を返す
        public override string GetShortName()
        { return ShortName; }

        // 正式名称を返す
        public override string GetLongName()
        { return LongName; }

        // プラグインバージョン
        public override TesPluginVersion GetPluginVersion()
        { return TesPluginVersion.Fallout3; }

        // プラグインファイルの拡張子
        protected override string[] _GamePluginExtensions()
        { return new string[] { ".esm", ".esp" }; }

        // CreationClubファイルの拡張子
        protected override string _GameCreationClubContent()
        { return null; }

        // BSA ファイルの拡張子
        public override string GetBsaFileExtension()
        { return ".bsa"; }

        // レジストリ用のゲーム名
        protected override string _GameRegistryName()
        { return KeyName; }

        // My Gamesフォルダの親フォルダ名
        protected override string _GameMyGamesName()
        { return KeyName; }

        // 環境変数 %LOCALAPPDATA% 内のフォルダ名
        protected override string _GameAppDataName()
        { return KeyName; }

        // システムプラグイン名
        protected override string[] _GameSysPluginNames()
        {
            // A single master plugin. It is also the only entry returned by
            // _GameApplySysBsaRulePluginNames below.
            return new string[]
            {
                "Fallout3.esm"
            };
        }

        // DLCプラグイン名
        protected override string[] _GameDlcPluginNames()
        {
            // Five DLC masters, each with the .esm extension listed in _GamePluginExtensions.
            return new string[]
            {
                "Anchorage.esm",
                "BrokenSteel.esm",
                "ThePitt.esm",
                "Zeta.esm",
                "PointLookout.esm"
            };
        }

        // BSAファイル名 規則用のシステムプラグイン名
        protected override string[] _GameApplySysBsaRulePluginNames()
        {
            return new string[]
            {
                "Fallout3.esm"
            };
        }

        // BSAファイル名 標準規則
        protected override string[] _GameDefaultSysBsaNameRules()
        {
            // Exact archive names come first, then the Textures* and Voices* wildcard patterns,
            // and the broadest pattern, "Fallout - *.bsa", is last. Every entry uses the .bsa
            // extension that GetBsaFileExtension returns.
            return new string[]
            {
                "Fallout - MenuVoices.bsa",
                "Fallout - Meshes.bsa",
                "Fallout - Misc.bsa",
                "Fallout - Sound.bsa",
                "Fallout - Textures*.bsa",
                "Fallout - Voices*.bsa",
                "Fallout - *.bsa"
            };
        }

        // ユーザ作成BSAファイル名 標準規則
        protected override string[] _GameDefaultUserBsaNameRules()
        {
            // User archive rules are built around the literal token <basename>. They run from the
            // plain name to the "- *" catch-all.
            return new string[]
            {
                "<basename>.bsa",
                "<basename> - Main.bsa",
                "<basename> - Sounds.bsa",
                "<basename> - Voices*.bsa",
                "<basename> - *.bsa"
            };
        }

        // 台詞ファイルの拡張子
        protected override string[] _GameVoiceFileExtensions()
        {
            return new string[]
            {
                ".ogg", ".wav", ".lip"
            };
        }

        // 台詞ファイルの波形の拡張子
        protected override string[] _GameRawVoiceFileExtensions()
        {
            // The same list as _GameVoiceFileExtensions without ".lip".
            return new string[]
            {
                ".ogg", ".wav",
            };
        }

        // 文字列定義ファイルの拡張子
        protected override string[] _GameStringsFileExtensions()
        { return new string[] { }; }

        // INIファイル名
        public override string GetIniFileName()
        { return "Fallout.ini"; }

        // 個人設定INIファイル名
        public override string GetPrefsIniFileName()
        { return "FalloutPrefs.ini"; }

        // 現在の言語を取得
        public override string GetCurrentNativeLang()
        {
            // With no INI folder the method returns "English" at once and does not read any file.
            if (String.IsNullOrEmpty(GetIniFolder()))
                return "English";

            // The INI is parsed with "=" as the key/value separator and read with
            // Encoding.Default, the platform default encoding.
            BxResFile bxr = new BxResFile(false, "=", false, null);
            bxr.Load(GetIniFilePath(), System.Text.Encoding.Default);

            // sLanguage is taken from the General section with "English" as the default value,
            // then trimmed and lower-cased. For example, " ENGLISH " becomes "english".
            string lang = bxr.GetString(
                "General", "sLanguage", "English").Trim().ToLower();
            // Only the first letter is raised, so "english" becomes "English". A value that trims
            // to nothing skips this step and is returned as "".
            if (lang.Length > 0)
                lang = lang.Substring(0, 1).ToUpper() + lang.Substring(1);

            return lang;
        }

        // ローカライズ対応か
        public override bool IsSupportLocalization()
        { return false; }
    }
}
