/*
 * Turns a CheckState flags value into a comma-separated list of names by testing each of the low
 * 16 bits and looking up each set bit in AppFormat.CheckState_StringDict.
 */
using System.Collections.Generic;
using System.Linq;

namespace LazyVoiceFinder
{
    public static class CheckStateEnumExtensions
    {
        public static string ToDisplayString(this CheckState me)
        {
            List<string> list = new List<string>();
            for (int i = 0; i < 16; i++)
            {
                var flag = 1 << i;
                if (me.HasFlag((CheckState)flag))
                {
                    list.Add(AppFormat.CheckState_StringDict[flag]);
                }
            }
            return string.Join(", ", list);
        }
    }
}
