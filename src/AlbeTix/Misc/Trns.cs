/*
 * Loads translated strings from text resources, either embedded in the executing assembly or
 * stored as files under the Res folder, into case-insensitive nested dictionaries of section,
 * language and key. Initialize must run first: it records the manifest names, fixes the language
 * and encoding, and loads every base name that has an English file, with the assembly's own name
 * last. It then fills gaps in the other languages from English. GetRawSection is the core lookup,
 * and the Get, Format, Font, Color and Evaluate helpers all go through it.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Drawing;

namespace AlbeTix.Misc
{
	/// <summary>EXE/DLLアセンブリに組み込まれた文字列分類表示支援クラス</summary>
	public class Trns
	{
		/// <summary>
		/// Key-to-text map; OrdinalIgnoreCase makes "$Title" and "$TITLE" the same entry.
		/// </summary>
		protected class TrnsDictionary : Dictionary<string, string>
		{
			public TrnsDictionary() : base(StringComparer.OrdinalIgnoreCase) { }
			public TrnsDictionary(IDictionary<string, string> dictionary) : base(dictionary, StringComparer.OrdinalIgnoreCase) { }
		}
		/// <summary>Resourceフォルダのサブフォルダ名</summary>
		public static string ResFolderName = "Res";
		/// <summary>既定のセクション名</summary>
		protected static string DefaultSectionName = "Resource";

		/// <summary>Resourceファイル名の中間キーワード</summary>
		public static string ResFileMidfix = "resource";
		/// <summary>有効言語</summary>
		public static string Language { get; private set; }
		/// <summary>既定セクションの言語別辞書</summary>
		protected static TrnsLangDictionary m_defaultDic = new TrnsLangDictionary();

		/// <summary>既定の言語</summary>
		protected const string DefaultLanguage = "English";

		/// <summary>
		/// Language-to-dictionary map, also case-insensitive, so "english" finds the "English"
		/// dictionary.
		/// </summary>
		protected  class TrnsLangDictionary : Dictionary<string, TrnsDictionary>
		{
			public TrnsLangDictionary() : base(StringComparer.OrdinalIgnoreCase) { }
			public TrnsLangDictionary(IDictionary<string, TrnsDictionary> dictionary) : base(dictionary, StringComparer.OrdinalIgnoreCase) { }
		}
		/// <summary>
		/// Maps a section name to its language map; Initialize registers m_defaultDic here under
		/// DefaultSectionName.
		/// </summary>
		protected static Dictionary<string, TrnsLangDictionary> m_trnsDics = new Dictionary<string, TrnsLangDictionary>(StringComparer.OrdinalIgnoreCase);

		/// <summary>アセンブリ内のResource名一覧</summary>
		private static Dictionary<string, string> m_resourceNameDict = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		/// <summary>デバッグモード。有効時は辞書整合性チェック結果をログファイルに出力する。</summary>
		public static bool DebugMode { get; set; }

		/// <summary>エンコード</summary>
		public static Encoding Encoding { get; set; }

		/// <summary>
		/// Returns false when the chosen language has no dictionary in the default section, after
		/// switching Language to English. For example, Initialize("French") without French entries
		/// in that section ends with Language set to "English". Null or empty arguments pick
		/// English and UTF-8.
		/// </summary>
		public static bool Initialize(string language = null, Encoding encoding = null)
		{
			bool result = true;

			// アセンブリ内の全ResourceファイルをFileManager辞書に登録
			m_resourceNameDict.Clear();
			// Each name is stored under itself in a case-insensitive map, so a lookup with any
			// casing recovers the exact manifest name that GetManifestResourceStream needs.
			foreach (string nameIn in Assembly.GetExecutingAssembly().GetManifestResourceNames())
			{
				// 例：LazyVoiceFinder.Res.LazyVoiceFinder_resource_[language].txt
				m_resourceNameDict.Add(nameIn, nameIn);
			}

			// 言語選択
			if (string.IsNullOrEmpty(language))
			{
				language = DefaultLanguage;
			}
			Trns.Language = language;

			// Resourceファイルのエンコーディングを確定
			if (encoding == null)
			{
				// The encoding is fixed before loading because LoadResourceCore reads
				// Trns.Encoding.
				encoding = Encoding.GetEncoding("UTF-8");
			}
			Trns.Encoding = encoding;

			// Resourceファイルの読み込み
			m_trnsDics.Clear();
			// Clearing m_defaultDic and re-adding the same object keeps the default-section entry
			// identical to m_defaultDic, which GetLanguageList reads.
			m_defaultDic.Clear();
			m_trnsDics.Add(DefaultSectionName, m_defaultDic);
			// Other base names load first and the assembly's own name loads last. LoadResourceCore
			// overwrites existing keys, so the assembly's own entries win for the same section,
			// language and key.
			foreach (string filename in GetResourceFileListWithoutApp())
			{
				LoadResource(filename);
			}
			LoadResource(Trns.GetAppName());

			// 各言語辞書の整合性チェック
			CheckDictConsistency();

			// 検査
			if (!m_defaultDic.ContainsKey(Trns.Language))
			{
				Trns.Language = DefaultLanguage;
				result = false;
			}

			return result;
		}
		/// <summary>辞書の整合性チェック。</summary>
		protected static bool CheckDictConsistency()
		{
			// For each section, checks that an English dictionary exists and compares every
			// language of the default section against it, counting missing and extra keys. Missing
			// keys are copied from English so that later lookups find them. Returns true only when
			// no error was counted; the report is written only in DebugMode.
			int errCount = 0;
			StringBuilder sb = new StringBuilder();

			sb.AppendFormat("Consistency check of translation dictionaries at {0}\r\n", DateTime.Now.ToString());
			foreach (string dicKeyword in m_trnsDics.Keys)
			{
				TrnsLangDictionary trnsDic = m_trnsDics[dicKeyword];
				sb.AppendFormat("[{0}]\r\n", dicKeyword);

				bool exist_Default = true;
				if (!trnsDic.ContainsKey(DefaultLanguage))
				{
					exist_Default = false;
					errCount++;
					sb.AppendFormat("ERROR: Default lang '{0}' dictionary not found.\r\n", DefaultLanguage);
				}
				// The languages come from the default section, so a language present only in some
				// other section is never checked there.
				foreach (string lang in GetLanguageList())
				{
					sb.AppendFormat("[{0}] {1}\r\n", dicKeyword, lang);
					if (!trnsDic.ContainsKey(lang))
					{
						sb.Append("\tWARNING: dictionary not found.\r\n");
					}
					else
					{
						sb.AppendFormat("\tEntries={0}\r\n", trnsDic[lang].Count);
						// Skipping English here also keeps the loop below from adding keys to the
						// dictionary it is enumerating.
						if (!lang.Equals(DefaultLanguage, StringComparison.OrdinalIgnoreCase))
						{
							// 言語がデフォルト言語以外 => 整合性チェック実施

							if (!exist_Default)
							{
								sb.Append("\tWARNING: Skip missing and excessive check.\r\n");
							}
							else
							{
								// デフォルト言語辞書にエントリがあり、指定言語辞書にエントリがない
								sb.Append("\tMissing definitions:\r\n");
								foreach (string key in trnsDic[DefaultLanguage].Keys)
								{
									if (!trnsDic[lang].ContainsKey(key))
									{
										errCount++;
										sb.Append("\t\t" + key + "\r\n");
										trnsDic[lang][key] = trnsDic[DefaultLanguage][key];		// デフォルト言語にて補填
									}
								}

								// デフォルト言語辞書にエントリがなく、指定言語辞書にエントリがある（警告のみ）
								sb.Append("\tExcessive definitions:\r\n");
								// Extra keys are counted and reported but kept.
								foreach (string key in trnsDic[lang].Keys)
								{
									if (!trnsDic[DefaultLanguage].ContainsKey(key))
									{
										errCount++;
										sb.Append("\t\t" + key + "\r\n");
									}
								}
							}
						}
					}
				}
			}
			sb.Append("End.\r\n");

			if (DebugMode)
			{
				try
				{
					// Writes <AppFolder>\<AppName>_Trns.log, replacing any earlier log; any I/O
					// failure is ignored.
					using (FileStream fs = new FileStream(Path.Combine(GetAppFolder(), GetAppName() + "_Trns.log"), FileMode.Create, FileAccess.Write, FileShare.Read))
					using (StreamWriter sw = new StreamWriter(fs, Encoding.GetEncoding("UTF-8")))
					{
						sw.Write(sb.ToString());
					}
				}
				catch
				{
				}
			}

			return errCount == 0;
		}

		protected static string GetAppName()
		{
			return Assembly.GetExecutingAssembly().GetName().Name;
		}
		protected static string GetAppFolder()
		{
			return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
		}
		protected static string GetResFolder()
		{
			return Path.Combine(GetAppFolder(), ResFolderName);
		}
		/// <summary>
		/// Example: "Main" with language "Japanese" gives
		/// &lt;AppFolder&gt;\Res\Main_resource_Japanese.txt. Null arguments use the current
		/// Language and ResFolderName.
		/// </summary>
		public static string GetResFilePath(string filename, string language = null, string resFolder = null)
		{
			if (language == null)
			{
				language = Language;
			}
			if (resFolder == null)
			{
				resFolder = ResFolderName;
			}
			string resFilename = string.Format("{0}_{1}_{2}.txt", filename, ResFileMidfix, language);
			resFilename = Path.Combine(GetAppFolder(), resFolder, resFilename);

			return resFilename;
		}
		public static string GetResResPath(string filename, string language = null)
		{
			if (language == null)
			{
				language = Language;
			}
			// Builds the manifest name, for example <AppName>.Res.Main_resource_Japanese.txt, and
			// drops the "Res." part when ResFolderName is empty. A case-insensitive hit swaps in
			// the exact stored name; an unknown name is returned unchanged.
			string resResName = string.Format("{0}.{1}{2}_{3}_{4}.txt", GetAppName(), ResFolderName.Length > 0 ? ResFolderName + "." : "", filename, ResFileMidfix, language);
			if (m_resourceNameDict.ContainsKey(resResName))
			{
				resResName = m_resourceNameDict[resResName];
			}
			return resResName;
		}
		/// <summary>
		/// Lists the languages loaded into the default section, not the files found on disk.
		/// </summary>
		public static List<string> GetLanguageList()
		{
			return m_defaultDic.Keys.ToList<string>();
		}
		/// <summary>
		/// Collects language names only from files named after the assembly itself, both embedded
		/// ones and those under the Res folder and its subfolders. LoadResource uses this list, so
		/// another base name's language is loaded only if the assembly's own file exists in that
		/// language.
		/// </summary>
		public static List<string> GetResourceLanguageList()
		{
			// アセンブリ内
			SortedSet<string> langs = new SortedSet<string>(StringComparer.OrdinalIgnoreCase);
			string namePrefix = string.Format("{0}.{1}{2}_{3}_", GetAppName(), ResFolderName.Length > 0 ? ResFolderName + "." : "", GetAppName(), ResFileMidfix);
			// The language part may not contain a dot and must be followed by .txt.
			Regex nameRegex = new Regex("^" + Regex.Escape(namePrefix) + "[^\\.]*?\\.txt$", RegexOptions.IgnoreCase);
			foreach (string resName in m_resourceNameDict.Values)
			{
				if (nameRegex.IsMatch(resName))
				{
					string lang = BxPath.GetFileNameWithoutExtension(resName.Substring(namePrefix.Length));
					if (lang.Length > 0)
					{
						langs.Add(lang);
					}
				}
			}

			// 外部
			namePrefix = string.Format("{0}_{1}_", GetAppName(), ResFileMidfix);
			if (Directory.Exists(GetResFolder()))
			{
				foreach (string filePath in Directory.EnumerateFiles(GetResFolder(), namePrefix + "*.txt", SearchOption.AllDirectories))
				{
					string lang = BxPath.GetFileNameWithoutExtension(filePath).Substring(namePrefix.Length);
					if (lang.Length > 0)
					{
						langs.Add(lang);
					}
				}
			}

			// 整形
			List<string> languages = new List<string>();
			// The SortedSet has already merged names that differ only in case; each remaining name
			// gets an upper-case first letter, so "japanese" becomes "Japanese".
			foreach (string lang in langs)
			{
				languages.Add(lang.Substring(0, 1).ToUpper() + lang.Substring(1));
			}

			return languages;
		}
		/// <summary>アセンブリ内の全Resourceファイルの一覧を取得する（命名規則外は除外）</summary>
		/// <param name="filePrefix"></param>
		/// <returns></returns>
		private static List<string> GetResourceFileListWithoutApp(string filePrefix = "")
		{
			// アセンブリ内
			SortedSet<string> filenames = new SortedSet<string>(StringComparer.OrdinalIgnoreCase);
			// Only base names that have an English file count. The lazy .*? and the dot-free group
			// capture the last dotted segment, so <AppName>.Res.Sub.Dialog_resource_English.txt
			// yields "Dialog".
			string namePrefix = string.Format("{0}.{1}", GetAppName(), ResFolderName.Length > 0 ? ResFolderName + "." : "");
			string englishSuffix = string.Format("_{0}_{1}.txt", ResFileMidfix, DefaultLanguage);
			Regex nameRegex = new Regex("^" + Regex.Escape(namePrefix) + ".*?(" + Regex.Escape(filePrefix) + "[^\\.]*?)" + Regex.Escape(englishSuffix) + "$", RegexOptions.IgnoreCase);
			foreach (string resName in m_resourceNameDict.Values)
			{
				Match match = nameRegex.Match(resName);
				if (match.Success && match.Groups[1].Value.Length > 0)
				{
					filenames.Add(match.Groups[1].Value);
				}
			}

			// 外部
			if (Directory.Exists(GetResFolder()))
			{
				// Files found by the wildcard are matched again to capture the part before
				// _resource_English.txt.
				nameRegex = new Regex("^(" + Regex.Escape(filePrefix) + ".*?)" + Regex.Escape(englishSuffix) + "$", RegexOptions.IgnoreCase);
				foreach (string filePath in Directory.EnumerateFiles(GetResFolder(), filePrefix + "*" + englishSuffix, SearchOption.AllDirectories))
				{
					string fileName = Path.GetFileName(filePath);
					Match match = nameRegex.Match(fileName);
					if (match.Success && match.Groups[1].Value.Length > 0)
					{
						filenames.Add(match.Groups[1].Value);
					}
				}
			}

			// The assembly's own base name is removed because Initialize loads it separately,
			// last.
			filenames.Remove(GetAppName());
			return filenames.ToList();
		}
		public static Stream FindResource(string filename, string language)
		{
			// Tries the external file first, and falls back to the embedded resource when opening
			// it throws for any reason. Returns null when neither exists, since
			// GetManifestResourceStream gives null for an unknown name.
			Stream stream = null;
			try
			{
				// 外部ファイル
				string filePath = GetResFilePath(filename, language);
				stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
			}
			catch (Exception)
			{
			}
			if (stream == null)
			{
				// アセンブリ内
				Assembly assembly = Assembly.GetExecutingAssembly();
				string streamName = GetResResPath(filename, language);
				stream = assembly.GetManifestResourceStream(streamName);
			}

			return stream;
		}
		protected static void LoadResourceCore(Stream stream, string language)
		{
			// Every entry's escaped string in every section is stored under the given language,
			// replacing any earlier value for that key. A language dictionary is created only when
			// a section has at least one entry.
			BxResFile resFile = new BxResFile(false, "=");
			resFile.Load(stream, Encoding);

			// セクション走査
			foreach (string section in resFile.GetSections())
			{
				// セクション辞書取得
				if (!m_trnsDics.ContainsKey(section))
				{
					m_trnsDics.Add(section, new TrnsLangDictionary());
				}
				TrnsLangDictionary trnsDic = m_trnsDics[section];

				// エントリ取得
				List<string> entries = resFile.GetEntries(section);
				if (entries.Count > 0)
				{
					foreach (string entry in entries)
					{
						string value = resFile.GetEscapedString(section, entry, "");
						if (!trnsDic.ContainsKey(language))
						{
							trnsDic[language] = new TrnsDictionary();
						}
						trnsDic[language][entry] = value;
					}
				}
			}

		}
		public static void LoadResource(string filename)
		{
			Stream stream = null;

			// Resourceの読み込み
			// 英語辞書
			stream = Trns.FindResource(filename, DefaultLanguage);
			if (stream != null)
			{
				LoadResourceCore(stream, DefaultLanguage);
			}

			// 指定言語辞書
			foreach (string lang in Trns.GetResourceLanguageList())
			{
				if (!lang.Equals(DefaultLanguage, StringComparison.OrdinalIgnoreCase))
				{
					stream = Trns.FindResource(filename, lang);
					if (stream != null)
					{
						LoadResourceCore(stream, lang);
					}
				}
			}
		}

		/// <summary>指定ファイル上\セクションにおける指定キーの値を文字列で取得。変換前の文字列取得 </summary>
		public static string GetRawSection(string section, string key, string defValue, bool canOmit = false)
		{
			// 指定セクション辞書取得
			if (!m_trnsDics.ContainsKey(section))
			{
				return defValue;
			}
			TrnsLangDictionary trnsDic = m_trnsDics[section];

			// 指定言語辞書取得
			TrnsDictionary langDic;
			// Falls back to English when the current language has no dictionary in this section,
			// and to defValue when English is missing too.
			if (!trnsDic.ContainsKey(Language))
			{
				if (!trnsDic.ContainsKey(DefaultLanguage))
				{
					return defValue;
				}
				langDic = trnsDic[DefaultLanguage];
			}
			else
			{
				langDic = trnsDic[Language];
			}

			// Keys are stored with a leading "$", so "Title" and "$Title" find the same entry.
			if (!key.StartsWith("$"))
			{
				key = "$" + key;
			}
			if (!langDic.ContainsKey(key))
			{
				return defValue;
			}
			string result = langDic[key];
			// A value starting with "$" names another key in the same section: with $OK=$Yes and
			// $Yes=Yes, looking up OK returns Yes. The original defValue is carried along.
			if (result.StartsWith("$"))
			{
				// リンクの場合
				if (key.Length < 2)
				{
					return defValue;
				}
				return GetRawSection(section, result, defValue);
			}
			else
			{
				return result;
			}
		}

		/// <summary>指定ファイル上\デフォルトセクションにおける指定キーの値を文字列で取得。変換前の文字列取得 </summary>
		public static string GetRaw(string key, string defValue, bool canOmit = false)
		{
			return GetRawSection(DefaultSectionName, key, defValue, canOmit);
		}

		/// <summary>指定ファイル上\指定セクションにおける指定キーの値を文字列で取得</summary>
		public static string GetSection(string section, string transString, bool canOmit = false)
		{
			string key = transString;
			string defValue = transString;
			// Splits "key,default" at the first comma when that comma is past index 0. "Save,Save
			// file" gives key Save and default Save file, and "A,b,c" keeps "b,c" as the default.
			// ",x" or a string with no comma uses the whole string as both key and default.
			int pos = transString.IndexOf(',');
			if (pos >= 1)
			{
				key = transString.Substring(0, pos);
				defValue = transString.Substring(pos + 1);
			}
			return GetRawSection(section, key, defValue, canOmit);
		}

		/// <summary>指定ファイル上\デフォルトセクションにおける指定キーの値を文字列で取得</summary>
		public static string Get(string transString, bool canOmit = false)
		{
			return GetSection(Trns.DefaultSectionName, transString, canOmit);
		}

		/// <summary>指定ファイル上\指定セクションにおける指定キーの値を整形文字列で取得</summary>
		public static string GetFormatSection(string section, string transString, params object[] objs)
		{
			// The translated text becomes the format string, so braces in it are treated as format
			// items.
			return string.Format(GetSection(section, transString), objs);
		}

		/// <summary>指定ファイル上\デフォルトセクションにおける指定キーの値を整形文字列で取得</summary>
		public static string GetFormat(string transString, params object[] objs)
		{
			return string.Format(Get(transString), objs);
		}

		/// <summary>タブストップ位置の取得。廃止予定。</summary>
		[Obsolete("廃止予定。動作保証外。")]
		public static int[] GetTabWidths(string key, string defValue)
		{
			// Reads a comma-separated list of integers and keeps at most 16. Any non-integer item,
			// or no value at all, returns the single width 4.
			string str = GetRaw(key, defValue).Trim();
			if (str.Length > 0)
			{
				string[] strs = str.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
				if (strs.Length > 0)
				{
					bool error = false;
					List<int> tabWidths = new List<int>();
					foreach (string s in strs)
					{
						int w;
						if (int.TryParse(s, out w))
						{
							tabWidths.Add(w);
							if (tabWidths.Count >= 16)
							{
								// タブストップは16個まで
								break;
							}
						}
						else
						{
							error = true;
							break;
						}
					}
					if (!error && tabWidths.Count > 0)
					{
						return tabWidths.ToArray();
					}
				}
			}

			return new int[] { 4 };
		}

		/// <summary>フォント取得</summary>
		public static Font GetFontSection(string section, string key, string defValue)
		{
			// An empty value keeps SystemFonts.DefaultFont. For example, "Arial,12,bold,u" gives
			// Arial 12 with Bold and Underline. Only the first letter of each style item counts,
			// unknown items are ignored, and an unparsable size stays 9.
			Font font = SystemFonts.DefaultFont;
			string str = GetRawSection(section, key, defValue).Trim();
			if (str.Length > 0)
			{
				string name = "Arial";
				int size = 9;
				System.Drawing.FontStyle style = System.Drawing.FontStyle.Regular;
				string[] strs = str.Split(new char[] { ',' });
				if (strs.Length >= 1)
				{
					if (strs[0].Length > 0)
					{
						name = strs[0];
					}
				}
				if (strs.Length >= 2)
				{
					int newsize;
					if (strs[1].Length > 0)
					{
						if (int.TryParse(strs[1], out newsize))
						{
							size = newsize;
						}
					}
				}
				for (int k = 2; k < strs.Length; ++k)
				{
					if (strs[k].Length > 0)
					{
						char first = strs[k].ToLower()[0];
						switch (first)
						{
							case 'i':
								style |= System.Drawing.FontStyle.Italic;
								break;
							case 'b':
								style |= System.Drawing.FontStyle.Bold;
								break;
							case 's':
								style |= System.Drawing.FontStyle.Strikeout;
								break;
							case 'u':
								style |= System.Drawing.FontStyle.Underline;
								break;
						}
					}
				}
				font = new Font(name, size, style);
			}

			return font;
		}

		/// <summary>フォント取得</summary>
		public static Font GetFont(string key, string defValue)
		{
			return GetFontSection(DefaultSectionName, key, defValue);
		}

		/// <summary>色取得</summary>
		public static Color GetColorSection(string section, string key, string defValue)
		{
			// An empty value gives Black.
			Color color = Color.Black;
			string str = GetRawSection(section, key, defValue).Trim();
			if (str.Length > 0)
			{
				// "_Red" selects Color.FromName("Red"). Anything else, such as "#FF8000" or a lone
				// "_", goes to ColorTranslator.FromHtml.
				if (str.Length > 1 && str.StartsWith("_"))
				{
					// 名前で色を指定した場合
					color = Color.FromName(str.Substring(1));
				}
				else
				{
					// RGBで色を指定した場合
					color = ColorTranslator.FromHtml(str);
				}
			}

			return color;
		}
		/// <summary>色取得</summary>
		public static Color GetColor(string key, string defValue)
		{
			return GetColorSection(DefaultSectionName, key, defValue);
		}

		#region 文字列置換機能
		/// <summary>
		/// Matches ${name}, or $ followed by non-whitespace. The braced form is tried first, so
		/// "${A}B" captures A, while "$A!" captures "A!" because \S+ takes every non-space
		/// character.
		/// </summary>
		static private Regex m_regexEval = new Regex(@"\$\{(?<var>.*?)\}|\$(?<var>\S+)", RegexOptions.Compiled);

		/// <summary>指定セクション内の値を参照して文字列を置換する</summary>
		/// <param name="evalString">置換する文字列。</param>
		/// <param name="isReplaced">1つでも置換が行われていればtrue</param>
		public static string EvaluateSection(string section, string evalString, out bool isReplaced, bool canOmit = false)
		{
			bool rep = false;
			isReplaced = false;
			if (string.IsNullOrEmpty(evalString))
			{
				return (evalString);
			}

			// Each match is replaced by the looked-up value, or by the bare variable name when
			// none is found, so an unknown $Foo becomes Foo and ${} becomes empty. isReplaced
			// turns true on any match, even when only the fallback was used.
			string s = Trns.m_regexEval.Replace(evalString,
				(Match m) =>
				{
					// 置換対象が見つかった
					rep = true;
					string variable = m.Groups["var"].Value;
					if (variable.Length <= 0)
					{
						return ("");
					}
					else
					{
						return GetRawSection(section, variable, variable, canOmit);
					}
				});

			isReplaced = rep;
			return (s);
		}
		/// <summary>指定セクション内の値を参照して文字列を置換する</summary>
		public static string EvaluateSection(string section, string evalString, bool canOmit = false)
		{
			bool dummy;
			return (EvaluateSection(section, evalString, out dummy, canOmit));
		}
		#endregion
	}
}
