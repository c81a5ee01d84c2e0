/*
 * Loads per-game language tables from data files into one process-wide registry and answers
 * lookups by full name, pure name or language code. TesGameLangMgr builds one TesGameLang for each
 * "GameLang_<key>.txt" data file when its static instance is created. Each TesGameLang parses the
 * "Game Languages" section into TesGameLangItem entries, keyed case-insensitively by Name. A
 * lookup that misses falls back either to the shared None item or to the "English" entry,
 * depending on allowNoneLang.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using AlbeTix.Misc;

namespace AlbeTix.Tes
{
    public class TesGameLangItem
    {
        /// <summary>
        /// May be null. DisplayText then omits the bracketed summary, and custom items can replace
        /// it through ChangeCustomItemValue.
        /// </summary>
        protected TesEncoding _tesEncoding;

        public string PureLangName
        { get; private set; }

        public string VariantName
        { get; private set; }

        public string LangCode
        { get; private set; }

        public bool IsCustom
        { get; internal set; }

        /// <summary>
        /// Example: pure name "English" with variant "Alt" gives "English:Alt", and an empty
        /// variant gives "English". TesGameLang uses this string as its dictionary key.
        /// </summary>
        public string Name
        {
            get {
                if (!string.IsNullOrEmpty(VariantName)) {
                    return (PureLangName + ":" + VariantName);
                }
                else {
                    return (PureLangName);
                }
            }
        }

        public TesEncoding TesEnc
        {
            get { return _tesEncoding; }
        }

        /// <summary>
        /// Example with code "en" and an encoding summary S: a custom item shows "English en [S]
        /// ...", a built-in one "English [S]". With a null encoding, a custom item shows
        /// "English..." and a built-in one just "English".
        /// </summary>
        public string DisplayText
        {
            get {
                if (_tesEncoding != null) {
                    if (IsCustom) {
                        if (!string.IsNullOrEmpty(LangCode)) {
                            return (Name + " " + LangCode + " [" + _tesEncoding.SummaryText + "] ...");
                        }
                        else {
                            return (Name + " [" + _tesEncoding.SummaryText + "] ...");
                        }
                    }
                    else {
                        return (Name + " [" + _tesEncoding.SummaryText + "]");
                    }
                }
                else {
                    if (IsCustom) {
                        return (Name + "...");
                    }
                    else {
                        return (Name);
                    }
                }
            }
        }

        public TesGameLangItem(string pureLangName, string variantName, string langCode, TesEncoding tesEnc, bool isCustom = false)
        {
            this.PureLangName = pureLangName;
            this.VariantName = variantName;
            this.LangCode = langCode;
            this.IsCustom = isCustom;

            _tesEncoding = tesEnc;
        }

        /// <summary>
        /// Copies the name parts, code, custom flag and encoding field from src.
        /// </summary>
        internal TesGameLangItem(TesGameLangItem src)
        {
            this.PureLangName = src.PureLangName;
            this.VariantName = src.VariantName;
            this.LangCode = src.LangCode;
            this.IsCustom = src.IsCustom;

            _tesEncoding = src._tesEncoding;
        }

        /// <summary>
        /// Does nothing for built-in items; only custom items get their code and encoding replaced.
        /// </summary>
        public void ChangeCustomItemValue(string langCode, TesEncoding tesEnc)
        {
            if (!IsCustom) {
                return;
            }

            this.LangCode = langCode;
            _tesEncoding = tesEnc;
        }

        public override string ToString()
        {
            return (DisplayText);
        }
    }

    public sealed class TesGameLang
    {
        /// <summary>
        /// Sentinel for no language: empty variant and code and a null encoding, so both Name and
        /// DisplayText are "(None)". Lookups return it when allowNoneLang is set, and the name
        /// lists put it first.
        /// </summary>
        public static readonly TesGameLangItem None
                                = new TesGameLangItem("(None)", "", "", null);

        /// <summary>
        /// Game key passed to Load; empty until Load runs.
        /// </summary>
        public string KeyName;
        private const string DataSectionName = "Game Languages";

        /// <summary>
        /// Keys are item Names compared case-insensitively, so "english" finds "English".
        /// </summary>
        public Dictionary<string, TesGameLangItem> m_langDict
        { get; private set; }

        public TesGameLangItem Default
        {
            get {
                if (m_langDict.ContainsKey("English")) {
                    return (m_langDict["English"]);
                }

                return null;
            }
        }

        public TesGameLang()
        {
            KeyName = "";
            m_langDict = new Dictionary<string, TesGameLangItem>(StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Each entry name is "Pure" or "Pure:Variant". Its value must split on ':' into exactly
        /// three fields: code, comma-separated options, and the argument passed to TesEncoding.
        /// Entries with more colons, an empty pure name or any other field count are skipped. Load
        /// adds to the existing dictionary and does not clear it.
        /// </summary>
        public void Load(BxResFile resFile, string keyName)
        {
            KeyName = keyName;

            if (resFile != null && resFile.GetEntries(DataSectionName).Count > 0) {
                foreach (string name in resFile.GetEntries(DataSectionName)) {
                    if (string.IsNullOrEmpty(name)) {
                        continue;
                    }

                    if (m_langDict.ContainsKey(name)) {
                        continue;
                    }

                    var langFields = name.Split(new char[] { ':' });
                    if (langFields.Length != 1 && langFields.Length != 2) {
                        continue;
                    }

                    string pureLang = langFields[0].Trim();
                    string variant = (langFields.Length >= 2 ? langFields[1].Trim() : "");
                    
                    if (pureLang.Length == 0) {
                        continue;
                    }

                    var dataFields = resFile.GetString(DataSectionName, name, "").Split(new char[] { ':' });
                    if (dataFields == null || dataFields.Length != 3) {
                        continue;
                    }
                    else {
                        TesEncodingOptions option = TesEncodingOptions.None;
                        // Options are applied in order, and the last recognised word wins; unknown
                        // words are ignored, and an empty list keeps None. Example:
                        // "autodetect,override" gives OverrideUtf8.
                        var options = dataFields[1].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        if (options != null) {
                            foreach (string o_ in options) {
                                if (o_.Equals("none", StringComparison.OrdinalIgnoreCase) ||
                                    o_.Equals("neverdetect", StringComparison.OrdinalIgnoreCase)) {
                                    option = TesEncodingOptions.None;
                                }
                                else if (o_.Equals("override", StringComparison.OrdinalIgnoreCase)) {
                                    option = TesEncodingOptions.OverrideUtf8;
                                }
                                else if (o_.Equals("autodetect", StringComparison.OrdinalIgnoreCase)) {
                                    option = TesEncodingOptions.AutoDetectUtf8;
                                }
                            }
                        }

                        var item = new TesGameLangItem(pureLang, variant, dataFields[0],
                                                       new TesEncoding(dataFields[2], option),
                                                       false);
                        // Indexer assignment replaces any item with the same Name instead of
                        // throwing.
                        m_langDict[item.Name] = item;
                    }
                }
            }
        }

        /// <summary>
        /// Exact Name match, case-insensitive. A miss returns None or the English entry, and the
        /// indexer throws KeyNotFoundException if no English entry was loaded.
        /// </summary>
        public TesGameLangItem GetLangItem(string lang, bool allowNoneLang = false)
        {
            if (m_langDict.ContainsKey(lang)) {
                return (m_langDict[lang]);
            }

            if (allowNoneLang) {
                return (None);
            }
            else {
                return (m_langDict["English"]);
            }
        }

        /// <summary>
        /// Drops any ":variant" suffix, then prefers the item whose Name equals the pure name, else
        /// the first item with that pure name in dictionary enumeration order. Example:
        /// "English:Alt" tries key "English", then any English variant. Misses fall back as in
        /// GetLangItem.
        /// </summary>
        public TesGameLangItem GetLangItemWithoutVariant(string lang, bool allowNoneLang = false)
        {
            int colonIdx = lang.IndexOf(':');
            if (colonIdx >= 0) {
                lang = lang.Substring(0, colonIdx);
            }

            if (m_langDict.ContainsKey(lang)) {
                return (m_langDict[lang]);
            }

            var item = m_langDict.Values.FirstOrDefault(x => x.PureLangName.Equals(lang, StringComparison.OrdinalIgnoreCase));
            if (item != null) {
                return (item);
            }

            if (allowNoneLang) {
                return (None);
            }
            else {
                return (m_langDict["English"]);
            }
        }

        /// <summary>
        /// Linear scan with case-insensitive codes; when several items share a code, the first in
        /// enumeration order wins.
        /// </summary>
        public TesGameLangItem GetLangItemByCode(string langCode, bool allowNoneLang = false)
        {
            foreach (var item in m_langDict.Values) {
                if (item.LangCode.Equals(langCode, StringComparison.OrdinalIgnoreCase)) {
                    return (item);
                }
            }

            if (allowNoneLang) {
                return (None);
            }
            else {
                return (m_langDict["English"]);
            }
        }

        /// <summary>
        /// Returns a new list: None first when allowed, then the items in dictionary enumeration
        /// order.
        /// </summary>
        public List<TesGameLangItem> GetLangItems(bool allowNoneLang = false)
        {
            var ary = new List<TesGameLangItem>();

            if (allowNoneLang) {
                ary.Add(None);
            }

            ary.AddRange(m_langDict.Values.ToList());
            return (ary);
        }

        public List<string> GetLangNames(bool allowNoneLang = false)
        {
            var ary = new List<string>();

            if (allowNoneLang) {
                ary.Add(None.Name);
            }

            ary.AddRange(m_langDict.Values.Select(item => item.Name).ToList());
            return (ary);
        }

        public List<string> GetPureLangNames(bool allowNoneLang = false)
        {
            var set = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            if (allowNoneLang) {
                // "(None)" goes into the set like any other name, so its place in the returned
                // list follows HashSet enumeration order.
                set.Add(None.Name);
            }
            
            // AddRange on a HashSet comes from AlbeTix.Misc; duplicates across variants collapse to
            // one pure name.
            set.AddRange(m_langDict.Values.Select(item => item.PureLangName).ToList());
            return (set.ToList());
        }

        public void ApplyEditResult(List<string> applyList)
        {
        }
    }


    public sealed class TesGameLangMgr
    {
        /// <summary>
        /// Created by the static constructor, which runs before Instance is first read.
        /// </summary>
        private static readonly TesGameLangMgr m_instance;
        private Dictionary<string, TesGameLang> m_gameLangDict;

        public static TesGameLangMgr Instance
        { get { return (m_instance); } }

        static TesGameLangMgr()
        {
            m_instance = new TesGameLangMgr();
        }

        /// <summary>
        /// Example: data file "GameLang_Foo.txt" gives key "Foo". Files whose resource file comes
        /// back null are skipped, and a later file with the same key, compared case-insensitively,
        /// replaces the earlier one.
        /// </summary>
        private TesGameLangMgr()
        {
            m_gameLangDict = new Dictionary<string, TesGameLang>(StringComparer.OrdinalIgnoreCase);

            var dataList = AlbeTixDataFile.GetDataFileList("GameLang_.+\\.txt", null);
            foreach (var item in dataList) {
                string keyName = Regex.Replace(item, "GameLang_(.+)\\.txt", "$1",
                                               RegexOptions.IgnoreCase | RegexOptions.Singleline);
                
                BxResFile resFile = AlbeTixDataFile.GetDataResFile(item, null, null);
                if (resFile != null) {
                    var tesLang = new TesGameLang();
                    tesLang.Load(resFile, keyName);
                    m_gameLangDict[keyName] = tesLang;
                }
            }
        }

        /// <summary>
        /// Returns null for an unknown key rather than throwing.
        /// </summary>
        public TesGameLang GetGameLang(string keyName)
        {
            if (m_gameLangDict.ContainsKey(keyName)) {
                return (m_gameLangDict[keyName]);
            }

            return null;
        }

        public TesGameLang GetGameLang(TesEnvironment tesEnv)
        {
            return (GetGameLang(tesEnv.GetKeyName()));
        }

        /// <summary>
        /// With intersect, the first game's names seed the set and later games narrow it.
        /// "(None)" is put in front of the result afterwards, so it takes no part in the
        /// intersection.
        /// </summary>
        public List<string> GetAllPureLangNames(bool allowNoneLang = false, bool intersect = false)
        {
            var set = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            foreach (var item in m_gameLangDict.Values) {
                var subSet = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                subSet.AddRange(item.GetPureLangNames());

                // A count of zero also re-seeds after an empty intersection. Example: games
                // {English, French}, {English}, {French}, {German} give {English}, then {}, then
                // {German}, not an empty result.
                if (!intersect || set.Count == 0) {
                    set.UnionWith(subSet);
                }
                else {
                    set.IntersectWith(subSet);
                }
            }

            var ary = set.ToList();
            if (allowNoneLang) {
                ary.Insert(0, TesGameLang.None.Name);
            }

            return (ary);
        }
    }
}
