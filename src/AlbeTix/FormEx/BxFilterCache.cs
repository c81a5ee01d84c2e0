/*
 * Keeps small most-recently-used caches of results of type T, keyed by filter text, in independent
 * numbered sets that each hold at most cacheSize entries. Add inserts or refreshes an entry and
 * evicts the oldest one when a set is full. Find returns either the exact key or the longest
 * cached key found inside the query, then moves that hit to the newest end. The order of each
 * OrderedDictionary therefore doubles as recency order.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace AlbeTix.FormEx
{
    public class BxFilterCache<T>
    {
        private const int m_defaultCacheSize = 5;
        private const int m_defaultCacheSets = 1;

        /// <summary>
        /// One OrderedDictionary per cache set; index 0 holds the least recently added or used key
        /// and the last index holds the most recent one.
        /// </summary>
        private List<OrderedDictionary> m_dicts = null;
        private int m_cacheSize = m_defaultCacheSize;
        private int m_cacheSets = m_defaultCacheSets;

        /// <summary>
        /// A cacheSize of 0 is accepted and turns the cache off: Add stores nothing and Find always
        /// returns default(T) with exactMatched false.
        /// </summary>
        public BxFilterCache(int cacheSize = m_defaultCacheSize, int cacheSets = m_defaultCacheSets)
        {
            if (cacheSize < 0) { throw new ArgumentOutOfRangeException("cacheSize"); }
            if (cacheSets < 1) { throw new ArgumentOutOfRangeException("cacheSets"); }

            m_cacheSize = cacheSize;
            m_cacheSets = cacheSets;
            m_dicts = new List<OrderedDictionary>();

            for (int i = 0; i < m_cacheSets; ++i)
            {
                m_dicts.Add(new OrderedDictionary());
            }
        }

        public void Clear() {
            foreach (var dict in m_dicts) {
                dict.Clear();
            }
        }

        public void Add(string text, T items, int cacheSet = 0)
        {
            if (String.IsNullOrEmpty(text)) { throw new ArgumentOutOfRangeException("text length"); }
            if (items == null) { throw new ArgumentNullException("items"); }
            if (cacheSet < 0 || cacheSet >= m_cacheSets) { throw new ArgumentOutOfRangeException("cacheSet"); }

            if (m_cacheSize < 1)
            {
                return;
            }
            else if (m_dicts[cacheSet].Contains(text))
            {
                // Removing and re-inserting an existing key moves it to the newest position, where
                // a plain Add would throw on the duplicate key.
                m_dicts[cacheSet].Remove(text);
                m_dicts[cacheSet].Add(text, items);
            }
            else
            {
                // With cacheSize 5 and five keys already stored, adding a sixth key first drops
                // the entry at index 0, the oldest, so Count stays at 5.
                if (m_dicts[cacheSet].Count >= m_cacheSize)
                {
                    m_dicts[cacheSet].RemoveAt(0);
                }
                m_dicts[cacheSet].Add(text, items);
            }
        }

        public T Find(string text, out bool exactMatched, int cacheSet = 0)
        {
            // 途中についてるのでもOK
            if (String.IsNullOrEmpty(text)) { throw new ArgumentOutOfRangeException("text length"); }
            if (cacheSet < 0 || cacheSet >= m_cacheSets) { throw new ArgumentOutOfRangeException("cacheSet"); }

            exactMatched = false;
            if (m_cacheSize < 1) { return default(T); }

            string foundKey = null;
            if (m_dicts[cacheSet].Contains(text))
            {
                exactMatched = true;
                foundKey = text;
            }
            else
            {
                // The exact lookup is case-sensitive, but this fallback ignores case. For text
                // "abcd" with keys "b" and "bc", "bc" wins because only a strictly longer key
                // replaces the current choice; between keys of equal length, the older one stays.
                int foundLength = 0;
                foreach (string key in m_dicts[cacheSet].Keys)
                {
                    if (key.Length > foundLength && text.IndexOf(key, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        foundKey = key;
                        foundLength = key.Length;
                    }
                }
            }
            // The hit is removed and re-added so it becomes the newest entry and is the last to be
            // evicted by Add. exactMatched stays false for a substring hit.
            if (!String.IsNullOrEmpty(foundKey))
            {
                T foundItems = (T)m_dicts[cacheSet][foundKey];
                m_dicts[cacheSet].Remove(foundKey);
                m_dicts[cacheSet].Add(foundKey, foundItems);
                return foundItems;
            }
            return default(T);
        }
    }
}
