/*
 * Supplies the Skyrim Legacy Edition values on top of TesEnvSkyrimBase: names, .esm/.esp plugins,
 * .bsa archives, and the archive naming rules with their single rule-bearing master. The registry,
 * My Games and app data names are all "Skyrim", which differs from KeyName "SkyrimLE". No Creation
 * Club file is given. Members not overridden here, including the plugin lists, voice extensions,
 * INI names and language lookup, are inherited.
 */
using AlbeTix.Misc;


namespace AlbeTix.Tes
{
    //-----------------------------------------------------------------------
    // Skyrim LE のゲーム環境
    //-----------------------------------------------------------------------
    public class TesEnvSkyrimLE : TesEnvSkyrimBase
    {
        //-------------------------------------------------------------------
        // メンバ定数
        //-------------------------------------------------------------------
        public const string KeyName = "SkyrimLE";

        /// <summary>
        /// The display names add " LE" and "Legacy Edition", while folder and registry names below
        /// use plain "Skyrim".
        /// </summary>
        public const string ShortName = "Skyrim LE";
        public const string LongName = "Skyrim Legacy Edition";

        //-------------------------------------------------------------------
        // コンストラクタ
        //-------------------------------------------------------------------
        public TesEnvSkyrimLE()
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
        { return TesPluginVersion.SkyrimLE; }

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
        { return "Skyrim"; }

        // My Gamesフォルダの親フォルダ名
        protected override string _GameMyGamesName()
        { return "Skyrim"; }

        // 環境変数 %LOCALAPPDATA% 内のフォルダ名
        protected override string _GameAppDataName()
        { return "Skyrim"; }

        // BSAファイル名 規則用のシステムプラグイン名
        protected override string[] _GameApplySysBsaRulePluginNames()
        {
            // Only Skyrim.esm is named for the system archive rules.
            return new string[]
            {
                "Skyrim.esm"
            };
        }

        // BSAファイル名 標準規則
        protected override string[] _GameDefaultSysBsaNameRules()
        {
            // Ten rules: nine fixed archive names in the listed order, then the "Skyrim - *.bsa"
            // catch-all.
            return new string[]
            {
                "Skyrim - Misc.bsa",
                "Skyrim - Shaders.bsa",
                "Skyrim - Textures.bsa",
                "Skyrim - Interface.bsa",
                "Skyrim - Animations.bsa",
                "Skyrim - Meshes.bsa",
                "Skyrim - Sounds.bsa",
                "Skyrim - Voices.bsa",
                "Skyrim - VoicesExtra.bsa",
                "Skyrim - *.bsa"
            };
        }

        // ユーザ作成BSAファイル名 標準規則
        protected override string[] _GameDefaultUserBsaNameRules()
        {
            // A single user rule: an archive named after the plugin's base name.
            return new string[]
            {
                "<basename>.bsa",
            };
        }
    }
}
