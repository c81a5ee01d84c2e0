/*
 * Parses an esm/esp plugin and reports its contents through events: translatable strings, VMAD
 * script and property data, asset paths, object and NPC data, placed references and dialogue
 * records. Each public entry resets state with InitializeMembers and reads the TES4 header in
 * CheckFileHeader, which sets the record header length, flags, masters and PluginVersion. Load
 * then builds AcceptRecords from the events that have subscribers, skips records of other types
 * and passes each accepted record's data, inflated when compressed, to ReadFields. ReadFields
 * dispatches on "TYPE:FIELD" keys and raises summary events at record end. Any handler can stop
 * the read by clearing Continue, which ContinueRead carries through every loop.
 */
using System;
using System.IO;
using Misc = AlbeTix.Misc;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;

namespace AlbeTix.Tes
{
	/// <summary>
	/// Holds the parse state of one file at a time in instance members that every method below
	/// shares, so calls on one instance must not run at the same time. Results come out through the
	/// public properties and events. The nested classes carry per-record and per-field state, the
	/// deferred response events and the VMAD parser.
	/// </summary>
	public class TesEspStrReader
	{
		/// <summary>
		/// Record types whose data Load decodes. Load builds it from the subscribed events, and it
		/// always holds GRUP and XXXX. ReadRecord seeks past the data of any other type without
		/// reading it.
		/// </summary>
		private HashSet<string> AcceptRecords;

		/// <summary>
		/// Types that receive the generic ObjectEvent at record end when no type-specific branch in
		/// ReadFields matched. It is filled only when ObjectEvent has a subscriber, and it is
		/// merged into AcceptRecords so that their data is read.
		/// </summary>
		private HashSet<string> AcceptRecords_ObjectEvent;

		/// <summary>
		/// Record being parsed. RecordCounter reuses one instance per type, so its values hold only
		/// until the next record of the same type starts. VMADReader copies this reference when it
		/// begins.
		/// </summary>
		private TesEspStrReader.RecordItem CurrentRecord;

		/// <summary>
		/// Field being parsed, from FieldCounter. ReadLocalizedString takes the inline text length
		/// from its DataSize. VMADReader and ReadINFO_CTDA use DataPosition plus DataSize as the
		/// end of the field.
		/// </summary>
		private TesEspStrReader.FieldItem CurrentField;

		/// <summary>
		/// Raised by ReadLocalizedString for every translatable field string, resolved or not. A
		/// subscriber adds the definition's translatable record types to AcceptRecords.
		/// </summary>
		public event TesEspStrReaderAddStrEventHandler AddStringEvent;

		/// <summary>
		/// Raised once per string value in a VMAD property, after PropValueEvent for the same
		/// value. A subscriber here or on ScriptNameEvent adds the VMAD record types to
		/// AcceptRecords.
		/// </summary>
		public event TesEspStrReaderAddPropStrEventHandler AddPropStringEvent;

		/// <summary>
		/// Raised once per script in a VMAD field. The sender is the nested VMADReader, not this
		/// reader.
		/// </summary>
		public event TesEspStrReaderScriptNameEventHandler ScriptNameEvent;

		/// <summary>
		/// Raised per VMAD property after its type, status and array count are read, with the
		/// VMADReader as sender. A subscriber to this event alone, or to PropValueEvent alone, adds
		/// no record types to AcceptRecords.
		/// </summary>
		public event TesEspStrReaderPropNameEventHandler PropNameEvent;

		/// <summary>
		/// Raised once per element value of a VMAD property, with the element index. Form-id,
		/// string, integer, float and bool values each use their own argument constructor.
		/// </summary>
		public event TesEspStrReaderPropValueEventHandler PropValueEvent;

		/// <summary>
		/// Raised once from Load, before any record is read, and only when the header marks the
		/// plugin localized. The handler gets the file path and code page and can stop the read.
		/// </summary>
		public event TesEspStrReaderPrepareStringTableEventHandler PrepareStringTableEvent;

		/// <summary>
		/// Asked by ReadLocalizedString to turn a positive string id into text. Without a
		/// subscriber, every localized string stays empty and is passed on as resolved.
		/// </summary>
		public event TesEspStrReaderResolveStringEventHandler ResolveStringEvent;

		/// <summary>
		/// Raised for each field that RecDefItem lists as an asset for the record type, unless
		/// ReadFields filters it. The path is read as a zstring or wzstring, as the definition
		/// says.
		/// </summary>
		public event TesEspStrReaderAssetFileEventHandler AssetFileEvent;

		/// <summary>
		/// Raised at the end of a record for the types handled in ReadFields, and also once per
		/// INFO:NAM1 response text. A subscriber adds the AcceptRecords_ObjectEvent types to
		/// AcceptRecords.
		/// </summary>
		public event TesEspStrReaderObjectEventHandler ObjectEvent;

		/// <summary>
		/// Raised at the end of each NPC_ record with the stats, names, race, voice and factions
		/// gathered from its fields.
		/// </summary>
		public event TesEspStrReaderNpcObjectEventHandler NpcObjectEvent;

		/// <summary>
		/// Raised after the header is parsed and before any record is read. Clearing Continue ends
		/// Load at that point.
		/// </summary>
		public event TesEspStrReaderHeaderEventHandler HeaderEvent;

		/// <summary>
		/// Raised at the end of each ACHR, REFR or ACRE record. It combines the record's NAME, XLRT
		/// and DATA fields with the most recent CELL and WRLD records.
		/// </summary>
		public event TesEspStrReaderRefIDEventHandler RefIDEvent;

		/// <summary>
		/// Raised at the end of each DIAL record. A subscriber to any of the three dialogue events
		/// adds DIAL and INFO to AcceptRecords.
		/// </summary>
		public event TesEspStrReaderDialogTopicEventHandler DialogTopicEvent;

		/// <summary>
		/// Raised at the end of each INFO record with its parent topic, topic links, conditions and
		/// speaker ids.
		/// </summary>
		public event TesEspStrReaderDialogInfoEventHandler DialogInfoEvent;

		/// <summary>
		/// Raised once per INFO:NAM1 response. It is deferred through EventQueue so that its
		/// arguments include fields read after NAM1.
		/// </summary>
		public event TesEspStrReaderDialogResponseEventHandler DialogResponseEvent;

		/// <summary>
		/// Bit 128 of the TES4 record flags. When it is set, each translatable field holds a 32-bit
		/// string id instead of text, and Load raises PrepareStringTableEvent.
		/// </summary>
		public bool Localized { get; private set; }

		/// <summary>
		/// Counts positive string ids that ResolveStringEvent left unresolved. Zero ids, negative
		/// ids and ids read with no resolver subscribed are not counted.
		/// </summary>
		public int UnresolvedCount { get; private set; }

		/// <summary>
		/// Encoding name passed to every event. It starts as "Windows-1252" and is then copied from
		/// TesEnc.
		/// </summary>
		public string CodePage { get; private set; }

		/// <summary>
		/// Encoding used by every binary reader. A null argument to Load or CheckFileFormat is
		/// replaced with TesEncoding.Default().
		/// </summary>
		public TesEncoding TesEnc { get; private set; }

		/// <summary>
		/// Path given to the public entry. CheckFileHeader reopens the file from it.
		/// </summary>
		public string FilePath { get; private set; }

		/// <summary>
		/// File-name part of the path given to Load. NormalizeFormId returns it for form ids whose
		/// top byte is past the master list. CheckFileFormat and LoadRecordStatistics leave it
		/// empty.
		/// </summary>
		public string PluginName { get; private set; }

		public bool MasterFlag { get; private set; }

		public bool LightMasterFlag { get; private set; }

		/// <summary>
		/// MAST field values in header order. NormalizeFormId indexes this list with a form id's
		/// top byte.
		/// </summary>
		public List<string> MasterFiles { get; private set; }

		/// <summary>
		/// First float of the HEDR field. DeterminePluginVersion uses it to tell Fallout3 from
		/// FalloutNV, and to detect Oblivion.
		/// </summary>
		public float Version { get; private set; }

		/// <summary>
		/// 16-bit value at offset 20 of the TES4 header. It is read only when the header is longer
		/// than 20 bytes and is 0 otherwise. DeterminePluginVersion maps ranges of it to
		/// PluginVersion.
		/// </summary>
		public int FormVersion { get; private set; }

		/// <summary>
		/// Third 32-bit word of HEDR; the middle word is skipped.
		/// </summary>
		public uint NextObjectId { get; private set; }

		public string Author { get; private set; }

		public string Description { get; private set; }

		/// <summary>
		/// Set in the finally block of each public entry from ContinueRead. It reads true whenever
		/// a handler cleared Continue, even if the entry then threw.
		/// </summary>
		public bool IsAbortedByCaller { get; private set; }

		/// <summary>
		/// Game format guessed from the header by DeterminePluginVersion. It chooses the CTDA
		/// layout, the ObjectEvent type list and some field branches.
		/// </summary>
		public TesPluginVersion PluginVersion { get; private set; }

		/// <summary>
		/// True when PluginVersion is Patch or equals what TesEnv reports.
		/// </summary>
		public bool IsMatchedPluginVersion { get; private set; }

		/// <summary>
		/// Environment passed to the entry. LoadRecordStatistics always uses TesEnvSkyrimSE.
		/// </summary>
		public TesEnvironment TesEnv { get; private set; }

		/// <summary>
		/// Record definition for TesEnv from TesGameRecDef. It tells which record and field pairs
		/// hold translatable text or asset paths, and which record sets to accept.
		/// LoadRecordStatistics leaves it null and never reads it.
		/// </summary>
		private TesGameRecDefItem RecDefItem { get; set; }

		/// <summary>
		/// Cleared when a handler returns Continue false. Each read loop tests it before its next
		/// step, and VMADReader sets it directly. InitializeMembers sets it true.
		/// </summary>
		private bool ContinueRead { get; set; }

		/// <summary>
		/// Record header size, 20 or 24, taken in CheckFileHeader from where HEDR starts. Record
		/// and group readers skip whatever part of the header they did not read, so both sizes
		/// parse the same way.
		/// </summary>
		private int RecordHeaderLength { get; set; }

		/// <summary>
		/// Reads one translatable field and returns its text. In localized plugins the field holds
		/// a 32-bit id that ResolveStringEvent turns into text; otherwise the field holds the
		/// string itself. AddStringEvent then reports the result, except for a zero id or a stop
		/// during resolving, which both return early. The reader is left right after what was read,
		/// and ReadFields seeks to the field end afterwards.
		/// </summary>
		private TesIdString ReadLocalizedString(TesBinaryReader reader)
		{
			TesIdString text = TesIdString.Empty;
			bool resolved = true;
			if (this.Localized)
			{
				// Localized fields hold only the id, so exactly 4 bytes are read whatever DataSize
				// says.
				int stringId = reader.ReadInt32();
				// Id 0 returns empty text at once, so it raises no AddStringEvent and adds nothing
				// to UnresolvedCount.
				if (stringId == 0)
				{
					return new TesIdString("", stringId, 20127);
				}
				// A negative id, or no resolver, keeps the empty text with resolved still true.
				// The string is reported but not counted as unresolved.
				if (stringId > 0 && this.ResolveStringEvent != null)
				{
					TesEspStrReaderResolveStringEventArgs resolveArgs = new TesEspStrReaderResolveStringEventArgs(false, stringId);
					this.ResolveStringEvent(this, resolveArgs);
					this.ContinueRead = resolveArgs.Continue;
					// A stop inside the resolver returns before AddStringEvent, and ReadFields
					// then ends its record loop.
					if (!this.ContinueRead)
					{
						return TesIdString.Empty;
					}
					// A resolved answer with null text counts as unresolved, the same as Resolved
					// false.
					if (resolveArgs.Resolved && resolveArgs.Text != null)
					{
						text = resolveArgs.Text;
					}
					else
					{
						// Unresolved ids are still reported, with empty text that keeps the id and
						// resolved false, so a handler can tell them apart.
						this.UnresolvedCount++;
						resolved = false;
						text = new TesIdString("", stringId, 20127);
					}
				}
			}
			else
			{
				// Inline text counts a terminating byte in DataSize. DataSize - 1 bytes are
				// decoded and the terminator is skipped, so a 6-byte field gives 5 characters.
				// StatEnabled is on only around this read; Load switches it off at the start.
				reader.TesEnc.StatEnabled = true;
				text = new TesIdString(reader.TesEnc, reader.ReadString(this.CurrentField.DataSize - 1), -1);
				reader.TesEnc.StatEnabled = false;
				reader.SkipBytes(1L);
			}
			// Every reported string carries the record id, EDID, record and field types, the
			// field's occurrence number in the record, the code page and the resolved flag.
			if (this.AddStringEvent != null)
			{
				TesEspStrReaderAddStrEventArgs addArgs = new TesEspStrReaderAddStrEventArgs(this.CurrentRecord.Formid, this.CurrentRecord.EDID, this.CurrentRecord.Type, this.CurrentField.Type, this.CurrentField.EmergedCount, text, this.CodePage, resolved);
				// INFO strings also carry the id of the DIAL record read before them, which
				// ReadFields sets at its start.
				if (this.CurrentRecord.Type == "INFO")
				{
					addArgs.ParentTopicId = ((RecordItemINFO)this.CurrentRecord).ParentTopicId;
				}
				this.AddStringEvent(this, addArgs);
				this.ContinueRead = addArgs.Continue;
			}
			return text;
		}

		/// <summary>
		/// Parses a VMAD field with a fresh VMADReader, then seeks to the field end. The seek is
		/// needed because that parser can stop early on a layout it does not handle, or on a stop,
		/// and leave the reader in the middle of the field.
		/// </summary>
		private void ReadVMAD(TesBinaryReader reader)
		{
			VMADReader vmadreader = new VMADReader();
			vmadreader.ReadVMAD(this, reader);
			reader.Seek(this.CurrentField.DataPosition + this.CurrentField.DataSize, SeekOrigin.Begin);
		}

		/// <summary>
		/// Decodes one INFO:CTDA condition into a TesEspCondItem on the current INFO record. The
		/// layout for the Oblivion, Fallout3 and FalloutNV plugin versions differs from later ones
		/// in the width of the function index and in the run-on data. Only GetIsSex, GetPCIsSex and
		/// functions in CondFuncMap produce items, and only for the run-on types in the filter
		/// below. The method ends by seeking to fieldEnd.
		/// </summary>
		private void ReadINFO_CTDA(TesBinaryReader reader)
		{
			RecordItemINFO recordItemINFO = (RecordItemINFO)this.CurrentRecord;
			// End of this field. It moves past a following CIS2 field when one is consumed.
			long fieldEnd = this.CurrentField.DataPosition + this.CurrentField.DataSize;
			// The first byte holds both the compare operator and the flags. The flags are its low
			// five bits (mask 31); TesEsp_CTDA_Operator is built from the whole byte.
			byte operatorByte = reader.ReadByte();
			TesEsp_CTDA_Operator compareOp = new TesEsp_CTDA_Operator(operatorByte);
			TesEsp_CTDA_Flags condFlags = (TesEsp_CTDA_Flags)(operatorByte & 31);
			bool isOr = condFlags.HasFlag(TesEsp_CTDA_Flags.Or);
			// The three bytes after the operator byte are not used.
			reader.SkipBytes(3L);
			int param1 = 0;
			int referenceId = 0;
			float compareValue = 0f;
			int globalId = 0;
			// With UseGlobal the operand is the 32-bit id of a global, otherwise a float. Either
			// way it takes 4 bytes.
			if (condFlags.HasFlag(TesEsp_CTDA_Flags.UseGlobal))
			{
				globalId = reader.ReadInt32();
			}
			else
			{
				compareValue = reader.ReadSingle();
			}
			TesEsp_CTDA_FuncIndexes funcIndex;
			// Older layouts store the function index in 32 bits. Newer ones store it in 16 bits
			// followed by 2 unused bytes, so both advance 4 bytes.
			if (this.PluginVersion == TesPluginVersion.Oblivion || this.PluginVersion == TesPluginVersion.Fallout3 || this.PluginVersion == TesPluginVersion.FalloutNV)
			{
				funcIndex = (TesEsp_CTDA_FuncIndexes)reader.ReadUInt32();
			}
			else
			{
				funcIndex = (TesEsp_CTDA_FuncIndexes)reader.ReadUInt16();
				reader.SkipBytes(2L);
			}
			// For GetEventData the two parameter words are not read, param1 stays 0, and no
			// condition item is built.
			if (funcIndex != TesEsp_CTDA_FuncIndexes.GetEventData)
			{
				param1 = reader.ReadInt32();
				// The second parameter is read only to step past it.
				reader.ReadInt32();
			}
			TesEsp_CTDA_RunOnTypes runOnType = TesEsp_CTDA_RunOnTypes.Subject;
			// Older layouts have no run-on field, so 4 bytes are skipped and the RunOnTarget flag
			// selects Target. The flag is then cleared from condFlags, which leaves runOnType as
			// the only carrier.
			if (this.PluginVersion == TesPluginVersion.Oblivion || this.PluginVersion == TesPluginVersion.Fallout3 || this.PluginVersion == TesPluginVersion.FalloutNV)
			{
				reader.SkipBytes(4L);
				if (condFlags.HasFlag(TesEsp_CTDA_Flags.RunOnTarget))
				{
					condFlags &= ~TesEsp_CTDA_Flags.RunOnTarget;
					runOnType = TesEsp_CTDA_RunOnTypes.Target;
				}
			}
			else
			{
				// Newer layouts store the run-on type, then a reference id that is used when the
				// type is Reference, then 4 more bytes.
				runOnType = (TesEsp_CTDA_RunOnTypes)reader.ReadUInt32();
				referenceId = reader.ReadInt32();
				reader.SkipBytes(4L);
			}
			// Only conditions on these run-on types, and not GetEventData, can yield an item.
			if (funcIndex != TesEsp_CTDA_FuncIndexes.GetEventData && (runOnType == TesEsp_CTDA_RunOnTypes.Subject || runOnType == TesEsp_CTDA_RunOnTypes.Target || runOnType == TesEsp_CTDA_RunOnTypes.Reference || runOnType == TesEsp_CTDA_RunOnTypes.CombatTarget || runOnType == TesEsp_CTDA_RunOnTypes.LinkedReference || runOnType == TesEsp_CTDA_RunOnTypes.QuestAlias || runOnType == TesEsp_CTDA_RunOnTypes.PackageData || runOnType == TesEsp_CTDA_RunOnTypes.CommandTarget || runOnType == TesEsp_CTDA_RunOnTypes.EventCameraRef || runOnType == TesEsp_CTDA_RunOnTypes.MyKiller))
			{
				// Reset for every condition that passes the filter, so the value left at record
				// end comes from the last such condition. Only GetPCIsSex sets it to a non-zero
				// value.
				recordItemINFO.PlayerSexType = 0;
				// Sex checks become a keyword only for == and !=. Other operators give no item.
				if (funcIndex == TesEsp_CTDA_FuncIndexes.GetIsSex || funcIndex == TesEsp_CTDA_FuncIndexes.GetPCIsSex)
				{
					if (compareOp == TesEsp_CTDA_Operator.EQ || compareOp == TesEsp_CTDA_Operator.NEQ)
					{
						// The result indexes PlayerSexNames: 1 gives "Male", 2 gives "Female".
						// Three tests are XORed: param1 is 0, the operator is EQ, the value is 1.
						// For param1 0, EQ, value 1: true ^ (true ^ true) is true, so 1. For
						// param1 1, EQ, value 1: false ^ false is false, so 2. Switching to NEQ or
						// to value 0 flips the answer.
						int sexType = (param1 == 0 ^ (compareOp == TesEsp_CTDA_Operator.EQ ^ compareValue == 1f)) ? 1 : 2;
						if (funcIndex == TesEsp_CTDA_FuncIndexes.GetPCIsSex)
						{
							recordItemINFO.PlayerSexType = sexType;
							// GetPCIsSex is stored with no operator, because sexType has already
							// folded the operator and value in.
							TesEspCondItem condItem = new TesEspCondItem("GetPCIsSex", false, null, isOr, null);
							condItem.Params.Add(new TesEspCondParam(TesEspCondParamType.Keyword, TesEspStrReader.PlayerSexNames[sexType]));
							recordItemINFO.Conditions.Add(condItem);
						}
						else if (funcIndex == TesEsp_CTDA_FuncIndexes.GetIsSex)
						{
							// GetIsSex is stored with EQ for the same reason, plus a parameter
							// naming whom it runs on.
							TesEspCondItem condItem = new TesEspCondItem("GetIsSex", false, null, isOr, TesEsp_CTDA_Operator.EQ);
							condItem.Params.Add(new TesEspCondParam(TesEspCondParamType.Keyword, TesEspStrReader.PlayerSexNames[sexType]));
							if (runOnType == TesEsp_CTDA_RunOnTypes.Target)
							{
								// Target gets a Reference parameter with a fixed value instead of
								// a reference id.
								condItem.Params.Add(new TesEspCondParam(TesEspCondParamType.Reference, this, 20));
							}
							else if (runOnType == TesEsp_CTDA_RunOnTypes.Reference)
							{
								condItem.Params.Add(new TesEspCondParam(TesEspCondParamType.Reference, this, referenceId));
							}
							else if (runOnType != TesEsp_CTDA_RunOnTypes.Subject)
							{
								// Run-on types other than Subject, Target and Reference are added
								// as their enum name.
								condItem.Params.Add(new TesEspCondParam(TesEspCondParamType.Keyword, runOnType.ToString()));
							}
							recordItemINFO.Conditions.Add(condItem);
						}
					}
				}
				else if (TesEspStrReader.CondFuncMap.ContainsKey(funcIndex))
				{
					TesEspStrReader.CondFuncItem condFuncItem = TesEspStrReader.CondFuncMap[funcIndex];
					// Type1 is rewritten to Type3, and Type2 to Type4, on the map's own stored
					// item. Every later lookup of that function therefore sees only the later
					// flag. Type3 and Type4 differ only when the condition runs on a Reference.
					if (condFuncItem.Type.HasFlag(TesEspStrReader.CondFuncType.Type1))
					{
						condFuncItem.Type &= ~TesEspStrReader.CondFuncType.Type1;
						condFuncItem.Type |= TesEspStrReader.CondFuncType.Type3;
					}
					if (condFuncItem.Type.HasFlag(TesEspStrReader.CondFuncType.Type2))
					{
						condFuncItem.Type &= ~TesEspStrReader.CondFuncType.Type2;
						condFuncItem.Type |= TesEspStrReader.CondFuncType.Type4;
					}
					// Type3 layout: the operand (global id or float), then the reference id when
					// run on a Reference. Otherwise it adds the run-on keyword when the type is
					// not Subject, then param1 when param1 is non-zero.
					if (condFuncItem.Type.HasFlag(TesEspStrReader.CondFuncType.Type3) && runOnType != TesEsp_CTDA_RunOnTypes.EventData)
					{
						TesEspCondItem condItem = new TesEspCondItem(condFuncItem.Name, false, null, isOr, compareOp);
						if (condFlags.HasFlag(TesEsp_CTDA_Flags.UseGlobal))
						{
							condItem.Params.Add(new TesEspCondParam(TesEspCondParamType.Object, this, globalId));
						}
						else
						{
							condItem.Params.Add(new TesEspCondParam(compareValue));
						}
						if (runOnType == TesEsp_CTDA_RunOnTypes.Reference)
						{
							condItem.Params.Add(new TesEspCondParam(TesEspCondParamType.Reference, this, referenceId));
						}
						else
						{
							if (runOnType != TesEsp_CTDA_RunOnTypes.Subject)
							{
								condItem.Params.Add(new TesEspCondParam(TesEspCondParamType.Keyword, runOnType.ToString()));
							}
							if (param1 != 0)
							{
								condItem.Params.Add(new TesEspCondParam(TesEspCondParamType.Object, this, param1));
							}
						}
						recordItemINFO.Conditions.Add(condItem);
					}
					else if (condFuncItem.Type.HasFlag(TesEspStrReader.CondFuncType.Type4) && runOnType != TesEsp_CTDA_RunOnTypes.EventData)
					{
						// Type4 layout is the same as Type3, except that a Reference run-on also
						// adds param1, even when param1 is 0.
						TesEspCondItem condItem = new TesEspCondItem(condFuncItem.Name, false, null, isOr, compareOp);
						if (condFlags.HasFlag(TesEsp_CTDA_Flags.UseGlobal))
						{
							condItem.Params.Add(new TesEspCondParam(TesEspCondParamType.Object, this, globalId));
						}
						else
						{
							condItem.Params.Add(new TesEspCondParam(compareValue));
						}
						if (runOnType == TesEsp_CTDA_RunOnTypes.Reference)
						{
							condItem.Params.Add(new TesEspCondParam(TesEspCondParamType.Reference, this, referenceId));
							condItem.Params.Add(new TesEspCondParam(TesEspCondParamType.Object, this, param1));
						}
						else
						{
							if (runOnType != TesEsp_CTDA_RunOnTypes.Subject)
							{
								condItem.Params.Add(new TesEspCondParam(TesEspCondParamType.Keyword, runOnType.ToString()));
							}
							if (param1 != 0)
							{
								condItem.Params.Add(new TesEspCondParam(TesEspCondParamType.Object, this, param1));
							}
						}
						recordItemINFO.Conditions.Add(condItem);
					}
					else if (condFuncItem.Type.HasFlag(TesEspStrReader.CondFuncType.Type5CIS2) && runOnType != TesEsp_CTDA_RunOnTypes.EventData && (runOnType == TesEsp_CTDA_RunOnTypes.Subject || runOnType == TesEsp_CTDA_RunOnTypes.Target || runOnType == TesEsp_CTDA_RunOnTypes.Reference || runOnType == TesEsp_CTDA_RunOnTypes.CombatTarget))
					{
						// Type5CIS2 builds the same parameters as Type4 for Subject, Target,
						// Reference or CombatTarget, then adds a string from a following CIS2
						// field. The item is kept only when that CIS2 field is present.
						TesEspCondItem condItem = new TesEspCondItem(condFuncItem.Name, false, null, isOr, compareOp);
						if (condFlags.HasFlag(TesEsp_CTDA_Flags.UseGlobal))
						{
							condItem.Params.Add(new TesEspCondParam(TesEspCondParamType.Object, this, globalId));
						}
						else
						{
							condItem.Params.Add(new TesEspCondParam(compareValue));
						}
						if (runOnType == TesEsp_CTDA_RunOnTypes.Reference)
						{
							condItem.Params.Add(new TesEspCondParam(TesEspCondParamType.Reference, this, referenceId));
							condItem.Params.Add(new TesEspCondParam(TesEspCondParamType.Object, this, param1));
						}
						else
						{
							if (runOnType != TesEsp_CTDA_RunOnTypes.Subject)
							{
								condItem.Params.Add(new TesEspCondParam(TesEspCondParamType.Keyword, runOnType.ToString()));
							}
							if (param1 != 0)
							{
								condItem.Params.Add(new TesEspCondParam(TesEspCondParamType.Object, this, param1));
							}
						}
						// Peeks at the next field. If it is not CIS2, the final Seek to fieldEnd
						// undoes the 4-byte read.
						if (!reader.EndOfStream && reader.ReadAsciiString(4) == "CIS2")
						{
							// The CIS2 size word is skipped; the string is read up to its
							// terminator instead.
							reader.ReadUInt16();
							string cis2Text = reader.ReadZString();
							// An empty string becomes two quote characters, so the parameter is
							// never empty.
							if (string.IsNullOrEmpty(cis2Text))
							{
								cis2Text = "\"\"";
							}
							condItem.Params.Add(new TesEspCondParam(TesEspCondParamType.Keyword, cis2Text));
							recordItemINFO.Conditions.Add(condItem);
							// Moves fieldEnd past the CIS2 field just read, so the seek below ends
							// there rather than at the CTDA end.
							fieldEnd = reader.BaseStream.Position;
						}
					}
				}
			}
			// Aligns the reader to fieldEnd whatever the branches above consumed.
			reader.Seek(fieldEnd, SeekOrigin.Begin);
		}

		/// <summary>
		/// Walks the fields of one record's data and raises its events. Each field is a 4-character
		/// type, a 16-bit size and its data. Known "TYPE:FIELD" keys fill CurrentField,
		/// CurrentRecord or its typed subclass; translatable and asset checks then run on the same
		/// field, and the reader always ends at the field end. After the last field, queued
		/// response events are flushed and the end-of-record events are raised, each only while
		/// ContinueRead holds.
		/// </summary>
		private void ReadFields(byte[] recData)
		{
			// The parent topic is the last DIAL record read, which RecordCounter still holds. If
			// none has been read yet, GetNonNull gives a blank item and the id is 0.
			if (this.CurrentRecord.Type == "INFO")
			{
				((RecordItemINFO)this.CurrentRecord).ParentTopicId = ((RecordItemDIAL)this.RecordCounter.GetNonNull("DIAL")).Formid;
			}
			// The record data is already in memory, decompressed if needed, so field positions
			// count from the start of recData.
			using (MemoryStream memoryStream = new MemoryStream(recData))
			{
				using (TesBinaryReader tesBinaryReader = new TesBinaryReader(memoryStream, this.TesEnc, false, false))
				{
					while (this.ContinueRead && !tesBinaryReader.EndOfStream)
					{
						// SetLastField reuses the entry of an earlier field of the same type in
						// this record and raises its EmergedCount, so the second FULL in a record
						// has count 2.
						this.CurrentField = this.FieldCounter.SetLastField(tesBinaryReader.ReadAsciiString(4));
						this.CurrentField.DataSize = tesBinaryReader.ReadUInt16();
						this.CurrentField.DataPosition = tesBinaryReader.Position;
						// Key for the dispatch below, such as "NPC_:FULL".
						string recFld = this.CurrentRecord.Type + ":" + this.CurrentField.Type;
						// A preceding XXXX field supplies the real size of the next field, because
						// the 16-bit size word cannot exceed 65535. Its value replaces DataSize
						// once and is then removed. For an XXXX with value 70000, the following
						// field gets DataSize 70000 whatever its own size word says.
						if (this.CurrentField.Type != "XXXX")
						{
							TesEspStrReader.FieldItem fieldItem = this.FieldCounter.Get("XXXX");
							if (fieldItem != null)
							{
								this.CurrentField.DataSize = (int)fieldItem.UIntParam1;
								this.FieldCounter.Remove("XXXX");
							}
						}
						// EDID is read without its terminator, like inline text.
						if (this.CurrentField.Type == "EDID")
						{
							this.CurrentRecord.EDID = tesBinaryReader.ReadString(this.CurrentField.DataSize - 1);
							tesBinaryReader.SkipBytes(1L);
						}
						else if (this.CurrentField.Type == "XXXX")
						{
							// Keeps the 32-bit size for the next field.
							this.CurrentField.UIntParam1 = (uint)tesBinaryReader.ReadInt32();
						}
						else if (recFld == "PERK:EPFT")
						{
							// Kept on the field entry so that a later PERK:EPFD can check it.
							this.CurrentField.UIntParam1 = tesBinaryReader.ReadByte();
						}
						else if (this.CurrentField.Type == "VMAD")
						{
							this.ReadVMAD(tesBinaryReader);
						}
						else if (recFld == "HDPT:NAM0")
						{
							// Kept for HDPT:NAM1, which copies it into its asset event.
							this.CurrentField.UIntParam1 = tesBinaryReader.ReadUInt32();
						}
						else if (recFld == "NPC_:ACBS")
						{
							((RecordItemNPC_)this.CurrentRecord).NpcFlags = tesBinaryReader.ReadUInt32();
							((RecordItemNPC_)this.CurrentRecord).MagickaOffset = tesBinaryReader.ReadInt16();
							((RecordItemNPC_)this.CurrentRecord).StaminaOffset = tesBinaryReader.ReadInt16();
							((RecordItemNPC_)this.CurrentRecord).Level = tesBinaryReader.ReadUInt16();
							((RecordItemNPC_)this.CurrentRecord).CalcMinLevel = tesBinaryReader.ReadUInt16();
							((RecordItemNPC_)this.CurrentRecord).CalcMaxLevel = tesBinaryReader.ReadUInt16();
							((RecordItemNPC_)this.CurrentRecord).SpeedMultiplier = tesBinaryReader.ReadUInt16();
							// The two 16-bit words between SpeedMultiplier and HealthOffset are
							// not used.
							tesBinaryReader.SkipBytes(2L);
							tesBinaryReader.SkipBytes(2L);
							((RecordItemNPC_)this.CurrentRecord).HealthOffset = tesBinaryReader.ReadInt16();
							// Seeks to the field end so that any bytes after HealthOffset are
							// skipped.
							tesBinaryReader.Seek(this.CurrentField.DataPosition + this.CurrentField.DataSize, SeekOrigin.Begin);
						}
						else if (recFld == "NPC_:DNAM")
						{
							// The first 36 bytes of NPC_:DNAM are skipped; the three calculated
							// values follow them.
							tesBinaryReader.SkipBytes(18L);
							tesBinaryReader.SkipBytes(18L);
							((RecordItemNPC_)this.CurrentRecord).CalculatedHealth = tesBinaryReader.ReadUInt16();
							((RecordItemNPC_)this.CurrentRecord).CalculatedMagicka = tesBinaryReader.ReadUInt16();
							((RecordItemNPC_)this.CurrentRecord).CalculatedStamina = tesBinaryReader.ReadUInt16();
							// Skips whatever follows the three values.
							tesBinaryReader.Seek(this.CurrentField.DataPosition + this.CurrentField.DataSize, SeekOrigin.Begin);
						}
						else if (recFld == "NPC_:NAM6")
						{
							((RecordItemNPC_)this.CurrentRecord).Height = tesBinaryReader.ReadSingle();
						}
						else if (recFld == "NPC_:NAM7")
						{
							((RecordItemNPC_)this.CurrentRecord).Weight = tesBinaryReader.ReadSingle();
						}
						else if (recFld == "NPC_:RNAM")
						{
							((RecordItemNPC_)this.CurrentRecord).RaceId = (int)tesBinaryReader.ReadUInt32();
						}
						else if (recFld == "NPC_:VTCK")
						{
							((RecordItemNPC_)this.CurrentRecord).VoiceId = (int)tesBinaryReader.ReadUInt32();
						}
						else if (recFld == "NPC_:SNAM")
						{
							// Each SNAM adds one faction: a 32-bit id and a rank byte stored as a
							// char, then 3 unused bytes. Several SNAM fields add several entries.
							int factionId = (int)tesBinaryReader.ReadUInt32();
							char factionRank = (char)tesBinaryReader.ReadByte();
							tesBinaryReader.SkipBytes(3L);
							((RecordItemNPC_)this.CurrentRecord).Factions.Add(new KeyValuePair<int, char>(factionId, factionRank));
						}
						else if (recFld == "WRLD:DATA")
						{
							// WRLD DATA, PNAM and WNAM are kept on their field entries and read
							// back into the WRLD ObjectEvent at record end.
							this.CurrentField.UIntParam1 = tesBinaryReader.ReadByte();
						}
						else if (recFld == "WRLD:PNAM")
						{
							this.CurrentField.UIntParam1 = tesBinaryReader.ReadUInt16();
						}
						else if (recFld == "WRLD:WNAM")
						{
							this.CurrentField.UIntParam1 = tesBinaryReader.ReadUInt32();
						}
						else if (recFld == "DIAL:QNAM" || recFld == "DIAL:QSTI")
						{
							((RecordItemDIAL)this.CurrentRecord).QuestId = (int)tesBinaryReader.ReadUInt32();
						}
						else if (recFld == "DIAL:DATA")
						{
							// A one-byte DIAL:DATA holds the category directly; a longer one holds
							// it in its second byte.
							if (this.CurrentField.DataSize > 1)
							{
								tesBinaryReader.SkipBytes(1L);
								((RecordItemDIAL)this.CurrentRecord).CategoryType = tesBinaryReader.ReadByte();
							}
							else
							{
								((RecordItemDIAL)this.CurrentRecord).CategoryType = tesBinaryReader.ReadByte();
							}
							tesBinaryReader.Seek(this.CurrentField.DataPosition + this.CurrentField.DataSize, SeekOrigin.Begin);
						}
						else if (recFld == "DIAL:SNAM")
						{
							((RecordItemDIAL)this.CurrentRecord).SubType = tesBinaryReader.ReadString(4);
						}
						else if (recFld == "DIAL:TIFC")
						{
							((RecordItemDIAL)this.CurrentRecord).InfoCount = (int)tesBinaryReader.ReadUInt32();
						}
						else if (recFld == "DIAL:KNAM" && (this.PluginVersion == TesPluginVersion.Fallout4 || this.PluginVersion == TesPluginVersion.Fallout76))
						{
							((RecordItemDIAL)this.CurrentRecord).KeywordId = (int)tesBinaryReader.ReadUInt32();
						}
						else if (recFld == "INFO:ANAM")
						{
							((RecordItemINFO)this.CurrentRecord).ANAMSpeakerNpcId = (int)tesBinaryReader.ReadUInt32();
						}
						else if (recFld == "INFO:PNAM")
						{
							((RecordItemINFO)this.CurrentRecord).PreviousInfoId = (int)tesBinaryReader.ReadUInt32();
						}
						else if (recFld == "INFO:TCLT")
						{
							((RecordItemINFO)this.CurrentRecord).TopicLinks.Add((int)tesBinaryReader.ReadUInt32());
						}
						else if (recFld == "INFO:TRDT")
						{
							// TRDT starts a new response. Responses queued at NAM1 fire here,
							// while the record still holds the previous response's emotion, notes
							// and edits, and those values are then reset for the new response.
							this.EventQueue.Flush();
							((RecordItemINFO)this.CurrentRecord).ScriptNotesText = "";
							((RecordItemINFO)this.CurrentRecord).EditsText = "";
							((RecordItemINFO)this.CurrentRecord).EmotionType = (int)tesBinaryReader.ReadUInt32();
							((RecordItemINFO)this.CurrentRecord).EmotionValue = (int)tesBinaryReader.ReadUInt32();
							// The 4 bytes between EmotionValue and ResponseNum are skipped.
							tesBinaryReader.SkipBytes(4L);
							((RecordItemINFO)this.CurrentRecord).ResponseNum = tesBinaryReader.ReadByte();
							tesBinaryReader.Seek(this.CurrentField.DataPosition + this.CurrentField.DataSize, SeekOrigin.Begin);
						}
						else if (recFld == "INFO:TRDA")
						{
							// TRDA is handled like TRDT but holds only the emotion type and the
							// response number. EmotionValue keeps its last value.
							this.EventQueue.Flush();
							((RecordItemINFO)this.CurrentRecord).ScriptNotesText = "";
							((RecordItemINFO)this.CurrentRecord).EditsText = "";
							((RecordItemINFO)this.CurrentRecord).EmotionType = (int)tesBinaryReader.ReadUInt32();
							((RecordItemINFO)this.CurrentRecord).ResponseNum = tesBinaryReader.ReadByte();
							tesBinaryReader.Seek(this.CurrentField.DataPosition + this.CurrentField.DataSize, SeekOrigin.Begin);
						}
						else if (recFld == "INFO:DNAM")
						{
							((RecordItemINFO)this.CurrentRecord).SharedInfoId = (int)tesBinaryReader.ReadUInt32();
							tesBinaryReader.Seek(this.CurrentField.DataPosition + this.CurrentField.DataSize, SeekOrigin.Begin);
						}
						else if (recFld == "INFO:NAM2")
						{
							string text2 = tesBinaryReader.ReadZString();
							((RecordItemINFO)this.CurrentRecord).ScriptNotesText = text2;
						}
						else if (recFld == "INFO:NAM3")
						{
							string text3 = tesBinaryReader.ReadZString();
							((RecordItemINFO)this.CurrentRecord).EditsText = text3;
						}
						else if (recFld == "INFO:CTDA")
						{
							// Each CTDA adds at most one condition to the INFO record.
							this.ReadINFO_CTDA(tesBinaryReader);
						}
						else if (recFld == "TACT:VNAM")
						{
							// TACT, VTYP and RACE keep values on the record itself for the
							// ObjectEvent at record end.
							this.CurrentRecord.UIntParam1 = tesBinaryReader.ReadUInt32();
						}
						else if (recFld == "VTYP:DNAM")
						{
							this.CurrentRecord.UIntParam1 = tesBinaryReader.ReadByte();
						}
						else if (recFld == "RACE:VTCK")
						{
							// RACE:VTCK holds two 32-bit ids, kept as UIntParam1 and UIntParam2.
							this.CurrentRecord.UIntParam1 = tesBinaryReader.ReadUInt32();
							this.CurrentRecord.UIntParam2 = tesBinaryReader.ReadUInt32();
						}
						else if (recFld == "ACHR:NAME" || recFld == "REFR:NAME" || recFld == "ACRE:NAME")
						{
							// NAME, XLRT and DATA of placed references are kept on their field
							// entries and read back in RefIDEvent.
							this.CurrentField.UIntParam1 = tesBinaryReader.ReadUInt32();
						}
						else if (recFld == "ACHR:XLRT" || recFld == "REFR:XLRT")
						{
							this.CurrentField.UIntParam1 = tesBinaryReader.ReadUInt32();
						}
						else if (recFld == "ACHR:DATA" || recFld == "REFR:DATA" || recFld == "ACRE:DATA")
						{
							// Six floats: position X, Y, Z and the three rotations that RefIDEvent
							// passes on.
							this.CurrentField.FloatParam1 = tesBinaryReader.ReadSingle();
							this.CurrentField.FloatParam2 = tesBinaryReader.ReadSingle();
							this.CurrentField.FloatParam3 = tesBinaryReader.ReadSingle();
							this.CurrentField.FloatParam4 = tesBinaryReader.ReadSingle();
							this.CurrentField.FloatParam5 = tesBinaryReader.ReadSingle();
							this.CurrentField.FloatParam6 = tesBinaryReader.ReadSingle();
						}
						else if (recFld == "KYWD:TNAM")
						{
							// KYWD TNAM and NNAM go to the record for its ObjectEvent.
							this.CurrentRecord.UIntParam1 = tesBinaryReader.ReadUInt32();
						}
						else if (recFld == "KYWD:NNAM")
						{
							string strParam = tesBinaryReader.ReadZString();
							this.CurrentRecord.StrParam2 = strParam;
						}
						else if (recFld == "NOTE:DATA")
						{
							// A NOTE:DATA is kept only in Fallout3 and FalloutNV plugins and only
							// when it is one byte long. NOTE:TNAM below reads it.
							if ((this.PluginVersion == TesPluginVersion.Fallout3 || this.PluginVersion == TesPluginVersion.FalloutNV) && this.CurrentField.DataSize == 1)
							{
								this.CurrentField.UIntParam1 = tesBinaryReader.ReadByte();
							}
						}
						else if (recFld == "CELL:XCLC")
						{
							((RecordItemCELL)this.CurrentRecord).CellGridX = new int?((int)tesBinaryReader.ReadUInt32());
							((RecordItemCELL)this.CurrentRecord).CellGridY = new int?((int)tesBinaryReader.ReadUInt32());
							// Two signed grid coordinates. RefIDEvent reads them through the last
							// CELL record.
							tesBinaryReader.Seek(this.CurrentField.DataPosition + this.CurrentField.DataSize, SeekOrigin.Begin);
						}
						// Fields the definition marks translatable are read as text, with three
						// exceptions decided below.
						if (this.RecDefItem.HasTrns(this.CurrentRecord.Type, this.CurrentField.Type))
						{
							bool isText = true;
							if (recFld == "GMST:DATA")
							{
								// GMST:DATA is text only when the record's EDID starts with 's'.
								// An empty EDID counts as not text.
								if (this.CurrentRecord.EDID.Length < 1 || this.CurrentRecord.EDID[0] != 's')
								{
									isText = false;
								}
							}
							else if (recFld == "PERK:EPFD")
							{
								// PERK:EPFD is text only when the last EPFT in this record was 7.
								// The EPFT entry is then removed, so a later EPFD needs a new
								// EPFT. With no EPFT, GetNonNull gives 0 and the EPFD is skipped.
								if (this.FieldCounter.GetNonNull("EPFT").UIntParam1 == 7U)
								{
									this.FieldCounter.Remove("EPFT");
								}
								else
								{
									isText = false;
								}
							}
							else if (recFld == "NOTE:TNAM" && ((this.PluginVersion != TesPluginVersion.Fallout3 && this.PluginVersion != TesPluginVersion.FalloutNV) || this.FieldCounter.GetNonNull("DATA").UIntParam1 == 3U))
							{
								// NOTE:TNAM is text only in Fallout3 and FalloutNV plugins, and
								// only when NOTE:DATA is not 3. A missing or longer DATA counts as
								// 0.
								isText = false;
							}
							if (isText)
							{
								TesIdString fieldText = this.ReadLocalizedString(tesBinaryReader);
								// A handler stopped the read. continue goes back to the loop test,
								// which ends the loop without the seek below.
								if (!this.ContinueRead)
								{
									continue;
								}
								if (recFld == "NPC_:SHRT")
								{
									// Only the first SHRT of the record sets the short name. Later
									// ones are reported through AddStringEvent but not kept.
									if (this.CurrentField.EmergedCount == 1)
									{
										this.CurrentRecord.StrParam2 = fieldText.Text;
										this.CurrentRecord.ShortName = fieldText;
									}
								}
								else if (recFld == "INFO:RNAM")
								{
									// Only the first RNAM of an INFO sets its prompt override.
									if (this.CurrentField.EmergedCount == 1)
									{
										((RecordItemINFO)this.CurrentRecord).PromptOverride = fieldText;
									}
								}
								else if (recFld == "DIAL:FULL")
								{
									// Only the first DIAL:FULL becomes the topic text.
									if (this.CurrentField.EmergedCount == 1)
									{
										((RecordItemDIAL)this.CurrentRecord).Text = fieldText;
									}
								}
								else if (recFld == "INFO:NAM1")
								{
									((RecordItemINFO)this.CurrentRecord).Text = fieldText;
									// Each response text raises ObjectEvent at once. It passes the
									// parent topic's id, quest id and EDID from the last DIAL
									// record, and the response text as StrParam2.
									if (this.ObjectEvent != null)
									{
										TesEspStrReaderObjectEventArgs tesEspStrReaderObjectEventArgs = new TesEspStrReaderObjectEventArgs(this.CurrentRecord.Formid, this.CurrentRecord.EDID, this.CurrentRecord.Type, this.CurrentField.Type, this.CurrentField.EmergedCount, this.CodePage);
										tesEspStrReaderObjectEventArgs.UIntParam1 = (uint)((RecordItemDIAL)this.RecordCounter.GetNonNull("DIAL")).Formid;
										tesEspStrReaderObjectEventArgs.UIntParam2 = (uint)((RecordItemDIAL)this.RecordCounter.GetNonNull("DIAL")).QuestId;
										tesEspStrReaderObjectEventArgs.StrParam1 = ((RecordItemDIAL)this.RecordCounter.GetNonNull("DIAL")).EDID;
										tesEspStrReaderObjectEventArgs.StrParam2 = fieldText.Text;
										tesEspStrReaderObjectEventArgs.FullName = fieldText;
										this.ObjectEvent(this, tesEspStrReaderObjectEventArgs);
									}
									// The response event is queued rather than raised, so that it
									// can pick up fields that come after NAM1.
									if (this.DialogResponseEvent != null)
									{
										TesEspStrReaderDialogResponseEventArgs tesEspStrReaderDialogResponseEventArgs = new TesEspStrReaderDialogResponseEventArgs(this.CurrentRecord.Formid, this.CurrentRecord.EDID, this.CurrentRecord.Type, this.CurrentField.Type, this.CurrentField.EmergedCount, this.CodePage);
										TesEspStrReader.EventQueueObject queueObject = new TesEspStrReader.EventQueueObject(this.DialogResponseEvent, this, tesEspStrReaderDialogResponseEventArgs);
										// Runs when the queue is flushed and reads the INFO
										// record's values at that moment, not at NAM1. A flush at
										// the next TRDT or TRDA, or at record end, therefore sees
										// this response's emotion and its NAM2 and NAM3 texts.
										queueObject.PrepareArgsEvent += delegate(object sender, EventArgs args)
										{
											TesEspStrReaderDialogResponseEventArgs tesEspStrReaderDialogResponseEventArgs2 = (TesEspStrReaderDialogResponseEventArgs)args;
											tesEspStrReaderDialogResponseEventArgs2.ParentTopicId = ((RecordItemINFO)this.CurrentRecord).ParentTopicId;
											tesEspStrReaderDialogResponseEventArgs2.EmotionType = ((RecordItemINFO)this.CurrentRecord).EmotionType;
											tesEspStrReaderDialogResponseEventArgs2.EmotionValue = ((RecordItemINFO)this.CurrentRecord).EmotionValue;
											tesEspStrReaderDialogResponseEventArgs2.Text = ((RecordItemINFO)this.CurrentRecord).Text;
											tesEspStrReaderDialogResponseEventArgs2.ResponseNum = ((RecordItemINFO)this.CurrentRecord).ResponseNum;
											tesEspStrReaderDialogResponseEventArgs2.ScriptNotesText = ((RecordItemINFO)this.CurrentRecord).ScriptNotesText;
											tesEspStrReaderDialogResponseEventArgs2.EditsText = ((RecordItemINFO)this.CurrentRecord).EditsText;
										};
										this.EventQueue.Add(queueObject);
									}
								}
								else if (recFld == "SKIL:INDX")
								{
									// SKIL:INDX text becomes the name whatever its occurrence
									// count.
									this.CurrentRecord.StrParam1 = fieldText.Text;
									this.CurrentRecord.FullName = fieldText;
								}
								else if (this.CurrentField.Type == "FULL" && this.CurrentField.EmergedCount == 1)
								{
									// Any other translatable FULL sets the record name, first
									// occurrence only. Other translatable fields are only reported
									// through AddStringEvent.
									this.CurrentRecord.StrParam1 = fieldText.Text;
									this.CurrentRecord.FullName = fieldText;
								}
							}
						}
						// Asset fields are checked separately from text; a field marked as both
						// goes through both checks.
						if (this.RecDefItem.HasAsset(this.CurrentRecord.Type, this.CurrentField.Type))
						{
							bool reportAsset = true;
							// RACE:MODL is reported only once a GNAM has appeared earlier in the
							// same record.
							if (recFld == "RACE:MODL" && !this.FieldCounter.IsEmerged("GNAM"))
							{
								reportAsset = false;
							}
							// ARMO:MODL is dropped once any of MOD2, BODT, BOD2, RNAM or DESC has
							// appeared earlier in the record, so only MODL fields before them are
							// reported.
							if (recFld == "ARMO:MODL" && (this.FieldCounter.IsEmerged("MOD2") || this.FieldCounter.IsEmerged("BODT") || this.FieldCounter.IsEmerged("BOD2") || this.FieldCounter.IsEmerged("RNAM") || this.FieldCounter.IsEmerged("DESC")))
							{
								reportAsset = false;
							}
							if (reportAsset)
							{
								// Rewinds to the field start, because the branches above may have
								// read part of the field.
								tesBinaryReader.Seek(this.CurrentField.DataPosition, SeekOrigin.Begin);
								string assetValue = "";
								// The definition says how to read the path. For any other data
								// type the value stays empty and no event is raised.
								TesGameRecDefItem.StringDataType assetDataType = this.RecDefItem.GetAssetDataType(this.CurrentRecord.Type, this.CurrentField.Type);
								if (assetDataType == TesGameRecDefItem.StringDataType.zstring)
								{
									assetValue = tesBinaryReader.ReadZString();
								}
								else if (assetDataType == TesGameRecDefItem.StringDataType.wzstring)
								{
									assetValue = tesBinaryReader.ReadWZString();
								}
								if (this.AssetFileEvent != null && assetDataType != TesGameRecDefItem.StringDataType.None)
								{
									string assetTopFolder = this.RecDefItem.GetAssetTopFolder(this.CurrentRecord.Type, this.CurrentField.Type);
									TesEspStrReaderAssetFileEventArgs tesEspStrReaderAssetFileEventArgs = new TesEspStrReaderAssetFileEventArgs(this.CurrentRecord.Formid, this.CurrentRecord.EDID, this.CurrentRecord.Type, this.CurrentField.Type, this.CurrentField.EmergedCount, assetTopFolder, assetValue, "", this.CodePage);
									if (recFld == "HDPT:NAM1")
									{
										// HDPT:NAM1 also carries the NAM0 value read earlier in
										// the same record, or 0 when there was none.
										tesEspStrReaderAssetFileEventArgs.UIntParam1 = this.FieldCounter.GetNonNull("NAM0").UIntParam1;
									}
									this.AssetFileEvent(this, tesEspStrReaderAssetFileEventArgs);
									this.ContinueRead = tesEspStrReaderAssetFileEventArgs.Continue;
								}
							}
						}
						// Every field ends here, at DataPosition + DataSize, whether a branch read
						// all, part or none of it. This keeps the loop aligned on field starts.
						tesBinaryReader.Seek(this.CurrentField.DataPosition + this.CurrentField.DataSize, SeekOrigin.Begin);
					}
					// Raises the response events still in the queue, so the last response of the
					// record is reported before the INFO-level events below.
					if (this.ContinueRead)
					{
						this.EventQueue.Flush();
					}
					// End-of-record ObjectEvent. The branches are tested in order and the first
					// match wins. NPC_, CREA, WRLD, VTYP, RACE and KYWD get extra values, and
					// other listed types get only the basics.
					if (this.ContinueRead && this.ObjectEvent != null)
					{
						if (this.CurrentRecord.Type == "NPC_")
						{
							// NPC_ passes its ACBS flags, its full name and its SHRT text as
							// StrParam2.
							TesEspStrReaderObjectEventArgs tesEspStrReaderObjectEventArgs2 = new TesEspStrReaderObjectEventArgs(this.CurrentRecord.Formid, this.CurrentRecord.EDID, this.CurrentRecord.Type, this.CodePage);
							tesEspStrReaderObjectEventArgs2.UIntParam1 = ((RecordItemNPC_)this.CurrentRecord).NpcFlags;
							tesEspStrReaderObjectEventArgs2.StrParam1 = this.CurrentRecord.StrParam1;
							tesEspStrReaderObjectEventArgs2.StrParam2 = this.CurrentRecord.StrParam2;
							tesEspStrReaderObjectEventArgs2.FullName = this.CurrentRecord.FullName;
							tesEspStrReaderObjectEventArgs2.ShortName = this.CurrentRecord.ShortName;
							this.ObjectEvent(this, tesEspStrReaderObjectEventArgs2);
						}
						else if (this.CurrentRecord.Type == "CREA")
						{
							TesEspStrReaderObjectEventArgs tesEspStrReaderObjectEventArgs3 = new TesEspStrReaderObjectEventArgs(this.CurrentRecord.Formid, this.CurrentRecord.EDID, this.CurrentRecord.Type, this.CodePage);
							tesEspStrReaderObjectEventArgs3.StrParam1 = this.CurrentRecord.StrParam1;
							tesEspStrReaderObjectEventArgs3.FullName = this.CurrentRecord.FullName;
							this.ObjectEvent(this, tesEspStrReaderObjectEventArgs3);
						}
						else if (this.CurrentRecord.Type == "TXST" || this.CurrentRecord.Type == "STAT" || this.CurrentRecord.Type == "ASTP" || this.CurrentRecord.Type == "GLOB" || this.CurrentRecord.Type == "GMST" || this.CurrentRecord.Type == "WTHR")
						{
							// These types pass only id, EDID and type.
							TesEspStrReaderObjectEventArgs tesEspStrReaderObjectEventArgs4 = new TesEspStrReaderObjectEventArgs(this.CurrentRecord.Formid, this.CurrentRecord.EDID, this.CurrentRecord.Type, this.CodePage);
							this.ObjectEvent(this, tesEspStrReaderObjectEventArgs4);
						}
						else if (this.CurrentRecord.Type == "WRLD")
						{
							TesEspStrReaderObjectEventArgs tesEspStrReaderObjectEventArgs5 = new TesEspStrReaderObjectEventArgs(this.CurrentRecord.Formid, this.CurrentRecord.EDID, this.CurrentRecord.Type, this.CodePage);
							// Values of the last WRLD DATA, PNAM and WNAM fields of this record,
							// or 0 for any that is missing.
							tesEspStrReaderObjectEventArgs5.UIntParam1 = this.FieldCounter.GetNonNull("DATA").UIntParam1;
							tesEspStrReaderObjectEventArgs5.UIntParam2 = this.FieldCounter.GetNonNull("PNAM").UIntParam1;
							tesEspStrReaderObjectEventArgs5.UIntParam3 = this.FieldCounter.GetNonNull("WNAM").UIntParam1;
							tesEspStrReaderObjectEventArgs5.StrParam1 = this.CurrentRecord.StrParam1;
							tesEspStrReaderObjectEventArgs5.FullName = this.CurrentRecord.FullName;
							this.ObjectEvent(this, tesEspStrReaderObjectEventArgs5);
						}
						else if (this.CurrentRecord.Type == "VTYP")
						{
							TesEspStrReaderObjectEventArgs tesEspStrReaderObjectEventArgs6 = new TesEspStrReaderObjectEventArgs(this.CurrentRecord.Formid, this.CurrentRecord.EDID, this.CurrentRecord.Type, this.CodePage);
							tesEspStrReaderObjectEventArgs6.UIntParam1 = this.CurrentRecord.UIntParam1;
							this.ObjectEvent(this, tesEspStrReaderObjectEventArgs6);
						}
						else if (this.CurrentRecord.Type == "RACE")
						{
							TesEspStrReaderObjectEventArgs tesEspStrReaderObjectEventArgs7 = new TesEspStrReaderObjectEventArgs(this.CurrentRecord.Formid, this.CurrentRecord.EDID, this.CurrentRecord.Type, this.CodePage);
							tesEspStrReaderObjectEventArgs7.UIntParam1 = this.CurrentRecord.UIntParam1;
							tesEspStrReaderObjectEventArgs7.UIntParam2 = this.CurrentRecord.UIntParam2;
							tesEspStrReaderObjectEventArgs7.StrParam1 = this.CurrentRecord.StrParam1;
							tesEspStrReaderObjectEventArgs7.FullName = this.CurrentRecord.FullName;
							this.ObjectEvent(this, tesEspStrReaderObjectEventArgs7);
						}
						else if (this.CurrentRecord.Type == "KYWD")
						{
							TesEspStrReaderObjectEventArgs tesEspStrReaderObjectEventArgs8 = new TesEspStrReaderObjectEventArgs(this.CurrentRecord.Formid, this.CurrentRecord.EDID, this.CurrentRecord.Type, this.CodePage);
							// UIntParam1 is the TNAM value and StrParam2 the NNAM text.
							tesEspStrReaderObjectEventArgs8.UIntParam1 = this.CurrentRecord.UIntParam1;
							tesEspStrReaderObjectEventArgs8.StrParam1 = this.CurrentRecord.StrParam1;
							tesEspStrReaderObjectEventArgs8.FullName = this.CurrentRecord.FullName;
							tesEspStrReaderObjectEventArgs8.StrParam2 = this.CurrentRecord.StrParam2;
							this.ObjectEvent(this, tesEspStrReaderObjectEventArgs8);
						}
						else if (this.AcceptRecords_ObjectEvent.Contains(this.CurrentRecord.Type))
						{
							// Remaining listed types pass the name from their first translatable
							// FULL, or empty text.
							TesEspStrReaderObjectEventArgs tesEspStrReaderObjectEventArgs9 = new TesEspStrReaderObjectEventArgs(this.CurrentRecord.Formid, this.CurrentRecord.EDID, this.CurrentRecord.Type, this.CodePage);
							tesEspStrReaderObjectEventArgs9.StrParam1 = this.CurrentRecord.StrParam1;
							tesEspStrReaderObjectEventArgs9.FullName = this.CurrentRecord.FullName;
							this.ObjectEvent(this, tesEspStrReaderObjectEventArgs9);
						}
					}
					// DIAL summary. Text is the topic's first FULL and QuestId its last QNAM or
					// QSTI.
					if (this.ContinueRead && this.DialogTopicEvent != null && this.CurrentRecord.Type == "DIAL")
					{
						TesEspStrReaderDialogTopicEventArgs tesEspStrReaderDialogTopicEventArgs = new TesEspStrReaderDialogTopicEventArgs(this.CurrentRecord.Formid, this.CurrentRecord.EDID, this.CurrentRecord.Type, this.CodePage);
						tesEspStrReaderDialogTopicEventArgs.CategoryType = ((RecordItemDIAL)this.CurrentRecord).CategoryType;
						tesEspStrReaderDialogTopicEventArgs.SubType = ((RecordItemDIAL)this.CurrentRecord).SubType;
						tesEspStrReaderDialogTopicEventArgs.QuestId = ((RecordItemDIAL)this.CurrentRecord).QuestId;
						tesEspStrReaderDialogTopicEventArgs.InfoCount = ((RecordItemDIAL)this.CurrentRecord).InfoCount;
						tesEspStrReaderDialogTopicEventArgs.Text = ((RecordItemDIAL)this.CurrentRecord).Text;
						tesEspStrReaderDialogTopicEventArgs.KeywordId = ((RecordItemDIAL)this.CurrentRecord).KeywordId;
						this.DialogTopicEvent(this, tesEspStrReaderDialogTopicEventArgs);
					}
					// Raised after the flush above, so every response of the INFO is reported
					// before it. Conditions are passed as a new TesEspCondList built from the
					// record's list.
					if (this.ContinueRead && this.DialogInfoEvent != null && this.CurrentRecord.Type == "INFO")
					{
						TesEspStrReaderDialogInfoEventArgs tesEspStrReaderDialogInfoEventArgs = new TesEspStrReaderDialogInfoEventArgs(this.CurrentRecord.Formid, this.CurrentRecord.EDID, this.CurrentRecord.Type, this.CodePage);
						tesEspStrReaderDialogInfoEventArgs.ParentTopicId = ((RecordItemINFO)this.CurrentRecord).ParentTopicId;
						tesEspStrReaderDialogInfoEventArgs.PreviousInfoId = ((RecordItemINFO)this.CurrentRecord).PreviousInfoId;
						tesEspStrReaderDialogInfoEventArgs.TopicLinks = ((RecordItemINFO)this.CurrentRecord).TopicLinks;
						tesEspStrReaderDialogInfoEventArgs.PromptOverride = ((RecordItemINFO)this.CurrentRecord).PromptOverride;
						tesEspStrReaderDialogInfoEventArgs.SpeakerNpcId = ((RecordItemINFO)this.CurrentRecord).SpeakerNpcId;
						tesEspStrReaderDialogInfoEventArgs.PlayerSexType = ((RecordItemINFO)this.CurrentRecord).PlayerSexType;
						tesEspStrReaderDialogInfoEventArgs.Conditions = new TesEspCondList(((RecordItemINFO)this.CurrentRecord).Conditions);
						tesEspStrReaderDialogInfoEventArgs.ANAMSpeakerNpcId = ((RecordItemINFO)this.CurrentRecord).ANAMSpeakerNpcId;
						tesEspStrReaderDialogInfoEventArgs.SharedInfoId = ((RecordItemINFO)this.CurrentRecord).SharedInfoId;
						this.DialogInfoEvent(this, tesEspStrReaderDialogInfoEventArgs);
					}
					// NPC_ stats: the ACBS, DNAM, NAM6, NAM7, RNAM and VTCK values and every SNAM
					// faction. Fields that are not present keep 0.
					if (this.ContinueRead && this.NpcObjectEvent != null && this.CurrentRecord.Type == "NPC_")
					{
						TesEspStrReaderNpcObjectEventArgs tesEspStrReaderNpcObjectEventArgs = new TesEspStrReaderNpcObjectEventArgs(this.CurrentRecord.Formid, this.CurrentRecord.EDID, this.CurrentRecord.Type, this.CodePage);
						tesEspStrReaderNpcObjectEventArgs.FullName = this.CurrentRecord.FullName;
						tesEspStrReaderNpcObjectEventArgs.ShortName = this.CurrentRecord.ShortName;
						tesEspStrReaderNpcObjectEventArgs.NpcFlags = ((RecordItemNPC_)this.CurrentRecord).NpcFlags;
						tesEspStrReaderNpcObjectEventArgs.HealthOffset = ((RecordItemNPC_)this.CurrentRecord).HealthOffset;
						tesEspStrReaderNpcObjectEventArgs.MagickaOffset = ((RecordItemNPC_)this.CurrentRecord).MagickaOffset;
						tesEspStrReaderNpcObjectEventArgs.StaminaOffset = ((RecordItemNPC_)this.CurrentRecord).StaminaOffset;
						tesEspStrReaderNpcObjectEventArgs.Level = ((RecordItemNPC_)this.CurrentRecord).Level;
						tesEspStrReaderNpcObjectEventArgs.CalcMinLevel = ((RecordItemNPC_)this.CurrentRecord).CalcMinLevel;
						tesEspStrReaderNpcObjectEventArgs.CalcMaxLevel = ((RecordItemNPC_)this.CurrentRecord).CalcMaxLevel;
						tesEspStrReaderNpcObjectEventArgs.SpeedMultiplier = ((RecordItemNPC_)this.CurrentRecord).SpeedMultiplier;
						tesEspStrReaderNpcObjectEventArgs.CalculatedHealth = ((RecordItemNPC_)this.CurrentRecord).CalculatedHealth;
						tesEspStrReaderNpcObjectEventArgs.CalculatedMagicka = ((RecordItemNPC_)this.CurrentRecord).CalculatedMagicka;
						tesEspStrReaderNpcObjectEventArgs.CalculatedStamina = ((RecordItemNPC_)this.CurrentRecord).CalculatedStamina;
						tesEspStrReaderNpcObjectEventArgs.Height = ((RecordItemNPC_)this.CurrentRecord).Height;
						tesEspStrReaderNpcObjectEventArgs.Weight = ((RecordItemNPC_)this.CurrentRecord).Weight;
						tesEspStrReaderNpcObjectEventArgs.RaceId = ((RecordItemNPC_)this.CurrentRecord).RaceId;
						tesEspStrReaderNpcObjectEventArgs.VoiceId = ((RecordItemNPC_)this.CurrentRecord).VoiceId;
						tesEspStrReaderNpcObjectEventArgs.Factions = ((RecordItemNPC_)this.CurrentRecord).Factions;
						this.NpcObjectEvent(this, tesEspStrReaderNpcObjectEventArgs);
					}
					// ACHR, ACRE and REFR are reported with their own NAME, XLRT and DATA values
					// and with the last CELL and WRLD records read before them. Without such a
					// record, GetNonNull gives a blank one, so the ids are 0 and the grid values
					// null.
					if (this.ContinueRead && this.RefIDEvent != null && (this.CurrentRecord.Type == "ACHR" || this.CurrentRecord.Type == "ACRE" || this.CurrentRecord.Type == "REFR"))
					{
						TesEspStrReaderRefIDEventArgs tesEspStrReaderRefIDEventArgs = new TesEspStrReaderRefIDEventArgs(this.CurrentRecord.Formid, this.CurrentRecord.EDID, this.CurrentRecord.Type, this.CodePage, this.CurrentRecord.RecordFlags);
						tesEspStrReaderRefIDEventArgs.BaseId = (int)this.FieldCounter.GetNonNull("NAME").UIntParam1;
						tesEspStrReaderRefIDEventArgs.LocationRef = (int)this.FieldCounter.GetNonNull("XLRT").UIntParam1;
						tesEspStrReaderRefIDEventArgs.X = this.FieldCounter.GetNonNull("DATA").FloatParam1;
						tesEspStrReaderRefIDEventArgs.Y = this.FieldCounter.GetNonNull("DATA").FloatParam2;
						tesEspStrReaderRefIDEventArgs.Z = this.FieldCounter.GetNonNull("DATA").FloatParam3;
						tesEspStrReaderRefIDEventArgs.rX = this.FieldCounter.GetNonNull("DATA").FloatParam4;
						tesEspStrReaderRefIDEventArgs.rY = this.FieldCounter.GetNonNull("DATA").FloatParam5;
						tesEspStrReaderRefIDEventArgs.rZ = this.FieldCounter.GetNonNull("DATA").FloatParam6;
						tesEspStrReaderRefIDEventArgs.CellId = this.RecordCounter.GetNonNull("CELL").Formid;
						tesEspStrReaderRefIDEventArgs.CellEDID = this.RecordCounter.GetNonNull("CELL").EDID;
						tesEspStrReaderRefIDEventArgs.CellName = this.RecordCounter.GetNonNull("CELL").FullName;
						tesEspStrReaderRefIDEventArgs.WorldId = this.RecordCounter.GetNonNull("WRLD").Formid;
						tesEspStrReaderRefIDEventArgs.WorldEDID = this.RecordCounter.GetNonNull("WRLD").EDID;
						tesEspStrReaderRefIDEventArgs.WorldName = this.RecordCounter.GetNonNull("WRLD").FullName;
						tesEspStrReaderRefIDEventArgs.CellGridX = ((RecordItemCELL)this.RecordCounter.GetNonNull("CELL")).CellGridX;
						tesEspStrReaderRefIDEventArgs.CellGridY = ((RecordItemCELL)this.RecordCounter.GetNonNull("CELL")).CellGridY;
						this.RefIDEvent(this, tesEspStrReaderRefIDEventArgs);
					}
				}
			}
		}

		/// <summary>
		/// Reads the rest of a record header after Load has read its type and size. It then either
		/// skips the data or loads it and passes it to ReadFields.
		/// </summary>
		private void ReadRecord(TesBinaryReader reader)
		{
			this.CurrentRecord.RecordFlags = reader.ReadUInt32();
			this.CurrentRecord.Formid = reader.ReadInt32();
			// Type, size, flags and form id make 16 bytes, and the rest of the header is skipped:
			// 8 bytes for a 24-byte header, 4 for a 20-byte one.
			reader.Seek(this.RecordHeaderLength - 16, SeekOrigin.Current);
			this.CurrentRecord.DataPosition = reader.Position;
			// Bit 262144 selects ReadCompressedData instead of a plain byte read.
			bool isCompressed = (this.CurrentRecord.RecordFlags & 262144U) == 262144U;
			// Types that are not accepted are skipped whole, without reading or decoding their
			// data.
			if (!this.AcceptRecords.Contains(this.CurrentRecord.Type))
			{
				reader.Seek(this.CurrentRecord.DataPosition + this.CurrentRecord.DataSize, SeekOrigin.Begin);
				return;
			}
			byte[] recData;
			if (isCompressed)
			{
				try
				{
					// A failed inflate arrives as InvalidDataException and is rethrown as
					// TesException with the deflate-decode message.
					recData = reader.ReadCompressedData(this.CurrentRecord.DataSize);
				}
				catch (InvalidDataException innerException)
				{
					throw new TesException("$AlbeTix.TesException.EspDeflateDecode,Invalid esm/esp format. (deflate decode failed)", innerException);
				}
			}
			else
			{
				recData = reader.ReadBytes(this.CurrentRecord.DataSize);
			}
			this.ReadFields(recData);
		}

		/// <summary>
		/// Resets the state a new read depends on. FormVersion, LightMasterFlag,
		/// RecordHeaderLength, NextObjectId and AcceptRecords are not touched here. CheckFileHeader
		/// sets the first three again, HEDR sets NextObjectId, and Load rebuilds AcceptRecords.
		/// </summary>
		private void InitializeMembers()
		{
			this.TesEnv = null;
			this.TesEnc = null;
			this.RecDefItem = null;
			this.CodePage = "Windows-1252";
			this.Localized = false;
			this.UnresolvedCount = 0;
			this.FilePath = "";
			this.PluginName = "";
			this.MasterFlag = false;
			this.MasterFiles = new List<string>();
			this.Version = 0f;
			this.Author = "";
			this.Description = "";
			// Set true so that a stop from an earlier read does not carry over.
			this.ContinueRead = true;
			this.RecordCounter.Clear();
			this.FieldCounter.Clear();
			this.PluginVersion = TesPluginVersion.Unknown;
			this.IsMatchedPluginVersion = false;
		}

		/// <summary>
		/// Guesses the game format from the header. With a header longer than 20 bytes, FormVersion
		/// decides: 0 is Patch; 2 to 15 is Fallout3 when Version is below 1.0 and FalloutNV
		/// otherwise; 40 to 43 is SkyrimLE; 44 is SkyrimSE; 131 is Fallout4. With a 20-byte header,
		/// a Version from 0.8 to 1.0 gives Oblivion. Anything else stays Unknown. For example,
		/// FormVersion 44 with a 24-byte header gives SkyrimSE.
		/// </summary>
		private void DeterminePluginVersion()
		{
			this.PluginVersion = TesPluginVersion.Unknown;
			if (this.RecordHeaderLength > 20)
			{
				if (this.FormVersion == 0)
				{
					this.PluginVersion = TesPluginVersion.Patch;
				}
				else if (this.FormVersion >= 2 && this.FormVersion <= 15)
				{
					if (this.Version < 1f)
					{
						this.PluginVersion = TesPluginVersion.Fallout3;
					}
					else
					{
						this.PluginVersion = TesPluginVersion.FalloutNV;
					}
				}
				else if (this.FormVersion >= 40 && this.FormVersion <= 43)
				{
					this.PluginVersion = TesPluginVersion.SkyrimLE;
				}
				else if (this.FormVersion == 44)
				{
					this.PluginVersion = TesPluginVersion.SkyrimSE;
				}
				else if (this.FormVersion == 131)
				{
					this.PluginVersion = TesPluginVersion.Fallout4;
				}
			}
			else if (this.Version >= 0.8 && this.Version <= 1.0)
			{
				this.PluginVersion = TesPluginVersion.Oblivion;
			}
			// Patch matches any environment; any other guess must equal TesEnv.GetPluginVersion().
			if (this.PluginVersion == TesPluginVersion.Patch || this.TesEnv.GetPluginVersion() == this.PluginVersion)
			{
				this.IsMatchedPluginVersion = true;
			}
		}

		/// <summary>
		/// Reads the TES4 record fields into the header properties. HEDR, MAST, CNAM and SNAM are
		/// read without a seek to the field end, so each relies on its read ending there. Every
		/// other field is skipped by seeking.
		/// </summary>
		private void ReadTES4Fields(byte[] recData)
		{
			using (MemoryStream memoryStream = new MemoryStream(recData))
			{
				using (TesBinaryReader tesBinaryReader = new TesBinaryReader(memoryStream, this.TesEnc, false, false))
				{
					while (this.ContinueRead && !tesBinaryReader.EndOfStream)
					{
						this.CurrentField = this.FieldCounter.SetLastField(tesBinaryReader.ReadString(4));
						this.CurrentField.DataSize = tesBinaryReader.ReadUInt16();
						this.CurrentField.DataPosition = tesBinaryReader.Position;
						if (this.CurrentField.Type == "HEDR")
						{
							this.Version = tesBinaryReader.ReadSingle();
							tesBinaryReader.Seek(4L, SeekOrigin.Current);
							this.NextObjectId = tesBinaryReader.ReadUInt32();
						}
						else if (this.CurrentField.Type == "MAST")
						{
							// Each MAST field appends one master, so their order is kept.
							this.MasterFiles.Add(tesBinaryReader.ReadZString());
						}
						else if (this.CurrentField.Type == "CNAM")
						{
							this.Author = tesBinaryReader.ReadZString();
						}
						else if (this.CurrentField.Type == "SNAM")
						{
							this.Description = tesBinaryReader.ReadZString();
						}
						else
						{
							tesBinaryReader.Seek(this.CurrentField.DataPosition + this.CurrentField.DataSize, SeekOrigin.Begin);
						}
					}
				}
			}
		}

		/// <summary>
		/// Validates and reads the TES4 header. It checks the signature, finds the header length
		/// from where HEDR starts, reads the flags and FormVersion, reads the header fields, and
		/// sets PluginVersion. Any other layout throws TesException. Both counters are cleared
		/// before and after, so no header state leaks into the record walk.
		/// </summary>
		private void CheckFileHeader()
		{
			try
			{
				this.RecordCounter.Clear();
				this.FieldCounter.Clear();
				// Opened for reading while others may read and write, so a plugin open elsewhere
				// can still be read.
				using (FileStream fileStream = new FileStream(this.FilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
				{
					using (TesBinaryReader tesBinaryReader = new TesBinaryReader(fileStream, this.TesEnc, false, false))
					{
						if (tesBinaryReader.ReadAsciiString(4) != "TES4")
						{
							throw new TesException("$AlbeTix.TesException.EspBadHeader,Invalid esm/esp format. (unexpected header)");
						}
						tesBinaryReader.Position = 0L;
						// The first 32 bytes are scanned as ASCII for HEDR, the first field of
						// TES4, and its offset is taken as the header length. "TES4", size, flags,
						// form id and one more word make 20 bytes. A header that holds FormVersion
						// at offset 20 puts HEDR at 24.
						int hedrOffset = tesBinaryReader.ReadAsciiString(32).IndexOf("HEDR", StringComparison.Ordinal);
						switch (hedrOffset)
						{
						// Only offsets 20 and 24 are accepted. A HEDR that is missing or elsewhere
						// falls through to the throw after the switch.
						case 20:
						case 24:
							this.RecordHeaderLength = hedrOffset;
							tesBinaryReader.Position = 0L;
							// The header record is registered in RecordCounter like any other
							// record; the finally block clears it.
							this.CurrentRecord = this.RecordCounter.SetLastRecord(tesBinaryReader.ReadAsciiString(4));
							this.CurrentRecord.DataSize = tesBinaryReader.ReadInt32();
							this.CurrentRecord.DataPosition = tesBinaryReader.Position;
							this.CurrentRecord.RecordFlags = tesBinaryReader.ReadUInt32();
							this.CurrentRecord.Formid = tesBinaryReader.ReadInt32();
							// The word after the form id is not used.
							tesBinaryReader.ReadUInt32();
							this.FormVersion = 0;
							if (this.RecordHeaderLength > 20)
							{
								this.FormVersion = tesBinaryReader.ReadUInt16();
							}
							// Three header flag bits set the public flag properties.
							this.Localized = ((this.CurrentRecord.RecordFlags & 128U) == 128U);
							this.MasterFlag = ((this.CurrentRecord.RecordFlags & 1U) == 1U);
							this.LightMasterFlag = ((this.CurrentRecord.RecordFlags & 512U) == 512U);
							// A header marked compressed is rejected, because the header fields
							// below are read as plain bytes.
							if ((this.CurrentRecord.RecordFlags & 262144U) == 262144U)
							{
								throw new TesException("$AlbeTix.TesException.EspBadHeader,Invalid esm/esp format. (unexpected header)");
							}
							tesBinaryReader.Seek(this.CurrentRecord.DataPosition + this.CurrentRecord.DataSize, SeekOrigin.Begin);
							fileStream.Position = this.RecordHeaderLength;
							// Reads DataSize bytes starting at RecordHeaderLength, the first byte
							// after the header, where HEDR was found.
							byte[] recData = tesBinaryReader.ReadBytes(this.CurrentRecord.DataSize);
							this.ReadTES4Fields(recData);
							// PluginVersion needs both Version from HEDR and FormVersion, so it is
							// set only after the fields are read.
							this.DeterminePluginVersion();
							return;
						}
						throw new TesException("$AlbeTix.TesException.EspBadHeader,Invalid esm/esp format. (unexpected header)");
					}
				}
			}
			finally
			{
				this.RecordCounter.Clear();
				this.FieldCounter.Clear();
			}
		}

		/// <summary>
		/// Checks that a file has a readable TES4 header. It fills the header properties and
		/// PluginVersion without reading any record, and returns true on success. With
		/// allowException false, every failure only yields false. With true, an end-of-stream error
		/// or any other exception is wrapped in TesException, and a TesException is rethrown as is.
		/// </summary>
		public bool CheckFileFormat(string espFile, TesEnvironment tesEnv, TesEncoding tesEnc = null, bool allowException = false)
		{
			// Stays false unless CheckFileHeader returns normally.
			bool result = false;
			try
			{
				this.InitializeMembers();
				this.TesEnv = tesEnv;
				this.TesEnc = tesEnc;
				if (this.TesEnc == null)
				{
					this.TesEnc = TesEncoding.Default();
				}
				this.RecDefItem = TesGameRecDef.Instance.GetDef(tesEnv);
				this.CodePage = this.TesEnc.CodePage;
				this.FilePath = espFile;
				this.CheckFileHeader();
				result = true;
			}
			catch (EndOfStreamException innerException)
			{
				// An end of stream inside the header means the file is too short to hold it.
				if (allowException)
				{
					throw new TesException("$AlbeTix.TesException.EspBadEOF,Invalid esm/esp format. (unexpected EOF)", innerException);
				}
			}
			catch (TesException)
			{
				if (allowException)
				{
					throw;
				}
			}
			catch (Exception innerException2)
			{
				if (allowException)
				{
					throw new TesException("$AlbeTix.TesException.EspReadError,esm/esp read error. (unexpected error)", innerException2);
				}
			}
			finally
			{
				this.IsAbortedByCaller = !this.ContinueRead;
			}
			return result;
		}

		/// <summary>
		/// Splits a form id into the plugin that owns it and its 24-bit object id, using the top
		/// byte as an index into MasterFiles. A byte past the list means the plugin itself. For
		/// 0x01000ABC with two masters, the index is 1, so the second master is returned with
		/// 0xABC. For 0x02000ABC the index equals the count, so the plugin's own file name is
		/// returned with 0xABC.
		/// </summary>
		public int NormalizeFormId(int orgFormId, out string outPluginName)
		{
			outPluginName = "";
			// Id 0 returns 0 with an empty plugin name.
			if (orgFormId == 0)
			{
				return 0;
			}
			int objectId = orgFormId & 16777215;
			// The unsigned shift keeps the index between 0 and 255, even for ids with the top bit
			// set.
			int index = (int)((uint)orgFormId >> 24);
			if (index >= 0 && index < this.MasterFiles.Count)
			{
				outPluginName = this.MasterFiles[index];
				return objectId;
			}
			// Uses PluginName, which only Load sets, so after CheckFileFormat it is empty.
			outPluginName = Misc.BxPath.GetFileName(this.PluginName);
			return objectId;
		}

		/// <summary>
		/// Forwards to the three-argument Load with a TesEnvSkyrimSE environment and an encoding
		/// built from the code page name with TesEncodingOptions.AutoDetectUtf8.
		/// </summary>
		[Obsolete("古いメソッド。代わりに 'Load(string, TesEnvironment, TesEncoding)' を使用すること。")]
		public void Load(string espFile, string codePage)
		{
			this.Load(espFile, new TesEnvSkyrimSE(), new TesEncoding(codePage, TesEncodingOptions.AutoDetectUtf8));
		}

		/// <summary>
		/// Reads a plugin and raises the subscribed events. It resets state, reads the header,
		/// raises HeaderEvent, raises PrepareStringTableEvent for localized plugins, builds
		/// AcceptRecords, then walks every record and group. Subscriptions must be in place before
		/// the call, because AcceptRecords is built from them once. Errors surface as TesException;
		/// a handler's stop just ends the read and sets IsAbortedByCaller.
		/// </summary>
		public void Load(string espFile, TesEnvironment tesEnv, TesEncoding tesEnc = null)
		{
			try
			{
				this.InitializeMembers();
				this.TesEnv = tesEnv;
				this.TesEnc = tesEnc;
				this.RecDefItem = TesGameRecDef.Instance.GetDef(tesEnv);
				if (this.TesEnc == null)
				{
					this.TesEnc = TesEncoding.Default();
				}
				// Encoding statistics stay off except around the text reads that switch them on.
				this.TesEnc.StatEnabled = false;
				this.CodePage = this.TesEnc.CodePage;
				this.FilePath = espFile;
				this.PluginName = Path.GetFileName(espFile);
				this.CheckFileHeader();
				if (this.HeaderEvent != null)
				{
					TesEspStrReaderHeaderEventArgs tesEspStrReaderHeaderEventArgs = new TesEspStrReaderHeaderEventArgs();
					this.HeaderEvent(this, tesEspStrReaderHeaderEventArgs);
					this.ContinueRead = tesEspStrReaderHeaderEventArgs.Continue;
				}
				if (!this.ContinueRead)
				{
					return;
				}
				// The string table is prepared only for localized plugins, and only after
				// HeaderEvent has let the read go on.
				if (this.Localized && this.PrepareStringTableEvent != null)
				{
					TesEspStrReaderPrepareStrTableEventArgs tesEspStrReaderPrepareStrTableEventArgs = new TesEspStrReaderPrepareStrTableEventArgs(this.FilePath, this.CodePage);
					this.PrepareStringTableEvent(this, tesEspStrReaderPrepareStrTableEventArgs);
					this.ContinueRead = tesEspStrReaderPrepareStrTableEventArgs.Continue;
				}
				if (!this.ContinueRead)
				{
					return;
				}
				// GRUP and XXXX are always accepted. Other types join only when an event that
				// needs them has a subscriber, so the record types of unsubscribed events are
				// skipped unread.
				this.AcceptRecords = new HashSet<string>();
				this.AcceptRecords_ObjectEvent = new HashSet<string>();
				this.AcceptRecords.Add("GRUP");
				this.AcceptRecords.Add("XXXX");
				if (this.AddStringEvent != null)
				{
					this.AcceptRecords.UnionWith(this.RecDefItem.GetTrnsRecordSet());
				}
				if (this.AddPropStringEvent != null || this.ScriptNameEvent != null)
				{
					this.AcceptRecords.UnionWith(this.RecDefItem.GetVMADRecordSet());
				}
				if (this.AssetFileEvent != null)
				{
					this.AcceptRecords.UnionWith(this.RecDefItem.GetAssetRecordSet());
				}
				if (this.ObjectEvent != null)
				{
					this.AcceptRecords_ObjectEvent.Add("ACTI");
					this.AcceptRecords_ObjectEvent.Add("ALCH");
					this.AcceptRecords_ObjectEvent.Add("AMMO");
					this.AcceptRecords_ObjectEvent.Add("ARMO");
					this.AcceptRecords_ObjectEvent.Add("ASTP");
					this.AcceptRecords_ObjectEvent.Add("BOOK");
					this.AcceptRecords_ObjectEvent.Add("CELL");
					this.AcceptRecords_ObjectEvent.Add("CLAS");
					this.AcceptRecords_ObjectEvent.Add("CONT");
					this.AcceptRecords_ObjectEvent.Add("DIAL");
					this.AcceptRecords_ObjectEvent.Add("DOOR");
					this.AcceptRecords_ObjectEvent.Add("ENCH");
					this.AcceptRecords_ObjectEvent.Add("FACT");
					this.AcceptRecords_ObjectEvent.Add("FLOR");
					this.AcceptRecords_ObjectEvent.Add("FLST");
					this.AcceptRecords_ObjectEvent.Add("FURN");
					this.AcceptRecords_ObjectEvent.Add("GLOB");
					this.AcceptRecords_ObjectEvent.Add("GMST");
					this.AcceptRecords_ObjectEvent.Add("INFO");
					this.AcceptRecords_ObjectEvent.Add("INGR");
					this.AcceptRecords_ObjectEvent.Add("KEYM");
					this.AcceptRecords_ObjectEvent.Add("LCTN");
					this.AcceptRecords_ObjectEvent.Add("LIGH");
					this.AcceptRecords_ObjectEvent.Add("MESG");
					this.AcceptRecords_ObjectEvent.Add("MISC");
					this.AcceptRecords_ObjectEvent.Add("MSTT");
					this.AcceptRecords_ObjectEvent.Add("NPC_");
					this.AcceptRecords_ObjectEvent.Add("PERK");
					this.AcceptRecords_ObjectEvent.Add("QUST");
					this.AcceptRecords_ObjectEvent.Add("RACE");
					this.AcceptRecords_ObjectEvent.Add("SCRL");
					this.AcceptRecords_ObjectEvent.Add("SPEL");
					this.AcceptRecords_ObjectEvent.Add("STAT");
					this.AcceptRecords_ObjectEvent.Add("TACT");
					this.AcceptRecords_ObjectEvent.Add("TXST");
					this.AcceptRecords_ObjectEvent.Add("VTYP");
					this.AcceptRecords_ObjectEvent.Add("WEAP");
					this.AcceptRecords_ObjectEvent.Add("WRLD");
					this.AcceptRecords_ObjectEvent.Add("WTHR");
					// The type list depends on PluginVersion, which is why the header is read
					// first.
					if (this.PluginVersion == TesPluginVersion.Fallout3 || this.PluginVersion == TesPluginVersion.FalloutNV || this.PluginVersion == TesPluginVersion.Fallout4 || this.PluginVersion == TesPluginVersion.Fallout76)
					{
						this.AcceptRecords_ObjectEvent.Add("NOTE");
						this.AcceptRecords_ObjectEvent.Add("TERM");
					}
					else
					{
						this.AcceptRecords_ObjectEvent.Add("APPA");
						this.AcceptRecords_ObjectEvent.Add("SLGM");
					}
					if (this.PluginVersion == TesPluginVersion.Fallout4 || this.PluginVersion == TesPluginVersion.Fallout76 || this.PluginVersion == TesPluginVersion.SkyrimLE || this.PluginVersion == TesPluginVersion.SkyrimSE)
					{
						this.AcceptRecords_ObjectEvent.Add("FLST");
						this.AcceptRecords_ObjectEvent.Add("KYWD");
					}
					else
					{
						this.AcceptRecords_ObjectEvent.Add("CREA");
					}
					if (this.PluginVersion == TesPluginVersion.Oblivion)
					{
						this.AcceptRecords_ObjectEvent.Add("BSGN");
						this.AcceptRecords_ObjectEvent.Add("CLOT");
						this.AcceptRecords_ObjectEvent.Add("SGST");
						this.AcceptRecords_ObjectEvent.Add("SKIL");
					}
					if (this.PluginVersion == TesPluginVersion.FalloutNV)
					{
						this.AcceptRecords_ObjectEvent.Add("CCRD");
						this.AcceptRecords_ObjectEvent.Add("CDCK");
						this.AcceptRecords_ObjectEvent.Add("CHAL");
						this.AcceptRecords_ObjectEvent.Add("CHIP");
						this.AcceptRecords_ObjectEvent.Add("CMNY");
						this.AcceptRecords_ObjectEvent.Add("CSNO");
						this.AcceptRecords_ObjectEvent.Add("RCCT");
						this.AcceptRecords_ObjectEvent.Add("RCPE");
						this.AcceptRecords_ObjectEvent.Add("REPU");
					}
					if (this.PluginVersion == TesPluginVersion.SkyrimLE || this.PluginVersion == TesPluginVersion.SkyrimSE)
					{
						this.AcceptRecords_ObjectEvent.Add("SHOU");
					}
					this.AcceptRecords.UnionWith(this.AcceptRecords_ObjectEvent);
				}
				// NPC_ data is needed for NpcObjectEvent even without ObjectEvent.
				if (this.NpcObjectEvent != null)
				{
					this.AcceptRecords.Add("NPC_");
				}
				// RefIDEvent also needs CELL and WRLD records, because it reads the last one of
				// each. ACRE is added only for the Oblivion, Fallout3 and FalloutNV versions.
				if (this.RefIDEvent != null)
				{
					this.AcceptRecords.Add("ACHR");
					this.AcceptRecords.Add("REFR");
					this.AcceptRecords.Add("CELL");
					this.AcceptRecords.Add("WRLD");
					if (this.PluginVersion == TesPluginVersion.Oblivion || this.PluginVersion == TesPluginVersion.Fallout3 || this.PluginVersion == TesPluginVersion.FalloutNV)
					{
						this.AcceptRecords.Add("ACRE");
					}
				}
				// The dialogue events need DIAL as well, because each INFO takes its parent topic
				// from the last DIAL read.
				if (this.DialogTopicEvent != null || this.DialogInfoEvent != null || this.DialogResponseEvent != null)
				{
					this.AcceptRecords.Add("DIAL");
					this.AcceptRecords.Add("INFO");
				}
				// The walk starts at offset 0, so the TES4 header is met again as an ordinary
				// record and is decoded only if its type is accepted.
				using (FileStream fileStream = new FileStream(espFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
				{
					using (TesBinaryReader tesBinaryReader = new TesBinaryReader(fileStream, this.TesEnc, false, false))
					{
						while (this.ContinueRead && !tesBinaryReader.EndOfStream)
						{
							this.CurrentRecord = this.RecordCounter.SetLastRecord(tesBinaryReader.ReadAsciiString(4));
							this.CurrentRecord.DataSize = tesBinaryReader.ReadInt32();
							// Field state is per record. Clearing it here makes EmergedCount count
							// occurrences within one record, and drops XXXX, EPFT and the other
							// kept values.
							this.FieldCounter.Clear();
							// A group header is skipped, but not its contents. After its 8 bytes
							// of type and size, the rest of the header is passed, and the loop
							// continues with the first record inside the group.
							if (this.CurrentRecord.Type == "GRUP")
							{
								tesBinaryReader.Seek(this.RecordHeaderLength - 8, SeekOrigin.Current);
							}
							else
							{
								this.ReadRecord(tesBinaryReader);
							}
						}
					}
				}
			}
			catch (EndOfStreamException innerException)
			{
				// An end of stream inside a record means the file is cut short.
				throw new TesException("$AlbeTix.TesException.EspBadEOF,Invalid esm/esp format. (unexpected EOF)", innerException);
			}
			catch (TesException)
			{
				throw;
			}
			catch (Exception innerException2)
			{
				throw new TesException("$AlbeTix.TesException.EspReadError,esm/esp read error. (unexpected error)", innerException2);
			}
			finally
			{
				this.IsAbortedByCaller = !this.ContinueRead;
			}
		}

		/// <summary>
		/// Counts every "TYPE:FIELD" pair in a plugin, over all records whatever their type, and
		/// returns the counts. No events or record definitions are used. Each record is
		/// decompressed when flagged and split into fields the same way ReadFields does.
		/// </summary>
		public Dictionary<string, int> LoadRecordStatistics(string espFile)
		{
			// Keys are compared ignoring case.
			Dictionary<string, int> counts = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
			try
			{
				this.InitializeMembers();
				// An environment is set because CheckFileHeader sets PluginVersion through TesEnv.
				// It does not affect the counting.
				this.TesEnv = new TesEnvSkyrimSE();
				this.TesEnc = TesEncoding.Default();
				if (this.TesEnc == null)
				{
					this.TesEnc = TesEncoding.Default();
				}
				this.CodePage = this.TesEnc.CodePage;
				this.FilePath = espFile;
				this.CheckFileHeader();
				using (FileStream fileStream = new FileStream(espFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
				{
					using (TesBinaryReader tesBinaryReader = new TesBinaryReader(fileStream, this.TesEnc, false, false))
					{
						while (this.ContinueRead && !tesBinaryReader.EndOfStream)
						{
							this.CurrentRecord = this.RecordCounter.SetLastRecord(tesBinaryReader.ReadAsciiString(4));
							this.CurrentRecord.DataSize = tesBinaryReader.ReadInt32();
							// All 16 fixed header bytes are read for every record and group, then
							// the rest of the header is skipped, so DataPosition is where the data
							// starts.
							this.CurrentRecord.RecordFlags = tesBinaryReader.ReadUInt32();
							this.CurrentRecord.Formid = tesBinaryReader.ReadInt32();
							tesBinaryReader.Seek(this.RecordHeaderLength - 16, SeekOrigin.Current);
							this.CurrentRecord.DataPosition = tesBinaryReader.Position;
							this.FieldCounter.Clear();
							// A group's contents are records of their own, so only its header is
							// consumed.
							if (!(this.CurrentRecord.Type == "GRUP"))
							{
								byte[] recData;
								if ((this.CurrentRecord.RecordFlags & 262144U) == 262144U)
								{
									try
									{
										recData = tesBinaryReader.ReadCompressedData(this.CurrentRecord.DataSize);
									}
									catch (InvalidDataException innerException)
									{
										throw new TesException("$AlbeTix.TesException.EspDeflateDecode,Invalid esm/esp format. (deflate decode failed)", innerException);
									}
								}
								else
								{
									recData = tesBinaryReader.ReadBytes(this.CurrentRecord.DataSize);
								}
								using (MemoryStream memoryStream = new MemoryStream(recData))
								{
									using (TesBinaryReader fieldReader = new TesBinaryReader(memoryStream, this.TesEnc, false, false))
									{
										while (this.ContinueRead && !fieldReader.EndOfStream)
										{
											this.CurrentField = this.FieldCounter.SetLastField(fieldReader.ReadAsciiString(4));
											this.CurrentField.DataSize = fieldReader.ReadUInt16();
											this.CurrentField.DataPosition = fieldReader.Position;
											string recFld = this.CurrentRecord.Type + ":" + this.CurrentField.Type;
											// XXXX resizes the next field exactly as in
											// ReadFields, so large fields are stepped over
											// correctly.
											if (this.CurrentField.Type != "XXXX")
											{
												TesEspStrReader.FieldItem fieldItem = this.FieldCounter.Get("XXXX");
												if (fieldItem != null)
												{
													this.CurrentField.DataSize = (int)fieldItem.UIntParam1;
													this.FieldCounter.Remove("XXXX");
												}
											}
											// Characters below a space are written as \x and two
											// hex digits. A field type holding byte 0x07 is
											// therefore counted under a key like "ABCD:X\x07YZ".
											string countKey = "";
											foreach (char c in recFld)
											{
												if (c < ' ')
												{
													countKey += string.Format("\\x{0:x2}", (int)c);
												}
												else
												{
													countKey += c.ToString();
												}
											}
											// XXXX fields are counted too.
											if (counts.ContainsKey(countKey))
											{
												counts[countKey] = counts[countKey] + 1;
											}
											else
											{
												counts.Add(countKey, 1);
											}
											if (this.CurrentField.Type == "XXXX")
											{
												this.CurrentField.UIntParam1 = (uint)fieldReader.ReadInt32();
											}
											else
											{
												fieldReader.Seek(this.CurrentField.DataPosition + this.CurrentField.DataSize, SeekOrigin.Begin);
											}
										}
									}
								}
							}
						}
					}
				}
			}
			catch (EndOfStreamException innerException2)
			{
				throw new TesException("$AlbeTix.TesException.EspBadEOF,Invalid esm/esp format. (unexpected EOF)", innerException2);
			}
			catch (TesException)
			{
				throw;
			}
			catch (Exception innerException3)
			{
				throw new TesException("$AlbeTix.TesException.EspReadError,esm/esp read error. (unexpected error)", innerException3);
			}
			finally
			{
				this.IsAbortedByCaller = !this.ContinueRead;
			}
			return counts;
		}

		/// <summary>
		/// Last record read of each type, one reused instance per type. ParentTopicId, RefIDEvent
		/// and the INFO response events read earlier records through it.
		/// </summary>
		private TesEspStrReader.RecordCounterClass RecordCounter = new TesEspStrReader.RecordCounterClass();

		/// <summary>
		/// Fields of the current record by type, cleared at each record start.
		/// </summary>
		private TesEspStrReader.FieldCounterClass FieldCounter = new TesEspStrReader.FieldCounterClass();

		/// <summary>
		/// DialogResponseEvent calls that wait for their INFO fields to be complete.
		/// </summary>
		private TesEspStrReader.ReaderEventQueue EventQueue = new TesEspStrReader.ReaderEventQueue();
		
		/// <summary>
		/// Values kept for one record. Subclasses add fields for NPC_, DIAL, INFO and CELL, and
		/// NewItem picks the subclass by type.
		/// </summary>
		private class RecordItem
		{
			/// <summary>
			/// Offset of the record data in the file.
			/// </summary>
			public long DataPosition { get; set; }

			public string Type { get; set; }

			/// <summary>
			/// Records of this type seen since the counter was last cleared. ClearValues does not
			/// reset it.
			/// </summary>
			public int EmergedCount { get; set; }

			public int DataSize { get; set; }

			public int Formid { get; set; }

			public string EDID { get; set; }
			
			public uint RecordFlags { get; set; }

			/// <summary>
			/// Generic slots whose meaning depends on the record type: TACT and KYWD store a 32-bit
			/// value, VTYP a byte, RACE two ids.
			/// </summary>
			public uint UIntParam1 { get; set; }

			public uint UIntParam2 { get; set; }

			/// <summary>
			/// StrParam1 is the name text. StrParam2 holds NPC_ SHRT or KYWD NNAM text.
			/// </summary>
			public string StrParam1 { get; set; }

			public string StrParam2 { get; set; }

			public TesIdString FullName { get; set; }

			public TesIdString ShortName { get; set; }

			/// <summary>
			/// Type is set here and again by the counter. _Initializer leaves Type and EmergedCount
			/// alone, so a reused item keeps both.
			/// </summary>
			public RecordItem()
			{
				this.Type = "";
				this._Initializer();
			}

			public virtual void ClearValues()
			{
				this._Initializer();
			}

			/// <summary>
			/// Called from the constructor instead of the virtual ClearValues, so that subclass
			/// overrides do not run before their own constructors.
			/// </summary>
			private void _Initializer()
			{
				this.DataSize = 0;
				this.Formid = 0;
				this.EDID = "";
				this.RecordFlags = 0U;
				this.UIntParam1 = (this.UIntParam2 = 0U);
				this.StrParam1 = (this.StrParam2 = "");
				this.FullName = (this.ShortName = TesIdString.Empty);
			}
		}

		/// <summary>
		/// Values from NPC_ ACBS, DNAM, NAM6, NAM7, RNAM, VTCK and SNAM fields, for NpcObjectEvent.
		/// </summary>
		private class RecordItemNPC_ : RecordItem
		{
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

			/// <summary>
			/// Faction id and rank byte from each SNAM, in field order.
			/// </summary>
			public List<KeyValuePair<int, char>> Factions { get; set; }

			/// <summary>
			/// Factions must exist before ClearValues runs, because ClearValues clears it.
			/// </summary>
			public RecordItemNPC_()
			{
				this.Factions = new List<KeyValuePair<int, char>>();
				this.ClearValues();
			}

			public override void ClearValues()
			{
				base.ClearValues();
				this.NpcFlags = 0U;
				this.HealthOffset = (this.MagickaOffset = (this.StaminaOffset = 0));
				this.CalcMinLevel = (this.CalcMaxLevel = (this.SpeedMultiplier = 0));
				this.Level = 0;
				this.CalculatedHealth = (this.CalculatedMagicka = (this.CalculatedStamina = 0));
				this.Height = (this.Weight = 0f);
				this.VoiceId = (this.RaceId = 0);
				this.Factions.Clear();
			}
		}

		/// <summary>
		/// DIAL values for DialogTopicEvent. The last DIAL instance also gives INFO records their
		/// parent topic.
		/// </summary>
		private class RecordItemDIAL : RecordItem
		{
			public int CategoryType { get; set; }

			public string SubType { get; set; }

			public int QuestId { get; set; }

			public TesIdString Text { get; set; }

			public int InfoCount { get; set; }

			public int KeywordId { get; set; }

			public RecordItemDIAL()
			{
				this.ClearValues();
			}

			public override void ClearValues()
			{
				base.ClearValues();
				this.InfoCount = (this.KeywordId = 0);
				this.QuestId = (this.CategoryType = 0);
				this.SubType = "";
				this.Text = TesIdString.Empty;
			}
		}

		/// <summary>
		/// INFO values for DialogInfoEvent and the queued response events. The response values
		/// (emotion, text, number, notes, edits) change per response within one INFO.
		/// </summary>
		private class RecordItemINFO : RecordItem
		{
			public int ParentTopicId { get; set; }

			public int PreviousInfoId { get; set; }

			public HashSet<int> TopicLinks { get; set; }

			public TesIdString PromptOverride { get; set; }

			public int SpeakerNpcId { get; set; }

			public int PlayerSexType { get; set; }

			public TesEspCondList Conditions { get; set; }

			public int ANAMSpeakerNpcId { get; set; }

			public int SharedInfoId { get; set; }

			public int EmotionType { get; set; }

			public int EmotionValue { get; set; }

			public TesIdString Text { get; set; }

			public int ResponseNum { get; set; }

			public string ScriptNotesText { get; set; }

			public string EditsText { get; set; }

			/// <summary>
			/// ClearValues runs before the collections exist, hence its null checks; the
			/// collections are created afterwards.
			/// </summary>
			public RecordItemINFO()
			{
				this.ClearValues();
				this.TopicLinks = new HashSet<int>();
				this.Conditions = new TesEspCondList();
			}

			public override void ClearValues()
			{
				base.ClearValues();
				this.ParentTopicId = (this.PreviousInfoId = 0);
				if (this.TopicLinks != null)
				{
					this.TopicLinks.Clear();
				}
				if (this.Conditions != null)
				{
					this.Conditions.Clear();
				}
				this.PromptOverride = TesIdString.Empty;
				this.Text = TesIdString.Empty;
				this.EmotionType = (this.EmotionValue = 0);
				this.SpeakerNpcId = (this.PlayerSexType = (this.ANAMSpeakerNpcId = 0));
				this.PlayerSexType = 0;
				this.ANAMSpeakerNpcId = 0;
				this.SharedInfoId = 0;
				this.ResponseNum = 0;
				this.EmotionType = (this.EmotionValue = 0);
				this.ScriptNotesText = (this.EditsText = "");
			}
		}

		/// <summary>
		/// The grid coordinates stay null until an XCLC field is read.
		/// </summary>
		private class RecordItemCELL : RecordItem
		{
			public int? CellGridX { get; set; }

			public int? CellGridY { get; set; }

			public RecordItemCELL()
			{
				this.ClearValues();
			}

			public override void ClearValues()
			{
				base.ClearValues();
				this.CellGridX = default(int?);
				this.CellGridY = default(int?);
			}
		}

		/// <summary>
		/// Values kept for one field. The generic slots are filled by the field branches in
		/// ReadFields and read back at record end.
		/// </summary>
		private class FieldItem
		{
			public long DataPosition { get; set; }

			public string Type { get; set; }

			/// <summary>
			/// Occurrences of this field type in the current record, starting at 1. ClearValues
			/// does not reset it.
			/// </summary>
			public int EmergedCount { get; set; }

			public int DataSize { get; set; }

			/// <summary>
			/// XXXX keeps the next field's size in UIntParam1; the DATA field of a placed reference
			/// keeps six floats.
			/// </summary>
			public uint UIntParam1 { get; set; }

			public uint UIntParam2 { get; set; }

			public string StrParam1 { get; set; }

			public string StrParam2 { get; set; }

			public float FloatParam1 { get; set; }

			public float FloatParam2 { get; set; }

			public float FloatParam3 { get; set; }

			public float FloatParam4 { get; set; }

			public float FloatParam5 { get; set; }

			public float FloatParam6 { get; set; }

			public FieldItem()
			{
				this.Type = "";
				this.ClearValues();
			}

			/// <summary>
			/// Type, DataPosition and EmergedCount are left as they are.
			/// </summary>
			public virtual void ClearValues()
			{
				this.DataSize = 0;
				this.UIntParam1 = (this.UIntParam2 = 0U);
				this.StrParam1 = (this.StrParam2 = "");
				this.FloatParam1 = (this.FloatParam2 = (this.FloatParam3 = 0f));
				this.FloatParam4 = (this.FloatParam5 = (this.FloatParam6 = 0f));
			}
		}

		/// <summary>
		/// Keeps the last record of each type, keyed by type name.
		/// </summary>
		private class RecordCounterClass
		{
			public void Clear()
			{
				this.m_dict.Clear();
			}

			/// <summary>
			/// Creates the subclass for NPC_, DIAL, INFO and CELL and the base class otherwise.
			/// Callers cast CurrentRecord on the type, so this mapping must match those casts.
			/// </summary>
			public RecordItem NewItem(string recType)
			{
				RecordItem recordItem = null;
				if (recType == "NPC_")
				{
					recordItem = new RecordItemNPC_();
				}
				else if (recType == "DIAL")
				{
					recordItem = new RecordItemDIAL();
				}
				else if (recType == "INFO")
				{
					recordItem = new RecordItemINFO();
				}
				else if (recType == "CELL")
				{
					recordItem = new RecordItemCELL();
				}
				else
				{
					recordItem = new RecordItem();
				}
				recordItem.Type = recType;
				return recordItem;
			}

			/// <summary>
			/// Reuses and clears an existing item of the type, or creates and stores one, then
			/// counts it. A new record therefore overwrites the values of the previous record of
			/// the same type.
			/// </summary>
			public RecordItem SetLastRecord(string recType)
			{
				RecordItem recordItem = null;
				if (this.m_dict.ContainsKey(recType))
				{
					recordItem = this.m_dict[recType];
					recordItem.ClearValues();
				}
				else
				{
					recordItem = this.NewItem(recType);
					recordItem.Type = recType;
					this.m_dict.Add(recType, recordItem);
				}
				recordItem.EmergedCount++;
				return recordItem;
			}

			public RecordItem Get(string recType)
			{
				if (this.m_dict.ContainsKey(recType))
				{
					return this.m_dict[recType];
				}
				return null;
			}

			/// <summary>
			/// Returns a new, unstored item when the type has not been seen, so casts and reads
			/// succeed and give default values.
			/// </summary>
			public RecordItem GetNonNull(string recType)
			{
				if (this.m_dict.ContainsKey(recType))
				{
					return this.m_dict[recType];
				}
				return this.NewItem(recType);
			}

			public void Remove(string recType)
			{
				if (this.m_dict.ContainsKey(recType))
				{
					this.m_dict.Remove(recType);
				}
			}

			/// <summary>
			/// True once any record of the type has been read since the last Clear.
			/// </summary>
			public bool IsEmerged(string recType)
			{
				return this.m_dict.ContainsKey(recType);
			}

			private Dictionary<string, RecordItem> m_dict = new Dictionary<string, RecordItem>();
		}

		/// <summary>
		/// Fields of the current record by type name. It follows the same pattern as
		/// RecordCounterClass, with a single FieldItem class.
		/// </summary>
		private class FieldCounterClass
		{
			public void Clear()
			{
				this.m_dict.Clear();
			}

			/// <summary>
			/// Returns the entry for the type, cleared if reused, with its occurrence count raised
			/// by one.
			/// </summary>
			public FieldItem SetLastField(string fldType)
			{
				FieldItem fieldItem = null;
				if (this.m_dict.ContainsKey(fldType))
				{
					fieldItem = this.m_dict[fldType];
					fieldItem.ClearValues();
				}
				else
				{
					fieldItem = new FieldItem();
					fieldItem.Type = fldType;
					this.m_dict.Add(fldType, fieldItem);
				}
				fieldItem.EmergedCount++;
				return fieldItem;
			}

			public FieldItem Get(string fldType)
			{
				if (this.m_dict.ContainsKey(fldType))
				{
					return this.m_dict[fldType];
				}
				return null;
			}

			/// <summary>
			/// Gives a blank FieldItem for an absent type, so end-of-record reads get 0.
			/// </summary>
			public FieldItem GetNonNull(string fldType)
			{
				if (this.m_dict.ContainsKey(fldType))
				{
					return this.m_dict[fldType];
				}
				return new FieldItem();
			}

			public void Remove(string fldType)
			{
				if (this.m_dict.ContainsKey(fldType))
				{
					this.m_dict.Remove(fldType);
				}
			}

			public bool IsEmerged(string fldType)
			{
				return this.m_dict.ContainsKey(fldType);
			}

			/// <summary>
			/// Returns 0 for a type not seen in this record.
			/// </summary>
			public int GetEmergedCount(string fldType)
			{
				return this.GetNonNull(fldType).EmergedCount;
			}

			private Dictionary<string, FieldItem> m_dict = new Dictionary<string, FieldItem>();
		}

		/// <summary>
		/// One deferred event call. The handler, with all its subscribers, is kept and invoked when
		/// the event fires, and PrepareArgsEvent fills the arguments first.
		/// </summary>
		private class EventQueueObject
		{
			/// <summary>
			/// Sender and arguments passed unchanged to PrepareArgsEvent and to the handler.
			/// </summary>
			private object m_sender;

			private EventArgs m_args;

			public EventQueueObject(TesEspStrReaderDialogResponseEventHandler handler, object sender, EventArgs args = null)
			{
				this.m_sender = sender;
				this.m_args = args;
				this.m_handler = handler;
			}

			/// <summary>
			/// Lets PrepareArgsEvent fill the arguments, then invokes the stored handler with them.
			/// </summary>
			public void Fire()
			{
				TesEspStrReader.ReaderEventQueuePrepareArgsHandler prepareArgsEvent = this.PrepareArgsEvent;
				if (prepareArgsEvent != null)
				{
					prepareArgsEvent(this.m_sender, this.m_args);
				}
				// DynamicInvoke calls the stored delegate through reflection. An exception from a
				// handler arrives wrapped in TargetInvocationException.
				this.m_handler.DynamicInvoke(new object[]
				{
					this.m_sender,
					this.m_args
				});
			}

			/// <summary>
			/// Set by ReadFields to copy the INFO record's values into the arguments at fire time.
			/// </summary>
			public ReaderEventQueuePrepareArgsHandler PrepareArgsEvent;

			private Delegate m_handler;
		}
		
		/// <summary>
		/// First-in, first-out queue of deferred events. ReadFields adds one per NAM1 and flushes
		/// at TRDT, at TRDA and at record end.
		/// </summary>
		private class ReaderEventQueue
		{
			private Queue<TesEspStrReader.EventQueueObject> m_queue;

			public ReaderEventQueue()
			{
				this.m_queue = new Queue<TesEspStrReader.EventQueueObject>();
			}

			public void Add(TesEspStrReader.EventQueueObject queueObject)
			{
				this.m_queue.Enqueue(queueObject);
			}

			/// <summary>
			/// Fires the events in the order they were added and empties the queue.
			/// </summary>
			public void Flush()
			{
				while (this.m_queue.Count > 0)
				{
					TesEspStrReader.EventQueueObject eventQueueObject = this.m_queue.Dequeue();
					eventQueueObject.Fire();
				}
			}
		}

		private delegate void ReaderEventQueuePrepareArgsHandler(object sender, EventArgs args);

		/// <summary>
		/// Parses one VMAD field and raises the owning reader's script, property and value events.
		/// It reads the script list and, when bytes remain, the fragment data in the layout for the
		/// VMAD version. A step returns false on a layout it does not handle, which stops the
		/// remaining steps. The caller seeks to the field end afterwards.
		/// </summary>
		private class VMADReader
		{
			/// <summary>
			/// The end is the VMAD field end, not the stream end, because the stream holds the
			/// whole record.
			/// </summary>
			private bool IsEof()
			{
				return this.m_reader.Position >= this.CurrentField.DataPosition + this.CurrentField.DataSize;
			}

			/// <summary>
			/// The header is version, object format and script count, followed by that many
			/// scripts. Each script's index is kept for the events.
			/// </summary>
			public void ReadVMAD(TesEspStrReader espReader, TesBinaryReader reader)
			{
				this.m_esp = espReader;
				this.m_reader = reader;
				this.CurrentRecord = this.m_esp.CurrentRecord;
				this.CurrentField = this.m_esp.CurrentField;
				this.m_lastScriptName = (this.m_lastPropName = "");
				this.m_version = reader.ReadInt16();
				this.m_objFormat = reader.ReadInt16();
				int scriptCount = reader.ReadUInt16();
				bool ok = true;
				for (int i = 0; ok && this.m_esp.ContinueRead && i < scriptCount; i++)
				{
					this.m_lastScriptNum = i;
					ok = this.ReadScript(true);
				}
				// Any remaining bytes are fragment data. Versions 0 to 5 use the older layout and
				// 6 the newer one; other versions leave them unread.
				if (ok && this.m_esp.ContinueRead && !this.IsEof())
				{
					if (this.m_version >= 0 && this.m_version <= 5)
					{
						ok = this.ReadFragmentsTES5();
						return;
					}
					if (this.m_version == 6)
					{
						ok = this.ReadFragmentsFO4();
					}
				}
			}

			/// <summary>
			/// Newer fragment layout. PERK has one script after 1 skipped byte; PACK, SCEN and INFO
			/// have one after 2. QUST has a fragment list whose entries are skipped, then aliases,
			/// each with its own scripts. Any other record type returns false.
			/// </summary>
			private bool ReadFragmentsFO4()
			{
				if (this.IsEof())
				{
					return true;
				}
				bool ok = true;
				if (this.CurrentRecord.Type == "PERK")
				{
					this.m_reader.SkipBytes(1L);
					ok = this.ReadScript(true);
				}
				else if (this.CurrentRecord.Type == "PACK" || this.CurrentRecord.Type == "SCEN" || this.CurrentRecord.Type == "INFO")
				{
					this.m_reader.SkipBytes(2L);
					ok = this.ReadScript(true);
				}
				else if (this.CurrentRecord.Type == "QUST")
				{
					this.m_reader.SkipBytes(1L);
					int fragmentCount = this.m_reader.ReadUInt16();
					// The quest's own script name. When it is empty, no script body is read.
					// ReadScript(false) keeps this name.
					this.m_lastScriptName = this.m_reader.ReadWString();
					if (this.m_lastScriptName.Length > 0)
					{
						ok = this.ReadScript(false);
					}
					if (!ok)
					{
						return false;
					}
					// Each fragment entry is 9 fixed bytes and two strings, all skipped.
					for (int i = 0; i < fragmentCount; i++)
					{
						if (!this.m_esp.ContinueRead)
						{
							break;
						}
						this.m_reader.SkipBytes(2L);
						this.m_reader.SkipBytes(2L);
						this.m_reader.SkipBytes(4L);
						this.m_reader.SkipBytes(1L);
						this.m_reader.ReadWString();
						this.m_reader.ReadWString();
					}
					// There is no alias block when the field ends after the fragments.
					if (this.IsEof())
					{
						return true;
					}
					int aliasCount = this.m_reader.ReadUInt16();
					for (int j = 0; j < aliasCount; j++)
					{
						if (!this.m_esp.ContinueRead)
						{
							break;
						}
						// The 12 fixed bytes before each alias's script count are skipped.
						this.m_reader.SkipBytes(2L);
						this.m_reader.SkipBytes(2L);
						this.m_reader.SkipBytes(2L);
						this.m_reader.SkipBytes(4L);
						this.m_reader.SkipBytes(2L);
						int aliasScriptCount = this.m_reader.ReadUInt16();
						for (int k = 0; k < aliasScriptCount; k++)
						{
							if (!this.m_esp.ContinueRead)
							{
								break;
							}
							ok = this.ReadScript(true);
							if (!ok)
							{
								return false;
							}
						}
					}
				}
				else
				{
					ok = false;
				}
				return ok;
			}

			/// <summary>
			/// Older fragment layout, handled only for QUST; other types return false. The script
			/// name is read and dropped, so no properties are read for it. Fragments and aliases
			/// then follow as in the newer layout.
			/// </summary>
			private bool ReadFragmentsTES5()
			{
				if (this.IsEof())
				{
					return true;
				}
				if (this.CurrentRecord.Type != "QUST")
				{
					return false;
				}
				this.m_reader.SkipBytes(1L);
				int fragmentCount = this.m_reader.ReadUInt16();
				this.m_reader.ReadWString();
				for (int i = 0; i < fragmentCount; i++)
				{
					if (!this.m_esp.ContinueRead)
					{
						break;
					}
					this.m_reader.SkipBytes(2L);
					this.m_reader.SkipBytes(2L);
					this.m_reader.SkipBytes(4L);
					this.m_reader.SkipBytes(1L);
					this.m_reader.ReadWString();
					this.m_reader.ReadWString();
				}
				if (this.IsEof())
				{
					return true;
				}
				int aliasCount = this.m_reader.ReadUInt16();
				for (int j = 0; j < aliasCount; j++)
				{
					if (!this.m_esp.ContinueRead)
					{
						break;
					}
					this.m_reader.SkipBytes(2L);
					this.m_reader.SkipBytes(2L);
					this.m_reader.SkipBytes(2L);
					this.m_reader.SkipBytes(4L);
					this.m_reader.SkipBytes(2L);
					int aliasScriptCount = this.m_reader.ReadUInt16();
					for (int k = 0; k < aliasScriptCount; k++)
					{
						if (!this.m_esp.ContinueRead)
						{
							break;
						}
						if (!this.ReadScript(true))
						{
							return false;
						}
					}
				}
				return true;
			}

			/// <summary>
			/// Reads one script: optional name, status byte, then its properties. isReadScriptName
			/// false keeps the name already in m_lastScriptName.
			/// </summary>
			private bool ReadScript(bool isReadScriptName = true)
			{
				bool ok = true;
				if (isReadScriptName)
				{
					this.m_lastScriptName = this.m_reader.ReadWString();
				}
				// The status byte is read in every version, but below version 4 it is reported as
				// 0.
				this.m_lastScriptStatus = this.m_reader.ReadByte();
				if (this.m_version < 4)
				{
					this.m_lastScriptStatus = 0;
				}
				// The sender of every VMAD event is this VMADReader.
				if (this.m_esp.ScriptNameEvent != null)
				{
					TesEspStrReaderScriptNameEventArgs tesEspStrReaderScriptNameEventArgs = new TesEspStrReaderScriptNameEventArgs(this.CurrentRecord.Formid, this.CurrentRecord.EDID, this.CurrentRecord.Type, this.CurrentField.Type, this.CurrentField.EmergedCount, this.m_lastScriptName, this.m_lastScriptStatus, this.m_lastScriptNum, this.m_esp.CodePage);
					this.m_esp.ScriptNameEvent(this, tesEspStrReaderScriptNameEventArgs);
					this.m_esp.ContinueRead = tesEspStrReaderScriptNameEventArgs.Continue;
				}
				// Property reading stops at the first property that fails or at a stop from a
				// handler. ok is returned so that callers stop too.
				int propertyCount = this.m_reader.ReadUInt16();
				for (int i = 0; i < propertyCount; i++)
				{
					if (!ok || !this.m_esp.ContinueRead)
					{
						break;
					}
					this.m_lastPropNum = i;
					ok = this.ReadProperty();
				}
				return ok;
			}

			/// <summary>
			/// A struct value: a 32-bit member count, then each member parsed as a property.
			/// m_lastPropNum takes the member index, so events inside the struct report that index.
			/// </summary>
			private bool ReadStruct()
			{
				bool ok = true;
				int memberCount = this.m_reader.ReadInt32();
				for (int i = 0; i < memberCount; i++)
				{
					if (!ok || !this.m_esp.ContinueRead)
					{
						break;
					}
					this.m_lastPropNum = i;
					ok = this.ReadProperty();
				}
				return ok;
			}

			/// <summary>
			/// An array of structs: a 32-bit count of structs, each read by ReadStruct.
			/// </summary>
			private bool ReadArrayStruct()
			{
				bool ok = true;
				int structCount = this.m_reader.ReadInt32();
				for (int i = 0; i < structCount; i++)
				{
					if (!ok || !this.m_esp.ContinueRead)
					{
						break;
					}
					this.m_lastPropNum = i;
					ok = this.ReadStruct();
				}
				return ok;
			}

			/// <summary>
			/// Reads one property: name, type byte and status byte, then its value or values. From
			/// version 5, types 11 to 15 are arrays of the values read for types 1 to 5, with a
			/// 32-bit count. Type 7 is a struct and 17 an array of structs, each reading its own
			/// counts. Type 0 reads nothing; 6 and unknown types return false.
			/// </summary>
			private bool ReadProperty()
			{
				bool ok = true;
				this.m_lastPropName = this.m_reader.ReadWString();
				int propType = this.m_reader.ReadByte();
				int propStatus = this.m_reader.ReadByte();
				// Below version 4 the status byte is still read, but it is reported as 1.
				if (this.m_version < 4)
				{
					propStatus = 1;
				}
				bool isArray = this.m_version >= 5 && propType >= 11 && propType <= 15;
				int elementCount = 0;
				if (isArray)
				{
					elementCount = this.m_reader.ReadInt32();
				}
				if (this.m_esp.PropNameEvent != null)
				{
					TesEspStrReaderPropNameEventArgs nameArgs = new TesEspStrReaderPropNameEventArgs(this.CurrentRecord.Formid, this.CurrentRecord.EDID, this.CurrentRecord.Type, this.CurrentField.Type, this.CurrentField.EmergedCount, this.m_lastScriptName, this.m_lastScriptStatus, this.m_lastScriptNum, this.m_lastPropName, this.m_lastPropNum, propType, propStatus, elementCount, this.m_esp.CodePage);
					this.m_esp.PropNameEvent(this, nameArgs);
					this.m_esp.ContinueRead = nameArgs.Continue;
				}
				// A count below 1 becomes 1, so scalar types run the loop once. An array keeps its
				// stored count, so an empty one reads no element.
				if (!isArray && elementCount < 1)
				{
					elementCount = 1;
				}
				for (int i = 0; i < elementCount; i++)
				{
					if (!ok || !this.m_esp.ContinueRead)
					{
						break;
					}
					switch (propType)
					{
					case 0:
						continue;
					// Object values take 8 bytes in either format: a 32-bit form id, a 16-bit
					// alias id and 2 unused bytes, in an order set by m_objFormat. Any other
					// format stops the parse.
					case 1:
					case 11:
					{
						uint formId = 0U;
						ushort aliasId = 0;
						if (this.m_objFormat == 1)
						{
							formId = this.m_reader.ReadUInt32();
							aliasId = this.m_reader.ReadUInt16();
							this.m_reader.SkipBytes(2L);
						}
						else if (this.m_objFormat == 2)
						{
							this.m_reader.SkipBytes(2L);
							aliasId = this.m_reader.ReadUInt16();
							formId = this.m_reader.ReadUInt32();
						}
						else
						{
							ok = false;
						}
						if (ok && this.m_esp.PropValueEvent != null)
						{
							TesEspStrReaderPropValueEventArgs valueArgs = new TesEspStrReaderPropValueEventArgs(this.CurrentRecord.Formid, this.CurrentRecord.EDID, this.CurrentRecord.Type, this.CurrentField.Type, this.CurrentField.EmergedCount, this.m_lastScriptName, this.m_lastScriptStatus, this.m_lastScriptNum, this.m_lastPropName, this.m_lastPropNum, propType, propStatus, elementCount, i, formId, aliasId, this.m_esp.CodePage);
							this.m_esp.PropValueEvent(this, valueArgs);
							this.m_esp.ContinueRead = valueArgs.Continue;
						}
						break;
					}
					case 2:
					case 12:
					{
						// String values switch encoding statistics on for the read. The same
						// TesIdString then goes to PropValueEvent and to AddPropStringEvent.
						this.m_reader.TesEnc.StatEnabled = true;
						TesIdString stringValue = new TesIdString(this.m_reader.TesEnc, this.m_reader.ReadWString(), -1);
						this.m_reader.TesEnc.StatEnabled = false;
						if (this.m_esp.PropValueEvent != null)
						{
							TesEspStrReaderPropValueEventArgs valueArgs = new TesEspStrReaderPropValueEventArgs(this.CurrentRecord.Formid, this.CurrentRecord.EDID, this.CurrentRecord.Type, this.CurrentField.Type, this.CurrentField.EmergedCount, this.m_lastScriptName, this.m_lastScriptStatus, this.m_lastScriptNum, this.m_lastPropName, this.m_lastPropNum, propType, propStatus, elementCount, i, stringValue, this.m_esp.CodePage);
							this.m_esp.PropValueEvent(this, valueArgs);
							this.m_esp.ContinueRead = valueArgs.Continue;
						}
						if (this.m_esp.AddPropStringEvent != null)
						{
							TesEspStrReaderAddPropStrEventArgs propStrArgs = new TesEspStrReaderAddPropStrEventArgs(this.CurrentRecord.Formid, this.CurrentRecord.EDID, this.CurrentRecord.Type, this.CurrentField.Type, this.CurrentField.EmergedCount, this.m_lastScriptName, this.m_lastScriptStatus, this.m_lastScriptNum, this.m_lastPropName, this.m_lastPropNum, i, stringValue, this.m_esp.CodePage);
							this.m_esp.AddPropStringEvent(this, propStrArgs);
							this.m_esp.ContinueRead = propStrArgs.Continue;
						}
						break;
					}
					case 3:
					case 13:
					{
						int intValue = this.m_reader.ReadInt32();
						if (this.m_esp.PropValueEvent != null)
						{
							TesEspStrReaderPropValueEventArgs valueArgs = new TesEspStrReaderPropValueEventArgs(this.CurrentRecord.Formid, this.CurrentRecord.EDID, this.CurrentRecord.Type, this.CurrentField.Type, this.CurrentField.EmergedCount, this.m_lastScriptName, this.m_lastScriptStatus, this.m_lastScriptNum, this.m_lastPropName, this.m_lastPropNum, propType, propStatus, elementCount, i, intValue, this.m_esp.CodePage);
							this.m_esp.PropValueEvent(this, valueArgs);
							this.m_esp.ContinueRead = valueArgs.Continue;
						}
						break;
					}
					case 4:
					case 14:
					{
						float floatValue = this.m_reader.ReadSingle();
						if (this.m_esp.PropValueEvent != null)
						{
							TesEspStrReaderPropValueEventArgs valueArgs = new TesEspStrReaderPropValueEventArgs(this.CurrentRecord.Formid, this.CurrentRecord.EDID, this.CurrentRecord.Type, this.CurrentField.Type, this.CurrentField.EmergedCount, this.m_lastScriptName, this.m_lastScriptStatus, this.m_lastScriptNum, this.m_lastPropName, this.m_lastPropNum, propType, propStatus, elementCount, i, floatValue, this.m_esp.CodePage);
							this.m_esp.PropValueEvent(this, valueArgs);
							this.m_esp.ContinueRead = valueArgs.Continue;
						}
						break;
					}
					case 5:
					case 15:
					{
						// Any non-zero byte is reported as true.
						byte boolByte = this.m_reader.ReadByte();
						if (this.m_esp.PropValueEvent != null)
						{
							TesEspStrReaderPropValueEventArgs valueArgs = new TesEspStrReaderPropValueEventArgs(this.CurrentRecord.Formid, this.CurrentRecord.EDID, this.CurrentRecord.Type, this.CurrentField.Type, this.CurrentField.EmergedCount, this.m_lastScriptName, this.m_lastScriptStatus, this.m_lastScriptNum, this.m_lastPropName, this.m_lastPropNum, propType, propStatus, elementCount, i, boolByte != 0, this.m_esp.CodePage);
							this.m_esp.PropValueEvent(this, valueArgs);
							this.m_esp.ContinueRead = valueArgs.Continue;
						}
						break;
					}
					case 6:
						ok = false;
						break;
					// A struct reads its own members. The outer loop runs once, because type 7 is
					// not an array type.
					case 7:
						ok = this.ReadStruct();
						break;
					case 17:
						ok = this.ReadArrayStruct();
						break;
					default:
						ok = false;
						break;
					}
				}
				return ok;
			}

			/// <summary>
			/// VMAD version. It decides the status handling, array support and fragment layout.
			/// </summary>
			private int m_version;

			/// <summary>
			/// 1 or 2, choosing the order of form id and alias id in object values. Any other value
			/// makes object values fail.
			/// </summary>
			private int m_objFormat;

			private TesEspStrReader m_esp;

			private TesBinaryReader m_reader;

			private TesEspStrReader.RecordItem CurrentRecord;

			private TesEspStrReader.FieldItem CurrentField;

			/// <summary>
			/// Context of the current script and property, passed into every event.
			/// </summary>
			private string m_lastScriptName;

			private string m_lastPropName;

			private int m_lastScriptNum;

			private int m_lastPropNum;

			private int m_lastScriptStatus;
		}

		/// <summary>
		/// Indexed by the sex type worked out in ReadINFO_CTDA, which is 1 or 2; index 0 is not
		/// used there.
		/// </summary>
		private static readonly string[] PlayerSexNames = new string[]
		{
			"",
			"Male",
			"Female"
		};

		/// <summary>
		/// Condition functions that ReadINFO_CTDA turns into items, each with its name and a flag
		/// for how its parameters are built. Functions missing here, other than the two sex checks,
		/// produce no item.
		/// </summary>
		private static readonly Dictionary<TesEsp_CTDA_FuncIndexes, TesEspStrReader.CondFuncItem> CondFuncMap = new Dictionary<TesEsp_CTDA_FuncIndexes, TesEspStrReader.CondFuncItem>
		{
			{
				TesEsp_CTDA_FuncIndexes.CanHaveFlames,
				new TesEspStrReader.CondFuncItem("CanHaveFlames", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.CanPayCrimeGold,
				new TesEspStrReader.CondFuncItem("CanPayCrimeGold", TesEspStrReader.CondFuncType.Type2)
			},
			{
				TesEsp_CTDA_FuncIndexes.DoesNotExist,
				new TesEspStrReader.CondFuncItem("DoesNotExist", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetActivationHeight,
				new TesEspStrReader.CondFuncItem("GetActivationHeight", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetActorCrimePlayerEnemy,
				new TesEspStrReader.CondFuncItem("GetActorCrimePlayerEnemy", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetAmountSoldStolen,
				new TesEspStrReader.CondFuncItem("GetAmountSoldStolen", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetArrestedState,
				new TesEspStrReader.CondFuncItem("GetArrestedState", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetArrestingActor,
				new TesEspStrReader.CondFuncItem("GetArrestingActor", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetAttackState,
				new TesEspStrReader.CondFuncItem("GetAttackState", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetBribeAmount,
				new TesEspStrReader.CondFuncItem("GetBribeAmount", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetBribeSuccess,
				new TesEspStrReader.CondFuncItem("GetBribeSuccess", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetBroadcastState,
				new TesEspStrReader.CondFuncItem("GetBroadcastState", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetCombatGroupMemberCount,
				new TesEspStrReader.CondFuncItem("GetCombatGroupMemberCount", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetCombatState,
				new TesEspStrReader.CondFuncItem("GetCombatState", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetCombatTargetHasKeyword,
				new TesEspStrReader.CondFuncItem("GetCombatTargetHasKeyword", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetConcussed,
				new TesEspStrReader.CondFuncItem("GetConcussed", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetCrimeGold,
				new TesEspStrReader.CondFuncItem("GetCrimeGold", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetCrimeGoldViolent,
				new TesEspStrReader.CondFuncItem("GetCrimeGoldViolent", TesEspStrReader.CondFuncType.Type4)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetCurrentShoutVariation,
				new TesEspStrReader.CondFuncItem("GetCurrentShoutVariation", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetCurrentWeatherPercent,
				new TesEspStrReader.CondFuncItem("GetCurrentWeatherPercent", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetDayOfWeek,
				new TesEspStrReader.CondFuncItem("GetDayOfWeek", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetDaysInJail,
				new TesEspStrReader.CondFuncItem("GetDaysInJail", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetDestructionStage,
				new TesEspStrReader.CondFuncItem("GetDestructionStage", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetDialogueEmotionValue,
				new TesEspStrReader.CondFuncItem("GetDialogueEmotionValue", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetDisease,
				new TesEspStrReader.CondFuncItem("GetDisease", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetDistance,
				new TesEspStrReader.CondFuncItem("GetDistance", TesEspStrReader.CondFuncType.Type4)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetEquipped,
				new TesEspStrReader.CondFuncItem("GetEquipped", TesEspStrReader.CondFuncType.Type4)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetEquippedShout,
				new TesEspStrReader.CondFuncItem("GetEquippedShout", TesEspStrReader.CondFuncType.Type4)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetFactionRank,
				new TesEspStrReader.CondFuncItem("GetFactionRank", TesEspStrReader.CondFuncType.Type4)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetFactionRelation,
				new TesEspStrReader.CondFuncItem("GetFactionRelation", TesEspStrReader.CondFuncType.Type4)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetFlyingState,
				new TesEspStrReader.CondFuncItem("GetFlyingState", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetGiftGivenValue,
				new TesEspStrReader.CondFuncItem("GetGiftGivenValue", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetGlobalValue,
				new TesEspStrReader.CondFuncItem("GetGlobalValue", TesEspStrReader.CondFuncType.Type4)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetGold,
				new TesEspStrReader.CondFuncItem("GetGold", TesEspStrReader.CondFuncType.Type4)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetGroupMemberCount,
				new TesEspStrReader.CondFuncItem("GetGroupMemberCount", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetGroupTargetCount,
				new TesEspStrReader.CondFuncItem("GetGroupTargetCount", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetHasNote,
				new TesEspStrReader.CondFuncItem("GetHasNote", TesEspStrReader.CondFuncType.Type2)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetHealthPercentage,
				new TesEspStrReader.CondFuncItem("GetHealthPercentage", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetHighestRelationshipRank,
				new TesEspStrReader.CondFuncItem("GetHighestRelationshipRank", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetIgnoreCrime,
				new TesEspStrReader.CondFuncItem("GetIgnoreCrime", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetIgnoreFriendlyHits,
				new TesEspStrReader.CondFuncItem("GetIgnoreFriendlyHits", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetInCell,
				new TesEspStrReader.CondFuncItem("GetInCell", TesEspStrReader.CondFuncType.Type2)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetInCurrentLoc,
				new TesEspStrReader.CondFuncItem("GetInCurrentLoc", TesEspStrReader.CondFuncType.Type2)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetInCurrentLocFormList,
				new TesEspStrReader.CondFuncItem("GetInCurrentLocFormList", TesEspStrReader.CondFuncType.Type2)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetInFaction,
				new TesEspStrReader.CondFuncItem("GetInFaction", TesEspStrReader.CondFuncType.Type2)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetInWorldspace,
				new TesEspStrReader.CondFuncItem("GetInWorldspace", TesEspStrReader.CondFuncType.Type2)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetInfamy,
				new TesEspStrReader.CondFuncItem("GetInfamy", TesEspStrReader.CondFuncType.Type4)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetInfamyNonViolent,
				new TesEspStrReader.CondFuncItem("GetInfamyNonViolent", TesEspStrReader.CondFuncType.Type4)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetInfamyViolent,
				new TesEspStrReader.CondFuncItem("GetInfamyViolent", TesEspStrReader.CondFuncType.Type4)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetIntimidateSuccess,
				new TesEspStrReader.CondFuncItem("GetIntimidateSuccess", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetIsAlerted,
				new TesEspStrReader.CondFuncItem("GetIsAlerted", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetIsClass,
				new TesEspStrReader.CondFuncItem("GetIsClass", TesEspStrReader.CondFuncType.Type2)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetIsCrashLandRequest,
				new TesEspStrReader.CondFuncItem("GetIsCrashLandRequest", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetIsCrimeFaction,
				new TesEspStrReader.CondFuncItem("GetIsCrimeFaction", TesEspStrReader.CondFuncType.Type2)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetIsCurrentWeather,
				new TesEspStrReader.CondFuncItem("GetIsCurrentWeather", TesEspStrReader.CondFuncType.Type2)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetIsEditorLocation,
				new TesEspStrReader.CondFuncItem("GetIsEditorLocation", TesEspStrReader.CondFuncType.Type2)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetIsFlying,
				new TesEspStrReader.CondFuncItem("GetIsFlying", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetIsGhost,
				new TesEspStrReader.CondFuncItem("GetIsGhost", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetIsHastyLandRequest,
				new TesEspStrReader.CondFuncItem("GetIsHastyLandRequest", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetIsID,
				new TesEspStrReader.CondFuncItem("GetIsID", TesEspStrReader.CondFuncType.Type4)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetIsInjured,
				new TesEspStrReader.CondFuncItem("GetIsInjured", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetIsPlayableRace,
				new TesEspStrReader.CondFuncItem("GetIsPlayableRace", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetIsRace,
				new TesEspStrReader.CondFuncItem("GetIsRace", TesEspStrReader.CondFuncType.Type2)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetIsVoiceType,
				new TesEspStrReader.CondFuncItem("GetIsVoiceType", TesEspStrReader.CondFuncType.Type2)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetItemCount,
				new TesEspStrReader.CondFuncItem("GetItemCount", TesEspStrReader.CondFuncType.Type4)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetItemHealthPercent,
				new TesEspStrReader.CondFuncItem("GetItemHealthPercent", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetKeywordItemCount,
				new TesEspStrReader.CondFuncItem("GetKeywordItemCount", TesEspStrReader.CondFuncType.Type4)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetLevel,
				new TesEspStrReader.CondFuncItem("GetLevel", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetLightLevel,
				new TesEspStrReader.CondFuncItem("GetLightLevel", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetLocationCleared,
				new TesEspStrReader.CondFuncItem("GetLocationCleared", TesEspStrReader.CondFuncType.Type2)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetLocked,
				new TesEspStrReader.CondFuncItem("GetLocked", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetLowestRelationshipRank,
				new TesEspStrReader.CondFuncItem("GetLowestRelationshipRank", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetMovementDirection,
				new TesEspStrReader.CondFuncItem("GetMovementDirection", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetMovementSpeed,
				new TesEspStrReader.CondFuncItem("GetMovementSpeed", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetNoBleedoutRecovery,
				new TesEspStrReader.CondFuncItem("GetNoBleedoutRecovery", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetNoRumors,
				new TesEspStrReader.CondFuncItem("GetNoRumors", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetOffersServicesNow,
				new TesEspStrReader.CondFuncItem("GetOffersServicesNow", TesEspStrReader.CondFuncType.Type4)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetPCEnemyofFaction,
				new TesEspStrReader.CondFuncItem("GetPCEnemyofFaction", TesEspStrReader.CondFuncType.Type2)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetPCExpelled,
				new TesEspStrReader.CondFuncItem("GetPCExpelled", TesEspStrReader.CondFuncType.Type2)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetPCFactionAttack,
				new TesEspStrReader.CondFuncItem("GetPCFactionAttack", TesEspStrReader.CondFuncType.Type2)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetPCFactionMurder,
				new TesEspStrReader.CondFuncItem("GetPCFactionMurder", TesEspStrReader.CondFuncType.Type2)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetPCInFaction,
				new TesEspStrReader.CondFuncItem("GetPCInFaction", TesEspStrReader.CondFuncType.Type2)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetPCIsClass,
				new TesEspStrReader.CondFuncItem("GetPCIsClass", TesEspStrReader.CondFuncType.Type2)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetPCIsRace,
				new TesEspStrReader.CondFuncItem("GetPCIsRace", TesEspStrReader.CondFuncType.Type2)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetPCSleepHours,
				new TesEspStrReader.CondFuncItem("GetPCSleepHours", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetPathingCurrentSpeed,
				new TesEspStrReader.CondFuncItem("GetPathingCurrentSpeed", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetPathingTargetSpeed,
				new TesEspStrReader.CondFuncItem("GetPathingTargetSpeed", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetPersuasionNumber,
				new TesEspStrReader.CondFuncItem("GetPersuasionNumber", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetPlayerTeammate,
				new TesEspStrReader.CondFuncItem("GetPlayerTeammate", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetPlayerTeammateCount,
				new TesEspStrReader.CondFuncItem("GetPlayerTeammateCount", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetQuestCompleted,
				new TesEspStrReader.CondFuncItem("GetQuestCompleted", TesEspStrReader.CondFuncType.Type2)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetQuestRunning,
				new TesEspStrReader.CondFuncItem("GetQuestRunning", TesEspStrReader.CondFuncType.Type2)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetRandomPercent,
				new TesEspStrReader.CondFuncItem("GetRandomPercent", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetRealHoursPassed,
				new TesEspStrReader.CondFuncItem("GetRealHoursPassed", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetReceivedGiftValue,
				new TesEspStrReader.CondFuncItem("GetReceivedGiftValue", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetRelationshipRank,
				new TesEspStrReader.CondFuncItem("GetRelationshipRank", TesEspStrReader.CondFuncType.Type4)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetRestrained,
				new TesEspStrReader.CondFuncItem("GetRestrained", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetShouldHelp,
				new TesEspStrReader.CondFuncItem("GetShouldHelp", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetSitting,
				new TesEspStrReader.CondFuncItem("GetSitting", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetSpellUsageNum,
				new TesEspStrReader.CondFuncItem("GetSpellUsageNum", TesEspStrReader.CondFuncType.Type4)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetStage,
				new TesEspStrReader.CondFuncItem("GetStage", TesEspStrReader.CondFuncType.Type4)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetStaminaPercentage,
				new TesEspStrReader.CondFuncItem("GetStaminaPercentage", TesEspStrReader.CondFuncType.Type4)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetStolenItemValue,
				new TesEspStrReader.CondFuncItem("GetStolenItemValue", TesEspStrReader.CondFuncType.Type4)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetStolenItemValueNoCrime,
				new TesEspStrReader.CondFuncItem("GetStolenItemValueNoCrime", TesEspStrReader.CondFuncType.Type4)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetThreatRatio,
				new TesEspStrReader.CondFuncItem("GetThreatRatio", TesEspStrReader.CondFuncType.Type4)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetTimeDead,
				new TesEspStrReader.CondFuncItem("GetTimeDead", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetTotalPersuasionNumber,
				new TesEspStrReader.CondFuncItem("GetTotalPersuasionNumber", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetUnconscious,
				new TesEspStrReader.CondFuncItem("GetUnconscious", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetVATSMode,
				new TesEspStrReader.CondFuncItem("GetVATSMode", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetWantBlocking,
				new TesEspStrReader.CondFuncItem("GetWantBlocking", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetWindSpeed,
				new TesEspStrReader.CondFuncItem("GetWindSpeed", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.HasAssociationTypeAny,
				new TesEspStrReader.CondFuncItem("HasAssociationTypeAny", TesEspStrReader.CondFuncType.Type2)
			},
			{
				TesEsp_CTDA_FuncIndexes.HasBeenEaten,
				new TesEspStrReader.CondFuncItem("HasBeenEaten", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.HasFamilyRelationship,
				new TesEspStrReader.CondFuncItem("HasFamilyRelationship", TesEspStrReader.CondFuncType.Type2)
			},
			{
				TesEsp_CTDA_FuncIndexes.HasFamilyRelationshipAny,
				new TesEspStrReader.CondFuncItem("HasFamilyRelationshipAny", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.HasFlames,
				new TesEspStrReader.CondFuncItem("HasFlames", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.HasLinkedRef,
				new TesEspStrReader.CondFuncItem("HasLinkedRef", TesEspStrReader.CondFuncType.Type2)
			},
			{
				TesEsp_CTDA_FuncIndexes.HasParentRelationship,
				new TesEspStrReader.CondFuncItem("HasParentRelationship", TesEspStrReader.CondFuncType.Type2)
			},
			{
				TesEsp_CTDA_FuncIndexes.HasPerk,
				new TesEspStrReader.CondFuncItem("HasPerk", TesEspStrReader.CondFuncType.Type2)
			},
			{
				TesEsp_CTDA_FuncIndexes.HasShout,
				new TesEspStrReader.CondFuncItem("HasShout", TesEspStrReader.CondFuncType.Type2)
			},
			{
				TesEsp_CTDA_FuncIndexes.HasSpell,
				new TesEspStrReader.CondFuncItem("HasSpell", TesEspStrReader.CondFuncType.Type2)
			},
			{
				TesEsp_CTDA_FuncIndexes.HasTwoHandedWeaponEquipped,
				new TesEspStrReader.CondFuncItem("HasTwoHandedWeaponEquipped", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsActor,
				new TesEspStrReader.CondFuncItem("IsActor", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsActorUsingATorch,
				new TesEspStrReader.CondFuncItem("IsActorUsingATorch", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsAllowedToFly,
				new TesEspStrReader.CondFuncItem("IsAllowedToFly", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsAttackType,
				new TesEspStrReader.CondFuncItem("IsAttackType", TesEspStrReader.CondFuncType.Type2)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsAttacking,
				new TesEspStrReader.CondFuncItem("IsAttacking", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsBeingRidden,
				new TesEspStrReader.CondFuncItem("IsBeingRidden", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsBleedingOut,
				new TesEspStrReader.CondFuncItem("IsBleedingOut", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsBlocking,
				new TesEspStrReader.CondFuncItem("IsBlocking", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsBribedbyPlayer,
				new TesEspStrReader.CondFuncItem("IsBribedbyPlayer", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsCarryable,
				new TesEspStrReader.CondFuncItem("IsCarryable", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsCasting,
				new TesEspStrReader.CondFuncItem("IsCasting", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsChild,
				new TesEspStrReader.CondFuncItem("IsChild", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsCloudy,
				new TesEspStrReader.CondFuncItem("IsCloudy", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsCombatTarget,
				new TesEspStrReader.CondFuncItem("IsCombatTarget", TesEspStrReader.CondFuncType.Type2)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsCommandedActor,
				new TesEspStrReader.CondFuncItem("IsCommandedActor", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsDualCasting,
				new TesEspStrReader.CondFuncItem("IsDualCasting", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsEnteringInteractionQuick,
				new TesEspStrReader.CondFuncItem("IsEnteringInteractionQuick", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsEssential,
				new TesEspStrReader.CondFuncItem("IsEssential", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsExitingInstant,
				new TesEspStrReader.CondFuncItem("IsExitingInstant", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsExitingInteractionQuick,
				new TesEspStrReader.CondFuncItem("IsExitingInteractionQuick", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsFacingUp,
				new TesEspStrReader.CondFuncItem("IsFacingUp", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsFleeing,
				new TesEspStrReader.CondFuncItem("IsFleeing", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsGoreDisabled,
				new TesEspStrReader.CondFuncItem("IsGoreDisabled", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsGreetingPlayer,
				new TesEspStrReader.CondFuncItem("IsGreetingPlayer", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsGuard,
				new TesEspStrReader.CondFuncItem("IsGuard", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsHorseStolen,
				new TesEspStrReader.CondFuncItem("IsHorseStolen", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsHostileToActor,
				new TesEspStrReader.CondFuncItem("IsHostileToActor", TesEspStrReader.CondFuncType.Type2)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsIdlePlaying,
				new TesEspStrReader.CondFuncItem("IsIdlePlaying", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsIgnoringCombat,
				new TesEspStrReader.CondFuncItem("IsIgnoringCombat", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsInCombat,
				new TesEspStrReader.CondFuncItem("IsInCombat", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsInDangerousWater,
				new TesEspStrReader.CondFuncItem("IsInDangerousWater", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsInDialogueWithPlayer,
				new TesEspStrReader.CondFuncItem("IsInDialogueWithPlayer", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsInFavorState,
				new TesEspStrReader.CondFuncItem("IsInFavorState", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsInFriendStatewithPlayer,
				new TesEspStrReader.CondFuncItem("IsInFriendStatewithPlayer", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsInInterior,
				new TesEspStrReader.CondFuncItem("IsInInterior", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsInList,
				new TesEspStrReader.CondFuncItem("IsInList", TesEspStrReader.CondFuncType.Type2)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsInMyOwnedCell,
				new TesEspStrReader.CondFuncItem("IsInMyOwnedCell", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsInScene,
				new TesEspStrReader.CondFuncItem("IsInScene", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsIntimidatedbyPlayer,
				new TesEspStrReader.CondFuncItem("IsIntimidatedbyPlayer", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsKiller,
				new TesEspStrReader.CondFuncItem("IsKiller", TesEspStrReader.CondFuncType.Type2)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsLastHostileActor,
				new TesEspStrReader.CondFuncItem("IsLastHostileActor", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsLeftUp,
				new TesEspStrReader.CondFuncItem("IsLeftUp", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsLocationLoaded,
				new TesEspStrReader.CondFuncItem("IsLocationLoaded", TesEspStrReader.CondFuncType.Type2)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsPC1stPerson,
				new TesEspStrReader.CondFuncItem("IsPC1stPerson", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsPCAMurderer,
				new TesEspStrReader.CondFuncItem("IsPCAMurderer", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsPCSleeping,
				new TesEspStrReader.CondFuncItem("IsPCSleeping", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsPS3,
				new TesEspStrReader.CondFuncItem("IsPS3", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsPathing,
				new TesEspStrReader.CondFuncItem("IsPathing", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsPlayerMovingIntoNewSpace,
				new TesEspStrReader.CondFuncItem("IsPlayerMovingIntoNewSpace", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsPlayersLastRiddenHorse,
				new TesEspStrReader.CondFuncItem("IsPlayersLastRiddenHorse", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsPleasant,
				new TesEspStrReader.CondFuncItem("IsPleasant", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsPoison,
				new TesEspStrReader.CondFuncItem("IsPoison", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsPowerAttacking,
				new TesEspStrReader.CondFuncItem("IsPowerAttacking", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsProtected,
				new TesEspStrReader.CondFuncItem("IsProtected", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsRaining,
				new TesEspStrReader.CondFuncItem("IsRaining", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsRecoiling,
				new TesEspStrReader.CondFuncItem("IsRecoiling", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsRidingHorse,
				new TesEspStrReader.CondFuncItem("IsRidingHorse", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsRotating,
				new TesEspStrReader.CondFuncItem("IsRotating", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsRunning,
				new TesEspStrReader.CondFuncItem("IsRunning", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsShieldOut,
				new TesEspStrReader.CondFuncItem("IsShieldOut", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsSneaking,
				new TesEspStrReader.CondFuncItem("IsSneaking", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsSnowing,
				new TesEspStrReader.CondFuncItem("IsSnowing", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsSprinting,
				new TesEspStrReader.CondFuncItem("IsSprinting", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsStaggered,
				new TesEspStrReader.CondFuncItem("IsStaggered", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsSwimming,
				new TesEspStrReader.CondFuncItem("IsSwimming", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsTalking,
				new TesEspStrReader.CondFuncItem("IsTalking", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsTalkingActivatorActor,
				new TesEspStrReader.CondFuncItem("IsTalkingActivatorActor", TesEspStrReader.CondFuncType.Type2)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsTorchOut,
				new TesEspStrReader.CondFuncItem("IsTorchOut", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsTrespassing,
				new TesEspStrReader.CondFuncItem("IsTrespassing", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsUndead,
				new TesEspStrReader.CondFuncItem("IsUndead", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsUnique,
				new TesEspStrReader.CondFuncItem("IsUnique", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsWaiting,
				new TesEspStrReader.CondFuncItem("IsWaiting", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsWarningAbout,
				new TesEspStrReader.CondFuncItem("IsWarningAbout", TesEspStrReader.CondFuncType.Type2)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsWeaponInList,
				new TesEspStrReader.CondFuncItem("IsWeaponInList", TesEspStrReader.CondFuncType.Type2)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsWeaponMagicOut,
				new TesEspStrReader.CondFuncItem("IsWeaponMagicOut", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsWeaponOut,
				new TesEspStrReader.CondFuncItem("IsWeaponOut", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsWin32,
				new TesEspStrReader.CondFuncItem("IsWin32", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsXBox,
				new TesEspStrReader.CondFuncItem("IsXBox", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.LocationHasKeyword,
				new TesEspStrReader.CondFuncItem("LocationHasKeyword", TesEspStrReader.CondFuncType.Type2)
			},
			{
				TesEsp_CTDA_FuncIndexes.SameFaction,
				new TesEspStrReader.CondFuncItem("SameFaction", TesEspStrReader.CondFuncType.Type2)
			},
			{
				TesEsp_CTDA_FuncIndexes.SameFactionAsPC,
				new TesEspStrReader.CondFuncItem("SameFactionAsPC", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.SameRace,
				new TesEspStrReader.CondFuncItem("SameRace", TesEspStrReader.CondFuncType.Type2)
			},
			{
				TesEsp_CTDA_FuncIndexes.SameRaceAsPC,
				new TesEspStrReader.CondFuncItem("SameRaceAsPC", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.SameSex,
				new TesEspStrReader.CondFuncItem("SameSex", TesEspStrReader.CondFuncType.Type2)
			},
			{
				TesEsp_CTDA_FuncIndexes.SameSexAsPC,
				new TesEspStrReader.CondFuncItem("SameSexAsPC", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.ShouldAttackKill,
				new TesEspStrReader.CondFuncItem("ShouldAttackKill", TesEspStrReader.CondFuncType.Type4)
			},
			{
				TesEsp_CTDA_FuncIndexes.SpellHasCastingPerk,
				new TesEspStrReader.CondFuncItem("SpellHasCastingPerk", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.WornApparelHasKeywordCount,
				new TesEspStrReader.CondFuncItem("WornApparelHasKeywordCount", TesEspStrReader.CondFuncType.Type4)
			},
			{
				TesEsp_CTDA_FuncIndexes.WornHasKeyword,
				new TesEspStrReader.CondFuncItem("WornHasKeyword", TesEspStrReader.CondFuncType.Type2)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetCauseofDeath,
				new TesEspStrReader.CondFuncItem("GetCauseofDeath", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetDialogueEmotion,
				new TesEspStrReader.CondFuncItem("GetDialogueEmotion", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetIsAlignment,
				new TesEspStrReader.CondFuncItem("GetIsAlignment", TesEspStrReader.CondFuncType.Type4)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetIsCreatureType,
				new TesEspStrReader.CondFuncItem("GetIsCreatureType", TesEspStrReader.CondFuncType.Type1)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetLinkedRef,
				new TesEspStrReader.CondFuncItem("GetLinkedRef", TesEspStrReader.CondFuncType.Type4)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetTrespassWarningLevel,
				new TesEspStrReader.CondFuncItem("GetTrespassWarningLevel", TesEspStrReader.CondFuncType.Type4)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetWalkSpeed,
				new TesEspStrReader.CondFuncItem("GetWalkSpeed", TesEspStrReader.CondFuncType.Type4)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsKillerObject,
				new TesEspStrReader.CondFuncItem("IsKillerObject", TesEspStrReader.CondFuncType.Type2)
			},
			{
				TesEsp_CTDA_FuncIndexes.IsTimePassing,
				new TesEspStrReader.CondFuncItem("IsTimePassing", TesEspStrReader.CondFuncType.Type3)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetDeadCount,
				new TesEspStrReader.CondFuncItem("GetDeadCount", TesEspStrReader.CondFuncType.Type4)
			},
			{
				TesEsp_CTDA_FuncIndexes.GetVMQuestVariable,
				new TesEspStrReader.CondFuncItem("GetVMQuestVariable", TesEspStrReader.CondFuncType.Type5CIS2)
			}
		};

		/// <summary>
		/// Map entry: the name written into the condition item and its parameter-layout flag, which
		/// ReadINFO_CTDA can rewrite.
		/// </summary>
		private class CondFuncItem
		{
			public CondFuncItem(string name, TesEspStrReader.CondFuncType type)
			{
				this.Name = name;
				this.Type = type;
			}

			public string Name;

			public TesEspStrReader.CondFuncType Type;
		}

		/// <summary>
		/// Parameter layouts for CondFuncMap. Type1 and Type2 are folded into Type3 and Type4 when
		/// first looked up; Type5CIS2 also needs a following CIS2 field.
		/// </summary>
		[Flags]
		private enum CondFuncType
		{
			Type1 = 1,
			Type2 = 2,
			Type3 = 4,
			Type4 = 8,
			Type5CIS2 = 16
		}
	}
}
