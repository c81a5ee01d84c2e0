/*
 * Wraps a KaoriYa.Migemo engine that turns a typed query into a .NET regular expression.
 * Initialize adds the chosen native library's folder to the DLL search path and can merge add-on
 * dictionaries through BxMigemoDictCache. It then loads the main dictionary and four conversion
 * tables and switches the engine's operators to .NET regex syntax. The public query methods throw
 * InvalidOperationException until the engine reports itself enabled. TweakedQuery applies the
 * DictTweaks and QueryTweaks flags around the plain conversion.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;

namespace AlbeTix.Misc
{
    public class BxMigemo
    {
        private enum QueryState
        {
            Start = 0,
            Punct = 1,
            Romaji = 2
        }

        private KaoriYa.Migemo.Migemo m_migemo;
        private bool m_lineSpanning;
        private BxMigemoDictTweaks m_dictTweaks;
        private BxMigemoQueryTweaks m_queryTweaks;

        /// <summary>
        /// This Win32 call adds a directory to the process DLL search path, so the native library
        /// can be resolved from the folder of the given path.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool SetDllDirectory(string lpPathName);

        public bool LineSpanning
        {
            get { return m_lineSpanning; }
            // Before a successful Initialize the engine is null and only the flag is stored, and
            // InitializeCore later replaces it with its own lineSpanning argument. When on, "\s*"
            // is placed between converted parts so a match can cross white space and line breaks.
            set
            {
                m_lineSpanning = value;
                if (m_migemo != null)
                {
                    m_migemo.OperatorNewLine = value ? "\\s*" : "";
                }
            }
        }

        public BxMigemoDictTweaks DictTweaks
        {
            get { return m_dictTweaks; }
            set { m_dictTweaks = value; }
        }

        public BxMigemoQueryTweaks QueryTweaks
        {
            get { return m_queryTweaks; }
            set { m_queryTweaks = value; }
        }

        public BxMigemo()
        {
        }

        /// <summary>
        /// Returns 0 on success, -2 when dllPath or the migemo-dict file is missing, -3 when
        /// merging add-on dictionaries fails, and -1 when any dictionary fails to load.
        /// </summary>
        public int Initialize(string dictDir, string dllPath = null, bool lineSpanning = false, bool useDictAddons = false)
        {
            if (!string.IsNullOrEmpty(dllPath))
            {
                if (!File.Exists(dllPath))
                {
                    return -2;
                }
                SetDllDirectory(Path.GetDirectoryName(dllPath));
            }
            return InitializeCore(dictDir, lineSpanning, useDictAddons);
        }

        public int Initialize(string dictDir, string dllPath32, string dllPath64, bool lineSpanning = false, bool useDictAddons = false)
        {
            if (string.IsNullOrEmpty(dllPath32) || string.IsNullOrEmpty(dllPath64))
            {
                throw new ArgumentException("dllPath32/dllPath64");
            }
            // IntPtr.Size is 8 in a 64-bit process, so this picks the library that matches the
            // process bitness.
            string dllPath = IntPtr.Size == 8 ? dllPath64 : dllPath32;
            if (!File.Exists(dllPath))
            {
                return -2;
            }
            SetDllDirectory(Path.GetDirectoryName(dllPath));
            return InitializeCore(dictDir, lineSpanning, useDictAddons);
        }

        private int InitializeCore(string dictDir, bool lineSpanning = false, bool useDictAddons = false)
        {
            string dictPath = Path.Combine(dictDir, "migemo-dict");
            if (!File.Exists(dictPath))
            {
                return -2;
            }

            if (useDictAddons)
            {
                // The migemo-dict-addon-*.dat files are merged with the main dictionary into
                // migemo-dict.mergedcache using the current DictTweaks, so DictTweaks has to be
                // set before Initialize for the merge to use them.
                var cache = new BxMigemoDictCache(dictPath, m_dictTweaks, "migemo-dict.mergedcache", "migemo-dict-addon-*.dat");
                string mergedPath = cache.CreateMergedCache(null);
                if (string.IsNullOrEmpty(mergedPath))
                {
                    return -3;
                }
                dictPath = mergedPath;
            }

            m_migemo = new KaoriYa.Migemo.Migemo();
            if (!m_migemo.LoadDictionary(KaoriYa.Migemo.Migemo.DictionaryId.Migemo, dictPath))
            {
                return -1;
            }
            // The four conversion tables always come from dictDir, even when the main dictionary
            // came from the merged cache.
            if (!m_migemo.LoadDictionary(KaoriYa.Migemo.Migemo.DictionaryId.HanToZen, Path.Combine(dictDir, "han2zen.dat")))
            {
                return -1;
            }
            if (!m_migemo.LoadDictionary(KaoriYa.Migemo.Migemo.DictionaryId.HiraToKata, Path.Combine(dictDir, "hira2kata.dat")))
            {
                return -1;
            }
            if (!m_migemo.LoadDictionary(KaoriYa.Migemo.Migemo.DictionaryId.RomaToHira, Path.Combine(dictDir, "roma2hira.dat")))
            {
                return -1;
            }
            if (!m_migemo.LoadDictionary(KaoriYa.Migemo.Migemo.DictionaryId.ZenToHan, Path.Combine(dictDir, "zen2han.dat")))
            {
                return -1;
            }
            if (!m_migemo.IsEnable())
            {
                return -1;
            }

            // Non-capturing groups and character classes keep the output valid .NET syntax without
            // adding capture groups.
            m_migemo.OperatorOr = "|";
            m_migemo.OperatorNestIn = "(?:";
            m_migemo.OperatorNestOut = ")";
            m_migemo.OperatorSelectIn = "[";
            m_migemo.OperatorSelectOut = "]";
            m_migemo.OperatorNewLine = "";
            LineSpanning = lineSpanning;
            m_migemo.SetDefaultProc();
            return 0;
        }

        public bool IsEnabled()
        {
            return m_migemo != null && m_migemo.IsEnable();
        }

        public string Query(string query)
        {
            if (!IsEnabled())
            {
                throw new InvalidOperationException();
            }
            return m_migemo.Query(query);
        }

        public Regex GetRegex(string query, RegexOptions regopt = RegexOptions.None)
        {
            if (!IsEnabled())
            {
                throw new InvalidOperationException();
            }
            return new Regex(Query(query), regopt);
        }

        private string TweakedQuerySub(string query, QueryState state)
        {
            return m_migemo.Query(query);
        }

        public string TweakedQuery(string inquery)
        {
            if (!IsEnabled())
            {
                throw new InvalidOperationException();
            }
            if (string.IsNullOrEmpty(inquery))
            {
                return "";
            }

            // Blanks are stripped from the query so it lines up with dictionary keys that were
            // imported with RemoveDictKeyBlanks.
            string query = m_dictTweaks.HasFlag(BxMigemoDictTweaks.RemoveDictKeyBlanks) ? inquery.RemoveWhiteSpacesLatin1() : inquery;
            string result;
            if (!QueryTweaks.HasFlag(BxMigemoQueryTweaks.SeparatedQuery))
            {
                result = TweakedQuerySub(query, QueryState.Romaji);
            }
            else
            {
                var parts = new List<string>();
                QueryState state = QueryState.Start;
                string chunk = "";
                foreach (char ch in query)
                {
                    QueryState next;
                    // Latin-1 white space, letters, digits, apostrophes and hyphens form one kind
                    // of run and everything else another. For example, "ab!c" is converted as
                    // three separate parts: "ab", "!" and "c".
                    if (BxChar.IsWhiteSpaceLatin1(ch) || BxChar.IsLetterOrDigitLatin1(ch) || ch == '\'' || ch == '-')
                    {
                        next = QueryState.Romaji;
                    }
                    else
                    {
                        next = QueryState.Punct;
                    }

                    if (state != next)
                    {
                        if (chunk.Length > 0)
                        {
                            parts.Add(TweakedQuerySub(chunk, state));
                        }
                        chunk = "";
                        state = next;
                    }
                    chunk += ch.ToString();
                }
                if (chunk.Length > 0)
                {
                    parts.Add(TweakedQuerySub(chunk, state));
                }
                // Parts are joined with OperatorNewLine, which is "\s*" when LineSpanning is on
                // and empty otherwise.
                result = string.Join(m_migemo.OperatorNewLine, parts);
            }

            // When blank removal shortened the query, the escaped original is added as an
            // alternative. For example, "new york" is converted as "newyork" and the result
            // becomes (?:converted)|(?:escaped "new york").
            if (m_dictTweaks.HasFlag(BxMigemoDictTweaks.RemoveDictKeyBlanks) && query.Length != inquery.Length)
            {
                result = m_migemo.OperatorNestIn + result + m_migemo.OperatorNestOut
                    + m_migemo.OperatorOr
                    + m_migemo.OperatorNestIn + Regex.Escape(inquery) + m_migemo.OperatorNestOut;
            }
            return result;
        }

        public Regex GetTweakedRegex(string query, RegexOptions regopt = RegexOptions.None)
        {
            if (!IsEnabled())
            {
                throw new InvalidOperationException();
            }
            return new Regex(TweakedQuery(query), regopt);
        }
    }
}
