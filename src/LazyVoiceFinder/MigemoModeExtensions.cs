/*
 * Maps each MigemoMode value to a translated display name and to a toolbar icon, and parses text
 * back into a MigemoMode. Names and icons are built once on first use, from the enum's member
 * names in declaration order. They are then indexed by the enum's integer value, so the lookup
 * relies on the values running 0, 1, 2 and so on in that order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using AlbeTix.Misc;
using LazyVoiceFinder.Properties;

namespace LazyVoiceFinder
{
    public static class MigemoModeExtensions
    {
        private static List<string> m_stringArray;
        public static string ToDisplayString(this MigemoMode me)
        {
            if (m_stringArray == null)
            {
                m_stringArray = new List<string>();
                foreach (string item in Enum.GetNames(typeof(MigemoMode)))
                {
                    m_stringArray.Add(Trns.Get("$MigemoMode." + item));
                }
            }
            return m_stringArray[(int)me];
        }

        private static List<Bitmap> m_bitmapArray;
        public static Bitmap ToIconBitmap(this MigemoMode me)
        {
            if (m_bitmapArray == null)
            {
                m_bitmapArray = new List<Bitmap>();
                foreach (string item in Enum.GetNames(typeof(MigemoMode)))
                {
                    // The resource name is "migemoMode" plus the member name, for example
                    // "migemoModeExtended". Every caller receives the same cached Bitmap instance.
                    Bitmap bmp = (Bitmap)Resources.ResourceManager.GetObject("migemoMode" + item);
                    bmp.MakeTransparent(Color.Magenta);
                    m_bitmapArray.Add(bmp);
                }
            }
            return m_bitmapArray[(int)me];
        }

        /// <summary>
        /// Text that does not parse, including null, gives Extended. Enum.TryParse also accepts
        /// numeric strings.
        /// </summary>
        public static MigemoMode Parse(string value)
        {

            if (Enum.TryParse(value, out MigemoMode result))
            {
                return result;
            }
            return MigemoMode.Extended;
        }
    }
}
