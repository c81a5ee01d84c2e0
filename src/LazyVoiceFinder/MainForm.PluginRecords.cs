/*
 * Parses plugin files and matches their dialogue records against the voice file list.
 * DoCheckEspFile runs a TesEspStrReader over one plugin, and its event handlers turn each record
 * into an item with a normalized form ID and owner. The items go into shared dictionaries: topics,
 * responses, infos, generic objects and references. DoCheckCombination must run after every plugin
 * has been read. It joins each voice or LIP file to its response, topic, quest and info, appends
 * the rows to m_checkResult and sorts them with CompareResultBy_Default. The small static helpers
 * turn form IDs into display text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Media;
using System.Windows.Forms;
using AlbeTix.FormEx;
using AlbeTix.Misc;
using AlbeTix.Tes;

using NAudio.Wave;
using NAudio.Vorbis;

namespace LazyVoiceFinder
{
	/// <summary>
	/// <para>メインフォームクラスです。</para>
	/// </summary>
	public partial class MainForm : Form
	{
		/// <summary>
		/// <para>ロードオーダーを適用したフォーム ID を求めます</para>
		/// <para>元の FormID の上位バイトをロードオーダーで書き換えたものを返します。</para>
		/// <para>ただしプラグインがロードオーダーに無いものであれば書き換えは行いません。
		/// FormID が 0 の場合はロードオーダーに関わらず 0 を返します。</para>
		/// </summary>
		/// <param name="espPath">ESP ファイルのパス</param>
		/// <param name="orgFormId">ロードオーダーを考慮しない生の FormID</param>
		/// <returns>最終的な FormID</returns>
		private int ResolveFormId(string espPath, int orgFormId)
		{
			// Zero is returned unchanged, and so is any ID when PluginLoadOrder is empty, because
			// the guard below skips all rewriting.
			int formId = orgFormId;

			if ((formId != 0) && (this.PluginLoadOrder.Count > 0))
			{
				// The top byte is cleared before the plugin lookup, so a plugin missing from
				// PluginLoadOrder yields the ID with its top byte zeroed.
				formId &= 0x00ffffff;

				string name = BxPath.GetFileName(espPath);
				if (this.PluginLoadOrder.ContainsKey(name))
				{
					int index = (int)this.PluginLoadOrder[name].Index;
					// Only the low 8 bits of the index are used. For example, 0x01012345 from a
					// plugin at index 3 becomes 0x03012345. An index of 0x80 or more sets the sign
					// bit, so the int comes out negative.
					formId |= (index & 0x000000ff) << 24;
				}
			}

			return formId;
		}

		/// <summary>
		/// <para>ロードオーダーを適用しないで表示する場合の番号を求めます。</para>
		/// <para>上位バイトを 0 クリアしたものを返却値とします。</para>
		/// </summary>
		/// <param name="orgFormId">ロードオーダーを考慮しない生の FormID</param>
		/// <returns>最終的な表示用 FormID</returns>
		private static int NonLoadOrderedFormId(int orgFormId)
		{
			// Masks off the top byte, so 0x0A001234 becomes 0x00001234 whatever plugin owns it.
			return orgFormId & 0x00ffffff;
		}

		/// <summary>
		/// <para>ロードオーダーによるプラグインのインデックスを取得します。</para>
		/// <para>プラグインファイル名を取得したプラグインロードオーダー辞書へ問い合わせ、
		/// インデックス値を求めて返します。
		/// プラグインロードオーダー辞書にリストされない場合は -1 を返却します。</para>
		/// </summary>
		/// <param name="pluginName">プラグインファイル名</param>
		/// <returns>プラグインのロードオーダーインデックス値</returns>
		private int GetLoadOrderIndex(string pluginName)
		{
			// A plugin that is not listed gets -1. CompareResultBy_Default compares this Index
			// first, so such rows sort before every listed plugin.
			if (!this.PluginLoadOrder.ContainsKey(pluginName))
			{
				return (-1);
			}

			return (int)this.PluginLoadOrder[pluginName].Index;
		}

		/// <summary>
		/// <para>エディタ ID とフォーム ID から EDID 列へ埋め込む文字列を生成します。</para>
		/// <para>エディタ ID が空でない場合は、フォーム ID に関係なくエディタ ID を返却します。</para>
		/// <para>エディタ ID が空の場合は、フォーム ID を角括弧で囲んだ文字列を返却します。</para>
		/// <para>フォーム ID も 0 の場合は空文字列を返却します。</para>
		/// <para>エディタ ID が NULL 参照の場合は、恐らくここに来た時点で問題なので放っています。</para>
		/// </summary>
		/// <param name="edid">エディタ ID</param>
		/// <param name="formId">フォーム ID</param>
		/// <returns>EDID 列へ埋め込む文字列</returns>
		private static string MakeEdidString(string edid, int formId)
		{
			// The form ID string is built even when the editor ID wins. A null edid throws
			// NullReferenceException on the Length check below.
			string formStr = MakeFormIdString(formId);

			if (edid.Length > 0)
			{
				// エディタ ID があればエディタ ID を格納
				return edid;
			}
			else
			{
				// For example, an empty edid with form ID 0x000ABCDE gives "[000ABCDE]". The same
				// empty edid with form ID 0 gives an empty string, because MakeFormIdString
				// returns "" for zero.
				if (formStr.Length > 0)
				{
					// フォーム ID を角括弧で囲んで格納
					return "[" + formStr + "]";
				}
				else
				{
					// どちらも無い状態であれば空文字列を格納
					return "";
				}
			}
		}

		/// <summary>
		/// <para>フォーム ID から文字列変換を行います。</para>
		/// <para>フォーム ID の値が 0 の場合は空の文字列を返却します。</para>
		/// <para>0 以外の場合は 16 進数八桁形式の文字列を生成して返却します。</para>
		/// </summary>
		/// <param name="formId">フォーム ID</param>
		/// <returns></returns>
		private static string MakeFormIdString(int formId)
		{
			if (formId == 0)
			{
				return "";
			}

			// X8 pads to eight uppercase hex digits and prints negative values in two's
			// complement, so -1 becomes "FFFFFFFF". Zero never reaches this line.
			return formId.ToString("X8");
		}

		/// <summary>
		/// <para>ライブラリの RefIDEvent から使用されるオブジェクトリファレンスを登録します。</para>
		/// <para>
		/// 1) フォーム ID を正規化してオーナーを得る<br />
		/// 2) ベース ID を正規化してオーナーを得る<br />
		/// 4) 上記を用いて GenericReferenceItem オブジェクトを生成する<br />
		/// 5) ジェネリックリファレンスマスタに上記のキーで登録する
		/// </para>
		/// </summary>
		/// <param name="espPath">ESP ファイルのパス</param>
		/// <param name="readAsMaster">マスターファイルの読み込み中かどうかを指定します。</param>
		/// <param name="espReader">ストリングリーダーのインスタンス</param>
		/// <param name="ev">イベントデータ</param>
		private void Plugin_AddGenericReference(string espPath, bool readAsMaster, TesEspStrReader espReader, TesEspStrReaderRefIDEventArgs ev)
		{
			// (1)
			string formOwner;
			// The reader turns a raw ID into an ID plus the name of the owning plugin. The pair is
			// what the item keys are built from.
			int formId = espReader.NormalizeFormId(ev.FormId, out formOwner);

			// (2)
			string baseOwner;
			int baseId = espReader.NormalizeFormId(ev.BaseId, out baseOwner);

			// (4)
			GenericReferenceItem item = new GenericReferenceItem();
			item.FormId = formId;
			item.FormOwner = formOwner;
			item.Edid = ev.EDID;
			item.RecordType = ev.RecType;
			// BaseId and BaseOwner are kept so that step 3 of DoCheckCombination can find the base
			// object with GenericObjectItem.GetKey(BaseOwner, BaseId). The item is stored through
			// the indexer, so a record with the same key from a later plugin replaces the earlier
			// one.
			item.BaseId = baseId;
			item.BaseOwner = baseOwner;

			// (5)
			this.m_genericReferenceMaster[item.GetKey()] = item;
		}

		/// <summary>
		/// <para>ライブラリの ObjectEvent から使用されるゲームオブジェクトを登録します。</para>
		/// <para>
		/// 1) フォーム ID を正規化してオーナーを得る<br />
		/// 2) 上記を用いて GenericObjectItem オブジェクトを生成する<br />
		/// 3) ジェネリックオブジェクトマスタに上記のキーで登録する
		/// </para>
		/// </summary>
		/// <param name="espPath">ESP ファイルのパス</param>
		/// <param name="readAsMaster">マスターファイルの読み込み中かどうかを指定します。</param>
		/// <param name="espReader">ストリングリーダーのインスタンス</param>
		private void Plugin_AddGenericObject(
			string espPath,
			bool readAsMaster,
			TesEspStrReader espReader,
			int	formId,
			string	edid,
			string	recType,
			string	fldType,
			int	fldNum,
			TesIdString	text1,
			TesIdString	text2)
		{

			// (1)
			string formOwner;
			// DoCheckCombination looks objects up by GenericObjectItem.GetKey(owner, id), so
			// quests and base objects are found through this normalized ID and owner.
			int resId = espReader.NormalizeFormId(formId, out formOwner);

			// (2)
			GenericObjectItem item = new GenericObjectItem();
			item.FormId = resId;
			item.FormOwner = formOwner;
			item.Edid = edid;
			item.RecordType = recType;
			// Only Text1 is taken from the text arguments. Like the other masters, a later
			// plugin's record with the same key overwrites the earlier one.
			item.Text1 = text1;

			// (3)
			this.m_genericObjectMaster[item.GetKey()] = item;
		}

		/// <summary>
		/// <para>ライブラリの DialogInfoEvent から呼ばれるハンドラで、ダイアログ情報へのデータセット登録を行います。</para>
		/// <para>
		/// 1) 引数の情報から DialogInfoItem にセットする値をセットする<br />
		/// 2) DialogInfo のマスタへ登録する
		/// </para>
		/// </summary>
		/// <param name="plugPath">プラグインファイルのパス</param>
		/// <param name="readAsMaster">マスターファイルの読み込み中かどうか</param>
		/// <param name="espReader">ストリームリーダのインスタンス</param>
		/// <param name="ev">イベントデータ</param>
		private void Plugin_DialogInfoEvent(
			string plugPath,
			bool readAsMaster,
			TesEspStrReader espReader,
			TesEspStrReaderDialogInfoEventArgs ev
		)
		{
			// (1)

			string formOwner;
			// Every ID in the record is normalized the same way here, so each one can be matched
			// against items from other plugins by owner and ID.
			int formId = espReader.NormalizeFormId(ev.FormId, out formOwner);

			DialogInfoItem info = new DialogInfoItem();
			info.FormId = formId;
			info.FormOwner = formOwner;
			info.Edid = ev.EDID;

			string parentOwner;
			int parentId = espReader.NormalizeFormId(ev.ParentTopicId, out parentOwner);
			info.ParentTopicOwner = parentOwner;
			info.ParentTopicId = parentId;

			string preOwner;
			int preId = espReader.NormalizeFormId(ev.PreviousInfoId, out preOwner);
			info.PreviousInfoOwner = preOwner;
			info.PreviousInfoId = preId;

			// The topic link IDs are copied raw, without normalization. Putting them in a HashSet
			// drops duplicates.
			info.TopicLinkIds = new HashSet<int>(ev.TopicLinks);

			string speakerOwner;
			int speakerId = espReader.NormalizeFormId(ev.SpeakerNpcId, out speakerOwner);
			info.SpeakerNpcOwner = speakerOwner;
			info.SpeakerNpcId = speakerId;

			info.PlayerSexType = ev.PlayerSexType;

			string anamOwner;
			int anamId = espReader.NormalizeFormId(ev.ANAMSpeakerNpcId, out anamOwner);
			info.ANAMSpeakerNpcOwner = anamOwner;
			info.ANAMSpeakerNpcId = anamId;

			string sinfoOwner;
			int sinfoId = espReader.NormalizeFormId(ev.SharedInfoId, out sinfoOwner);
			info.SharedInfoOwner = sinfoOwner;
			info.SharedInfoId = sinfoId;

			info.PromptOverrideText = ev.PromptOverride;

			// (2)

			info.IsMasterRecord = readAsMaster;
			info.Conditions = ev.Conditions;

			// The same item is stored under a strict key and a loose key, so a lookup with either
			// key finds it. On the loose key, another info that yields the same loose key replaces
			// whatever was stored there before.
			this.m_dialogInfoMaster[info.GetKey()] = info;
			this.m_dialogInfoMaster[info.GetLooseKey()] = info;
		}

		/// <summary>
		/// <para>ライブラリの DialogResponseEvent から呼ばれるハンドラで、ダイアログの応答内容の登録を行います。</para>
		/// <para>
		/// 1) 引数から DialogResponseItem にセットする値をセットする<br />
		/// 2) 応答項目情報だった場合は DialogResponse のマスタへ登録する
		/// </para>
		/// </summary>
		/// <param name="plugPath">プラグインファイルのパス</param>
		/// <param name="readAsMaster">マスターファイル読み込み中かどうか</param>
		/// <param name="espReader">ストリームリーダーのインスタンス</param>
		/// <param name="ev">イベントデータ</param>
		private void Plugin_DialogResponseEvent(
			string plugPath,
			bool readAsMaster,
			TesEspStrReader espReader,
			TesEspStrReaderDialogResponseEventArgs ev
		)
		{
			// 応答情報の NAM1 では先頭から NUL 文字までで本文文字列を取得済みであることを期待している

			if (ev.RecFldType == "INFO:NAM1")
			{
				// Only INFO:NAM1 fields produce a response. Every other field type that reaches
				// this handler is ignored.
				bool usedMasterStrDialog1 = false;
				bool usedMasterStrDialog2 = false;
				TesIdString newText1 = TesIdString.Empty;
				TesIdString newText2 = TesIdString.Empty;
				CheckState state = CheckState.None;

				// In a localized plugin the text holds only a string ID, so the actual text for
				// each language column is fetched from the string tables that
				// PrepareStringTableEvent loaded.
				if (espReader.Localized)
				{
					// 翻訳済みファイルなら文字列テーブルを導きます。
					newText1 = this.m_stringsMaster.GetString(
						plugPath,
						AppOptions.gameMode.DialogueLangItem1,
						ev.Text.Id, out usedMasterStrDialog1);

					if (newText1 == null)
					{
						// 対訳が存在しない場合は空文字列と ID から文字列を生成します。
						state |= CheckState.NoText;
						// A missing translation still yields a row. The text is empty and keeps
						// the string ID, using code page 20127 (US-ASCII), and the NoText flag is
						// set.
						newText1 = new TesIdString("", ev.Text.Id, 20127);
					}
					else if (usedMasterStrDialog1)
					{
						// The flags are OR-combined, so both columns can add to State. Setting the
						// same flag twice has no further effect.
						state |= CheckState.NoStrFile;
					}

					// When no second language is set, newText2 stays TesIdString.Empty.
					if (AppOptions.gameMode.DialogueLangItem2 != TesGameLang.None)
					{
						// 2 列目の言語が指定されている場合に 2 列目用の文字列を取得します。
						newText2 = this.m_stringsMaster.GetString(
							plugPath,
							AppOptions.gameMode.DialogueLangItem2,
							ev.Text.Id, out usedMasterStrDialog2);

						if (newText2 == null)
						{
							state |= CheckState.NoText;
							newText2 = new TesIdString("", ev.Text.Id, 20127);
						}
						else if (usedMasterStrDialog2)
						{
							state |= CheckState.NoStrFile;
						}
					}
				}
				else
				{
					// A plugin that is not localized already carries its text inline, so both
					// columns show the same string.
					newText1 = ev.Text;
					newText2 = ev.Text;
				}

				if (readAsMaster)
				{
					// MasterRecRef is later merged into CheckResultItem.State for rows that match
					// this response.
					state |= CheckState.MasterRecRef;
				}

				// (1)

				string formOwner;
				int formId = espReader.NormalizeFormId(ev.FormId, out formOwner);

				string parentOwner;
				int parentId = espReader.NormalizeFormId(ev.ParentTopicId, out parentOwner);

				string emotionOwner;
				int emotionId = espReader.NormalizeFormId(ev.EmotionType, out emotionOwner);

				DialogResponseItem res = new DialogResponseItem();

				// The response key is built from this lowercased owner. DoCheckCombination builds
				// its keys from plugin names taken from the voice files.
				res.FormOwner = formOwner.ToLower(); // オーナーは必ずロードオーダーからプラグイン名に変換されるので小文字固定;
				// LastModifier is the plugin actually being read. It can differ from FormOwner
				// when that plugin overrides a record owned by a master.
				res.LastModifier = Path.GetFileName(plugPath).ToLower();
				res.FormId = formId;
				res.FormSeq = ev.FldSeq;
				res.ResponseNum = ev.ResponseNum;
				res.Edid = ev.EDID;
				// The unlowered owner is used for the load order lookup. It yields -1 when the
				// owner is not in PluginLoadOrder.
				res.Index = GetLoadOrderIndex(formOwner);
				res.Localized = espReader.Localized;
				res.Text1 = newText1;
				res.Text2 = newText2;
				// IsMasterRecord lets step 6 of DoCheckCombination leave out master responses when
				// it lists dialogue that has no voice.
				res.IsMasterRecord = readAsMaster;
				res.State = state;

				res.ParentTopicOwner = parentOwner;
				res.ParentTopicId = parentId;

				// The emotion value is kept both raw and normalized into owner and form ID.
				res.EmotionType = ev.EmotionType;
				res.EmotionTypeOwner = emotionOwner;
				res.EmotionTypeFormId = emotionId;
				res.EmotionValue = ev.EmotionValue;

				res.ScriptNotesText = ev.ScriptNotesText;
				res.EditsText = ev.EditsText;

				// (2)

				this.m_dialogResponseMaster[res.GetKey()] = res;
			}
		}

		/// <summary>
		/// <para>ライブラリの DialogTopicEvent から呼ばれるハンドラで、ダイアログトピック情報へのデータセット登録を行います。</para>
		/// <para>
		/// 1) 引数の情報から DialogTopicItem にセットする値をセットする<br />
		/// 2) DialogTopic のマスタへ登録する
		/// </para>
		/// </summary>
		/// <param name="espPath">プラグインファイルのパス</param>
		/// <param name="readAsMaster">マスターファイルの読み込み中かどうか</param>
		/// <param name="espReader">ストリームリーダーのインスタンス</param>
		/// <param name="ev">イベントデータ</param>
		private void Plugin_DialogTopicEvent(
			string espPath,
			bool readAsMaster,
			TesEspStrReader espReader,
			TesEspStrReaderDialogTopicEventArgs ev
		)
		{
			// (1)

			string formOwner;
			// Topic text comes straight from the event, with no string table lookup here, so both
			// columns show the same text.
			int formId = espReader.NormalizeFormId(ev.FormId, out formOwner);

			DialogTopicItem topic = new DialogTopicItem();
			topic.FormId = formId;
			topic.FormOwner = formOwner;
			topic.Edid = ev.EDID;

			topic.CategoryType = ev.CategoryType;
			topic.SubType = ev.SubType;

			string questOwner;
			int questId = espReader.NormalizeFormId(ev.QuestId, out questOwner);
			topic.QuestId = questId;
			topic.QuestOwner = questOwner;

			topic.InfoCount = ev.InfoCount;

			topic.Text1 = topic.Text2 = ev.Text;

			// (2)

			topic.IsMasterRecord = readAsMaster;
			// The keyword ID is stored raw as well as normalized.
			topic.KeywordRawId = ev.KeywordId;

			string keywordOwner;
			int keywordId = espReader.NormalizeFormId(ev.KeywordId, out keywordOwner);
			topic.KeywordFormId = keywordId;
			topic.KeywordOwner = keywordOwner;

			// (3)

			this.m_dialogTopicMaster[topic.GetKey()] = topic;
		}

		/// <summary>
		/// <para>指定されたプラグインファイルのダイアログテーブルを解析してマスタテーブルに格納する処理を行います。</para>
		/// <para>
		/// 1) プラグインファイルのパスが空の場合は何もせず戻る<br />
		/// 2) ファイルを検証してプラグイン形式を検出する<br />
		/// 3) ヘッダ情報をログ出力する<br />
		/// 4) TesEspStrReader を生成して必要な処理系ハンドラを登録する<br />
		/// 5) プラグインを読み込んでダイアログテーブルを抽出する<br />
		/// </para>
		/// </summary>
		/// <param name="plugPath">プラグイン ファイルへのパス</param>
		/// <param name="readAsMaster">マスタファイルの読み込み中かどうか</param>
		private void DoCheckEspFile(string plugPath, bool readAsMaster)
		{
			// An empty path returns at once. A null path throws here, because this check runs
			// before the try block.
			if (plugPath.Length == 0)
			{
				// (1)

				return;
			}

			// The wait cursor is restored when the using block ends, even after an exception.
			using (BxWaitCursor wc = new BxWaitCursor())
			{
				// Any failure during the check or the load is logged and swallowed. The masters
				// may then already hold entries from the part of the plugin that was read.
				try
				{
					Stopwatch stopwatch = new Stopwatch();
					stopwatch.Start();

					// (2)

					LogFormat(Trns.Get("$Msg.LoadingPlugin,Loading plugin file {0}...") + "\n", plugPath);

					string piName = Path.GetFileName(plugPath);

					// This reader is used only to validate the file and log its header. The
					// records are read by a second instance, plugin, further down.
					TesEspStrReader espReader = new TesEspStrReader();
					espReader.CheckFileFormat(plugPath, AppOptions.tesEnv, null, false);  // 事前にファイルチェック

					// (3)

					LogFormat(
						"\t" + Trns.Get("$Msg.PluginInfoMsg,Game Type: {0}, Header Version: {1}, Form Version: {2}") + ", "
						, espReader.PluginVersion.LongName
						, espReader.Version
						, espReader.FormVersion);

					LogRawWrite(AppFormat.Log_NormalColor,
						string.Format(Trns.Get("$Msg.MasterFile,Master File") + ": {0}, ", (espReader.MasterFlag ? "Yes" : "No")), true);

					LogRawWrite(AppFormat.Log_NormalColor, Trns.Get("$Msg.Localized,Localized") + ": ", true);

					Color color = AppFormat.Log_NormalColor;

					// スカイリム LE 以降で LOCALIZED フラグが付いていないものは警告色で表示する。

					if (   !espReader.Localized
						&&  espReader.PluginVersion.IsActualGame()
						&&  espReader.PluginVersion.IsSameOrNewer(TesPluginVersion.SkyrimLE))
					{
						color = AppFormat.Log_ErrorColor;
					}

					LogRawWrite(color, (espReader.Localized ? "Yes" : "No"), true);

					if (espReader.LightMasterFlag)
					{
						LogRawWrite(AppFormat.Log_NormalColor, ", " + Trns.Get("$Msg.LightMaster,Light Master"), true);
					}

					if (AppOptions.tesEnv.IsCCFile(plugPath))
					{
						LogRawWrite(AppFormat.Log_NormalColor, ", " + Trns.Get("$Msg.CreationClub,Creation Club"), true);
					}

					// The line ending uses the same color as the Localized value.
					LogRawWrite(color, "\r\n", true);

					// バージョンが一致しない可能性を警告

					if (!espReader.IsMatchedPluginVersion)
					{
						LogWarnWrite(Trns.Get("$Msg.PluginVersionUnmatch,This plugin may not be able to read correctly in the current game mode.") + "\r\n");
					}

					// (4)

					TesEspStrReader plugin = new TesEspStrReader();

					// The string tables are loaded for the default language and both dialogue
					// languages. The HashSet makes a language shared by several settings load only
					// once.
					plugin.PrepareStringTableEvent += (sdr, ev) =>
					{
						HashSet<TesGameLangItem> langSet = new HashSet<TesGameLangItem>();
						langSet.Add(AppOptions.gameLang.Default);
						langSet.Add(AppOptions.gameMode.DialogueLangItem1);
						langSet.Add(AppOptions.gameMode.DialogueLangItem2);

						foreach (TesGameLangItem langItem in langSet)
						{
							m_stringsMaster.LoadDict(plugPath, langItem);
						}
					};

					// Strings are resolved only through the first dialogue language. When nothing
					// is found, Resolved stays unset and the reader's text is kept.
					plugin.ResolveStringEvent += (sdr, ev) =>
					{
						bool usedMasterStrDialog = false;
						TesIdString foundStr = this.m_stringsMaster.GetString(
							plugPath,
							AppOptions.gameMode.DialogueLangItem1,
							ev.Id,
							out usedMasterStrDialog);

						if (foundStr != null)
						{
							ev.Text = foundStr;
							ev.Resolved = true;
						}
					};

					// Each handler captures plugPath, readAsMaster and this reader instance, so
					// every item records which file it came from and whether that file was read as
					// a master.
					plugin.DialogTopicEvent += (sdr, ev) =>
					{
						Plugin_DialogTopicEvent(plugPath, readAsMaster, plugin, ev);
					};

					plugin.DialogResponseEvent += (sdr, ev) =>
					{
						Plugin_DialogResponseEvent(plugPath, readAsMaster, plugin, ev);
					};

					plugin.DialogInfoEvent += (sdr, ev) =>
					{
						Plugin_DialogInfoEvent(plugPath, readAsMaster, plugin, ev);
					};

					plugin.ObjectEvent += (sdr, ev) =>
					{
						// DIAL and INFO records are left out of the generic objects because the
						// topic and info handlers already register them. FullName is passed as
						// both text arguments.
						if ((ev.RecType != "DIAL") && (ev.RecType != "INFO"))
						{
							Plugin_AddGenericObject(plugPath, readAsMaster, plugin, ev.FormId, ev.EDID, ev.RecType, ev.FldType, ev.FldSeq, ev.FullName, ev.FullName);
						}
					};

					plugin.RefIDEvent += (sdr, ev) =>
					{
						// ACHR, ACRE and REFR references are registered the same way. Other
						// reference record types are ignored.
						if ((ev.RecType == "ACHR") || (ev.RecType == "ACRE"))
						{
							Plugin_AddGenericReference(plugPath, readAsMaster, plugin, ev);
						}
						else if (ev.RecType == "REFR")
						{
							Plugin_AddGenericReference(plugPath, readAsMaster, plugin, ev);
						}
					};

					// (5)

					plugin.Load(plugPath, AppOptions.tesEnv, AppOptions.gameMode.LangItem.TesEnc);

					// The elapsed time covers both the format check and the full load.
					LogDebugFormat("Check complete. {0:F2} sec.\r\n", stopwatch.Elapsed.TotalSeconds);
				}

				catch (Exception ex)
				{
					LogErrExpWrite(ex, null);
				}
			}
		}
		
		/// <summary>
		/// <para>既定の並び順で CheckResultItem を比較します。</para>
		/// </summary>
		/// <param name="x">CheckResultItem</param>
		/// <param name="y">CheckResultItem</param>
		/// <returns>等しい場合は 0</returns>
		public static int CompareResultBy_Default(CheckResultItem x, CheckResultItem y)
		{
			// Null items sort first, and two nulls are equal.
			if ((x == null) && (y == null))
			{
				return (0);
			}

			if (x == null)
			{
				return (-1);
			}

			if (y == null)
			{
				return (1);
			}

			// Two items that both lack a response compare as equal without looking at their voice
			// files.
			if ((x.DialogResponseRef == null) && (y.DialogResponseRef == null))
			{
				return (0);
			}

			if (x.DialogResponseRef == null)
			{
				return (-1);
			}

			if (y.DialogResponseRef == null)
			{
				return (1);
			}

			// Rows are ordered by load order index first, so -1 (an unlisted plugin or a dummy
			// row) sorts ahead of every listed plugin.
			int rc = x.DialogResponseRef.Index.CompareTo(y.DialogResponseRef.Index);
			if (rc != 0)
			{
				return (rc);
			}


			// string.CompareTo is culture-sensitive, and a null FormOwner on x would throw here.
			rc = x.DialogResponseRef.FormOwner.CompareTo(y.DialogResponseRef.FormOwner);
			if (rc != 0)
			{
				return (rc);
			}

			// The cast to uint makes IDs with the top bit set sort after smaller ones. As an int,
			// 0xFE000001 is negative, but as a uint it is greater than 0x01000000.
			rc = ((uint)x.DialogResponseRef.FormId).CompareTo((uint)y.DialogResponseRef.FormId);
			if (rc != 0)
			{
				return (rc);
			}

			rc = ((uint)x.DialogResponseRef.ResponseNum).CompareTo((uint)y.DialogResponseRef.ResponseNum);
			if (rc != 0)
			{
				return (rc);
			}

			// Within one response, rows without a voice file (added in step 6) sort before rows
			// that have one.
			if ((x.VoiceFileRef == null) && (y.VoiceFileRef == null))
			{
				return (0);
			}

			if (x.VoiceFileRef == null)
			{
				return (-1);
			}

			if (y.VoiceFileRef == null)
			{
				return (1);
			}

			rc = x.VoiceFileRef.VoiceType.CompareTo(y.VoiceFileRef.VoiceType);
			if (rc != 0)
			{
				return (rc);
			}

			rc = x.VoiceFileRef.DisplayBsaName.CompareTo(y.VoiceFileRef.DisplayBsaName);
			if (rc != 0)
			{
				return (rc);
			}

			rc = x.VoiceFileRef.DisplayFullPath.CompareTo(y.VoiceFileRef.DisplayFullPath);
			if (rc != 0)
			{
				return (rc);
			}

			return (0);
		}

		/// <summary>
		/// <para>プラグインから取得したダイアログ情報とボイスファイルの情報を突き合わせて検査を行います。</para>
		/// <para>
		/// 1) 参照先が見つからない場合に使う疑似項目を宣言<br />
		/// 2) CC 対象ファイルについて ESP 名と ESL 名の対応辞書を生成する<br />
		/// 3) ジェネリックリファレンスにベースオブジェクトを関連付ける<br />
		/// 4) VoiceFile の並びで検査を実施し、対応する LIP ファイルを関連付ける<br />
		/// 5) 音声ファイルから参照されなかった LIP ファイルを 2 巡目で処理する<br />
		/// 6) ボイスファイルが無いダイアログ応答を格納する<br />
		/// 7) 結果を既定の並び順でソートする
		/// </para>
		/// </summary>
		private void DoCheckCombination()
		{
			using (BxWaitCursor wc = new BxWaitCursor())
			{
				try
				{
					Stopwatch stopwatch = new Stopwatch();
					stopwatch.Start();

					// checkCount counts only rows added during this call. The rows are appended to
					// m_checkResult, which this method does not clear.
					int checkCount = 0;
					LogDebugFormat("Combination Check...\r\n");

					// (1)

					// 参照先が見つからない場合に表示用として使う空の疑似項目
					GenericObjectItem lackgenericObject = new GenericObjectItem();
					DialogTopicItem lacktopic = new DialogTopicItem();
					DialogInfoItem lackinfo = new DialogInfoItem();

					// (2)

					// 大文字小文字を区別しない Dictionary で [CC*.esp]=[CC*.esl] というセットで格納する。
					Dictionary<string, string> ccKey = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

					// The ccKey entries map the name that IsCCFile returns through its out
					// parameter to the listed file name. When no content list exists, every plugin
					// in the load order is offered to IsCCFile.
					if (AppOptions.tesEnv.IsSupportCC())
					{
						// CC が存在するなら対象ファイルのセットを得る
						HashSet<string> hashCC = AppOptions.tesEnv.GetCreationClubContentNames();

						if (hashCC.Count == 0)
						{
							// CC の対象が記述された Content ファイルが無い場合は
							// ロードオーダーにあるファイル名を丸ごと対象とする。
							hashCC.AddRange(this.PluginLoadOrder.Keys);
						}

						// ESP と ESL の数で回す必要がないのは、ファイル名が CC で始まるもののを
						// 走査するため ESM の CC プレフィクスはそもそもリストに登場しないから。
						// またリストからは要らないファイルまで入っているが必要な項目だけ入れ替える。
						foreach (string fn in hashCC)
						{
							string cc;

							if (AppOptions.tesEnv.IsCCFile(fn, out cc))
							{
								// 結果はキーと値が [CC*.esp]=[CC*.esl] のように格納されている
								ccKey[cc] = fn;
							}
						}
					}

					// (3)

					foreach (GenericReferenceItem refItem in this.m_genericReferenceMaster.Values)
					{
						// This links each reference to its base object when the object was
						// registered. A reference whose base was not found keeps its existing
						// BaseObject.
						string baseKey = GenericObjectItem.GetKey(refItem.BaseOwner, refItem.BaseId);

						if (this.m_genericObjectMaster.ContainsKey(baseKey))
						{
							refItem.BaseObject = this.m_genericObjectMaster[baseKey];
						}
					}

					// (4)

					foreach (VoiceFileItem vf in this.m_voiceFileMaster.MasterItems.Values)
					{
						// LIP entries are skipped in this first pass. They are attached to their
						// audio file below, or handled in the second pass.
						if (vf.IsLipMaster)
						{
							continue;
						}

						CheckResultItem check = new CheckResultItem();
						check.VoiceFileRef = vf;

						// あとでリップと合わせるのが難しそうなので丸付け処理が変則でもここでやります。

						if (!AppOptions.overrideVoiceFormat)
						{
							// The LIP key reuses the audio file's form ID, response number and
							// base path, with ".lip" appended to the relative path without its
							// extension, so "a\b" looks for "a\b.lip".
							string cellKey = VoiceFileItem.GetKey(vf.FormId, vf.ResponseNum, vf.RelativePathWithoutExt + ".lip", vf.AudioBasePath);

							if (this.m_voiceFileMaster.MasterItems.ContainsKey(cellKey))
							{
								VoiceFileItem lipvf = this.m_voiceFileMaster.MasterItems[cellKey];

								// LIP 用ファイルのパスを格納する
								vf.SetFile(lipvf.LipBasePath, lipvf.LipRelativePath, lipvf.LipBsaReader);

								// Marking the LIP as referred keeps the second pass from listing
								// it again as a separate row.
								lipvf.IsLipReferred = true;
							}
						}

						// このボイスファイルのプラグインが CC の対象である可能性を考慮する。
						// DialogResponse のキーは FormOwner から計算しているので、
						// [CC*.esp]=[CC*.esl] の辞書で読み替えたプラグイン名でキーを求める。
						//
						// CC 辞書に無い .esp の場合は、ヒットしなければ .esl でも調べる。
						// 合致する場合は参照値は .esl のものを使用する。

						string responseKey;

						// A CC plugin listed in ccKey is looked up under its mapped name. For
						// another ESP in a CC environment, "x.esp" is tried first and then
						// "x.esl". Everywhere else the plugin name is used as it is.
						if (AppOptions.tesEnv.IsSupportCC() && ccKey.ContainsKey(vf.PluginName))
						{
							// CC 検索対象＆検索対象データにファイル名が含まれている場合は置換えキーを検索
							responseKey = DialogResponseItem.GetKey(ccKey[vf.PluginName], vf.FormId, vf.ResponseNum);
						}
						else if (AppOptions.tesEnv.IsSupportCC() && AppOptions.tesEnv.IsEspFile(vf.PluginName))
						{
							// ESP なので検索してみてヒットしないときに ESL にして再検索する

							responseKey = DialogResponseItem.GetKey(vf.PluginName, vf.FormId, vf.ResponseNum);
							if (!this.m_dialogResponseMaster.ContainsKey(responseKey))
							{
								responseKey = DialogResponseItem.GetKey(BxPath.ChangeExtension(vf.PluginName, ".esl"), vf.FormId, vf.ResponseNum);
							}
						}
						else
						{
							// 非 CC 環境では元の値をそのまま使う
							responseKey = DialogResponseItem.GetKey(vf.PluginName, vf.FormId, vf.ResponseNum);
						}

						if (this.m_dialogResponseMaster.ContainsKey(responseKey))
						{
							// HasVoiceFile is what step 6 checks to decide that this response
							// already has a voice.
							this.m_dialogResponseMaster[responseKey].HasVoiceFile = true;

							check.DialogResponseRef = this.m_dialogResponseMaster[responseKey];
							check.State = this.m_dialogResponseMaster[responseKey].State | vf.State;

							// The topic is found through the response's parent topic. If it is
							// missing, the placeholder topic is used, so the quest lookup below
							// then uses the placeholder's QuestOwner and QuestId.
							string topicKey = DialogTopicItem.GetKey(check.DialogResponseRef.ParentTopicOwner, check.DialogResponseRef.ParentTopicId);

							if (this.m_dialogTopicMaster.ContainsKey(topicKey))
							{
								// 親トピックが手元にあればそれを使う
								check.DialogTopicRef = this.m_dialogTopicMaster[topicKey];
							}
							else
							{
								// 見つからなかったら NEW した疑似オブジェクトに差し替える
								check.DialogTopicRef = lacktopic;
							}

							string questKey = GenericObjectItem.GetKey(check.DialogTopicRef.QuestOwner, check.DialogTopicRef.QuestId);

							if (this.m_genericObjectMaster.ContainsKey(questKey))
							{
								// クエストがあればそれを使う
								check.QuestRef = this.m_genericObjectMaster[questKey];
							}
							else
							{
								// 見つからなかったら NEW した疑似オブジェクトに差し替える
								check.QuestRef = lackgenericObject;
							}

							// The info key combines the response's own owner and ID with its
							// parent topic owner and ID.
							string infoKey = DialogInfoItem.GetKey(
								check.DialogResponseRef.FormOwner,
								check.DialogResponseRef.FormId,
								check.DialogResponseRef.ParentTopicOwner,
								check.DialogResponseRef.ParentTopicId);

							if (this.m_dialogInfoMaster.ContainsKey(infoKey))
							{
								check.DialogInfoRef = this.m_dialogInfoMaster[infoKey];
							}
							else
							{
								check.DialogInfoRef = lackinfo;
							}

							this.m_checkResult.Add(check);
							checkCount++;
						}
						else if (AppOptions.showVoicesWithoutDialogue)
						{
							// ダイアログがないファイル表示向けダミーレコードを格納する

							DialogResponseItem dr = new DialogResponseItem();
							// Without a matching response, a dummy response built from the voice
							// file keeps the row sortable and marks it NoDialogue. When
							// showVoicesWithoutDialogue is off, the file produces no row.
							dr.Index = GetLoadOrderIndex(vf.PluginName);
							dr.FormOwner = vf.PluginName;
							dr.FormId = vf.FormId;
							dr.ResponseNum = vf.ResponseNum;

							check.DialogResponseRef = dr;
							check.DialogTopicRef = lacktopic;
							check.DialogInfoRef = lackinfo;
							check.QuestRef = lackgenericObject;
							check.State = vf.State | CheckState.NoDialogue;

							this.m_checkResult.Add(check);
							checkCount++;
						}
					}

					// 音声ファイルから参照されなかった LIP ファイルは 2 巡目で処理する。

					// (5)

					if (!AppOptions.overrideVoiceFormat)
					{
						// LIP files that no audio file claimed get their own rows, matched by the
						// same key rules as the first pass.
						foreach (VoiceFileItem vf in this.m_voiceFileMaster.MasterItems.Values)
						{
							if ((vf.IsLipMaster) && (!vf.IsLipReferred))
							{
								CheckResultItem check = new CheckResultItem();
								check.VoiceFileRef = vf;

								string responseKey;

								if (AppOptions.tesEnv.IsSupportCC() && ccKey.ContainsKey(vf.PluginName))
								{
									responseKey = DialogResponseItem.GetKey(ccKey[vf.PluginName], vf.FormId, vf.ResponseNum);
								}
								else if (AppOptions.tesEnv.IsSupportCC() && AppOptions.tesEnv.IsEspFile(vf.PluginName))
								{
									responseKey = DialogResponseItem.GetKey(vf.PluginName, vf.FormId, vf.ResponseNum);
									if (!this.m_dialogResponseMaster.ContainsKey(responseKey))
									{
										responseKey = DialogResponseItem.GetKey(BxPath.ChangeExtension(vf.PluginName, ".esl"), vf.FormId, vf.ResponseNum);
									}
								}
								else
								{
									responseKey = DialogResponseItem.GetKey(vf.PluginName, vf.FormId, vf.ResponseNum);
								}

								if (this.m_dialogResponseMaster.ContainsKey(responseKey))
								{
									this.m_dialogResponseMaster[responseKey].HasVoiceFile = true;

									check.DialogResponseRef = this.m_dialogResponseMaster[responseKey];
									check.State = this.m_dialogResponseMaster[responseKey].State | vf.State;

									string topicKey = DialogTopicItem.GetKey(check.DialogResponseRef.ParentTopicOwner, check.DialogResponseRef.ParentTopicId);

									if (this.m_dialogTopicMaster.ContainsKey(topicKey))
									{
										check.DialogTopicRef = this.m_dialogTopicMaster[topicKey];
									}
									else
									{
										check.DialogTopicRef = lacktopic;
									}

									string questKey = GenericObjectItem.GetKey(check.DialogTopicRef.QuestOwner, check.DialogTopicRef.QuestId);

									if (this.m_genericObjectMaster.ContainsKey(questKey))
									{
										check.QuestRef = this.m_genericObjectMaster[questKey];
									}
									else
									{
										check.QuestRef = lackgenericObject;
									}

									string infoKey = DialogInfoItem.GetKey(
										check.DialogResponseRef.FormOwner,
										check.DialogResponseRef.FormId,
										check.DialogResponseRef.ParentTopicOwner,
										check.DialogResponseRef.ParentTopicId);

									if (this.m_dialogInfoMaster.ContainsKey(infoKey))
									{
										check.DialogInfoRef = this.m_dialogInfoMaster[infoKey];
									}
									else
									{
										check.DialogInfoRef = lackinfo;
									}

									this.m_checkResult.Add(check);
									checkCount++;
								}
								else if (AppOptions.showVoicesWithoutDialogue)
								{
									// ダイアログがないファイル表示向けダミーレコードを格納する

									DialogResponseItem dr = new DialogResponseItem();
									dr.Index = GetLoadOrderIndex(vf.PluginName);
									dr.FormOwner = vf.PluginName;
									dr.FormId = vf.FormId;
									dr.ResponseNum = vf.ResponseNum;

									check.DialogResponseRef = dr;
									check.DialogTopicRef = lacktopic;
									check.DialogInfoRef = lackinfo;
									check.QuestRef = lackgenericObject;
									check.State = vf.State | CheckState.NoDialogue;

									this.m_checkResult.Add(check);
									checkCount++;
								}
							}
						}
					}

					// (6)

					// Dialog がプラグインにあるのにボイスがない(Race,Gender が抜けてたりの)ものを格納

					if (AppOptions.showDialoguesWithoutVoice)
					{
						// Only responses from non-master plugins that the passes above did not
						// flag are listed, so this step has to run after both passes.
						foreach (DialogResponseItem res in this.m_dialogResponseMaster.Values)
						{
							if ((!res.IsMasterRecord) && (!res.HasVoiceFile))
							{
								CheckResultItem check = new CheckResultItem();
								check.DialogResponseRef = res;
								check.VoiceFileRef = null;
								check.State = res.State | CheckState.NoVoiceFile;

								string topicKey = DialogTopicItem.GetKey(check.DialogResponseRef.ParentTopicOwner, check.DialogResponseRef.ParentTopicId);

								if (this.m_dialogTopicMaster.ContainsKey(topicKey))
								{
									check.DialogTopicRef = this.m_dialogTopicMaster[topicKey];
								}
								else
								{
									check.DialogTopicRef = lacktopic;
								}

								string questKey = GenericObjectItem.GetKey(check.DialogTopicRef.QuestOwner, check.DialogTopicRef.QuestId);

								if (this.m_genericObjectMaster.ContainsKey(questKey))
								{
									check.QuestRef = this.m_genericObjectMaster[questKey];
								}
								else
								{
									check.QuestRef = lackgenericObject;
								}

								string infoKey = DialogInfoItem.GetKey(
									check.DialogResponseRef.FormOwner,
									check.DialogResponseRef.FormId,
									check.DialogResponseRef.ParentTopicOwner,
									check.DialogResponseRef.ParentTopicId);

								if (this.m_dialogInfoMaster.ContainsKey(infoKey))
								{
									check.DialogInfoRef = this.m_dialogInfoMaster[infoKey];
								}
								else
								{
									check.DialogInfoRef = lackinfo;
								}

								this.m_checkResult.Add(check);
								checkCount++;
							}
						}
					}

					// (7)

					stopwatch.Stop();
					// The count and timing are logged before the sort, which is timed separately.
					LogDebugFormat("Check complete. {0:#,0} items. - {1:F2} sec.\r\n", checkCount, stopwatch.Elapsed.TotalSeconds);

					stopwatch.Reset();
					stopwatch.Start();
					// The result list is sorted in place once, after all rows have been added.
					this.m_checkResult.Sort(CompareResultBy_Default);
					stopwatch.Stop();

					LogDebugFormat("Sort complete. {0:F2} sec.\r\n", stopwatch.Elapsed.TotalSeconds);
				}

				catch (Exception ex)
				{
					LogErrExpWrite(ex, null);
				}
			}
		}

		/// <summary>
		/// <para>ブラウズ用データテーブルを生成して返却します。</para>
		/// </summary>
		/// <returns>データテーブル</returns>
		private DataTable NewDataTable()
		{
			// Columns are added in the order AppOptions.columnDef enumerates them, each with the
			// name and type its definition declares.
			DataTable dt = new DataTable();

			foreach (ColumnDefItem item in AppOptions.columnDef.Values)
			{
				dt.Columns.Add(item.Name, item.ValueType);
			}

			return (dt);
		}
	}
}
