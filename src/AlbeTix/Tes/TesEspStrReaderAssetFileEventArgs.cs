/*
 * Carries one asset file reference found in a record field to event handlers. The record and field
 * identity is fixed at construction. Continue and the two numeric and two string parameter slots
 * stay writable, so a handler can pass values back through the same object.
 */
using System;

namespace AlbeTix.Tes
{
    public class TesEspStrReaderAssetFileEventArgs : EventArgs
    {
        public int FormId { get; private set; }
        public string EDID { get; private set; }
        public string RecType { get; private set; }
        public string FldType { get; private set; }
        public string RecFldType { get; private set; }
        public int FldSeq { get; private set; }
        public string Category { get; private set; }
        public string FileName { get; private set; }
        public string SubKey { get; private set; }
        public string CodePage { get; private set; }
        public bool Continue { get; set; }
        public uint UIntParam1 { get; set; }
        public uint UIntParam2 { get; set; }
        public string StrParam1 { get; set; }
        public string StrParam2 { get; set; }
        /// <summary>
        /// RecFldType is derived last, from the RecType and FldType already assigned, so it always
        /// matches them. The string parameters start empty rather than null, and the numeric
        /// parameters start at zero.
        /// </summary>
        public TesEspStrReaderAssetFileEventArgs(
            int formId, string edid, string recType, string fldType, int fldSeq,
            string category, string fileName, string subKey, string codePage)
        {
            FormId = formId;
            EDID = edid;
            RecType = recType;
            FldType = fldType;
            FldSeq = fldSeq;
            Category = category;
            FileName = fileName;
            SubKey = subKey;
            CodePage = codePage;
            Continue = true;
            RecFldType = TesEspHeader.RecFld(RecType, FldType);
            StrParam1 = StrParam2 = "";
        }
    }
}
