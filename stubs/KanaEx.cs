// Stand-in for CSharp.Japanese.Kanaxs.KanaEx (outside kana conversion library): only the member
// this program calls, ToHiragana, converting full-width katakana to hiragana.
namespace CSharp.Japanese.Kanaxs
{
    public static class KanaEx
    {
        /// <summary>
        /// Converts full-width katakana (ァ..ヶ, ヽ, ヾ) to the matching hiragana; every other
        /// character is kept as it is.
        /// </summary>
        public static string ToHiragana(string str)
        {
            if (str == null)
                return null;
            char[] chars = str.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                char c = chars[i];
                if ((c >= '\u30A1' && c <= '\u30F6') || c == '\u30FD' || c == '\u30FE')
                    chars[i] = (char)(c - 0x60);
            }
            return new string(chars);
        }
    }
}
