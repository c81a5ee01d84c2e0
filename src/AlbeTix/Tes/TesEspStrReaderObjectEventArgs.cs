/*
 * Carries a record or record-field event to handlers. It offers three numeric and three string
 * parameter slots, plus full and short names, that handlers can fill in or read. The two
 * constructors differ only in whether a field type and sequence are supplied.
 */
using System;

namespace AlbeTix.Tes
{
    public class TesEspStrReaderObjectEventArgs : EventArgs
    {
        public int FormId { get; private set; }
        public string EDID { get; private set; }
        public string RecType { get; private set; }
        public string FldType { get; private set; }
        public string RecFldType { get; private set; }
        public int FldSeq { get; private set; }
        public string CodePage { get; private set; }
        public bool Continue { get; set; }
        public uint UIntParam1 { get; set; }
        public uint UIntParam2 { get; set; }
        public uint UIntParam3 { get; set; }
        public string StrParam1 { get; set; }
        public string StrParam2 { get; set; }
        public string StrParam3 { get; set; }
        public TesIdString FullName { get; set; }
        public TesIdString ShortName { get; set; }

        /// <summary>
        /// Record-level form: no field is named, so FldType is empty and FldSeq is 1. The string
        /// slots start empty and both names start as TesIdString.Empty.
        /// </summary>
        public TesEspStrReaderObjectEventArgs(int formId, string edid, string recType, string codePage)
        {
            FormId = formId;
            EDID = edid;
            RecType = recType;
            FldType = "";
            FldSeq = 1;
            CodePage = codePage;
            Continue = true;
            RecFldType = TesEspHeader.RecFld(RecType, FldType);
            StrParam1 = StrParam2 = StrParam3 = "";
            FullName = ShortName = TesIdString.Empty;
        }
        /// <summary>
        /// Field-level form: the caller supplies the field type and its sequence, and RecFldType is
        /// derived from them after they are assigned. Every other default matches the record-level
        /// constructor.
        /// </summary>
        public TesEspStrReaderObjectEventArgs(
            int formId, string edid, string recType, string fldType, int fldSeq, string codePage)
        {
            FormId = formId;
            EDID = edid;
            RecType = recType;
            FldType= fldType;
            FldSeq = fldSeq;
            CodePage = codePage;
            Continue = true;
            RecFldType = TesEspHeader.RecFld(RecType, FldType);
            StrParam1 = StrParam2 = StrParam3 = "";
            FullName = ShortName = TesIdString.Empty;
        }
    }
}
