/*
 * Supplies the Fallout 4 values through overrides of TesEnvironment members: names, the
 * .esm/.esp/.esl plugin extensions, the .ba2 archive extension, the Creation Club list file,
 * master and DLC plugins, and archive naming patterns. Unlike the older Fallout classes here, it
 * takes its strings-file extensions from TesFileExts.StringsExts and reports localization support.
 * GetCurrentNativeLang is the one method that reads a file. It opens the game INI and returns
 * sLanguage with its first letter upper-cased, or "en" when no INI folder is known. The registry,
 * My Games and app data names all reuse KeyName.
 */
using System;
using System.Text;

using AlbeTix.Misc;


namespace AlbeTix.Tes
{
    //-----------------------------------------------------------------------
    // Fallout 4 のゲーム環境
    //-----------------------------------------------------------------------
    public class TesEnvFallout4 : TesEnvironment
    {
        //-------------------------------------------------------------------
        // メンバ定数
        //-------------------------------------------------------------------
        public const string KeyName     = "Fallout4";

        /// <summary>
        /// Both display names are "Fallout 4"; only KeyName drops the space.
        /// </summary>
        public const string ShortName   = "Fallout 4";
        public const string LongName    = "Fallout 4";

        //-------------------------------------------------------------------
        // コンストラクタ
        //-------------------------------------------------------------------
        public TesEnvFallout4()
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
        { return TesPluginVersion.Fallout4; }

        // プラグインファイルの拡張子
        protected override string[] _GamePluginExtensions()
        {
            // Adds .esl to the two extensions that the Fallout 3 and New Vegas classes list.
            return new string[]
            {
                ".esm", ".esp", ".esl"
            };
        }

        // CreationClubファイルの拡張子
        protected override string _GameCreationClubContent()
        { return "Fallout4.ccc"; }

        // BSA ファイルの拡張子
        public override string GetBsaFileExtension()
        { return ".ba2"; }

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
            // One master, which is also the only plugin named for the system archive rules below.
            return new string[]
            {
                "Fallout4.esm"
            };
        }

        // DLCプラグイン名
        protected override string[] _GameDlcPluginNames()
        {
            // Six DLC masters. The names are kept exactly as written, including the lower-case "w"
            // in the workshop entries.
            return new string[]
            {
                "DLCCoast.esm",
                "DLCNukaWorld.esm",
                "DLCRobot.esm",
                "DLCworkshop01.esm",
                "DLCworkshop02.esm",
                "DLCworkshop03.esm"
            };
        }

        // BSAファイル名 規則用のシステムプラグイン名
        protected override string[] _GameApplySysBsaRulePluginNames()
        {
            // Matches _GameSysPluginNames: the single master Fallout4.esm.
            return new string[]
            {
                "Fallout4.esm"
            };
        }

        // BSAファイル名 標準規則
        protected override string[] _GameDefaultSysBsaNameRules()
        {
            // Fifteen entries. Fixed archive names come first, then the voice entries running from
            // "Voices" to "Voices_*", then Animations and Textures*. The broad "Fallout4 - *.ba2"
            // is last.
            return new string[]
            {
                "Fallout4 - Startup.ba2",
                "Fallout4 - Shaders.ba2",
                "Fallout4 - Interface.ba2",
                "Fallout4 - Meshes.ba2",
                "Fallout4 - MeshesExtra.ba2",
                "Fallout4 - Misc.ba2",
                "Fallout4 - Nvflex.ba2",
                "Fallout4 - Sounds.ba2",
                "Fallout4 - Materials.ba2",
                "Fallout4 - Voices.ba2",
                "Fallout4 - Voices_en.ba2",
                "Fallout4 - Voices_*.ba2",
                "Fallout4 - Animations.ba2",
                "Fallout4 - Textures*.ba2",
                "Fallout4 - *.ba2"
            };
        }

        // ユーザ作成BSAファイル名 標準規則
        protected override string[] _GameDefaultUserBsaNameRules()
        {
            // Eight user rules on the literal <basename> token, ending with the "- *.ba2"
            // catch-all after the voice patterns.
            return new string[]
            {
                "<basename>.ba2",
                "<basename> - Main.ba2",
                "<basename> - Interface.ba2",
                "<basename> - Textures.ba2",
                "<basename> - Voices.ba2",
                "<basename> - Voices_en.ba2",
                "<basename> - Voices_*.ba2",
                "<basename> - *.ba2"
            };
        }

        // 台詞ファイルの拡張子
        protected override string[] _GameVoiceFileExtensions()
        {
            // ".fuz" and ".lip" are voice files here but are left out of the raw waveform list
            // below.
            return new string[]
            {
                ".fuz", ".xwm", ".wav", ".lip"
            };
        }

        // 台詞ファイルの波形の拡張子
        protected override string[] _GameRawVoiceFileExtensions()
        {
            // Raw waveforms are only .xwm and .wav.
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
        { return "Fallout4.ini"; }

        // 個人設定INIファイル名
        public override string GetPrefsIniFileName()
        { return "Fallout4Prefs.ini"; }

        // 現在の言語を取得
        public override string GetCurrentNativeLang()
        {
            // The fallback is the code "en", not a language name as in the Fallout 3 class.
            if (String.IsNullOrEmpty(GetIniFolder()))
                return "en";

            // Same INI parsing as the older games: "=" separator and Encoding.Default.
            BxResFile bxr = new BxResFile(false, "=", false, null);
            bxr.Load(GetIniFilePath(), System.Text.Encoding.Default);

            // sLanguage from General is trimmed and lower-cased, with "en" as the default. For
            // example, "EN " becomes "en".
            string lang = bxr.GetString(
                "General", "sLanguage", "en").Trim().ToLower();
            // Upper-cases the first letter, so a stored "en" comes back as "En". The no-INI-folder
            // return above gives "en" without this step.
            if (lang.Length > 0)
                lang = lang.Substring(0, 1).ToUpper() + lang.Substring(1);

            return lang;
        }

        // ローカライズ対応か
        public override bool IsSupportLocalization()
        { return true; }
    };
}
