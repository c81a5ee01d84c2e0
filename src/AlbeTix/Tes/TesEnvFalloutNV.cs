/*
 * Supplies the Fallout New Vegas values through overrides of TesEnvironment members, in the same
 * shape as the Fallout 3 class: .esm/.esp plugins, .bsa archives, .ogg/.wav voices, no strings
 * files and no localization. It differs in its key and display names, its master and DLC lists,
 * and a system archive list without "MenuVoices". It shares the INI file names "Fallout.ini" and
 * "FalloutPrefs.ini" with the Fallout 3 class. GetCurrentNativeLang reads sLanguage from that INI
 * and returns it with its first letter upper-cased, or "English" when there is no INI folder.
 */
using System;
using System.Text;

using AlbeTix.Misc;


namespace AlbeTix.Tes
{
    //-----------------------------------------------------------------------
    // Fallout New Vegas のゲーム環境
    //-----------------------------------------------------------------------
    public class TesEnvFalloutNV : TesEnvironment
    {
        //-------------------------------------------------------------------
        // メンバ定数
        //-------------------------------------------------------------------
        public const string KeyName     = "FalloutNV";

        /// <summary>
        /// The one game in these files whose ShortName and LongName differ.
        /// </summary>
        public const string ShortName   = "Fallout NV";
        public const string LongName    = "Fallout New Vegas";

        //-------------------------------------------------------------------
        // コンストラクタ
        //-------------------------------------------------------------------
        public TesEnvFalloutNV()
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
        { return TesPluginVersion.FalloutNV; }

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
            // The single master plugin, FalloutNV.esm.
            return new string[]
            {
                "FalloutNV.esm"
            };
        }

        // DLCプラグイン名
        protected override string[] _GameDlcPluginNames()
        {
            // Nine DLC masters, all .esm.
            return new string[]
            {
                "TribalPack.esm",
                "MercenaryPack.esm",
                "ClassicPack.esm",
                "CaravanPack.esm",
                "DeadMoney.esm",
                "HonestHearts.esm",
                "OldWorldBlues.esm",
                "LonesomeRoad.esm",
                "GunRunnersArsenal.esm",
            };
        }

        // BSAファイル名 規則用のシステムプラグイン名
        protected override string[] _GameApplySysBsaRulePluginNames()
        {
            // The same single name as _GameSysPluginNames.
            return new string[]
            {
                "FalloutNV.esm"
            };
        }

        // BSAファイル名 標準規則
        protected override string[] _GameDefaultSysBsaNameRules()
        {
            // Six rules: the fixed names, then the Textures* and Voices* patterns, then the
            // "Fallout - *.bsa" catch-all.
            return new string[]
            {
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
            // Five user rules on the <basename> token, identical in form to the Fallout 3 list.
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
            // Voice files: .ogg and .wav audio plus .lip.
            return new string[]
            {
                ".ogg", ".wav", ".lip"
            };
        }

        // 台詞ファイルの波形の拡張子
        protected override string[] _GameRawVoiceFileExtensions()
        {
            // The voice list without ".lip".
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
            // Returns "English" without opening a file when no INI folder is known.
            if (String.IsNullOrEmpty(GetIniFolder()))
                return "English";

            // Loads the INI with "=" as separator and Encoding.Default.
            BxResFile bxr = new BxResFile(false, "=", false, null);
            bxr.Load(GetIniFilePath(), System.Text.Encoding.Default);

            // sLanguage under General, with "English" as the default value. It is trimmed and
            // lower-cased.
            string lang = bxr.GetString(
                "General", "sLanguage", "English").Trim().ToLower();
            // Restores a capital first letter, so " ENGLISH" ends as "English". An empty value is
            // returned as "".
            if (lang.Length > 0)
                lang = lang.Substring(0, 1).ToUpper() + lang.Substring(1);

            return lang;
        }

        // ローカライズ対応か
        public override bool IsSupportLocalization()
        { return false; }
    }
}
