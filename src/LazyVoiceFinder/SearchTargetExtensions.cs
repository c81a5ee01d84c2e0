/*
 * Maps each SearchTarget value to a translated display name and to a toolbar icon, and parses text
 * back into a SearchTarget. Both lists are filled once on first use, from the enum's member names
 * in declaration order. They are then indexed by the enum's integer value, so the values must run
 * 0, 1, 2 and so on in that order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using AlbeTix.Misc;
using LazyVoiceFinder.Properties;

namespace LazyVoiceFinder
{
    public static class SearchTargetExtensions
    {
        private static List<string> m_stringArray;
        public static string ToDisplayString(this SearchTarget me)
        {
            if (m_stringArray == null)
            {
                m_stringArray = new List<string>();
                foreach (string item in Enum.GetNames(typeof(SearchTarget)))
                {
                    m_stringArray.Add(Trns.Get("$SearchTarget." + item));
                }
            }
            return m_stringArray[(int)me];
        }

        private static List<Bitmap> m_bitmapArray;
        public static Bitmap ToIconBitmap(this SearchTarget me)
        {
            if (m_bitmapArray == null)
            {
                m_bitmapArray = new List<Bitmap>();
                foreach (string item in Enum.GetNames(typeof(SearchTarget)))
                {
                    // The resource name is "searchTarget" plus the member name, for example
                    // "searchTargetDialogue1". Every caller receives the same cached Bitmap
                    // instance.
                    Bitmap bmp = (Bitmap)Resources.ResourceManager.GetObject("searchTarget" + item);
                    bmp.MakeTransparent(Color.Magenta);
                    m_bitmapArray.Add(bmp);
                }
            }
            return m_bitmapArray[(int)me];
        }

        /// <summary>
        /// Text that does not parse, including null, gives Dialogue1. Enum.TryParse also accepts
        /// numeric strings.
        /// </summary>
        public static SearchTarget Parse(string value)
        {
            if (Enum.TryParse(value, out SearchTarget result))
            {
                return result;
            }
            return SearchTarget.Dialogue1;
        }
    }
}
