/*
 * Holds the event data for reading dialogue at three levels: a topic, an info entry, and a single
 * response line. Each type fixes the record identity (form id, editor id, record type and code
 * page) in its constructor. The dialogue-specific values are settable properties left for the
 * caller to fill in after construction. ParentTopicId on the info and response types points back
 * to a topic by form id.
 */
using System;
using System.Collections.Generic;

namespace AlbeTix.Tes
{
    public class TesEspStrReaderDialogTopicEventArgs : EventArgs
    {
        public int FormId { get; private set; }
        public string EDID { get; private set; }
        public string RecType { get; private set; }
        public string FldType { get; private set; }
        public string RecFldType { get; private set; }
        public int FldSeq { get; private set; }
        public string CodePage { get; private set; }
        public bool Continue { get; set; }
        public int CategoryType { get; set; }
        public string SubType { get; set; }
        public int QuestId { get; set; }
        public int InfoCount { get; set; }
        public TesIdString Text { get; set; }
        public int KeywordId { get; set; }

        /// <summary>
        /// A topic event covers the whole record, not one field, so FldType is empty and FldSeq is
        /// fixed at 1 before RecFldType is derived from them. Text starts as TesIdString.Empty and
        /// SubType as an empty string. QuestId, InfoCount, KeywordId and CategoryType start at
        /// zero.
        /// </summary>
        public TesEspStrReaderDialogTopicEventArgs(int formId, string edid, string recType, string codePage)
        {
            FormId = formId;
            EDID = edid;
            RecType = recType;
            FldType = "";
            FldSeq = 1;
            CodePage = codePage;
            Continue = true;
            RecFldType = TesEspHeader.RecFld(RecType, FldType);
            SubType = "";
            Text = TesIdString.Empty;
        }
    }
    public class TesEspStrReaderDialogInfoEventArgs : EventArgs
    {
        public int FormId { get; private set; }
        public string EDID { get; private set; }
        public string RecType { get; private set; }
        public string FldType { get; private set; }
        public string RecFldType { get; private set; }
        public int FldSeq { get; private set; }
        public string CodePage { get; private set; }
        public bool Continue { get; set; }
        public int ParentTopicId { get; set; }
        public int PreviousInfoId { get; set; }
        public HashSet<int> TopicLinks { get; set; }
        public TesIdString PromptOverride { get; set; }
        public int SpeakerNpcId { get; set; }
        public int PlayerSexType { get; set; }
        public TesEspCondList Conditions { get; set; }
        public int ANAMSpeakerNpcId { get; set; }
        public int SharedInfoId { get; set; }
        /// <summary>
        /// As with topics, the field type is empty and the sequence is 1. TopicLinks,
        /// PromptOverride and Conditions are created here, so handlers can add to them or read them
        /// without a null check. TopicLinks is a set, so adding the same topic id twice keeps only
        /// one entry.
        /// </summary>
        public TesEspStrReaderDialogInfoEventArgs(int formId, string edid, string recType, string codePage)
        {
            FormId = formId;
            EDID = edid;
            RecType = recType;
            FldType = "";
            FldSeq = 1;
            CodePage = codePage;
            Continue = true;
            RecFldType = TesEspHeader.RecFld(RecType, FldType);
            TopicLinks = new HashSet<int>();
            PromptOverride = TesIdString.Empty;
            Conditions = new TesEspCondList();
        }
    }
    public class TesEspStrReaderDialogResponseEventArgs : EventArgs
    {
        public int FormId { get; private set; }
        public string EDID { get; private set; }
        public string RecType { get; private set; }
        public string FldType { get; private set; }
        public string RecFldType { get; private set; }
        public int FldSeq { get; private set; }
        public string CodePage { get; private set; }
        public bool Continue { get; set; }
        public int ParentTopicId { get; set; }
        public int EmotionType { get; set; }
        public int EmotionValue { get; set; }
        public TesIdString Text { get; set; }
        public int ResponseNum { get; set; }
        public string ScriptNotesText { get; set; }
        public string EditsText { get; set; }

        /// <summary>
        /// Unlike topic and info events, a response names its field and sequence, so several
        /// responses of one info can be told apart by FldSeq. The script notes and edits text start
        /// empty rather than null.
        /// </summary>
        public TesEspStrReaderDialogResponseEventArgs(int formId, string edid, string recType, string fldType, int fldSeq, string codePage)
        {
            FormId = formId;
            EDID = edid;
            RecType = recType;
            FldType = fldType;
            FldSeq = fldSeq;
            CodePage = codePage;
            Continue = true;
            RecFldType = TesEspHeader.RecFld(RecType, FldType);
            Text = TesIdString.Empty;
            ScriptNotesText = EditsText = "";
        }
    }
}
