/*
 * Describes one script attached to a record field: the record and field, the script's name, status
 * and index, and the code page. Every member except Continue is fixed at construction.
 */
using System;

namespace AlbeTix.Tes
{
    public class TesEspStrReaderScriptNameEventArgs : EventArgs
    {
        public int FormId { get; private set; }
        public string EDID { get; private set; }
        public string RecType { get; private set; }
        public string FldType { get; private set; }
        public string RecFldType { get; private set; }
        public int FldSeq { get; private set; }
        public string ScriptName { get; private set; }
        public int ScriptStatus { get; private set; }
        public int ScriptNum { get; private set; }
        public string CodePage { get; private set; }
        public bool Continue { get; set; }
        /// <summary>
        /// RecFldType is derived only after RecType and FldType are assigned, so it reflects the
        /// field type the caller passed in. Continue starts true and becomes false only if a
        /// handler clears it.
        /// </summary>
        public TesEspStrReaderScriptNameEventArgs(
                int formId, string edid, string recType, string fldType, int fldSeq,
                string scriptName, int scriptStatus, int scriptNum, string codePage
            )
        {
            FormId = formId;
            EDID = edid;
            RecType = recType;
            FldType = fldType;
            FldSeq = fldSeq;
            ScriptName = scriptName;
            ScriptStatus = scriptStatus;
            ScriptNum = scriptNum;
            CodePage = codePage;
            Continue = true;
            RecFldType = TesEspHeader.RecFld(RecType, FldType);
        }
    }
}
