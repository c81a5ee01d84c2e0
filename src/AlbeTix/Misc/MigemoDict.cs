/*
 * Holds an in-memory map from reading keys to sets of words. It is filled from tab-separated
 * dictionary text or from 13-field comma-separated lexicon lines, and written back out as
 * tab-separated text. Both import paths merge into the same map, so entries from several files
 * build up until Clear is called. DictTweaks affects key normalization only in the tab-separated
 * Import. Export orders keys by their Shift_JIS byte length, longest first.
 */
using CSharp.Japanese.Kanaxs;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace AlbeTix.Misc
{
    public class BxMigemoDict
    {
        private Dictionary<string, HashSet<string>> m_dict;
        private BxMigemoDictTweaks m_dictTweaks;

        public Dictionary<string, HashSet<string>> Dict
        {
            get { return m_dict; }
        }

        public BxMigemoDictTweaks DictTweaks
        {
            get { return m_dictTweaks; }
            set { m_dictTweaks = value; }
        }

        public BxMigemoDict(BxMigemoDictTweaks dictTweaks = BxMigemoDictTweaks.None)
        {
            m_dict = new Dictionary<string, HashSet<string>>();
            m_dictTweaks = dictTweaks;
        }

        public void Clear()
        {
            Dict.Clear();
        }

        public int Import(string inPath, Encoding enc)
        {
            // FileShare.ReadWrite lets the file be read while another process has it open for
            // writing.
            using (var stream = new FileStream(inPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream, enc))
            {
                return Import(reader);
            }
        }

        public int Import(StreamReader reader)
        {
            int count = 0;
            while (!reader.EndOfStream)
            {
                string line = reader.ReadLine();
                // Empty lines and lines that start with a tab have no key and are skipped. A key
                // also needs at least one non-empty value field after it.
                if (line.Length == 0 || line[0] == '\t')
                {
                    continue;
                }

                string[] fields = line.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (fields.Length <= 1)
                {
                    continue;
                }

                // Keys are trimmed and lowercased, and values equal to the key apart from Latin-1
                // case are dropped. For example, "Apple\tapple\tpomme" stores key "apple" with
                // only "pomme".
                string key = fields[0].TrimLatin1().ToLowerLatin1();
                var values = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                foreach (string field in fields.Skip(1))
                {
                    string value = field.TrimLatin1();
                    if (key != value.ToLowerLatin1())
                    {
                        values.Add(value);
                    }
                }

                var keys = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                keys.Add(key);
                // The key is already lowercased, so "The Beatles" is stored under both "the
                // beatles" and "beatles".
                if (m_dictTweaks.HasFlag(BxMigemoDictTweaks.EditDictKey) && key.StartsWith("the "))
                {
                    keys.Add(key.Substring("the ".Length));
                }

                foreach (string k in keys)
                {
                    string dictKey = m_dictTweaks.HasFlag(BxMigemoDictTweaks.RemoveDictKeyBlanks) ? k.RemoveWhiteSpacesLatin1() : k;
                    if (!m_dict.ContainsKey(dictKey))
                    {
                        m_dict[dictKey] = new HashSet<string>();
                    }
                    m_dict[dictKey].AddRange(values);
                    // The line's value count is added once per key variant, whether or not those
                    // values were already stored.
                    count += values.Count;
                }
            }
            return count;
        }

        public int ImportFromMecabDic(string inPath, Encoding enc)
        {
            using (var stream = new FileStream(inPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream, enc))
            {
                return ImportFromMecabDic(reader);
            }
        }

        public int ImportFromMecabDic(StreamReader reader)
        {
            int count = 0;
            while (!reader.EndOfStream)
            {
                string[] fields = reader.ReadLine().Split(new char[] { ',' });
                // Only lines with exactly 13 comma fields are used. Field 4 selects nouns, adverbs
                // and adnominals, field 11 is converted to hiragana to form the key, and field 0
                // is the stored word.
                if (fields.Length != 13)
                {
                    continue;
                }

                string partOfSpeech = fields[4];
                if (partOfSpeech == "名詞" || partOfSpeech == "副詞" || partOfSpeech == "連体詞")
                {
                    string reading = KanaEx.ToHiragana(fields[11]);
                    string surface = fields[0];
                    if (!m_dict.ContainsKey(reading))
                    {
                        m_dict[reading] = new HashSet<string>();
                    }
                    m_dict[reading].Add(surface);
                    // Each accepted line is counted, even when its word was already present under
                    // that key.
                    count++;
                }
            }
            return count;
        }

        public int Export(string outPath, Encoding enc)
        {
            // FileMode.Create replaces any existing file.
            using (var stream = new FileStream(outPath, FileMode.Create, FileAccess.Write, FileShare.Read))
            using (var writer = new StreamWriter(stream, enc))
            {
                return Export(writer);
            }
        }

        public int Export(StreamWriter writer)
        {
            if (m_dict.Count == 0)
            {
                return 0;
            }

            int count = 0;
            List<string> keys = m_dict.Keys.ToList();
            Encoding enc = Encoding.GetEncoding("shift_jis");
            // Keys with more Shift_JIS bytes come first, and ties are broken by CompareBytes. For
            // example, "abc" (3 bytes) comes before both "ab" and "あ" (2 bytes each).
            keys.Sort((x, y) =>
            {
                byte[] xb = enc.GetBytes(x);
                byte[] yb = enc.GetBytes(y);
                if (xb.Length != yb.Length)
                {
                    return yb.Length - xb.Length;
                }
                return BxByteArrayExtensionMethods.CompareBytes(xb, yb);
            });

            foreach (string key in keys)
            {
                // Keys whose value sets are empty are left out. Every line ends in "\n" on any
                // platform, and values are written in HashSet enumeration order.
                if (m_dict[key].Count > 0)
                {
                    writer.Write(key + "\t" + string.Join("\t", m_dict[key]) + "\n");
                    count += m_dict[key].Count;
                }
            }
            return count;
        }
    }
}
