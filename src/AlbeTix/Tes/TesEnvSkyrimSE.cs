/*
 * Supplies the Skyrim Special Edition values on top of TesEnvSkyrimBase. They cover names,
 * .esm/.esp/.esl plugins, the "Skyrim.ccc" Creation Club file, .bsa archives and the archive
 * naming rules. The registry, My Games and app data names all use LongName, "Skyrim Special
 * Edition", spaces included. Five masters are named for the system archive rules, against one in
 * the LE class. Members not overridden here are inherited.
 */
using AlbeTix.Misc;


namespace AlbeTix.Tes
{
    //-----------------------------------------------------------------------
    // Skyrim SE のゲーム環境
    //-----------------------------------------------------------------------
    public class TesEnvSkyrimSE : TesEnvSkyrimBase
    {
        //-------------------------------------------------------------------
        // メンバ定数
        //-------------------------------------------------------------------
        public const string KeyName = "SkyrimSE";

        /// <summary>
        /// KeyName has no space, while ShortName and LongName are the display forms. LongName is
        /// also reused as the folder and registry name.
        /// </summary>
        public const string ShortName = "Skyrim SE";
        public const string LongName = "Skyrim Special Edition";

        //-------------------------------------------------------------------
        // コンストラクタ
        //-------------------------------------------------------------------
        public TesEnvSkyrimSE()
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
        { return TesPluginVersion.SkyrimSE; }

        // プラグインファイルの拡張子
        protected override string[] _GamePluginExtensions()
        { return new string[] { ".esm", ".esp", ".esl" }; }

        // CreationClubファイルの拡張子
        protected override string _GameCreationClubContent()
        { return "Skyrim.ccc"; }

        // BSA ファイルの拡張子
        public override string GetBsaFileExtension()
        { return ".bsa"; }

        // レジストリ用のゲーム名
        protected override string _GameRegistryName()
        { return LongName; }

        // My Gamesフォルダの親フォルダ名
        protected override string _GameMyGamesName()
        { return LongName; }

        // 環境変数 %LOCALAPPDATA% 内のフォルダ名
        protected override string _GameAppDataName()
        { return LongName; }

        // BSAファイル名 規則用のシステムプラグイン名
        protected override string[] _GameApplySysBsaRulePluginNames()
        {
            // Five masters are listed here, where the LE class lists only Skyrim.esm.
            return new string[]
            {
                "Skyrim.esm",
                "Update.esm",
                "Dawnguard.esm",
                "HearthFires.esm",
                "Dragonborn.esm"
            };
        }

        // BSAファイル名 標準規則
        protected override string[] _GameDefaultSysBsaNameRules()
        {
            // Eleven rules. Textures* is the only catch-all-style pattern besides Voices_*, and
            // the list ends with "Skyrim - Patch.bsa" rather than a bare "Skyrim - *.bsa".
            return new string[]
            {
                "Skyrim - Misc.bsa",
                "Skyrim - Shaders.bsa",
                "Skyrim - Interface.bsa",
                "Skyrim - Animations.bsa",
                "Skyrim - Meshes0.bsa",
                "Skyrim - Meshes1.bsa",
                "Skyrim - Sounds.bsa",
                "Skyrim - Voices_en0.bsa",
                "Skyrim - Voices_*.bsa",
                "Skyrim - Textures*.bsa",
                "Skyrim - Patch.bsa"
            };
        }

        // ユーザ作成BSAファイル名 標準規則
        protected override string[] _GameDefaultUserBsaNameRules()
        {
            // Two user rules: the plain base name and the "- Textures" variant.
            return new string[]
            {
                "<basename>.bsa",
                "<basename> - Textures.bsa",
            };
        }
    }
}
