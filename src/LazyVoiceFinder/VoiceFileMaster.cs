/*
 * Builds one case-insensitive dictionary of VoiceFileItem objects from voice files found in Bsa
 * archives and loose folders. AddBsa and AddLoose list the files under sound\voice and pass each
 * one to AddFile. AddFile filters by extension, splits the path into plugin, voice type and file
 * name, and pulls FormId and response-number pairs out of the name. It then either creates an item
 * or merges the file into an existing one through SetFile. The add and replace counters are reset
 * by each single AddBsa or AddLoose call. The file-name regex follows
 * AppOptions.recognizeMultipleFormId only as of the last Clear.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using AlbeTix.Misc;
using AlbeTix.Tes;

namespace LazyVoiceFinder
{
    /// <summary>
    /// all voice file info
    /// </summary>
    public class VoiceFileMaster
    {
        /// <summary>
        /// count of added items
        /// </summary>
        private int m_addCount;

        /// <summary>
        /// count of replaced items
        /// </summary>
        private int m_repCount;

        /// <summary>
        /// Bsa or Loose file items
        /// </summary>
        public Dictionary<string, VoiceFileItem> MasterItems { get; set; }

        /// <summary>
        /// cached Bsa Reader
        /// </summary>
        protected Dictionary<string, TesBsaReader> BsaReaderCache { get; set; }

        /// <summary>
        /// cached Loose folder path
        /// </summary>
        protected HashSet<string> LooseFolderCache { get; set; }

        /// <summary>
        /// Regular Expression to find Voice file
        /// </summary>
        private Regex RegexVoiceFileName = new Regex(@"(([\da-f]{8})(_(\d+)))", RegexOptions.IgnoreCase);

        /// <summary>
        /// constructor
        /// </summary>
        public VoiceFileMaster()
        {
            // Ignore-case comparers make keys, archive paths and folder paths that differ only in
            // letter case refer to the same entry.
            this.MasterItems = new Dictionary<string, VoiceFileItem>(StringComparer.OrdinalIgnoreCase);
            this.BsaReaderCache = new Dictionary<string, TesBsaReader>(StringComparer.OrdinalIgnoreCase);
            this.LooseFolderCache = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            // Clear also builds the file-name regex, so the constructor does not need to pick one
            // itself.
            this.Clear();
        }

        /// <summary>
        /// clear all variables
        /// </summary>
        public void Clear()
        {
            this.MasterItems.Clear();
            this.BsaReaderCache.Clear();
            this.LooseFolderCache.Clear();

            // Without the end anchor, every "hex8_digits" run in the name matches:
            // "0001abcd_1_0002ef01_2" yields both "0001abcd_1" and "0002ef01_2". With the anchor,
            // only "0002ef01_2", the run ending the name, matches. Clear empties MasterItems, so
            // changing this option means loading everything again.
            if (AppOptions.recognizeMultipleFormId)
            {
                this.RegexVoiceFileName = new Regex(@"(([\da-f]{8})(_(\d+)))", RegexOptions.IgnoreCase);
            }
            else
            {
                this.RegexVoiceFileName = new Regex(@"(([\da-f]{8})(_(\d+)))$", RegexOptions.IgnoreCase);
            }
        }

        /// <summary>
        ///  parse voice file name and count FormIds
        /// </summary>
        /// <param name="filename">Voice file name</param>
        /// <param name="formIds">Topic Form IDs</param>
        /// <returns>count of Form ID</returns>
        public int ParseVoiceFileName(string filename, out List<int> formIds, out List<int> responseNums)
        {
            // The two lists are filled in step, so index i of formIds always pairs with index i of
            // responseNums.
            formIds = new List<int>();
            responseNums = new List<int>();

            // Matches are de-duplicated by their whole "hex8_digits" text, ignoring case, so
            // "0001ABCD_1" and "0001abcd_1" in one name count once.
            var hashIds = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            foreach (Match m in RegexVoiceFileName.Matches(Path.GetFileNameWithoutExtension(filename)))
            {
                if (m.Groups.Count == 5 && (!hashIds.Contains(m.Groups[1].Value)))
                {
                    hashIds.Add(m.Groups[1].Value);

                    int formId = 0;
                    // The value -1 survives only if group 4 is empty. A failing TryParse, for
                    // example on a digit run too long for int, writes 0 instead.
                    int responseNum = -1;
                    // Eight hex digits can exceed int.MaxValue, and TryParse then fails and leaves
                    // formId at 0. For example, "ffffffff" gives 0.
                    int.TryParse(m.Groups[2].Value, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out formId);

                    if (m.Groups[4].Length > 0)
                    {
                        int.TryParse(m.Groups[4].Value, out responseNum);
                    }

                    formIds.Add(formId);
                    responseNums.Add(responseNum);
                }
            }

            // The result is zero when nothing matched, and AddFile then treats the name as an
            // unknown format.
            return formIds.Count;
        }

        /// <summary>
        /// parse voice file path
        /// </summary>
        private bool ParseVoiceFilePath(string path, out string pluginName, out string voiceType, out string fileName)
        {
            // All three outputs are empty strings whenever the method returns false.
            pluginName = voiceType = fileName = "";

            // Only backslashes separate segments, which is why AddLoose converts system separators
            // to backslashes before calling in.
            string[] items = path.Split('\\');

            // In that layout a path like "sound\voice\plugin.esp\imperial\m\x.mp3" gives plugin
            // "plugin.esp", voice type "imperial male" and file "x.mp3". A sex folder other than m
            // or f falls through and returns false.
            if (AppOptions.tesEnv.GetKeyName() == "Oblivion" && items.Length == 6)
            {
                // oblivion sound\voice\plugin\voice type male\filename

                string sex = "";

                if (items[4].Equals("m", StringComparison.OrdinalIgnoreCase))
                {
                    sex = "male";
                }
                else if (items[4].Equals("f", StringComparison.OrdinalIgnoreCase))
                {
                    sex = "female";
                }

                if (sex.Length > 0)
                {
                    pluginName = items[2];
                    voiceType  = items[3] + " " + sex;
                    fileName   = items[5];

                    return true;
                }
            }
            else if (AppOptions.tesEnv.GetKeyName() != "Oblivion" && items.Length == 5)
            {
                // sound\voice\plugin\voice type\filename

                pluginName = items[2];
                // For example, "sound\voice\plugin.esp\guard\x.fuz" gives plugin "plugin.esp",
                // voice type "guard" and file "x.fuz". Any other segment count returns false.
                voiceType  = items[3];
                fileName   = items[4];

                return true;
            }

            return false;
        }
        
        /// <summary>
        /// add file
        /// </summary>
        /// <param name="basePath">base path</param>
        /// <param name="relPath">relative path</param>
        /// <param name="bsaReader">Bsa Reader</param>
        private void AddFile(string basePath, string relPath, TesBsaReader bsaReader)
        {
            // Lower-casing lets "X.FUZ" and "x.fuz" pass the same extension check.
            string ext = Path.GetExtension(relPath).ToLower();

            if (!AppOptions.tesEnv.GetVoiceFileExtensions().Contains(ext))
            {
                return;
            }

            string pluginName, voiceType, filename;

            // There are three outcomes: the path and the name both parse, the path parses but no
            // FormId is found, or the path itself does not fit the layout. Each outcome still
            // stores the file.
            if (this.ParseVoiceFilePath(relPath, out pluginName, out voiceType, out filename))
            {
                List<int> formIds;
                List<int> respNums;
                int cntFormId = this.ParseVoiceFileName(filename, out formIds, out respNums);

                if (cntFormId > 0)
                {
                    if (cntFormId > 1)
                    {
                        MainForm.LogDebugFormat("having {0} multiple formids : {1} - {2}\r\n", cntFormId, basePath, relPath);
                    }

                    for (int i = 0; i < cntFormId; i++)
                    {
                        // GetKey drops the extension when overrideVoiceFormat is set, so .fuz, raw
                        // and .lip files of one line merge into one item. It drops basePath when
                        // overrideDupVoiceFiles is set, so a later source replaces an earlier one
                        // with the same relative path.
                        string key = VoiceFileItem.GetKey(formIds[i], respNums[i], relPath, basePath);

                        if (this.MasterItems.ContainsKey(key))
                        {
                            // SetFile fills the fuz, lip or raw slot of the existing item and
                            // marks overrides, so the order in which sources are added decides
                            // which file wins.
                            this.MasterItems[key].SetFile(basePath, relPath, bsaReader);
                            this.m_repCount++;
                        }
                        else
                        {
                            // This constructor stores the lower-cased path without its extension
                            // and calls SetFile, so the first file already occupies its slot.
                            var item = new VoiceFileItem(basePath, relPath, bsaReader)
                            {
                                PluginName  = pluginName,
                                VoiceType   = voiceType,
                                FormId      = formIds[i],
                                ResponseNum = respNums[i]
                            };

                            // IsLipMaster is set only on an item first created from a .lip while
                            // formats are kept apart by the key.
                            if (!AppOptions.overrideVoiceFormat && ext == ".lip")
                            {
                                item.IsLipMaster = true;
                            }

                            this.MasterItems[key] = item;
                            this.m_addCount++;
                        }

                        if (cntFormId > 1)
                        {
                            // Every item made from a name holding several FormIds gets this flag,
                            // not just the first one.
                            this.MasterItems[key].State |= CheckState.MultipleFormId;
                        }

                        if (respNums[i] < 0)
                        {
                            MainForm.LogDebugFormat("not having response number : {0} - {1}\r\n", basePath, relPath);
                            this.MasterItems[key].State |= CheckState.BadFileName;
                        }                        
                    }
                }
                else
                {
                    // Each unknown name still gets its own key, because the relative path is part
                    // of it even with FormId 0 and response -1.
                    string key = VoiceFileItem.GetKey(0, -1, relPath, basePath);

                    if (this.MasterItems.ContainsKey(key))
                    {
                        this.MasterItems[key].SetFile(basePath, relPath, bsaReader);
                        this.m_repCount++;
                    }
                    else
                    {
                        var item = new VoiceFileItem(basePath, relPath, bsaReader)
                        {
                            PluginName  = pluginName,
                            VoiceType   = voiceType,
                            FormId      = 0,
                            ResponseNum = -1
                        };

                        if (!AppOptions.overrideVoiceFormat && ext == ".lip")
                        {
                            item.IsLipMaster = true;
                        }

                        this.MasterItems[key] = item;
                        this.m_addCount++;
                    }

                    // The flag is set again each time a file merges in, which is harmless because
                    // the OR adds no new bit.
                    MainForm.LogDebugFormat("unknown file name format: {0} - {1}\r\n", basePath, relPath);
                    this.MasterItems[key].State |= CheckState.BadFileName;
                }
            }
            else
            {
                // The path did not fit the layout, so the item keeps an empty plugin and voice
                // type and is marked BadFilePath.
                string key = VoiceFileItem.GetKey(0, -1, relPath, basePath);

                if (this.MasterItems.ContainsKey(key))
                {
                    this.MasterItems[key].SetFile(basePath, relPath, bsaReader);
                    this.m_repCount++;
                }
                else
                {
                    var item = new VoiceFileItem(basePath, relPath, bsaReader);
                    item.PluginName  = "";
                    item.VoiceType   = "";
                    item.FormId      = 0;
                    item.ResponseNum = -1;

                    if (!AppOptions.overrideVoiceFormat && ext == ".lip")
                    {
                        item.IsLipMaster = true;
                    }

                    this.MasterItems[key] = item;
                    this.m_addCount++;
                }

                MainForm.LogDebugFormat("unknown path name format: {0} - {1}\r\n", basePath, relPath);
                this.MasterItems[key].State |= CheckState.BadFilePath;
            }
        }

        /// <summary>
        ///  add multiple bsa files
        /// </summary>
        /// <param name="bsaPathList">bsa file path list</param>
        public void AddBsa(List<string> bsaPathList)
        {
            // Archives are added in list order, so a later archive overrides an earlier one
            // wherever keys collide.
            foreach (var bsaPath in bsaPathList)
            {
                this.AddBsa(bsaPath);
            }
        }

        /// <summary>
        /// add bsa file
        /// </summary>
        /// <param name="bsaPath">bsa file path</param>
        public void AddBsa(string bsaPath)
        {
            var headerTimer = new Stopwatch();
            var listTimer = new Stopwatch();

            // The counters are reset before the cache check, so the finally block reports zeros
            // for an archive that is skipped.
            this.m_addCount = this.m_repCount = 0;

            try
            {
                // An archive path already in the cache returns at once, and the finally block
                // still logs.
                if (this.BsaReaderCache.ContainsKey(bsaPath))
                {
                    return;
                }

                MainForm.LogFormat(Trns.Get("$Msg.LoadingVoiceFile,Loading voice files '{0}'...", false) + "\r\n", bsaPath);

                headerTimer.Start();

                // Bsa file header load
                var bsaReader = new TesBsaReader();
                bsaReader.LoadHeader(bsaPath, true);

                headerTimer.Stop();

                listTimer.Start();

                // With extensions ".fuz" and ".lip" this becomes ^sound\\voice\\.*(\.fuz|\.lip)$.
                // Regex.Escape turns each dot into a literal dot.
                string patternVoiceFile = @"^sound\\voice\\.*("
                    + String.Join("|", AppOptions.tesEnv.GetVoiceFileExtensions().Select(item => Regex.Escape(item.ToLower())))
                    + ")$";
                
                // get list of voice file in Bsa file 
                List<string> voiceFilePathInBsa = bsaReader.GetFileList(patternVoiceFile, true);

                listTimer.Stop();

                MainForm.LogDebugFormat("\tBsa.LoadHeader={0:F2}sec  GetFileList={1:F2}\r\n",
                    headerTimer.Elapsed.TotalSeconds, listTimer.Elapsed.TotalSeconds);

                // add file info
                foreach (string voiceFilePath in voiceFilePathInBsa)
                {
                    this.AddFile(bsaPath, voiceFilePath, bsaReader);
                }
            }
            catch (Exception ex)
            {
                // Files added before an exception stay in MasterItems, and the error is only
                // logged as a warning.
                MainForm.LogWarnExpFormat(ex);
            }
            finally
            {
                MainForm.LogDebugFormat("\tadd={0} rep={1}\r\n", this.m_addCount, this.m_repCount);
                MainForm.LogDebugFormat("\tVoiceFileMaster.MasterItems.Count={0}\r\n", this.MasterItems.Count);
            }
        }

        /// <summary>
        /// get voice esp/esm plugin names from Bsa
        /// </summary>
        /// <param name="bsaPath"></param>
        public HashSet<string> GetVoicePluginNamesFromBsa(string bsaPath)
        {
            // The default comparer is case-sensitive, so plugin names that differ only in case are
            // kept as separate entries.
            var pluginNames = new HashSet<string>();

            try
            {
                // Bsa file header load
                var bsaReader = new TesBsaReader();
                bsaReader.LoadHeader(bsaPath, true);

                string patternVoiceFile = @"^sound\\voice\\.*("
                    + String.Join("|", AppOptions.tesEnv.GetVoiceFileExtensions().Select(item => Regex.Escape(item.ToLower())))
                    + ")$";
                
                // get list of voice file in Bsa file 
                List<string> voiceFilePathInBsa = bsaReader.GetFileList(patternVoiceFile, true);

                foreach (var filePath in voiceFilePathInBsa)
                {
                    string pluginName, voiceType, filename;

                    // Only the plugin segment is kept, and paths that do not fit the layout are
                    // skipped without logging.
                    if (this.ParseVoiceFilePath(filePath, out pluginName, out voiceType, out filename))
                    {
                        pluginNames.Add(pluginName);
                    }
                }
            }
            catch (Exception ex)
            {
                MainForm.LogWarnExpFormat(ex);
            }
            finally
            {
                MainForm.LogDebugFormat("GetVoicePluginNamesFromBsa({0}) : {1}\r\n", bsaPath, String.Join(", ", pluginNames));
            }

            return pluginNames;
        }

        /// <summary>
        /// add loose file list
        /// </summary>
        /// <param name="loosePathList">loose file path list</param>
        public void AddLoose(List<string> loosePathList)
        {
            foreach (var loosePath in loosePathList)
            {
                this.AddLoose(loosePath);
            }
        }

        /// <summary>
        /// add loose file
        /// </summary>
        /// <param name="loosePath">loose file path</param>
        public void AddLoose(string loosePath)
        {
            // The counters are reset per folder, so the logged add and replace counts cover only
            // this folder.
            this.m_addCount = this.m_repCount = 0;

            try
            {
                // The trimmed root serves both as the cache key and as the prefix length cut from
                // each enumerated path.
                loosePath = BxPath.RemoveLastDirChar(loosePath);

                if (this.LooseFolderCache.Contains(loosePath))
                {
                    return;
                }

                MainForm.LogFormat(Trns.Get("$Msg.LoadingVoiceFile,Loading voice files '{0}'...", false) + "\r\n", loosePath);
                
                // Only the sound\voice subtree is scanned, which gives relative paths in the same
                // form as archive entries.
                string looseVoiceFolder = Path.Combine(loosePath, "sound", "voice");

                if (Directory.Exists(looseVoiceFolder))
                {
                    // Every file is enumerated here, and AddFile drops those whose extension is
                    // not a voice extension.
                    foreach (var fullPath in Directory.EnumerateFiles(looseVoiceFolder, "*", SearchOption.AllDirectories))
                    {
                        // Skips the root plus its separator to get a relative path such as
                        // "sound\voice\...", lower-cased and with backslashes to match Bsa entries.
                        var relPath = fullPath.Substring(loosePath.Length + 1).ToLower().Replace(Path.DirectorySeparatorChar, '\\');

                        // add file info
                        this.AddFile(loosePath, relPath, null);
                    }
                }
            }
            catch (Exception ex)
            {
                MainForm.LogWarnExpFormat(ex);
            }
            finally
            {
                MainForm.LogDebugFormat("\tadd={0} rep={1}\r\n", this.m_addCount, this.m_repCount);
                MainForm.LogDebugFormat("\tVoiceFileMaster.MasterItems.Count={0}\r\n", this.MasterItems.Count);
            }
        }

        /// <summary>
        /// get voice esp/esm plugin names from Loose
        /// </summary>
        /// <param name="loosePath"></param>
        public HashSet<string> GetVoicePluginNamesFromLoose(string loosePath)
        {
            var pluginNames = new HashSet<string>();

            try
            {
                string looseVoiceFolder = Path.Combine(loosePath, "sound", "voice");

                if (Directory.Exists(looseVoiceFolder))
                {
                    // Unlike AddLoose, this loop applies no extension filter, so any file whose
                    // path fits the layout adds its plugin name.
                    foreach (var fullPath in Directory.EnumerateFiles(looseVoiceFolder, "*", SearchOption.AllDirectories))
                    {
                        string relPath  = fullPath.Substring(loosePath.Length + 1).ToLower().Replace(Path.DirectorySeparatorChar, '\\');
                        string pluginName, voiceType, filename;

                        if (this.ParseVoiceFilePath(relPath, out pluginName, out voiceType, out filename))
                        {
                            pluginNames.Add(pluginName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MainForm.LogWarnExpFormat(ex);
            }
            finally
            {
                MainForm.LogDebugFormat("GetVoicePluginNamesFromLoose({0}) : {1}\r\n", loosePath, String.Join(", ", pluginNames));
            }

            return pluginNames;
        }
    }
}
