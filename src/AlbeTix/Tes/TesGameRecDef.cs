/*
 * Loads per-game record definitions from data files named "GameRecords_<key>.txt" and serves
 * lookups over them. The singleton TesGameRecDef reads every such file once, parses each into a
 * TesGameRecDefItem via Load, and files it under the key taken from the file name. Load fills the
 * item's sets and dictionaries from named sections of a BxResFile. The query methods answer
 * whether a record or field pair is translatable, has VMAD data or holds an asset path. Other
 * queries give display names for emotions, dialog categories, record types and subtypes. Missing
 * keys return defaults instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Text;
using System.Runtime.Serialization.Json;

using System.Globalization;

using AlbeTix;
using AlbeTix.Misc;
using AlbeTix.Tes;

namespace AlbeTix.Tes {
	/*------------------------------------------------------------------------------*/
	//ゲーム固有のレコード定義格納用
	public class TesGameRecDefItem {
		//ローカライゼーションレコード
		//	fldTypeはVMADレコード：VM**：を除く
		//	四つ目の引数はallDut
		//	VMAD：VM**はfragmentの位置が被変数のindexで指定（但しscriptは別）
		private class RecTrnsItem {
			public string RecType;			//レコードタイプ
			public string FldType;			//フィールドタイプ
			//翻訳文取得
			public int ListIndex;			//翻訳文リスト上の順番 ※ ex. PERKならDNAM,DESCは0, EPF2は1
			public bool IsEnumerable;		//link to ENAM ※ 現状PERK FULLのみ対象。
			//<< constructor >>
			public RecTrnsItem() {
				RecType = FldType = "";
			}
		}
		//アセット関連レコード
		//	MNAMは候補が多数ありうるので、今回は保留
		public enum StringDataType {
			None,
			zstring,
			wzstring
		};
		private class RecAssetItem {
			public string RecType;			//レコードタイプ
			public string FldType;			//フィールドタイプ
			public string TopFolder;		//アセットが入ってるトップフォルダ
			public StringDataType DataType;	//ゲームデータ文字列はzstringとwzstringの２種しかない。
			//<< constructor >>
			public RecAssetItem() {
				RecType = FldType = TopFolder = "";
			}
		}
		//ローカライズレコードキャッシュ
		const string WildCardRecord = "****";	//rec, fld双方のワイルドカードで使われる

		public string KeyName;								//Game NAME (Oblivion / Skyrim)
		/// <summary>
		/// Keys look like "PERK:FULL" and, like every string-keyed collection in this class,
		/// compare case-insensitively.
		/// </summary>
		private Dictionary<string, RecTrnsItem> TrnsDict;   //Key = RecType + FldType
		private Dictionary<string, RecAssetItem> AssetDict; //Key = RecType + FldType
		/// <summary>
		/// Record types with at least one translation entry. This can include "****" when a
		/// wildcard entry was loaded.
		/// </summary>
		private HashSet<string> HasTrnsRecDict;
		private HashSet<string> HasVMADRecDict;
		private HashSet<string> HasAssetRecDict;
		private HashSet<string> IgnoredPexIdDict;
		private Dictionary<Int32, string> EmotionsDict;     //Key = Emotion-ID
		private Dictionary<Int32, string> DialogCategoryDict;	//Key = Category-ID
		private Dictionary<string, string> RecordNameDict;      //Key = Rec-Type
		private Dictionary<string, string> DialogSubTypeDict;   //Key = Sub-Type-Str

		/*------------------------------------------------------------------------------*/
		//<< constructor >>
		public TesGameRecDefItem() {
			KeyName = "";
			TrnsDict = new Dictionary<string, RecTrnsItem>(StringComparer.OrdinalIgnoreCase);
			AssetDict = new Dictionary<string, RecAssetItem>(StringComparer.OrdinalIgnoreCase);
			HasTrnsRecDict = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			HasVMADRecDict = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			HasAssetRecDict = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			IgnoredPexIdDict = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			EmotionsDict = new Dictionary<Int32, string>();
			DialogCategoryDict = new Dictionary<Int32, string>();
			RecordNameDict = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			DialogSubTypeDict = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		}

		//キャッシュをロードする
		public void Load(BxResFile resFile, string keyName) {
			// With either input missing, every collection stays empty, so all lookups return their
			// fallback values.
			if(resFile == null || string.IsNullOrEmpty(keyName)) { return; }    //元々DLL DATAがあることが前提
			string sec;

			//==<< [Localization Records] セクション >>==
			sec = "Localization Records";
			// An entry "PERK:FULL" with the value "0:enum" yields ListIndex 0 and IsEnumerable
			// true.
			foreach(string rr in resFile.GetEntries(sec)) {
				string text = resFile.GetString(sec, rr, "");
				string[] rrArr = rr.Split(':');
				string[] textArr = text.Split(':');
				// Both sides of the key must be four characters long. The value needs exactly one
				// colon and a non-empty index, so "1" alone is rejected, while "1:" is accepted
				// with no options.
				if(rrArr != null && rrArr.Length == 2 && rrArr[0].Length == 4 && rrArr[1].Length == 4 &&
					textArr != null && textArr.Length == 2 && textArr[0].Length != 0
					) {
					RecTrnsItem item = new RecTrnsItem();
					item.RecType = rrArr[0];
					item.FldType = rrArr[1];
					item.ListIndex = 0;
					// A failed parse leaves ListIndex at 0, because TryParse writes 0 on failure.
					int.TryParse(textArr[0], out item.ListIndex);
					string[] opts= textArr[1].Split(',');
					if(opts != null && opts.Length != 0) {
						foreach(string optsStr in opts) {
							if(optsStr.Equals("enum", StringComparison.OrdinalIgnoreCase)) {
								item.IsEnumerable = true;
							}
						}
					}

					string nn = item.RecType + ":" + item.FldType;
					// A later entry with the same key replaces the earlier one.
					TrnsDict[nn] = item;
					HasTrnsRecDict.Add(item.RecType);
				}
			}

			//==<< [VMAD Records] セクション >>==
			sec = "VMAD Records";
			// Keeps only the key. The value is checked to be non-empty and then discarded.
			foreach (string rr in resFile.GetEntries(sec)) {
				if (rr.Length == 4 &&
					resFile.GetString(sec, rr, "").Length > 0) {
					HasVMADRecDict.Add(rr);
				}
			}

			//==<< [Asset Map] セクション >>==
			sec = "Asset Map";
			foreach(string rr in resFile.GetEntries(sec)) {
				string text = resFile.GetString(sec, rr, "");
				string[] rrArr = rr.Split(':');
				string[] textArr = text.Split(':');
				// Accepts "textures" or "textures:wzstring". A value with more than one colon is
				// rejected.
				if(rrArr != null && rrArr.Length == 2 && rrArr[0].Length == 4 && rrArr[1].Length == 4 &&
					textArr != null && textArr.Length != 0 && textArr.Length <= 2 && textArr[0].Length != 0
					) {
					RecAssetItem item = new RecAssetItem();
					item.RecType = rrArr[0];
					item.FldType = rrArr[1];
					// The default is zstring. Among the options, the last "zstring" or "wzstring"
					// wins and any other option is ignored.
					item.DataType = StringDataType.zstring;
					item.TopFolder = textArr[0];
					if (textArr.Length > 1) {
						string[] opts = textArr[1].Split(',');
						if (opts != null && opts.Length != 0) {
							foreach (string optsStr in opts) {
								if (optsStr.Equals("zstring", StringComparison.OrdinalIgnoreCase)) {
									item.DataType = StringDataType.zstring;
								}
								else if (optsStr.Equals("wzstring", StringComparison.OrdinalIgnoreCase)) {
									item.DataType = StringDataType.wzstring;
								}
							}
						}
					}

					string nn = item.RecType + ":" + item.FldType;
					AssetDict[nn] = item;
					HasAssetRecDict.Add(item.RecType);
				}
			}

			//==<< [Ignored PEX Identifiers] セクション >>==
			sec = "Ignored PEX Identifiers";
			foreach (string id in resFile.GetEntries(sec)) {
				if (id.Length > 0) {
					IgnoredPexIdDict.Add(id);
				}
			}

			//==<< [Emotions] セクション >>==
			sec = "Emotions";
			foreach (string em in resFile.GetEntries(sec)) {
				// The regex and the length check reject the whitespace that HexNumber parsing
				// allows. "0000001A" gives 26, and "FFFFFFFF" gives -1 because hex parsing fills
				// all 32 bits.
				Regex hexRegex = new Regex("^[0-9a-f]+$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
				if (em.Length == 8) {
					int emId = 0;
					if (hexRegex.IsMatch(em) &&
						int.TryParse(em, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out emId)) {
						string emName = resFile.GetString(sec, em, "");
						if (emName.Length > 0) {
							EmotionsDict[emId] = emName;
						}
					}
				}
			}

			//==<< [Dialog Category] セクション >>==
			sec = "Dialog Category";
			foreach (string categoryKey in resFile.GetEntries(sec)) {
				// Decimal digits only. A number too large for Int32 fails TryParse, and the entry
				// is skipped.
				Regex numRegex = new Regex("^[0-9]+$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
				if (categoryKey.Length > 0) {
					int categoryId = 0;
					if (numRegex.IsMatch(categoryKey) &&
						int.TryParse(categoryKey, out categoryId)) {
						string categoryName = resFile.GetString(sec, categoryKey, "");
						if (categoryName.Length > 0) {
							DialogCategoryDict[categoryId] = categoryName;
						}
					}
				}
			}

			//==<< [Record Names] セクション >>==
			sec = "Record Names";
			foreach (string recType in resFile.GetEntries(sec)) {
				// Empty keys and empty values are skipped, so GetRecordName falls back to the bare
				// record type for them.
				if (recType.Length == 0) { continue; }
				string recName = resFile.GetString(sec, recType, "");
				if (recName.Length > 0) {
					RecordNameDict[recType] = recName;
				}
			}

			//==<< [Dialogue Subtype] セクション >>==
			sec = "Dialogue Subtype";
			foreach (string subtype in resFile.GetEntries(sec)) {
				if (subtype.Length == 0) { continue; }
				string writtenStr = resFile.GetString(sec, subtype, "");
				if (writtenStr.Length > 0) {
					DialogSubTypeDict[subtype] = writtenStr;
				}
			}
		}

		//==<< 翻訳関連 >>==
		public HashSet<string> GetTrnsRecordSet() {
			// Returns the internal set itself, so any change a caller makes alters this item.
			return HasTrnsRecDict;
		}
		public bool HasTrns(string recType) {
			// This looks up the record type alone, so a bare record type such as "PERK" matches
			// when any of its fields has a translation entry.
			return HasTrnsRecDict.Contains(recType);
		}
		/// <summary>
		/// Matches the exact pair, or the wildcard record "****" with the same field.
		/// </summary>
		public bool HasTrns(string recType, string fldType) {
			if (TrnsDict.ContainsKey(recType + ":" + fldType) ||
				TrnsDict.ContainsKey(WildCardRecord + ":" + fldType)) {
				return true;
			}
			return false;
		}
		/// <summary>
		/// Tries the exact pair first, then the wildcard. The final 0 looks the same as a real
		/// ListIndex of 0, so HasTrns is what tells whether the pair exists.
		/// </summary>
		public int GetTrnsListIndex(string recType, string fldType) {
			string nn;
			nn = recType + ":" + fldType;
			if (TrnsDict.ContainsKey(nn)) {
				return TrnsDict[nn].ListIndex;
			}
			nn = WildCardRecord + ":" + fldType;
			if (TrnsDict.ContainsKey(nn)) {
				return TrnsDict[nn].ListIndex;
			}
			return 0;
		}

		/// <summary>
		/// Builds a new map on each call. For example, PERK:FULL and WEAP:FULL give "FULL" mapped
		/// to {PERK, WEAP}, sorted ignoring case.
		/// </summary>
		public Dictionary<string, SortedSet<string>> GetFieldRecReverseDict() {
			Dictionary<string, SortedSet<string>> revDict = new Dictionary<string, SortedSet<string>>(StringComparer.OrdinalIgnoreCase);
			foreach (RecTrnsItem t in TrnsDict.Values) {
				if (!revDict.ContainsKey(t.FldType)) {
					revDict.Add(t.FldType, new SortedSet<string>(StringComparer.OrdinalIgnoreCase));
				}
				revDict[t.FldType].Add(t.RecType);
			}
			return revDict;
		}


        //==<< VMAD関連 >>==
        public HashSet<string> GetVMADRecordSet() {
            return HasVMADRecDict;
        }
        public bool HasVMAD(string recType) {
            return HasVMADRecDict.Contains(recType);
        }

        //==<< アセット関連 >>==
        public HashSet<string> GetAssetRecordSet() {
			return HasAssetRecDict;
		}
		/// <summary>
		/// Exact pair only, with no wildcard fallback, unlike HasTrns.
		/// </summary>
		public bool HasAsset(string recType, string fldType) {
			string nn = recType + ":" + fldType;
			return AssetDict.ContainsKey(nn);
		}
		public string GetAssetTopFolder(string recType, string fldType) {
			string nn = recType + ":" + fldType;
			if (AssetDict.ContainsKey(nn)) {
				return AssetDict[nn].TopFolder;
			}
			return "";
		}
		public StringDataType GetAssetDataType(string recType, string fldType) {
			string nn = recType + ":" + fldType;
			if (AssetDict.ContainsKey(nn)) {
				return AssetDict[nn].DataType;
			}
			// A missing pair also returns zstring, the same as the loaded default, so use HasAsset
			// to tell the two apart.
			return StringDataType.zstring;
		}

		//==<< VMAD関連 >>==
		public bool IsIgnoredPexId(string pexId) {
			return IgnoredPexIdDict.Contains(pexId);
		}
		/// <summary>
		/// With a null default, 26 gives "Unknown [0000001A]". Any non-null default, even an empty
		/// one, is returned as it is.
		/// </summary>
		public string GetEmotionName(Int32 emoteId, string defaultStr = null) {
			if (EmotionsDict.ContainsKey(emoteId)) {
				return EmotionsDict[emoteId];
			}
			if (defaultStr == null) {
				return "Unknown [" + emoteId.ToString("X8") + "]";
			}
			return defaultStr;
		}

		public string GetDialogCategoryName(Int32 categoryId) {
			// -1 gives an empty string. An unknown 26 gives "Unknown [001A]".
			if (categoryId == -1) { return ""; }
			if (DialogCategoryDict.ContainsKey(categoryId)) {
				return DialogCategoryDict[categoryId];
			}
			return "Unknown [" + categoryId.ToString("X4") + "]";
		}

		public string GetRecordName(string recType) {
			if (RecordNameDict.ContainsKey(recType)) {
				return RecordNameDict[recType];
			}
			// An unknown type such as "XXXX" comes back unchanged; GetDialogSubtype falls back the
			// same way.
			return recType;
		}
		public string GetDialogSubtype(string subtype) {
			if (DialogSubTypeDict.ContainsKey(subtype)) {
				return DialogSubTypeDict[subtype];
			}
			return subtype;
		}

		/// <summary>
		/// Looks only at the part before the first colon, using case-sensitive comparison: "CNAM"
		/// or "DESC" gives 1, "NAM1" gives 2, and anything else gives 0. For example, "NAM1:x"
		/// gives 2. This method does not read the loaded data.
		/// </summary>
		public int GetTrnsListIndexForSSLXLTN(string fldType) {
			int listIdx = 0;
			string[] fld = fldType.Split(':');
			if (fld.Length != 0) {
				if (fld[0] == "CNAM") {
					listIdx = 1;
				} else if (fld[0] == "DESC") {
					listIdx = 1;
				} else if (fld[0] == "NAM1") {
					listIdx = 2;
				}
			}
			return listIdx;
		}
	}

	/*------------------------------------------------------------------------------*/
	public sealed class TesGameRecDef {
		/// <summary>
		/// Uses the default comparer, so game keys are case-sensitive, unlike the item's own
		/// collections.
		/// </summary>
		private Dictionary<string, TesGameRecDefItem> m_recDefDict;
		/// <summary>
		/// This static readonly field creates the only instance, so the data files are read once,
		/// when the class is first used.
		/// </summary>
		private static readonly TesGameRecDef m_instance = new TesGameRecDef();

		//<< property >>
		public static TesGameRecDef Instance {
			get { return m_instance; }
		}

		/*------------------------------------------------------------------------------*/
		//<< constructor >>
		private TesGameRecDef() {
			m_recDefDict = new Dictionary<string, TesGameRecDefItem>();
			foreach (string dataKeyName in AlbeTixDataFile.GetDataFileList(@"GameRecords_.+\.txt")) {
				// "GameRecords_Skyrim.txt" becomes the key "Skyrim". A later file yielding the
				// same key replaces the earlier item.
				string keyName = Regex.Replace(dataKeyName, @"GameRecords_(.+)\.txt", "$1", RegexOptions.IgnoreCase | RegexOptions.Singleline);
				BxResFile resFile = AlbeTixDataFile.GetDataResFile(dataKeyName);
				// Files without a resource file are skipped, so GetDef returns null for them.
				if (resFile != null) {
					TesGameRecDefItem game = new TesGameRecDefItem();
					game.Load(resFile, keyName);
					m_recDefDict[keyName] = game;
				}
			}
		}

		public TesGameRecDefItem GetDef(string keyName) {
			if (m_recDefDict.ContainsKey(keyName)) {
				return m_recDefDict[keyName];
			}
			// Callers must handle null for an unknown key.
			return null;
		}
		public TesGameRecDefItem GetDef(TesEnvironment tesEnv) {
			if (m_recDefDict.ContainsKey(tesEnv.GetKeyName())) {
				return m_recDefDict[tesEnv.GetKeyName()];
			}
			return null;
		}
	}
}
