/*
 * Stores one recent-files entry: a game mode plus either a set of plugin names or a set of file
 * paths, with IsOpenedFromPluginList choosing which set is used. The entry can be shown three
 * ways: as a short menu label, as a multi-line tooltip and as a colon-joined key string. For ini
 * storage, GetIniValue writes the list [game-mode key, "data" or "files", items...] and
 * SetIniValue reads that same layout back. Both sets compare case-insensitively, so two paths that
 * differ only in letter case become one item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlbeTix.Misc;

namespace LazyVoiceFinder
{
    public class AppRecentFilesItem
    {
        /// <summary>
        /// The menu label shows at most six plugin names, or the file name of one path, and adds "
        /// ..." when more items exist.
        /// </summary>
        private const int DisplayPluginNamesMaxCount = 6;
        private const int DisplayFilePathsMaxCount = 1;

        public bool IsOpenedFromPluginList { get; set; }
        public AppGameMode GameMode { get; set; }
        public HashSet<string> OpenedFilePaths { get; set; }
        public HashSet<string> OpenedPluginNames { get; set; }

        public AppRecentFilesItem()
        {
            SetDefaultValues();

        }

        /// <summary>
        /// New HashSets are built, so later edits to this copy leave the source's sets untouched,
        /// and both sets always get the OrdinalIgnoreCase comparer.
        /// </summary>
        public AppRecentFilesItem(AppRecentFilesItem src)
        {
            IsOpenedFromPluginList = src.IsOpenedFromPluginList;
            GameMode = src.GameMode;
            OpenedFilePaths = new HashSet<string>(src.OpenedFilePaths, StringComparer.OrdinalIgnoreCase);
            OpenedPluginNames = new HashSet<string>(src.OpenedPluginNames, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// SetIniValue calls this before parsing, so a parse that fails after that point leaves an
        /// empty default entry instead of the old content.
        /// </summary>
        protected void SetDefaultValues()
        {
            IsOpenedFromPluginList = false;
            GameMode = AppGameMode.None;
            OpenedFilePaths = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            OpenedPluginNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        }

        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType()) return false;

            var item = (AppRecentFilesItem)obj;
            return (IsOpenedFromPluginList == item.IsOpenedFromPluginList)
                && (GameMode == item.GameMode)
                && (OpenedFilePaths == item.OpenedFilePaths)
                && (OpenedPluginNames == item.OpenedPluginNames);
        }

        public override int GetHashCode()
        {
            return
                IsOpenedFromPluginList.GetHashCode()
                ^ GameMode.GetHashCode()
                ^ OpenedFilePaths.GetHashCode()
                ^ OpenedPluginNames.GetHashCode()
                ;
        }

        public override string ToString()
        {
            return GetMenuItemString();
        }

        /// <summary>
        /// Example: in plugin mode with eight names the result is "[short name] n1, n2, n3, n4, n5,
        /// n6 ...". In file mode with paths it is "[short name] file.ext | directory", plus " ..."
        /// if there is more than one path. In file mode with no paths only the "[short name] "
        /// prefix is returned.
        /// </summary>
        public virtual string GetMenuItemString()
        {
            string s = "[" + GameMode.GetShortName() + "] ";

            if (IsOpenedFromPluginList)
            {
                s += string.Join(", ", OpenedPluginNames.Take(DisplayPluginNamesMaxCount));
                if (OpenedPluginNames.Count > DisplayPluginNamesMaxCount) s += " ...";
            }
            else if (OpenedFilePaths.Count > 0)
            {
                s += string.Join(", ", OpenedFilePaths.Take(DisplayFilePathsMaxCount).Select(item => System.IO.Path.GetFileName(item)));
                if (OpenedFilePaths.Count > DisplayFilePathsMaxCount) s += " ...";
                // Take(1) and First() walk the same unchanged set, so the shown directory belongs
                // to the same path as the shown file name.
                s += " | " + BxPath.AddLastDirChar(System.IO.Path.GetDirectoryName(OpenedFilePaths.First()));
            }

            return s;
        }

        /// <summary>
        /// When the list has more than AppConst.MaxToolTipLines items, the tooltip shows the first
        /// and the last MaxToolTipHalfLines items with a "(...)" line between them. An empty list
        /// gives "".
        /// </summary>
        public virtual string GetToolTipString()
        {
            string s = "";

            HashSet<string> displayList;

            if (IsOpenedFromPluginList)
            {
                displayList = OpenedPluginNames;
            }
            else
            {
                displayList = OpenedFilePaths;
            }

            if (displayList.Count > AppConst.MaxToolTipLines)
            {
                s = string.Join("\r\n", displayList.Take(AppConst.MaxToolTipHalfLines)) + "\r\n(...)\r\n" + string.Join("\r\n", displayList.Skip(displayList.Count - AppConst.MaxToolTipHalfLines));
            }
            else if (displayList.Count > 0)
            {
                s = string.Join("\r\n", displayList);
            }

            return s;
        }

        /// <summary>
        /// Example: "data:&lt;short name&gt;:A.esp:B.esm" or "files:&lt;short
        /// name&gt;:path1:path2". Items appear in the set's enumeration order.
        /// </summary>
        public virtual string GetKeyString()
        {
            string jp = (IsOpenedFromPluginList) ? "data:" : "files:";

            string s = jp + GameMode.GetShortName() + ":";

            if (IsOpenedFromPluginList)
            {
                s += string.Join(":", OpenedPluginNames);
            }
            else
            {
                s += string.Join(":", OpenedFilePaths);
            }

            return s;
        }

        /// <summary>
        /// The result always has at least the game key and the mode word, followed by zero or more
        /// items.
        /// </summary>
        public List<string> GetIniValue()
        {
            List<string> L = new List<string>() {
                GameMode.GetKeyName()
            };
            L.Add((IsOpenedFromPluginList) ? "data" : "files");
            L.AddRange(IsOpenedFromPluginList ? OpenedPluginNames : OpenedFilePaths);
            return L;
        }

        /// <summary>
        /// Returns false and leaves the entry unchanged if the list is null or has fewer than three
        /// elements, that is, no items. An unknown game key, or a second element other than "data"
        /// or "files", also returns false, but only after the reset. Plugin entries are cut down
        /// with BxPath.GetFileName, while file paths are kept whole.
        /// </summary>
        public bool SetIniValue(List<string> listValue)
        {
            bool success = false;
            if (listValue != null && listValue.Count >= 3)
            {
                SetDefaultValues();
                if (AppOptions.gameModeDict.ContainsKey(listValue[0]))
                {
                    GameMode = AppOptions.gameModeDict[listValue[0]];
                    if (listValue[1] == "data")
                    {
                        IsOpenedFromPluginList = true;
                        OpenedPluginNames.AddRange(listValue.Skip(2).Select(item => BxPath.GetFileName(item)));
                        success = true;
                    }
                    else if (listValue[1] == "files")
                    {
                        IsOpenedFromPluginList = false;
                        OpenedFilePaths.AddRange(listValue.Skip(2));
                        success = true;
                    }
                }
            }
            return success;
        }
    }
}
