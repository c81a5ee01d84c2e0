namespace AlbeTix.Tes
{
    /// <summary>
    /// レコード/フィールドのヘッダ文字列
    /// </summary>
    public class TesEspHeader
    {
        /// <summary>
        /// 短縮レコードタイプ＋フィールドを取得 (例: "INFO:NAM1")
        /// </summary>
        /// <param name="rec">短縮レコードタイプ</param>
        /// <param name="fld">フィールドタイプ</param>
        /// <param name="sepa">短縮レコードタイプとフィールドの間の文字列</param>
        /// <returns>短縮レコードタイプ＋フィールド文字列 (両方空なら空文字列)</returns>
        public static string RecFld(string rec, string fld, string sepa = ":")
        {
            if (rec.Length > 0 || fld.Length > 0)
                return rec + sepa + fld;
            else
                return "";
        }
    }
}
