/*
 * Describes one script property value, or one element of an array property, along with the script
 * and property context it belongs to. A shared base constructor fixes that context. Five typed
 * overloads chain to it, then store a value together with a display form in Text. Only the value
 * member that matches the chosen overload is set; the other value members keep their defaults.
 */
using System;

namespace AlbeTix.Tes
{
    public class TesEspStrReaderPropValueEventArgs : EventArgs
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
        public int ArrayNum { get; private set; }
        public string Text { get; private set; }
        public TesIdString StringValue { get; private set; }
        public float FloatValue { get; private set; }
        public uint FormIdValue { get; private set; }
        public ushort AliasIdValue { get; private set; }
        public int IntValue { get; private set; }
        public bool BoolValue { get; private set; }
        public string CodePage { get; private set; }
        public bool Continue { get; set; }
        /// <summary>
        /// Base constructor: stores the context only. It leaves ArrayNum at 0, Text and StringValue
        /// null, and the numeric and bool values at their defaults. Each typed overload calls it
        /// first and then fills these in.
        /// </summary>
        public TesEspStrReaderPropValueEventArgs(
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
        /// <summary>
        /// String value: Text copies the text held by stringValue, and StringValue keeps the object
        /// itself, so both are available to handlers.
        /// </summary>
        public TesEspStrReaderPropValueEventArgs(
            int formId, string edid, string recType, string fldType, int fldSeq,
            string scriptName, int scriptStatus, int scriptNum, string propName, int propNum,
            int propType, int propStatus, int arrayCount, int arrayNum, TesIdString stringValue, string codePage)
            : this(formId, edid, recType, fldType, fldSeq,
            scriptName, scriptStatus, scriptNum, propName, propNum, propType, propStatus, arrayCount, codePage)
        {
            ArrayNum = arrayNum;
            Text = stringValue.Text;
            StringValue = stringValue;
        }
        /// <summary>
        /// Integer value: Text is the decimal form from int.ToString, which follows the current
        /// culture; for example, -5 gives "-5" under the invariant culture. Overloads are chosen by
        /// argument type, so an int argument picks this overload rather than the float one.
        /// </summary>
        public TesEspStrReaderPropValueEventArgs(
            int formId, string edid, string recType, string fldType, int fldSeq,
            string scriptName, int scriptStatus, int scriptNum, string propName, int propNum,
            int propType, int propStatus, int arrayCount, int arrayNum, int intValue, string codePage)
            : this(formId, edid, recType, fldType, fldSeq,
            scriptName, scriptStatus, scriptNum, propName, propNum, propType, propStatus, arrayCount, codePage)
        {
            ArrayNum = arrayNum;
            Text = intValue.ToString();
            IntValue = intValue;
        }
        /// <summary>
        /// Form id value: the extra ushort parameter gives this overload seventeen parameters, so
        /// it cannot be confused with the sixteen-parameter overloads. Both raw values are kept
        /// alongside Text.
        /// </summary>
        public TesEspStrReaderPropValueEventArgs(
            int formId, string edid, string recType, string fldType, int fldSeq,
            string scriptName, int scriptStatus, int scriptNum, string propName, int propNum,
            int propType, int propStatus, int arrayCount, int arrayNum,
            uint formIdValue, ushort aliasIdValue, string codePage)
            : this(formId, edid, recType, fldType, fldSeq,
            scriptName, scriptStatus, scriptNum, propName, propNum, propType, propStatus, arrayCount, codePage)
        {
            ArrayNum = arrayNum;
            // Text is eight upper-case hex digits. With an alias of 0xFFFF, only the form id is
            // shown, so 0x0001A2B3 gives "0001A2B3". Any other alias is appended as four hex
            // digits, so alias 5 gives "0001A2B3(alias 0005)".
            if (aliasIdValue == 0xFFFF)
            {
                Text = String.Format("{0:X8}", formIdValue);
            }
            else
            {
                Text = String.Format("{0:X8}(alias {1:X4})", formIdValue, aliasIdValue);
            }
            FormIdValue = formIdValue;
            AliasIdValue = aliasIdValue;
        }
        /// <summary>
        /// Float value: Text comes from float.ToString using the current culture, so the decimal
        /// separator can vary; for example, 1.5 gives "1.5" under the invariant culture.
        /// </summary>
        public TesEspStrReaderPropValueEventArgs(
            int formId, string edid, string recType, string fldType, int fldSeq,
            string scriptName, int scriptStatus, int scriptNum, string propName, int propNum,
            int propType, int propStatus, int arrayCount, int arrayNum, float floatValue, string codePage)
            : this(formId, edid, recType, fldType, fldSeq,
            scriptName, scriptStatus, scriptNum, propName, propNum, propType, propStatus, arrayCount, codePage)
        {
            ArrayNum = arrayNum;
            Text = floatValue.ToString();
            FloatValue = floatValue;
        }
        /// <summary>
        /// Bool value: Text is "True" or "False", as bool.ToString produces them.
        /// </summary>
        public TesEspStrReaderPropValueEventArgs(
            int formId, string edid, string recType, string fldType, int fldSeq,
            string scriptName, int scriptStatus, int scriptNum, string propName, int propNum,
            int propType, int propStatus, int arrayCount, int arrayNum, bool boolValue, string codePage)
            : this(formId, edid, recType, fldType, fldSeq,
            scriptName, scriptStatus, scriptNum, propName, propNum, propType, propStatus, arrayCount, codePage)
        {
            ArrayNum = arrayNum;
            Text = boolValue.ToString();
            BoolValue = boolValue;
        }
    }
}
