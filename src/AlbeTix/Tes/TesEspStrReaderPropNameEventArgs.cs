/*
 * Describes one script property name found in a record field. It records where the name came from:
 * the record and field, and the script it belongs to with that script's status and index. It also
 * holds the property's own index, type, status and array count. All of these are fixed at
 * construction; only Continue can be changed by a handler.
 */
using System;

namespace AlbeTix.Tes
{
    public class TesEspStrReaderPropNameEventArgs : EventArgs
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
        public string PropName { get; private set; }
        public int PropNum { get; private set; }
        public int PropType { get; private set; }
        public int PropStatus { get; private set; }
        public int ArrayCount { get; private set; }
        public string CodePage { get; private set; }
        public bool Continue { get; set; }
        /// <summary>
        /// RecFldType is set last because it is computed from RecType and FldType, which must
        /// already be assigned. Continue starts true.
        /// </summary>
        public TesEspStrReaderPropNameEventArgs(
            int formId, string edid, string recType, string fldType, int fldSeq,
            string scriptName, int scriptStatus, int scriptNum, string propName, int propNum,
            int propType, int propStatus, int arrayCount, string codePage)
        {
            FormId = formId;
            EDID = edid;
            RecType = recType;
            FldType = fldType;
            FldSeq = fldSeq;
            ScriptName = scriptName;
            ScriptStatus = scriptStatus;
            ScriptNum = scriptNum;
            PropName = propName;
            PropNum = propNum;
            PropType = propType;
            PropStatus = propStatus;
            ArrayCount = arrayCount;
            CodePage = codePage;
            Continue = true;
            RecFldType = TesEspHeader.RecFld(RecType, FldType);
        }
    }
}
