/*
 * Carries the values gathered from one NPC record: names, flags, attribute offsets, levels,
 * calculated stats, height and weight, race, voice and faction entries. Only the identity fields
 * are fixed. Everything else is settable and starts at its type default, except the two names and
 * the faction list.
 */
using System;
using System.Collections.Generic;

namespace AlbeTix.Tes
{
    public class TesEspStrReaderNpcObjectEventArgs : EventArgs
    {
        public int FormId { get; private set; }
        public string EDID { get; private set; }
        public string RecType { get; private set; }
        public string FldType { get; private set; }
        public string RecFldType { get; private set; }
        public int FldSeq { get; private set; }
        public string CodePage { get; private set; }
        public bool Continue { get; set; }
        public TesIdString FullName { get; set; }
        public TesIdString ShortName { get; set; }
        public uint NpcFlags { get; set; }
        public int HealthOffset { get; set; }
        public int MagickaOffset { get; set; }
        public int StaminaOffset { get; set; }
        public int Level { get; set; }
        public int CalcMinLevel { get; set; }
        public int CalcMaxLevel { get; set; }
        public int SpeedMultiplier { get; set; }
        public int CalculatedHealth { get; set; }
        public int CalculatedMagicka { get; set; }
        public int CalculatedStamina { get; set; }
        public float Height { get; set; }
        public float Weight { get; set; }
        public int RaceId { get; set; }
        public int VoiceId { get; set; }
        public List<KeyValuePair<int, char>> Factions { get; set; }

        /// <summary>
        /// The event describes the whole record, so FldType is empty and FldSeq is 1 before
        /// RecFldType is derived. Both names start as TesIdString.Empty. Factions starts as an
        /// empty list of entries, each pairing an int with a char, so handlers can append to it
        /// without a null check.
        /// </summary>
        public TesEspStrReaderNpcObjectEventArgs(int formId, string edid, string recType, string codePage)
        {
            FormId = formId;
            EDID = edid;
            RecType = recType;
            FldType = "";
            FldSeq = 1;
            CodePage = codePage;
            Continue = true;
            RecFldType = TesEspHeader.RecFld(RecType, FldType);
            FullName = ShortName = TesIdString.Empty;
            Factions = new List<KeyValuePair<int, char>>();
        }
    }
}
