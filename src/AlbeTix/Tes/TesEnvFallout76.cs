/*
 * Supplies the Fallout 76 values through overrides of TesEnvironment members. Beside names,
 * extensions, plugin lists and archive rules, it also overrides the registry lookup. Its two base
 * keys point at the Windows Uninstall branch, and the install path is read from a value named
 * "Path". The registry, My Games and app data names use ShortName, with its space, rather than
 * KeyName. There are no DLC masters and no Creation Club file. Localization is reported as
 * supported, with strings extensions from TesFileExts.StringsExts. GetCurrentNativeLang reads
 * sLanguage from the INI and upper-cases its first letter, falling back to "en" when there is no
 * INI folder.
 */
using System;
using System.IO;
using System.Text;

using AlbeTix.Misc;


namespace AlbeTix.Tes
{
    //-----------------------------------------------------------------------
    // Fallout 76 のゲーム環境
    //-----------------------------------------------------------------------
    public class TesEnvFallout76 : TesEnvironment
    {
        //-------------------------------------------------------------------
        // メンバ定数
        //-------------------------------------------------------------------
        public const string KeyName     = "Fallout76";

        /// <summary>
        /// ShortName and LongName are both "Fallout 76" and differ from KeyName only by the space.
        /// </summary>
        public const string ShortName   = "Fallout 76";
        public const string LongName    = "Fallout 76";

        //-------------------------------------------------------------------
        // コンストラクタ
        //-------------------------------------------------------------------
        public TesEnvFallout76()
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
        { return TesPluginVersion.Fallout76; }

        // プラグインファイルの拡張子
        protected override string[] _GamePluginExtensions()
        {
            // The same three plugin extensions as the Fallout 4 class.
            return new string[]
            {
                ".esm", ".esp", ".esl"
            };
        }

        // CreationClubファイルの拡張子
        protected override string _GameCreationClubContent()
        { return null; }

        // BSA ファイルの拡張子
        public override string GetBsaFileExtension()
        { return ".ba2"; }

        // レジストリ情報のベースキー:32bit
        protected override string _RegKeyBase32()
        {
            // The base key is the Uninstall branch under SOFTWARE rather than a game-specific key.
            // It ends with a backslash.
            return @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\";
        }

        // レジストリ情報のベースキー:64bit
        protected override string _RegKeyBase64()
        {
            // The same path as _RegKeyBase32 with WOW6432Node inserted after SOFTWARE.
            return @"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall\";
        }

        // インストール場所をコードするキー
        protected override string _RegKeyInstallPathKey()
        {
            // Names the registry value, "Path", that this class gives as the holder of the install
            // location.
            return "Path";
        }

        // レジストリ用のゲーム名
        protected override string _GameRegistryName()
        { return ShortName; }

        // My Gamesフォルダの親フォルダ名
        protected override string _GameMyGamesName()
        { return ShortName; }

        // 環境変数 %LOCALAPPDATA% 内のフォルダ名
        protected override string _GameAppDataName()
        { return ShortName; }

        // システムプラグイン名
        protected override string[] _GameSysPluginNames()
        {
            // The single master plugin, SeventySix.esm.
            return new string[]
            {
                "SeventySix.esm"
            };
        }

        // DLCプラグイン名
        protected override string[] _GameDlcPluginNames()
        {
            // No DLC masters: the method returns an empty array, not null.
            return new string[]
            {
            };
        }

        // BSAファイル名 規則用のシステムプラグイン名
        protected override string[] _GameApplySysBsaRulePluginNames()
        {
            // Matches _GameSysPluginNames.
            return new string[]
            {
                "SeventySix.esm"
            };
        }

        // BSAファイル名 標準規則
        protected override string[] _GameDefaultSysBsaNameRules()
        {
            // Twenty-eight entries, listed mostly alphabetically. Voices_* is the only wildcard,
            // and there is no bare "SeventySix - *.ba2" entry as the other games' lists have.
            return new string[]
            {
                "SeventySix - Animations.ba2",
                "SeventySix - ATX_Main.ba2",
                "SeventySix - ATX_Textures.ba2",
                "SeventySix - EnlightenExteriors01.ba2",
                "SeventySix - EnlightenExteriors02.ba2",
                "SeventySix - EnlightenExteriors.ba2",
                "SeventySix - GeneratedMeshes.ba2",
                "SeventySix - GeneratedTextures.ba2",
                "SeventySix - Interface.ba2",
                "SeventySix - Localization.ba2",
                "SeventySix - Materials.ba2",
                "SeventySix - Meshes01.ba2",
                "SeventySix - Meshes02.ba2",
                "SeventySix - MeshesExtra.ba2",
                "SeventySix - MiscClient.ba2",
                "SeventySix - Shaders.ba2",
                "SeventySix - Sounds01.ba2",
                "SeventySix - Sounds02.ba2",
                "SeventySix - Startup.ba2",
                "SeventySix - Textures01.ba2",
                "SeventySix - Textures02.ba2",
                "SeventySix - Textures03.ba2",
                "SeventySix - Textures04.ba2",
                "SeventySix - Textures05.ba2",
                "SeventySix - Textures06.ba2",
                "SeventySix - Voices.ba2",
                "SeventySix - Voices_en.ba2",
                "SeventySix - Voices_*.ba2",
            };
        }

        // ユーザ作成BSAファイル名 標準規則
        protected override string[] _GameDefaultUserBsaNameRules()
        {
            // Eleven user rules built on <basename>. Unlike the system list above, these end with
            // a "- *.ba2" catch-all.
            return new string[]
            {
                "<basename>.ba2",
                "<basename> - Main.ba2",
                "<basename> - Interface.ba2",
                "<basename> - Localization.ba2",
                "<basename> - Textures.ba2",
                "<basename> - MiscClient.ba2",
                "<basename> - Sounds.ba2",
                "<basename> - Voices.ba2",
                "<basename> - Voices_en.ba2",
                "<basename> - Voices_*.ba2",
                "<basename> - *.ba2"
            };
        }

        // 台詞ファイルの拡張子
        protected override string[] _GameVoiceFileExtensions()
        {
            // The same voice extensions as the Fallout 4 class.
            return new string[]
            {
                ".fuz", ".xwm", ".wav", ".lip"
            };
        }

        // 台詞ファイルの波形の拡張子
        protected override string[] _GameRawVoiceFileExtensions()
        {
            // The voice list without ".fuz" and ".lip".
            return new string[]
            {
                ".xwm", ".wav"
            };
        }

        // 文字列定義ファイルの拡張子
        protected override string[] _GameStringsFileExtensions()
        { return TesFileExts.StringsExts; }

        // INIファイル名
        public override string GetIniFileName()
        { return "Fallout76.ini"; }

        // 個人設定INIファイル名
        public override string GetPrefsIniFileName()
        { return "Fallout76Prefs.ini"; }

        // 現在の言語を取得
        public override string GetCurrentNativeLang()
        {
            // With no INI folder, "en" is returned without reading the file.
            if (String.IsNullOrEmpty(GetIniFolder()))
                return "en";

            // "=" separated INI read with Encoding.Default.
            BxResFile bxr = new BxResFile(false, "=", false, null);
            bxr.Load(GetIniFilePath(), System.Text.Encoding.Default);

            // Default "en". The value is trimmed and lower-cased before capitalizing.
            string lang = bxr.GetString(
                "General", "sLanguage", "en").Trim().ToLower();
            // Upper-cases the first character only, so "en" gives "En". An empty value stays "".
            if (lang.Length > 0)
                lang = lang.Substring(0, 1).ToUpper() + lang.Substring(1);

            return lang;
        }

        // ローカライズ対応か
        public override bool IsSupportLocalization()
        { return true; }
    };
}
