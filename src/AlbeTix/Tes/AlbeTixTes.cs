/*
 * Builds the ordered list of game plugin files for each supported game and reads the string tables
 * those plugins use. TesPluginList.Create picks a per-game subclass by the environment's key name.
 * That subclass's LoadList clears Items and refills it from the base master files, from the game's
 * plugins.txt (and for some games loadorder.txt or DLCList.txt), and finally from a scan of the
 * data folder. Each entry passes through AddItem, InsertItem or AppendFilesWithTesRule, and
 * NewItem builds it from the plugin header. TesPluginVersion packs a series and a generation into
 * one integer code for comparing games. TesStringsFileReader parses .strings, .dlstrings and
 * .ilstrings data into a TesIdStringsDict keyed by string id, and the TesVT2 classes hold header
 * tags, flag bits and file metadata for translation files.
 */
namespace AlbeTix.Tes
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using AlbeTix;
    using AlbeTix.Misc;

    //======================================================================
    // クラス TesPluginList - ESPリスト
    //======================================================================
    public abstract class TesPluginList
    {
        //==================================================================
        // プロパティ
        //==================================================================
        /// <summary>
        /// このリストが対応しているTES環境
        /// </summary>
        public TesEnvironment    TesEnv { get; set; }

        /// <summary>
        /// ESPファイル名のリスト
        /// </summary>
        public List<TesPluginListItem> Items { get; protected set; }

        /// <summary>
        /// キーの名前を返す
        /// </summary>
        /// <returns></returns>
        public abstract string GetKeyName();

        /// <summary>
        /// OMOD選択フォームのレイアウトの保存：表示されていた位置とサイズ
        /// </summary>
        public object UserData1  { get; set; }

        /// <summary>
        /// OMOD選択フォームのレイアウトの保存：列番号、列サイズ
        /// </summary>
        public object UserData2  { get; set; }

        /// <summary>
        /// OMOD選択フォームのレイアウトの保存：予備
        /// </summary>
        public object UserData3  { get; set; }

        /// <summary>
        /// OMOD選択フォームのレイアウトの保存：予備
        /// </summary>
        public object UserData4  { get; set; }

        //==================================================================
        // コンストラクタ
        //==================================================================
        public TesPluginList()
        {
            // TesEnv stays null until a subclass constructor assigns it. The methods that consult
            // TesEnv (AppendFilesToLast, AppendFilesWithTesRule, NewItem and every LoadList) need
            // it set first.
            TesEnv = null;
            // Items is created here, so it is never null. LoadList clears and refills this same
            // list instead of replacing it, so a reference to Items held elsewhere stays valid
            // across reloads.
            Items = new List<TesPluginListItem>();
        }

        //==================================================================
        // クラスメソッド
        //==================================================================
        /// <summary>
        /// TESファイルのリストをロードする
        /// </summary>
        /// <param name="omitUnselectPlugin">
        /// Data\plugins.xml に載っていないプラグインを除去する
        /// </param>
        abstract public void LoadList(bool omitUnselectPlugin = false);

        /// <summary>
        /// TES環境に応じたPluginListを生成する
        /// </summary>
        /// <param name="tesEnv"></param>
        /// <returns></returns>
        static public  TesPluginList Create(TesEnvironment tesEnv)
        {
            // Dispatches on the environment's key name, using ordinal, case-sensitive string
            // equality against each subclass's KeyName constant, and hands the same environment
            // object to the new list. tesEnv must not be null, because GetKeyName is called on it
            // before any check.
            if (tesEnv.GetKeyName() == TesPluginListSkyrimLE.KeyName)
                return new TesPluginListSkyrimLE(tesEnv);
            if (tesEnv.GetKeyName() == TesPluginListSkyrimSE.KeyName)
                return new TesPluginListSkyrimSE(tesEnv);
            if (tesEnv.GetKeyName() == TesPluginListFallout4.KeyName)
                return new TesPluginListFallout4(tesEnv);
            if (tesEnv.GetKeyName() == TesPluginListOblivion.KeyName)
                return new TesPluginListOblivion(tesEnv);
            if (tesEnv.GetKeyName() == TesPluginListFallout3.KeyName)
                return new TesPluginListFallout3(tesEnv);
            if (tesEnv.GetKeyName() == TesPluginListFalloutNV.KeyName)
                return new TesPluginListFalloutNV(tesEnv);
            if (tesEnv.GetKeyName() == TesPluginListFallout76.KeyName)
                return new TesPluginListFallout76(tesEnv);
            // No subclass matched the key name, so callers must be ready for a null result.
            return null;
        }

        /// <summary>
        /// *.ini ファイルのロードと解析
        /// </summary>
        /// <param name="iniFile"></param>
        /// <returns></returns>
        static protected List<string> LoadIniFile(string iniFile)
        {
            // Returns a list even when the file does not exist, in which case it is empty, so
            // callers can iterate it without a null check.
            var lines = new List<string>();
            if (File.Exists(iniFile))
            {
                // FileShare.ReadWrite lets the file be read while another process still has it
                // open for writing. The text is decoded with Encoding.Default.
                using (var fs = new FileStream(iniFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var sr = new StreamReader(fs, Encoding.Default))
                {
                    while (!sr.EndOfStream)
                    {
                        string line = sr.ReadLine();
                        // Everything from the first '#' to the end of the line is removed, so
                        // 'A.esp   # note' becomes 'A.esp' after trimming, and a line holding only
                        // a comment becomes empty.
                        line = Regex.Replace(line,  @"#.*$", "");    // '#'以降のコメントを除去
                        line = line.Trim();                            // 前後の空白を除去
                        // Blank lines are dropped, so every returned entry has at least one
                        // character. The plugins.txt parsers rely on this when they read the first
                        // character without a length check.
                        if (line.Length > 0)
                            lines.Add(line);
                    }
                }
            }
            return lines;
        }

        /// <summary>
        /// 新プラグインファイルを追加する
        /// </summary>
        /// <param name="plgPaths">追加ファイル</param>
        public void AppendFilesToLast(List<string> plgPaths, bool usage)
        {
            // Null or empty input does nothing.
            if (plgPaths == null || plgPaths.Count == 0)
                return;
            foreach (var path in plgPaths)
            {
                // FileExtを使った形式チェック
                if (TesEnv.IsPluginFile(path))
                {
                    // Paths that pass the extension check but are not on disk are skipped
                    // silently.
                    if (File.Exists(path))
                    {
                        // An entry with the same file name (folder ignored, letter case ignored)
                        // is removed first, so appending a listed plugin moves it to the end
                        // instead of duplicating it. For example, with Items [A.esm, B.esp,
                        // C.esp], appending B.esp gives [A.esm, C.esp, B.esp] with a freshly read
                        // B.esp entry.
                        var item = this.FindItem(path);
                        if (item != null)
                        {
                            Items.Remove(item);
                        }
                        // The usage flag becomes the item's checked state, except that NewItem
                        // forces it on for creation club files.
                        Items.Add(NewItem(path, usage));
                    }
                }
            }
        }

        /// <summary>
        /// 新プラグインがTESの起動時ロードの規則を満たすように追加する
        /// </summary>
        /// <param name="plgPaths">追加ファイル</param>
        public void AppendFilesWithTesRule(List<string> plgPaths, bool usage)
        {
            // Null or empty input does nothing.
            if (plgPaths == null || plgPaths.Count == 0)
                return;
            // New files are collected and sorted before any are inserted, so their relative order
            // follows rank, time and name, not the order of plgPaths.
            var newItems = new List<TesPluginListItem>();
            foreach (var path in plgPaths)
            {
                // FileExtを使った形式チェック
                if (TesEnv.IsPluginFile(path))
                {
                    if (File.Exists(path))
                    {
                        // A file whose name is already listed keeps its position in the list.
                        var existIndex = this.FindItemIndex(path);
                        if (existIndex < 0)
                        {
                            newItems.Add(NewItem(path, usage));
                        }
                        else if (!path.Equals(Items[existIndex].PluginPath, StringComparison.OrdinalIgnoreCase))
                        {
                            // The name is listed but the stored PluginPath differs from the given
                            // path by more than letter case, so the entry at that position is
                            // rebuilt from the new path and keeps its place. An exact path match
                            // leaves the entry untouched.
                            Items[existIndex] = NewItem(path, usage);
                        }
                    }
                }
            }

            // Sort order is FileRank ascending, then FileTime ascending, then the lower-cased
            // plugin name. For example, two rank-0 files 'b.esp' and 'A.esp' with equal times sort
            // as A.esp and then b.esp.
            newItems.Sort((x, y) =>
            {
                if (x.FileRank == y.FileRank)
                {
                    if (x.FileTime < y.FileTime)            return -1;
                    if (x.FileTime > y.FileTime)            return  1;
                    return x.PluginName.ToLower().CompareTo(y.PluginName.ToLower());
                }
                return x.FileRank.CompareTo(y.FileRank);
            });

            // Insertion starts just after the last listed item that TesEnv classes as an ESM file,
            // or at the front when there is none. For example, Items [Skyrim.esm, Update.esm,
            // X.esp] gives a last ESM index of 1, so insertIndex is 2.
            int insertIndex = Items.FindLastIndex(match => TesEnv.IsEsmFile(match.PluginName));
            if (insertIndex < 0)
                insertIndex = 0;
            else
                insertIndex++;
            foreach (var newItem in newItems)
            {
                // Items with FileRank below 10 are inserted at the insertion point, each after the
                // previous one, so the sorted order is kept; items with rank 10 or more are
                // appended at the end. Continuing the example, a new rank-0 Y.esm and a rank-20
                // Z.esp give [Skyrim.esm, Update.esm, Y.esm, X.esp, Z.esp].
                if (newItem.FileRank < 10)
                {
                    Items.Insert(insertIndex, newItem);
                    insertIndex++;
                }
                else
                {
                    Items.Add(newItem);
                }
            }
        }

        /// <summary>
        /// 指定フォルダの中のプラグインを追加する
        /// </summary>
        /// <param name="pluginFolder"></param>
        public void AppendFolderWithTesRule(string pluginFolder, bool usage)
        {
            // Only the top level of the folder is scanned. The wildcard is a coarse filter, and
            // IsPluginFile inside AppendFilesWithTesRule decides what counts as a plugin.
            // Directory.GetFiles throws if the folder does not exist, and that exception reaches
            // the caller.
            this.AppendFilesWithTesRule(
                Directory.GetFiles(pluginFolder, "*.es?", SearchOption.TopDirectoryOnly).ToList(),
                usage);
        }

        /// <summary>
        /// プラグインのモジュールファイル名でリストを検索する
        /// </summary>
        /// <param name="plgName">.esm/.esp/.ghost 付きファイル名</param>
        /// <returns></returns>
        public int FindItemIndex(string plgName)
        {
            // Only the file-name part is compared, ignoring case, so a full path and a bare name
            // find the same entry. Returns -1 when there is no match.
            var name = Path.GetFileName(plgName);
            return Items.FindIndex(match => match.PluginName.Equals(name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// プラグインのモジュールファイル名でリストを検索する
        /// </summary>
        /// <param name="plgName">.esm/.esp/.ghost 付きファイル名</param>
        /// <returns></returns>
        public TesPluginListItem FindItem(string plgName)
        {
            // Matches the same way as FindItemIndex, but returns the entry itself, or null when
            // none matches.
            var name = Path.GetFileName(plgName);
            return Items.Find(match => match.PluginName.Equals(name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// すべてのプラグインにuse属性の設定
        /// </summary>
        /// <param name="usage"></param>
        public void CheckAllItems(bool usage)
        {
            // Sets the checked state of every entry, base masters included.
            foreach (var item in this.Items)
            {
                item.Checked = usage;
            }
        }

        /// <summary>
        /// 指定プラグインにuse属性の設定
        /// </summary>
        /// <param name="plgName"></param>
        /// <param name="usage"></param>
        public bool CheckItem(string plgName, bool usage)
        {
            // Returns false and changes nothing when the name is not in the list.
            int index = FindItemIndex(plgName);
            if (index >= 0)
            {
                this.Items[index].Checked = usage;
                return true;
            }
            return false;
        }

        /// <summary>
        /// プラグインの情報をロードして、リストに挿入する
        /// </summary>
        /// <param name="plgPath"></param>
        /// <param name="check">use属性をつけるなら true</param>
        protected TesPluginListItem NewItem(string plgPath, bool check)
        {
            // Returns null for a missing file, and AddItem and InsertItem check for that null.
            if (! File.Exists(plgPath))
                return null;
            if (TesEnv.IsCCFile(plgPath))
                check = true;                       // ロードファイルクリエーションコンテンツのプラグインはuse無しでロードされるため、チェックを強制的に付ける

            // The item starts with the path, the checked state and the BSA names the environment
            // associates with this plugin; the fields read from the header are filled in below.
            var item = new TesPluginListItem(plgPath, check, TesEnv.GetUserBsaNames(plgPath));

            // CheckFileFormat reads the plugin file once, and the reader's properties then supply
            // every header-derived field copied below. A later change to the file is only seen
            // when a new item is built.
            var reader = new TesEspStrReader();
            reader.CheckFileFormat(plgPath, TesEnv, null, false);

            item.Localized   = reader.Localized;
            item.MasterFlag  = reader.MasterFlag;
            item.LightMasterFlag = reader.LightMasterFlag;
            item.CreationClubContent = TesEnv.IsCCFile(plgPath);
            item.FileVersion = reader.Version;
            item.FormVersion = reader.FormVersion;
            item.Author      = reader.Author;
            item.Description = reader.Description;
            // UnionWith merges the header's master files into the item's MasterNames set, so a
            // master named twice is stored once.
            item.MasterNames.UnionWith(reader.MasterFiles);
            item.PluginVersion    = reader.PluginVersion;
            // GameName is the long display name of the detected version, which may go through
            // Trns.Get the first time it is read.
            item.GameName         = item.PluginVersion.LongName;
            // Marks plugins whose header version does not match the current environment.
            item.ForDifferentGame = !reader.IsMatchedPluginVersion;
            // FileRank drives placement in AppendFilesWithTesRule: values below 10 go after the
            // last ESM, and higher values go to the end.
            item.FileRank         = TesEnv.GetPluginLoadOrderRankByName(plgPath);

            return item;
        }

        /// <summary>
        /// プラグインの情報をロードして、リストの末尾に末尾に挿入する
        /// </summary>
        /// <param name="plgPath"></param>
        /// <param name="check">use属性をつけるなら true</param>
        protected void AddItem(string plgPath, bool check)
        {
            // A name that is already listed is ignored, so the first add of a plugin fixes its
            // position and checked state. Later hits for the same name from plugins.txt or the
            // folder scan change nothing.
            if (FindItemIndex(plgPath) < 0)
            {
                var item = NewItem(plgPath, check);
                if (item != null)
                    Items.Add(item);
            }
        }

        /// <summary>
        /// プラグインの情報をロードして、指定位置にプラグインを挿入する
        /// </summary>
        /// <param name="index"></param>
        /// <param name="plgPath"></param>
        /// <param name="check">use属性をつけるなら true</param>
        protected void InsertItem(int index, string plgPath, bool check)
        {
            // List.Insert accepts indexes from 0 to Count. Callers pass one past an existing
            // item's index, which always falls in that range.
            if (FindItemIndex(plgPath) < 0  &&  File.Exists(plgPath))
            {
                var item = NewItem(plgPath, check);
                if (item != null)
                    Items.Insert(index, item);
            }
        }
    }

    //======================================================================
    // Skyrim LE用実装
    //======================================================================
    public class TesPluginListSkyrimLE : TesPluginList
    {
        /// <summary>
        /// Create selects this class when the environment's key name equals this constant.
        /// </summary>
        public const string KeyName = "SkyrimLE";

        /// <summary>
        ///
        /// </summary>
        public TesPluginListSkyrimLE()
        {
            // The parameterless constructor builds its own environment. Create uses the other
            // constructor so the list shares an existing environment.
            TesEnv = new TesEnvSkyrimLE();
        }
        public TesPluginListSkyrimLE(TesEnvironment tesEnv)
        {
            TesEnv = tesEnv;
        }
        public override string GetKeyName()
        {
            return KeyName;
        }


        /// <summary>
        /// TESファイルのリストをロードする
        /// </summary>
        /// <param name="omitUnselectPlugin">
        /// Data\plugins.xml に載っていない現存プラグインを除去する
        /// </param>
        public override void LoadList(bool omitUnselectPlugin = false)
        {
            // Clearing first means a game that is not installed leaves an empty list, not stale
            // entries.
            Items.Clear();
            if (! TesEnv.IsInstalled())
                return;
            string dataFolder = TesEnv.GetDataFolder();
            string appDataFolder = TesEnv.GetAppDataFolder();

            // The base masters go first, checked, and only if they exist on disk, so they head the
            // order whatever plugins.txt says.
            this.AddItem(Path.Combine(dataFolder, "Skyrim.esm"), true);
            this.AddItem(Path.Combine(dataFolder, "Update.esm"), true);

            // plugins.txtが使われているTESではここからモジュールを追加する
            var tesList = TesPluginList.LoadIniFile(Path.Combine(appDataFolder, "plugins.txt"));
            // For this game every plugins.txt entry that exists is added checked.
            // omitUnselectPlugin does not filter these lines; it only suppresses the loadorder.txt
            // pass and the folder scan below.
            foreach (var espFileName in tesList)
            {
                string espAbsolutePath = Path.Combine(dataFolder, espFileName);
                if (File.Exists(espAbsolutePath))
                {
                    this.AddItem(espAbsolutePath, true);
                }
            }

            // loadorder.txtが使われているTESではここからロード順序に従ってモジュールを挿入する
            if (! omitUnselectPlugin)
            {
                // loadorder.txt places files that are not yet listed, each directly after the most
                // recent loadorder entry already in Items. For example, Items [Skyrim.esm,
                // Update.esm, A.esp] with loadorder Skyrim.esm, Update.esm, B.esp, A.esp, C.esp
                // puts B.esp at index 2, giving [Skyrim.esm, Update.esm, B.esp, A.esp], and then
                // C.esp at index 4.
                var loadOrderList = TesPluginList.LoadIniFile(Path.Combine(appDataFolder, "loadorder.txt"));
                // The anchor name starts empty. An unlisted file is inserted only when the anchor
                // is found in Items, so entries that come before every listed file are not placed
                // here and are left to the folder scan.
                var lastFileName = "";       // 最後にマッチしたリスト項目のファイル名
                foreach (var espFileName in loadOrderList)
                {
                    string espAbsolutePath = Path.Combine(dataFolder, espFileName);
                    if (File.Exists(espAbsolutePath))
                    {
                        // A file that is already listed only becomes the new anchor; its own
                        // position does not change.
                        if (this.FindItemIndex(espFileName) < 0)
                        {
                            // 未加のプラグインファイルだったので、loadorder.txt に合わせて挿入する
                            int lastIndex = FindItemIndex(lastFileName);
                            if (lastIndex >= 0)
                            {
                                // The file is inserted unchecked and then becomes the anchor, so
                                // the next unlisted file lands right after it.
                                InsertItem(lastIndex + 1, espAbsolutePath, false);
                                lastFileName = espFileName;
                            }
                        }
                        else
                        {
                            lastFileName = espFileName;
                        }
                    }
                }

                // Every plugin in the data folder that is still missing is added unchecked by the
                // rank, time and name rule.
                this.AppendFolderWithTesRule(dataFolder, false);
            }
        }
    }

    //======================================================================
    // Skyrim SE用実装
    //======================================================================
    public class TesPluginListSkyrimSE : TesPluginList
    {
        /// <summary>
        /// Create matches this constant against the environment's key name, and GetKeyName returns
        /// the same value.
        /// </summary>
        public const string KeyName = "SkyrimSE";

        /// <summary>
        ///
        /// </summary>
        public TesPluginListSkyrimSE()
        {
            TesEnv = new TesEnvSkyrimSE();
        }
        public TesPluginListSkyrimSE(TesEnvironment tesEnv)
        {
            TesEnv = tesEnv;
        }
        public override string GetKeyName()
        {
            return KeyName;
        }


        /// <summary>
        /// TESファイルのリストをロードする
        /// </summary>
        /// <param name="omitUnselectPlugin">
        /// Data\plugins.xml に載っていない現存プラグインを除去する
        /// </param>
        public override void LoadList(bool omitUnselectPlugin = false)
        {
            Items.Clear();
            if (! TesEnv.IsInstalled())
                return;
            string dataFolder = TesEnv.GetDataFolder();
            string appDataFolder = TesEnv.GetAppDataFolder();

            // The five base masters are added checked when they exist. If plugins.txt names them
            // again, AddItem ignores the repeat, so they keep their leading places.
            this.AddItem(Path.Combine(dataFolder, "Skyrim.esm"),     true);
            this.AddItem(Path.Combine(dataFolder, "Update.esm"),     true);
            this.AddItem(Path.Combine(dataFolder, "Dawnguard.esm"),  true);
            this.AddItem(Path.Combine(dataFolder, "HearthFires.esm"),true);
            this.AddItem(Path.Combine(dataFolder, "Dragonborn.esm"), true);

            // plugins.txtが使われているTESではここからモジュールを追加する
            var tesList = TesPluginList.LoadIniFile(Path.Combine(appDataFolder, "plugins.txt"));
            foreach (var espLineText in tesList)
            {
                string strField = espLineText;
                bool check = false;
                // A leading '*' marks an active entry and sets check. LoadIniFile never returns
                // empty lines, so index 0 always exists. A bare '*' leaves nothing after it and is
                // skipped.
                if (espLineText[0] == '*')
                {
                    strField = espLineText.Substring(1);
                    if (strField.Length == 0)
                        continue;
                    check = true;
                }
                else if (omitUnselectPlugin)
                {
                    // An entry without '*' is dropped under omitUnselectPlugin; otherwise it is
                    // added unchecked.
                    continue;
                }
                if (TesEnv.IsCCFile(strField))
                    continue;               // ロードファイルクリエーションコンテンツのプラグインはuse無しでロードされるため、plugins.txtにあってもリストに追加しない
                // Names are resolved against the data folder, and entries whose files no longer
                // exist are skipped.
                string espAbsolutePath = Path.Combine(dataFolder, strField);
                if (File.Exists(espAbsolutePath))
                {
                    this.AddItem(espAbsolutePath, check);
                }
            }

            // The folder scan adds every remaining plugin unchecked. It is skipped when only the
            // selected plugins are wanted.
            if (!omitUnselectPlugin)
            {
                this.AppendFolderWithTesRule(dataFolder, false);
            }
        }
    }

    //======================================================================
    // Fallout4用実装
    //======================================================================
    public class TesPluginListFallout4 : TesPluginList
    {
        /// <summary>
        /// Create selects this class when the environment's key name equals this constant.
        /// </summary>
        public const string KeyName = "Fallout4";

        /// <summary>
        ///
        /// </summary>
        public TesPluginListFallout4()
        {
            TesEnv = new TesEnvFallout4();
        }
        public TesPluginListFallout4(TesEnvironment tesEnv)
        {
            TesEnv = tesEnv;
        }
        public override string GetKeyName()
        {
            return KeyName;
        }


        /// <summary>
        /// TESファイルのリストをロードする
        /// </summary>
        /// <param name="omitUnselectPlugin">
        /// Data\plugins.xml に載っていないプラグインを除去する
        /// </param>
        public override void LoadList(bool omitUnselectPlugin = false)
        {
            Items.Clear();
            if (! TesEnv.IsInstalled())
                return;
            string dataFolder = TesEnv.GetDataFolder();
            string appDataFolder = TesEnv.GetAppDataFolder();

            // Only Fallout4.esm is added directly; the other masters come from DLCList.txt.
            this.AddItem(Path.Combine(dataFolder, "Fallout4.esm"), true);

            // DLCList.txt lines become full data-folder paths and are added checked through the
            // rank, time and name rule. Files with rank below 10 land after the last ESM and the
            // rest at the end, and AppendFilesWithTesRule skips missing files. This step runs
            // before plugins.txt, so these positions win over plugins.txt entries for the same
            // names.
            var files = TesPluginList.LoadIniFile(Path.Combine(appDataFolder, "DLCList.txt"));
            files = files.Select(fname => { return Path.Combine(TesEnv.GetDataFolder(), fname); }).ToList();
            this.AppendFilesWithTesRule(files, true);

            // plugins.txtが使われているTESではここからモジュールを追加する
            var tesList = TesPluginList.LoadIniFile(Path.Combine(appDataFolder, "plugins.txt"));
            foreach (var espLineText in tesList)
            {
                string strField = espLineText;
                bool check = false;
                // Same '*' parsing as the Skyrim SE list: active entries are checked, other
                // entries are added unchecked or dropped under omitUnselectPlugin, and creation
                // club files are skipped.
                if (espLineText[0] == '*')
                {
                    strField = espLineText.Substring(1);
                    if (strField.Length == 0)
                        continue;
                    check = true;
                }
                else if (omitUnselectPlugin)
                {
                    continue;
                }
                if (TesEnv.IsCCFile(strField))
                    continue;               // ロードファイルクリエーションコンテンツのプラグインはuse無しでロードされるため、plugins.txtにあってもリストに追加しない
                string espAbsolutePath = Path.Combine(dataFolder, strField);
                if (File.Exists(espAbsolutePath))
                {
                    this.AddItem(espAbsolutePath, check);
                }
            }

            // The folder scan adds every remaining plugin unchecked unless only the selected
            // plugins are wanted.
            if (! omitUnselectPlugin)
            {
                this.AppendFolderWithTesRule(dataFolder, false);
            }
        }
    }

    //======================================================================
    // Oblivion用実装
    //======================================================================
    public class TesPluginListOblivion : TesPluginList
    {
        /// <summary>
        /// Create selects this class when the environment's key name equals this constant.
        /// </summary>
        public const string KeyName = "Oblivion";

        /// <summary>
        ///
        /// </summary>
        public TesPluginListOblivion()
        {
            TesEnv = new TesEnvOblivion();
        }
        public TesPluginListOblivion(TesEnvironment tesEnv)
        {
            TesEnv = tesEnv;
        }
        public override string GetKeyName()
        {
            return KeyName;
        }


        /// <summary>
        /// TESファイルのリストをロードする
        /// </summary>
        /// <param name="omitUnselectPlugin">
        /// Data\plugins.xml に載っていないプラグインを除去する
        /// </param>
        public override void LoadList(bool omitUnselectPlugin = false)
        {
            Items.Clear();
            if (! TesEnv.IsInstalled())
                return;
            string dataFolder = TesEnv.GetDataFolder();

            this.AddItem(Path.Combine(dataFolder, "Oblivion.esm"), true);

            // No plugin list file is read for this game. After Oblivion.esm the folder scan is the
            // only source, so under omitUnselectPlugin the list holds at most Oblivion.esm.
            if (!omitUnselectPlugin)
            {
                this.AppendFolderWithTesRule(dataFolder, false);
            }
        }
    }

    //======================================================================
    // Fallout3用実装
    //======================================================================
    public class TesPluginListFallout3 : TesPluginList
    {
        /// <summary>
        /// Create selects this class when the environment's key name equals this constant.
        /// </summary>
        public const string KeyName = "Fallout3";

        /// <summary>
        ///
        /// </summary>
        public TesPluginListFallout3()
        {
            TesEnv = new TesEnvFallout3();
        }
        public TesPluginListFallout3(TesEnvironment tesEnv)
        {
            TesEnv = tesEnv;
        }
        public override string GetKeyName()
        {
            return KeyName;
        }


        /// <summary>
        /// TESファイルのリストをロードする
        /// </summary>
        /// <param name="omitUnselectPlugin">
        /// Data\plugins.xml に載っていないプラグインを除去する
        /// </param>
        public override void LoadList(bool omitUnselectPlugin = false)
        {
            Items.Clear();
            if (! TesEnv.IsInstalled())
                return;
            string dataFolder = TesEnv.GetDataFolder();
            string appDataFolder = TesEnv.GetAppDataFolder();

            this.AddItem(Path.Combine(dataFolder, "Fallout3.esm"), true);

            // As with Oblivion, only the base master and the folder scan fill the list, so under
            // omitUnselectPlugin it holds at most Fallout3.esm.
            if (!omitUnselectPlugin)
            {
                this.AppendFolderWithTesRule(dataFolder, false);
            }
        }
    }

    //======================================================================
    // FalloutNV用実装
    //======================================================================
    public class TesPluginListFalloutNV : TesPluginList
    {
        /// <summary>
        /// Create selects this class when the environment's key name equals this constant.
        /// </summary>
        public const string KeyName = "FalloutNV";

        /// <summary>
        ///
        /// </summary>
        public TesPluginListFalloutNV()
        {
            TesEnv = new TesEnvFalloutNV();
        }
        public TesPluginListFalloutNV(TesEnvironment tesEnv)
        {
            TesEnv = tesEnv;
        }
        public override string GetKeyName()
        {
            return KeyName;
        }


        /// <summary>
        /// TESファイルのリストをロードする
        /// </summary>
        /// <param name="omitUnselectPlugin">
        /// Data\plugins.xml に載っていないプラグインを除去する
        /// </param>
        public override void LoadList(bool omitUnselectPlugin = false)
        {
            Items.Clear();
            if (! TesEnv.IsInstalled())
                return;
            string dataFolder = TesEnv.GetDataFolder();
            string appDataFolder = TesEnv.GetAppDataFolder();

            this.AddItem(Path.Combine(dataFolder, "FalloutNV.esm"), true);

            // Only the base master and the folder scan fill the list, so under omitUnselectPlugin
            // it holds at most FalloutNV.esm.
            if (!omitUnselectPlugin)
            {
                this.AppendFolderWithTesRule(dataFolder, false);
            }
        }
    }

    //======================================================================
    // Fallout76用実装
    //======================================================================
    public class TesPluginListFallout76 : TesPluginList
    {
        /// <summary>
        /// Create selects this class when the environment's key name equals this constant.
        /// </summary>
        public const string KeyName = "Fallout76";

        /// <summary>
        ///
        /// </summary>
        public TesPluginListFallout76()
        {
            TesEnv = new TesEnvFallout76();
        }
        public TesPluginListFallout76(TesEnvironment tesEnv)
        {
            TesEnv = tesEnv;
        }
        public override string GetKeyName()
        {
            return KeyName;
        }


        /// <summary>
        /// TESファイルのリストをロードする
        /// </summary>
        /// <param name="omitUnselectPlugin">
        /// Data\plugins.xml に載っていないプラグインを除去する
        /// </param>
        public override void LoadList(bool omitUnselectPlugin = false)
        {
            Items.Clear();
            if (! TesEnv.IsInstalled())
                return;
            string dataFolder = TesEnv.GetDataFolder();
            string appDataFolder = TesEnv.GetAppDataFolder();

            // SeventySix.esm is the only master added directly, checked when present.
            this.AddItem(Path.Combine(dataFolder, "SeventySix.esm"), true);

            // plugins.txtが使われているTESではここからモジュールを追加する
            var tesList = TesPluginList.LoadIniFile(Path.Combine(appDataFolder, "plugins.txt"));
            // Parses plugins.txt exactly as the Skyrim SE and Fallout 4 lists do.
            foreach (var espLineText in tesList)
            {
                string strField = espLineText;
                bool check = false;
                if (espLineText[0] == '*')
                {
                    strField = espLineText.Substring(1);
                    if (strField.Length == 0)
                        continue;
                    check = true;
                }
                else if (omitUnselectPlugin)
                {
                    continue;
                }
                if (TesEnv.IsCCFile(strField))
                    continue;               // ロードファイルクリエーションコンテンツのプラグインはuse無しでロードされるため、plugins.txtにあってもリストに追加しない
                string espAbsolutePath = Path.Combine(dataFolder, strField);
                if (File.Exists(espAbsolutePath))
                {
                    this.AddItem(espAbsolutePath, check);
                }
            }

            // The folder scan adds every remaining plugin unchecked unless only the selected
            // plugins are wanted.
            if (!omitUnselectPlugin)
            {
                this.AppendFolderWithTesRule(dataFolder, false);
            }
        }
    }


    //======================================================================
    // TESプラグインバージョン情報クラス
    //======================================================================
    public class TesPluginVersion
    {
        /// <summary>
        /// m_code packs the series, read through SeriesMask, and the generation in its low byte,
        /// read through GenMask. The remaining bits are read only through Equals and GetHashCode.
        /// </summary>
        private int    m_code;
        private string m_keyName;
        private string m_shortName;
        private string m_longName;

        /// <summary>
        /// The constructor is private, so instances come only from the static fields below or from
        /// the copy constructor.
        /// </summary>
        private TesPluginVersion(int code, string keyName, string shortName, string longName)
        {
            m_code      = code;
            m_keyName   = keyName;
            m_shortName = shortName;
            m_longName  = longName;
        }

        /// <summary>
        /// Copies all four fields, including display names that may already have been replaced by
        /// Trns.Get.
        /// </summary>
        public TesPluginVersion(TesPluginVersion src) {
            m_code      = src.m_code;
            m_keyName   = src.m_keyName;
            m_shortName = src.m_shortName;
            m_longName  = src.m_longName;
        }

        /// <summary>
        /// Value equality over all four fields, and only between objects of exactly the same
        /// runtime type.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null  ||  GetType() != obj.GetType())
                return false;
            var target = (TesPluginVersion)obj;
            return m_code      == target.m_code
               && m_keyName   == target.m_keyName
               && m_shortName == target.m_shortName
               && m_longName  == target.m_longName;
        }

        public override int GetHashCode ()
        {
            // Combines the four field hashes with XOR, over the same fields that Equals compares.
            return m_code.GetHashCode() ^ m_keyName.GetHashCode() ^ m_shortName.GetHashCode() ^ m_longName.GetHashCode();
        }

        public string KeyName {
            get { return m_keyName; }
        }
        public string ShortName {
            get {
                // A name starting with '$' is passed to Trns.Get on the first read, and the field
                // is overwritten with the result. Later reads skip the call unless that result
                // also starts with '$'.
                if (m_shortName.StartsWith("$")) {
                    m_shortName = Trns.Get(m_shortName, false);
                }
                return m_shortName;
            }
        }
        public string LongName {
            get {
                // Applies the same one-time replacement as ShortName, to the long name.
                if (m_longName.StartsWith("$")) {
                    m_longName = Trns.Get(m_longName, false);
                }
                return m_longName;
            }
        }

        public bool IsTESSeries() {
            // Series test example: SkyrimSE 0x00105805 & 0x00F00000 = 0x00100000, which equals
            // SeriesTES. Patch 0x00FFF000 masks to 0x00F00000 and Unknown masks to 0, so neither
            // belongs to either series.
            return (m_code & SeriesMask) == SeriesTES;
        }

        public bool IsFOSeries() {
            return (m_code & SeriesMask) == SeriesFO;
        }

        public bool IsActualGame() {
            // Compares by reference, since the class defines no != operator, so the result is
            // false only for the Unknown and Patch instances themselves.
            return this != Unknown && this != Patch;
        }

        public int Generation {
            // The generation is the low byte alone. For example, Fallout4 0x00204006 gives 6,
            // SkyrimSE 0x00105805 gives 5, and Unknown and Patch both give 0.
            get { return m_code & GenMask; }
        }

        /// <summary>
        /// These comparisons look only at Generation and ignore the series, so
        /// Fallout4.IsNewer(SkyrimSE) is true because 6 &gt; 5. Unknown and Patch, at 0, count as
        /// older than every listed game.
        /// </summary>
        public bool IsSameOrOlder(TesPluginVersion target)
        {
            return      this.Generation <= target.Generation;
        }
        public bool IsOlder(TesPluginVersion target)
        {
            return      this.Generation  < target.Generation;
        }
        public bool IsSameOrNewer(TesPluginVersion target)
        {
            return      this.Generation >= target.Generation;
        }
        public bool IsNewer(TesPluginVersion target)
        {
            return      this.Generation  > target.Generation;
        }

        /// <summary>
        /// Shared instances that IsActualGame and other callers compare against. The '$' names are
        /// resolved on first access through ShortName and LongName.
        /// </summary>
        public static TesPluginVersion Unknown      = new TesPluginVersion(0x00000000, "Unknown",   "$AlbeTix.TesPluginVersion.Unknown.ShortName,Unknown Games", "$AlbeTix.TesPluginVersion.Unknown.LongName,Unknown Games");
        public static TesPluginVersion Oblivion     = new TesPluginVersion(0x00104001, "Oblivion",  "Oblivion",        "Oblivion");
        public static TesPluginVersion SkyrimLE     = new TesPluginVersion(0x00105004, "SkyrimLE",  "Skyrim LE",       "Skyrim Legacy Edition");
        public static TesPluginVersion SkyrimSE     = new TesPluginVersion(0x00105805, "SkyrimSE",  "Skyrim SE",       "Skyrim Special Edition");
        public static TesPluginVersion Fallout3     = new TesPluginVersion(0x00203002, "Fallout3",  "Fallout 3",       "Fallout 3");
        public static TesPluginVersion FalloutNV    = new TesPluginVersion(0x00203803, "FalloutNV", "Fallout NV",      "Fallout New Vegas");
        public static TesPluginVersion Fallout4     = new TesPluginVersion(0x00204006, "Fallout4",  "Fallout 4",       "Fallout 4");
        public static TesPluginVersion Fallout76    = new TesPluginVersion(0x00205007, "Fallout76", "Fallout 76",      "Fallout 76");
        public static TesPluginVersion Patch        = new TesPluginVersion(0x00FFF000, "Patches",   "$AlbeTix.TesPluginVersion.Patch.ShortName,Patches", "$AlbeTix.TesPluginVersion.Patch.LongName,Patches generated by tools such as Wrye Bash");
        /// <summary>
        /// Isolates the bits that IsTESSeries and IsFOSeries compare with SeriesTES and SeriesFO.
        /// </summary>
        private const int              SeriesMask   = 0x00F00000;
        private const int              SeriesTES    = 0x00100000;
        private const int              SeriesFO     = 0x00200000;
        private const int              GenMask      = 0x000000FF;
    }



    //======================================================================
    // クラス TesIdString - ストリングスデータ内の検索用数値をキーとするコレクションの要素となるクラス
    //======================================================================
    public class TesIdString
    {
        //==================================================================
        // プロパティ
        //==================================================================
        /// <summary>
        /// ストリングスデータ内の検索用数値
        /// </summary>
        public int Id { get; }

        /// <summary>
        /// ストリングス
        /// </summary>
        public string Text { get; }

        /// <summary>
        /// 文字数
        /// </summary>
        public int TextLength { get { return this.Text.Length; } }

        /// <summary>
        /// Records the code page the text was decoded with. It is a public field and can be changed
        /// after construction, unlike Id and Text.
        /// </summary>
        public int CodePage;

        /// <summary>
        /// Without arguments, the id defaults to -1 and the code page to 20127, the same values
        /// Empty uses.
        /// </summary>
        public TesIdString(string s, int id = -1, int codePage = 20127)
        {
            Text = s;
            Id = id;
            CodePage = codePage;
        }

        /// <summary>
        /// Takes the code page of the encoding the TesEncoding last used, so it must be built right
        /// after that TesEncoding decoded s, as LoadAppend does.
        /// </summary>
        public TesIdString(TesEncoding tesEnc, string s, int id = -1) : this(s, id, tesEnc.LastEncoding.CodePage)
        {
        }

        /// <summary>
        /// コピーコンストラクタ
        /// </summary>
        /// <param name="src"></param>
        public TesIdString(TesIdString src)
        {
            Id = src.Id;
            CodePage = src.CodePage;
            Text = src.Text;
        }

        /// <summary>
        /// Returns only the text, so the object can be shown directly in lists and in string
        /// formatting.
        /// </summary>
        public override string ToString()
        {
            return Text;
        }

        /// <summary>
        /// 空データ
        /// </summary>
        public static readonly TesIdString Empty = new TesIdString("", -1, 20127);
    }

    //======================================================================
    // クラス TesIdStringsDict - ストリングスデータ内の検索用数値をキーとするコレクションのクラス
    //======================================================================
    public class TesIdStringsDict : Dictionary<int, TesIdString>
    {
        //--------------------------------------------------------
        // コンストラクタ
        //--------------------------------------------------------
        public TesIdStringsDict() : base()
        {
        }
    }

    //======================================================================
    // クラス TesStringsFileReader - Strings ファイルのローダ
    //======================================================================
    public class TesStringsFileReader
    {
        /// <summary>
        /// 既存のTesIdStringsDictにロードしたストリングスデータを追加する
        /// </summary>
        /// <param name="dict">追加先</param>
        /// <param name="stream">ロードするストリームデータ</param>
        /// <param name="filenameWithExt">ストリームのファイル名</param>
        /// <param name="codePage">ストリングスファイルのコードページ番号</param>
        /// <returns>ロードした情報の数</returns>
        [Obsolete("古いメソッド。代わりに 'LoadAppend(Stream, string, TesEncoding)' を使用すること。")]
        public static int LoadAppend(TesIdStringsDict dict, Stream stream, string filenameWithExt, string codePage)
        {
            // Wraps the code page string in a TesEncoding with UTF-8 auto-detection and delegates
            // to the TesEncoding overload. The other overloads marked Obsolete below convert their
            // code page the same way.
            return LoadAppend(dict, stream, filenameWithExt, new TesEncoding(codePage, TesEncodingOptions.AutoDetectUtf8));
        }

        /// <summary>
        /// 既存のTesIdStringsDictにロードしたストリングスデータを追加する
        /// </summary>
        /// <param name="dict">追加先</param>
        /// <param name="stream">ロードするストリームデータ</param>
        /// <param name="filenameWithExt">ストリームのファイル名</param>
        /// <param name="tesEnc">ストリングスファイルのデフォルトデコーダ</param>
        /// <returns>ロードした情報の数</returns>
        public static int LoadAppend(TesIdStringsDict dict, Stream stream, string filenameWithExt, TesEncoding tesEnc = null)
        {
            // Counts the entries added by this call, not the total size of the dictionary.
            int ret = 0;
            // A null encoding falls back to TesEncoding.Default().
            if (tesEnc == null)
                tesEnc = TesEncoding.Default();
            // StatEnabled is switched on for the whole load and restored to its saved value in the
            // finally block, even when parsing fails.
            bool statEnabled = tesEnc.StatEnabled;
            tesEnc.StatEnabled = true;

            try
            {
                // The null check sits inside the try, so the ArgumentNullException is caught by
                // the general handler below and reaches the caller wrapped in a TesException.
                if (dict == null)
                    throw new ArgumentNullException("dict");

                // The extension decides the string layout: .strings entries end with a zero byte,
                // while .dlstrings and .ilstrings entries start with a 4-byte length. Any other
                // extension is rejected before the stream is read.
                bool lenEncFlag = false;
                string ext = Path.GetExtension(filenameWithExt);
                if (ext.Equals(".strings", StringComparison.OrdinalIgnoreCase))
                {
                    // .strings
                    lenEncFlag = false;
                }
                else if (ext.Equals(".dlstrings", StringComparison.OrdinalIgnoreCase)  ||
                         ext.Equals(".ilstrings", StringComparison.OrdinalIgnoreCase))
                {
                    // .dlstrings/.ilstrings
                    lenEncFlag = true;
                }
                else
                {
                    throw new TesException("$AlbeTix.TesException.StringsBadExt,Invalid strings format. (bad file extensions)");
                }

                using (var reader = new TesBinaryReader(stream, false, false))
                {
                    // Layout read here: a 32-bit entry count, a 32-bit data-pool size, count
                    // directory records of 8 bytes each, and then the pool. For example, a count
                    // of 3 means 24 directory bytes follow the 8-byte header.
                    int strCount    = reader.ReadInt32();
                    int strDataPool = reader.ReadInt32();
                    byte[] strDict = reader.ReadBytes(strCount * 8);
                    byte[] strData = reader.ReadBytes(strDataPool);
                    // The directory is parsed from its own in-memory copy, each record being a
                    // 32-bit id followed by a 32-bit offset into the pool. Reading past its end
                    // raises EndOfStreamException, which is reported as an unexpected-EOF
                    // TesException.
                    using (var dmstrm = new MemoryStream(strDict))
                    {
                        using (var dictReader = new BinaryReader(dmstrm))
                        {
                            for (int i = 0; i < strCount; i++)
                            {
                                // 辞書要素情報
                                int strId = dictReader.ReadInt32();
                                int strOffset = dictReader.ReadInt32();
                                string str = "";
                                if (!lenEncFlag)
                                {
                                    // ヌル文字終端で文字列長を確認
                                    int strPos = strOffset;
                                    // Scans forward to the zero terminator. For example, offset 10
                                    // with a zero at pool index 15 gives length 5, and the
                                    // terminator itself is not decoded. Reaching the end of the
                                    // pool without a terminator throws.
                                    while (strData[strPos] != 0)
                                    {
                                        strPos ++;
                                        if (strPos >= strData.Length) {
                                            throw new TesException("$AlbeTix.TesException.StringsBadEOF,Invalid strings format. (unexpected EOF)");
                                        }
                                    }
                                    int strLength = strPos - strOffset;
                                    str = tesEnc.GetString(strData, strOffset, strLength);
                                }
                                else
                                {
                                    // 最初のU32で文字列長を確認
                                    int strLength = BitConverter.ToInt32(strData, strOffset);
                                    // The 4 bytes at the offset hold the length; decoding starts
                                    // after them and takes length minus one bytes, so the last
                                    // counted byte is left out. For example, length 6 at offset 20
                                    // decodes pool bytes 24 through 28.
                                    str = tesEnc.GetString(strData, strOffset + 4, strLength-1);
                                }
                                // Dictionary.Add throws on a repeated id, and the general handler
                                // wraps that exception. Entries added before any failure stay in
                                // dict, so a failed call can leave it partly filled.
                                dict.Add(strId, new TesIdString(tesEnc, str, strId));
                                ret++;
                            }
                        }
                    }
                }
            }
            catch (EndOfStreamException e)
            {
                // A short read anywhere in the parse becomes a TesException that keeps the
                // original as its inner exception.
                throw new TesException("$AlbeTix.TesException.StringsBadEOF,Invalid strings format. (unexpected EOF)", e);
            }
            catch (TesException)
            {
                // TesExceptions raised above pass through unchanged.
                throw;
            }
            catch (Exception e)
            {
                // Any other failure, such as an offset outside the pool or a repeated id, is
                // wrapped in a TesException that keeps the cause as its inner exception.
                throw new TesException("$AlbeTix.TesException.BsaReadError,bsa read error. (unexpected error)", e);
            }
            finally
            {
                tesEnc.StatEnabled = statEnabled;
            }
            return ret;
        }

        /// <summary>
        /// 既存のTesIdStringsDictにロードしたストリングスデータを追加する
        /// </summary>
        /// <param name="dict">追加先</param>
        /// <param name="filename">ロードするファイルパス</param>
        /// <param name="codePage">ストリングスファイルのコードページ番号</param>
        /// <returns>ロードした情報の数</returns>
        [Obsolete("古いメソッド。代わりに 'LoadAppend(string, TesEnvironment, TesEncoding)' を使用すること。")]
        public static int LoadAppend(TesIdStringsDict dict, string filename, string codePage)
        {
            return LoadAppend(dict, filename, new TesEncoding(codePage, TesEncodingOptions.AutoDetectUtf8));
        }

        /// <summary>
        /// 既存のTesIdStringsDictにロードしたストリングスデータを追加する
        /// </summary>
        /// <param name="dict">追加先</param>
        /// <param name="filename">ロードするファイルパス</param>
        /// <param name="tesEnc">ストリングスファイルのデフォルトデコーダ</param>
        /// <returns>ロードした情報の数</returns>
        public static int LoadAppend(TesIdStringsDict dict, string filename, TesEncoding tesEnc = null)
        {
            int ret = 0;
            try
            {
                // The file is opened read-only with FileShare.ReadWrite and closed when parsing
                // ends. Its path also supplies the extension that picks the string layout.
                using (var file = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    ret = LoadAppend(dict, file, filename, tesEnc);
                }
            }
            catch (TesException)
            {
                throw;
            }
            catch (Exception e) when (!(e is FileNotFoundException || e is DirectoryNotFoundException || e is DriveNotFoundException))
            {
                // The filter lets missing-file, missing-folder and missing-drive exceptions
                // through unwrapped so LoadAll can handle them. Everything else except
                // TesException is wrapped.
                throw new TesException("$AlbeTix.TesException.BsaReadError,bsa read error. (unexpected error)", e);
            }

            return ret;
        }

        /// <summary>
        /// ロードしたストリングスデータを新規のTesIdStringsDictに入れて返す
        /// </summary>
        /// <param name="stream">ロードするストリームデータ</param>
        /// <param name="filenameWithExt">ストリームのファイル名</param>
        /// <param name="codePage">ストリングスファイルのコードページ番号</param>
        /// <returns>ロード結果のTesIdStringsDict</returns>
        [Obsolete("古いメソッド。代わりに 'Load(Stream, string, TesEncoding)' を使用すること。")]
        public static TesIdStringsDict Load(Stream stream, string filenameWithExt, string codePage)
        {
            return Load(stream, filenameWithExt, new TesEncoding(codePage, TesEncodingOptions.AutoDetectUtf8));
        }

        /// <summary>
        /// ロードしたストリングスデータを新規のTesIdStringsDictに入れて返す
        /// </summary>
        /// <param name="stream">ロードするストリームデータ</param>
        /// <param name="filenameWithExt">ストリームのファイル名</param>
        /// <param name="tesEnc">ストリングスファイルのデフォルトデコーダ</param>
        /// <returns>ロード結果のTesIdStringsDict</returns>
        public static TesIdStringsDict Load(Stream stream, string filenameWithExt, TesEncoding tesEnc = null)
        {
            // Loads into a fresh dictionary, so no repeated id can come from earlier content. The
            // count of loaded entries is discarded.
            var dict = new TesIdStringsDict();
            LoadAppend(dict, stream, filenameWithExt, tesEnc);
            return dict;
        }

        /// <summary>
        /// ロードしたストリングスデータを新規のTesIdStringsDictに入れて返す
        /// </summary>
        /// <param name="filename">ロードするファイルパス</param>
        /// <param name="codePage">ストリングスファイルのコードページ番号</param>
        /// <returns>ロード結果のTesIdStringsDict</returns>
        [Obsolete("古いメソッド。代わりに 'Load(string, TesEncoding)' を使用すること。")]
        public static TesIdStringsDict Load(string filename, string codePage)
        {
            return Load(filename, new TesEncoding(codePage, TesEncodingOptions.AutoDetectUtf8));
        }

        /// <summary>
        /// ロードしたストリングスデータを新規のTesIdStringsDictに入れて返す
        /// </summary>
        /// <param name="filename">ロードするファイルパス</param>
        /// <param name="tesEnc">ストリングスファイルのデフォルトデコーダ</param>
        /// <returns>ロード結果のTesIdStringsDict</returns>
        public static TesIdStringsDict Load(string filename, TesEncoding tesEnc = null)
        {
            // Loads into a fresh dictionary through the file overload and returns it; a missing
            // file or folder throws.
            var dict = new TesIdStringsDict();
            LoadAppend(dict, filename, tesEnc);
            return dict;
        }

        /// <summary>
        /// 三種類のストリングスデータを一つのTesIdStringsDictに入れて返す
        /// </summary>
        /// <param name="filePrefix">ストリングスファイルの拡張子抜きの共通文字列、言語（Englishなど）は含まない</param>
        /// <param name="codePage">ストリングスファイルのコードページ番号</param>
        /// <param name="bOmitFileNotFoundError">true ならばファイルが存在しなくてもただ読み飛ばす（但しドライブ名が無効な場合は例外を返す）</param>
        /// <returns>ロード結果のTesIdStringsDict</returns>
        [Obsolete("古いメソッド。代わりに 'LoadAll(string, TesEncoding, bool)' を使用すること。")]
        public static TesIdStringsDict LoadAll(string filePrefix, string codePage, bool bOmitFileNotFoundError = false)
        {
            return LoadAll(filePrefix, new TesEncoding(codePage, TesEncodingOptions.AutoDetectUtf8), bOmitFileNotFoundError);
        }

        /// <summary>
        /// 三種類のストリングスデータを一つのTesIdStringsDictに入れて返す
        /// </summary>
        /// <param name="filePrefix">ストリングスファイルの拡張子抜きの共通文字列、言語（Englishなど）は含まない</param>
        /// <param name="tesEnc">ストリングスファイルのデフォルトデコーダ</param>
        /// <param name="bOmitFileNotFoundError">true ならばファイルが存在しなくてもただ読み飛ばす（但しドライブ名が無効な場合は例外を返す）</param>
        /// <returns>ロード結果のTesIdStringsDict</returns>
        public static TesIdStringsDict LoadAll(string filePrefix, TesEncoding tesEnc = null, bool bOmitFileNotFoundError = false)
        {
            // Every extension in TesFileExts.StringsExts loads into this one dictionary, so an id
            // present in two of the files makes Dictionary.Add fail with a wrapped TesException.
            var dict = new TesIdStringsDict();
            try
            {
                // The handlers sit outside the loop, so the first missing file ends the loop and
                // later extensions are not tried. With bOmitFileNotFoundError set, the strings
                // loaded so far are returned.
                foreach (string ext in TesFileExts.StringsExts)
                {
                    string filename = filePrefix + ext;
                    LoadAppend(dict, filename, tesEnc);
                }
            }
            catch (DriveNotFoundException)
            {
                // When bOmitFileNotFoundError is true, a missing drive, folder or file is absorbed
                // the same way; otherwise the original exception is rethrown.
                if (!bOmitFileNotFoundError)
                    throw;
            }
            catch (DirectoryNotFoundException)
            {
                if (!bOmitFileNotFoundError)
                    throw;
            }
            catch (FileNotFoundException)
            {
                if (!bOmitFileNotFoundError)
                    throw;
            }
            return dict;
        }


        /// <summary>
        /// ESPファイル名からLanguage用のストリングスデータのファイル名を返す
        /// </summary>
        /// <param name="espFile">ESPファイル名（パスあり可）</param>
        /// <param name="lang">言語</param>
        /// <param name="ext">拡張子（省略起動は空白）</param>
        /// <returns>指定言語のStringsファイルへのパス</returns>
        [Obsolete("古いメソッド。今後はTesEnvironmentクラスを使用すること。")]
        public static string MakeFileName(string espFile, string lang, string ext = "")
        {
            // Example: 'Data\Plugin.esp' with 'english' and '.strings' gives
            // 'Plugin_english.strings'. The folder and the plugin's own extension are dropped.
            var tempStr = Path.GetFileNameWithoutExtension(espFile);
            return tempStr + "_" + lang + ext;
        }

        /// <summary>
        /// ESPファイル名からLanguage用のストリングスデータのファイル名を返す
        /// </summary>
        /// <param name="espFile">ESPファイル名（Language部分と拡張子を除く残り）</param>
        /// <param name="lang">言語</param>
        /// <param name="ext">拡張子（省略起動は空白）</param>
        /// <returns>指定言語のStringsファイルへのパス（パス付き）</returns>
        [Obsolete("古いメソッド。今後はTesEnvironmentクラスを使用すること。")]
        public static string MakeFilePath(string espFile, string lang, string ext = "")
        {
            // Puts the name in a Strings subfolder beside the plugin. For example,
            // 'Data\Plugin.esp' with 'english' and '.strings' gives
            // 'Data\Strings\Plugin_english.strings'.
            string dirStr = Path.GetDirectoryName(espFile);
            string filStr = MakeFileName(espFile, lang, ext);
            return Path.Combine(dirStr, "Strings", filStr);
        }
    }


    //======================================================================
    // TES VT v2.0.2 translation file のヘッダ情報キーワード
    //======================================================================
    public class TesVT2Const
    {
        /// <summary>
        /// Each value packs four ASCII characters with the first one in the lowest byte, which is
        /// what a little-endian 32-bit read of the header bytes produces.
        /// </summary>
        public const uint headerSST2 = 0x32545353;                // 'SST2' ... header of version 3&4

        public const uint headerSSU2 = 0x32555353;                // 'SSU2' ... this is v5 header
        // 'SSU3' 〜 'SSU8' ... reserved
        public const uint headerSSU3 = 0x33555353;
        public const uint headerSSU4 = 0x34555353;
        public const uint headerSSU5 = 0x35555353;
        public const uint headerSSU6 = 0x36555353;
        public const uint headerSSU7 = 0x37555353;
        public const uint headerSSU8 = 0x38555353;
    }

    //======================================================================
    // TES VT v2.0.2 translation file の param1 フラグビットフィールド
    //======================================================================
    public class TesVT2Param1x
    {
        /// <summary>
        /// Single-bit flags in one byte, combined with bitwise OR and tested with AND. For example,
        /// Translated | Validated is 0x09.
        /// </summary>
        public const byte None           = 0x00;
        public const byte Translated     = 0x01;
        public const byte Sstrparam2     = 0x02;     // Flags for strings tagged with <Alias=Sstrparam2>
        public const byte IncompleteTrans= 0x04;
        public const byte Validated      = 0x08;
        public const byte DeprecatedParam1=0x10;
        public const byte Sstrparam3     = 0x20;     // Flags for strings tagged with <Alias=Sstrparam3>
        public const byte Sstrparam4     = 0x40;     // Flags for strings tagged with <Alias=Sstrparam4>
        public const byte Sstrparam5     = 0x80;     // Flags for strings tagged with <Alias=Sstrparam5>
    }

    //======================================================================
    // TES VT v2.0.2 translation file の param2 フラグビットフィールド
    //======================================================================
    public class TesVT2Param
    {
        /// <summary>
        /// Uses the same bit layout as TesVT2Param1x. Bits 0x01, 0x04, 0x08 and 0x10 have the same
        /// names in both classes, while 0x02 and 0x20 through 0x80 differ.
        /// </summary>
        public const byte None           = 0x00;
        public const byte Translated     = 0x01;
        public const byte LockedTrans    = 0x02;
        public const byte IncompleteTrans= 0x04;
        public const byte Validated      = 0x08;
        public const byte DeprecatedParam1=0x10;
        public const byte DeprecatedParam2=0x20;
        public const byte OldData        = 0x40;
        public const byte Pending        = 0x80;
    }

    //======================================================================
    // TesVT2TagId - SST2情報用のタグ属性クラス
    //======================================================================
    public class TesVT2TagId
    {
        /// <summary>
        /// Mutable public fields; the constructor defaults give an empty name and a usage count of
        /// zero.
        /// </summary>
        public int TagId;
        public string Name;
        public int UsageCount;

        public TesVT2TagId(int tagId, string name = "", int usageCount = 0)
        {
            TagId = tagId;
            Name = name;
            UsageCount = usageCount;
        }
    }

    //======================================================================
    // TesVT2FileInfo - VT 2.0.2 翻訳ファイルの情報クラス
    //======================================================================
    public class TesVT2FileInfo
    {
        //------------------------
        // プロパティ
        //------------------------
        public TesVT2FileType FileType { get; set; }
        public string Addon { get; set; }                                           // addon名
        public string SrcLang { get; set; }                                         // ソース側の言語名
        public string DestLang { get; set; }                                        // デスティネーション側の言語名
        public int Version { get; set; }
        public int SstVersion { get; set; }
        public bool FromSst { get; set; }
        public bool Localized { get; set; }
        /// <summary>
        /// Both constructors create AdditionalTags and TagIds, so they are non-null unless a caller
        /// later assigns null.
        /// </summary>
        public Dictionary<string,string> AdditionalTags { get; set; }
        public Dictionary<int,TesVT2TagId> TagIds { get; set; }
        public TesHtText HtText { get; set; }

        /// <summary>
        /// Defaults are no file type, empty strings, zero versions, false flags and fresh empty
        /// collections.
        /// </summary>
        public TesVT2FileInfo() {
            FileType = TesVT2FileType.None;
            this.SrcLang = this.DestLang = this.Addon = "";
            this.Version = this.SstVersion = 0;
            this.FromSst    = false;
            this.Localized  = false;
            this.AdditionalTags = new Dictionary<string, string>();
            this.TagIds = new Dictionary<int, TesVT2TagId>();
            this.HtText = new TesHtText();
        }

        public TesVT2FileInfo(TesVT2FileInfo src) {
            this.FileType   = src.FileType;
            this.Addon      = src.Addon;
            this.SrcLang    = src.SrcLang;
            this.DestLang   = src.DestLang;
            this.Version    = src.Version;
            this.SstVersion = src.SstVersion;
            this.FromSst    = src.FromSst;
            this.Localized  = src.Localized;
            // The dictionaries are new instances, but TagIds values are the same TesVT2TagId
            // objects as in src, so changing a tag's UsageCount through the copy also changes it
            // in the source. HtText is a new TesHtText built from the source's.
            this.AdditionalTags = new Dictionary<string, string>(src.AdditionalTags);
            this.TagIds     = new Dictionary<int, TesVT2TagId>(src.TagIds);
            this.HtText     = new TesHtText(src.HtText);
        }
    }

}
