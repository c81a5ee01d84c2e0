/*
 * Carries one placed reference record: its base object, location reference, position and rotation,
 * and the cell and worldspace it sits in, each given by id, editor id and name. Record flags
 * arrive through the constructor and are fixed; placement and location values are settable so they
 * can be filled in later.
 */
using System;


namespace AlbeTix.Tes
{
    public class TesEspStrReaderRefIDEventArgs : EventArgs
    {
        public int FormId { get; private set; }
        public uint RecFlags { get; private set; }
        public string EDID { get; private set; }
        public string RecType { get; private set; }
        public string FldType { get; private set; }
        public string RecFldType { get; private set; }
        public int FldSeq { get; private set; }
        public string CodePage { get; private set; }
        public bool Continue { get; set; }
        public int BaseId { get; set; }
        public int LocationRef { get; set; }
        public float X { get; set; }
        public float Y { get; set; }
        public float Z { get; set; }
        public float rX { get; set; }
        public float rY { get; set; }
        public float rZ { get; set; }
        public int CellId { get; set; }
        public string CellEDID { get; set; }
        public TesIdString CellName { get; set; }
        public int WorldId { get; set; }
        public string WorldEDID { get; set; }
        public TesIdString WorldName { get; set; }
        public int? CellGridX { get; set; }
        public int? CellGridY { get; set; }

        /// <summary>
        /// The event covers the whole record, so FldType is empty and FldSeq is 1. Cell and world
        /// editor ids start empty and their names start as TesIdString.Empty. CellGridX and
        /// CellGridY stay null until set, which keeps an unset grid distinct from cell 0,0.
        /// </summary>
        public TesEspStrReaderRefIDEventArgs(
            int formId, string edid, string recType, string codePage, uint recFlags)
        {
            FormId = formId;
            RecFlags = recFlags;
            EDID = edid;
            RecType = recType;
            FldType = "";
            FldSeq = 1;
            CodePage = codePage;
            Continue = true;
            RecFldType = TesEspHeader.RecFld(RecType, FldType);
            CellEDID = WorldEDID = "";
            CellName = WorldName = TesIdString.Empty;
        }
    }
}
