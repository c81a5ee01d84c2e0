/*
 * Supplies the Oblivion values through overrides of TesEnvironment members. These cover names,
 * .esm/.esp plugins, .bsa archives, the master and DLC plugin lists, archive naming patterns and
 * voice extensions, which use .mp3. The registry, My Games and app data names are all the literal
 * "Oblivion". GetCurrentNativeLang works differently from the Fallout classes. It reads the
 * integer iLanguage from the INI and returns its decimal text, falling back to "0" when no INI
 * folder is known. No strings files or localization are supported.
 */
using System;
using System.Text;

using AlbeTix.Misc;


namespace AlbeTix.Tes
{
    //-----------------------------------------------------------------------
    // Oblivion のゲーム環境
    //-----------------------------------------------------------------------
    public class TesEnvOblivion : TesEnvironment
    {
        //-------------------------------------------------------------------
        // メンバ定数
        //-------------------------------------------------------------------
        public const string KeyName = "Oblivion";

        /// <summary>
        /// KeyName, ShortName and LongName are all "Oblivion".
        /// </summary>
        public const string ShortName = "Oblivion";
        public const string LongName = "Oblivion";

        //-------------------------------------------------------------------
        // コンストラクタ
        //-------------------------------------------------------------------
        public TesEnvOblivion()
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
        { return TesPluginVersion.Oblivion; }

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
        { return "Oblivion"; }

        // My Gamesフォルダの親フォルダ名
        protected override string _GameMyGamesName()
        { return "Oblivion"; }

        // 環境変数 %LOCALAPPDATA% 内のフォルダ名
        protected override string _GameAppDataName()
        { return "Oblivion"; }

        // システムプラグイン名
        protected override string[] _GameSysPluginNames()
        {
            // The single master plugin, Oblivion.esm.
            return new string[]
            {
                "Oblivion.esm"
            };
        }

        // DLCプラグイン名
        protected override string[] _GameDlcPluginNames()
        {
            // Ten DLC plugins, all .esp, unlike the .esm DLC masters of the Fallout games.
            return new string[]
            {
                "DLCShiveringIsles.esp",
                "Knights.esp",
                "DLCBattlehornCastle.esp",
                "DLCThievesDen.esp",
                "DLCFrostcrag.esp",
                "DLCOrrery.esp",
                "DLCMehrunesRazor.esp",
                "DLCHorseArmor.esp",
                "DLCSpellTomes.esp",
                "DLCVileLair.esp"
            };
        }

        // BSAファイル名 規則用のシステムプラグイン名
        protected override string[] _GameApplySysBsaRulePluginNames()
        {
            // Matches _GameSysPluginNames.
            return new string[]
            {
                "Oblivion.esm"
            };
        }

        // BSAファイル名 標準規則
        protected override string[] _GameDefaultSysBsaNameRules()
        {
            // Fixed names first, then the Textures* and Voices* wildcards, then the "Oblivion -
            // *.bsa" catch-all.
            return new string[]
            {
                "Oblivion - Meshes.bsa",
                "Oblivion - Misc.bsa",
                "Oblivion - Sounds.bsa",
                "Oblivion - Textures*.bsa",
                "Oblivion - Voices*.bsa",
                "Oblivion - *.bsa"
            };
        }

        // ユーザ作成BSAファイル名 標準規則
        protected override string[] _GameDefaultUserBsaNameRules()
        {
            // Six user rules. Unlike the Fallout lists, these add Meshes and Textures* entries
            // alongside Sounds and Voices*.
            return new string[]
            {
                "<basename>.bsa",
                "<basename> - Meshes.bsa",
                "<basename> - Sounds.bsa",
                "<basename> - Textures*.bsa",
                "<basename> - Voices*.bsa",
                "<basename> - *.bsa"
            };
        }

        // 台詞ファイルの拡張子
        protected override string[] _GameVoiceFileExtensions()
        {
            // Voice audio is .mp3 or .wav, with .lip alongside.
            return new string[]
            {
                ".mp3", ".wav", ".lip"
            };
        }

        // 台詞ファイルの波形の拡張子
        protected override string[] _GameRawVoiceFileExtensions()
        {
            // The voice list without ".lip".
            return new string[]
            {
                ".mp3", ".wav",
            };
        }

        // 文字列定義ファイルの拡張子
        protected override string[] _GameStringsFileExtensions()
        { return new string[] { }; }

        // INIファイル名
        public override string GetIniFileName()
        { return "Oblivion.ini"; }

        // 個人設定INIファイル名
        public override string GetPrefsIniFileName()
        { return "OblivionPrefs.ini"; }

        // 現在の言語を取得
        public override string GetCurrentNativeLang()
        {
            // With no INI folder the result is the text "0", matching the default used when
            // reading below.
            if (String.IsNullOrEmpty(GetIniFolder()))
                return "0";

            // Same INI parsing as the other games: "=" separator, Encoding.Default.
            BxResFile bxr = new BxResFile(false, "=", false, null);
            bxr.Load(GetIniFilePath(), System.Text.Encoding.Default);

            // iLanguage is read as an integer with 0 as default and returned as decimal text such
            // as "0". There is no capitalizing step, and the result is a number rather than a
            // language name.
            return bxr.GetInt("General", "iLanguage", 0).ToString();
        }

        // ローカライズ対応か
        public override bool IsSupportLocalization()
        { return false; }
    }
}
