/*
 * Keeps an INI-like file of named sections, each holding key/value entries, in memory in
 * m_sections, and reads it back from and writes it out to disk or a stream. Loading runs through
 * LoadCore, which parses line by line and honours options written after a section tag:
 * RawDataEndMark, Separator, Comment, SuppressTab, SuppressCRLF and ContinueLine. Typed getters
 * fetch text through GetString and convert it, falling back to the given default when the entry is
 * missing or does not parse. Typed writers turn the value into text and pass it to WriteString,
 * which saves the whole file at once when AutoSave is set. Static helpers escape and unescape
 * C-style sequences and comma-separated lists with optional quoting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Reflection;
using System.Globalization;

namespace AlbeTix.Misc
{
	// -- BxResFile --
	public class BxResFile
	{
		// - メンバ変数 -
		private string m_fileName;
		/// <summary>
		/// Maps each section name to its entries. Entries that appear before any section tag are
		/// stored under the empty name "".
		/// </summary>
		private BxResSections m_sections;

		// - プロパティ -
		public string FileName
		{
			get { return m_fileName; }
			// A name without a directory is resolved against the directory of the executing
			// assembly, so "app.res" becomes that directory plus "app.res". A null or empty name
			// throws ArgumentException.
			set
			{
				if(string.IsNullOrEmpty(value))
				{
					throw new ArgumentException("filename");
				}
				if(string.IsNullOrEmpty(System.IO.Path.GetDirectoryName(value)))
				{
					value = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), value);
				}
				m_fileName = value;
			}
		}
		/// <summary>
		/// Default key/value separator. A section can override it for its own lines during loading,
		/// but Save writes every entry with this value.
		/// </summary>
		public string Separator { get; set; }
		/// <summary>
		/// Default for the per-section SuppressTab option, which LoadCore copies at the start and
		/// again at each section tag.
		/// </summary>
		public bool SuppressTab { get; set; }
		/// <summary>
		/// When true, an IOException from Load or Save is rethrown. When false, it is swallowed,
		/// and Load reports the failure by returning false.
		/// </summary>
		public bool UseException { get; set; }
		public Encoding Encoding { get; set; }
		/// <summary>
		/// When true, every write, remove or clear saves the whole file immediately, so Writable
		/// and FileName must already be set for those calls to succeed.
		/// </summary>
		public bool AutoSave { get; set; }
		/// <summary>
		/// Save throws InvalidOperationException unless this is true.
		/// </summary>
		public bool Writable { get; set; }

		// - コンストラクタ -
		public BxResFile(bool writable = false, string separator = "=", bool useException = false, Encoding encoding = null)
		{
			m_fileName = "";
			m_sections = new BxResSections();
			Writable = writable;
			Separator = separator;
			SuppressTab = true;
			UseException = useException;
			// A null encoding falls back to UTF-8, which is then used for both loading and saving.
			Encoding = (encoding != null ? encoding : Encoding.GetEncoding("UTF-8"));
			AutoSave = false;
		}

		// - メソッド -
		/// <summary>
		/// ストリームからの読み込み(本体)
		/// </summary>
		/// <param name="stream">ストリーム</param>
		private void LoadCore(System.IO.Stream stream)
		{
			// Parser state carries over from one line to the next, and every field is reset at
			// each section tag. The section name starts as "", so lines before the first tag land
			// in the unnamed section.
			string nowSectionName = "";
			// Raw mode: lines are stored without trimming or comment stripping until a line
			// exactly equal to endMarkKey appears.
			bool isEndMark = false;
			string endMarkKey = "";
			// In raw mode, any line that starts with this prefix is skipped. An empty prefix
			// disables the check.
			string commnetKey = "";
			string separator = Separator;
			// Suffix that marks a value as continuing on the next line. When it is empty,
			// continuation is disabled, because isContinue is only set when this has at least one
			// character.
			string continueLine = "";
			// Key that continuation lines are appended to.
			string prevKey = "";
			bool suppressCurrentTab = SuppressTab;
			// When true, continuation lines are joined directly. When false, "\n" is inserted
			// before each appended line.
			bool suppressCRLF = true;
			// True when the previous line ended with the continuation suffix.
			bool isContinue = false;
			using(System.IO.StreamReader reader = new System.IO.StreamReader(stream, Encoding))
			{
				while(!reader.EndOfStream)
				{
					//1行取得
					var lineString = reader.ReadLine();

					//終了行タイプならば、別処理
					if(isEndMark)
					{
						//終端文字列に一致する行ならば読み込みモード解除
						if(lineString == endMarkKey)
						{
							// Only the separator returns to its default when a raw block ends. The
							// section's tab, continuation and CRLF options stay in force.
							isEndMark = false;
							endMarkKey = "";
							commnetKey = "";
							separator = Separator;
							continue;
						}

						//コメントキーから始まる行ならばスキップ
						if(commnetKey.Length > 0 && lineString.StartsWith(commnetKey))
						{
							continue;
						}
					}
					else
					{
						//タブ数え消し処理(但し、継続行の場合は行わない)
						if(!isContinue)
						{
							// Leading whitespace is stripped only when the line is not a
							// continuation, so continuation lines keep leading spaces.
							lineString = lineString.TrimStart();

							//空行はスキップ
							if(lineString.Length == 0) { continue; }

							//コメント行はスキップ
							if(lineString.StartsWith(";") || lineString.StartsWith("//")) { continue; }

							//セクションタグならば、セクションキーを更新する
							if(lineString[0] == '[')
							{
								// The per-section state is reset before the options are read, so
								// options never carry from one section into the next.
								isEndMark = false;
								endMarkKey = commnetKey = "";
								isContinue = false;
								separator = Separator;
								suppressCurrentTab = SuppressTab;
								continueLine = "";
								suppressCRLF = true;
								int endpos = lineString.IndexOf(']', 1);
								// IndexOf starts searching at 1, so endpos is either -1 or at
								// least 1. A tag with no ']' is ignored, but the reset above has
								// already happened. The tag "[]" gives endpos 1 and the name "",
								// which is the unnamed section.
								if(endpos < 1) { continue; }
								nowSectionName = lineString.Substring(1, endpos - 1).Trim();
								// A section that is declared again reuses its existing entries
								// instead of starting over.
								if(!m_sections.ContainsKey(nowSectionName)) { m_sections.Add(nowSectionName, new BxResEntries()); }

								//otherOption
								string otherOption = lineString.Substring(endpos + 1);

								//行終了識別文字列を設定する
								var regMatch = Regex.Match(otherOption, "(RawDataEndMark=)(\\S+)", RegexOptions.IgnoreCase);
								if(regMatch != null && regMatch.Success)
								{
									isEndMark = true;
									endMarkKey = regMatch.Groups[2].Value;
								}

								//区切り文字を設定する
								regMatch = Regex.Match(otherOption, "(Separator=)(\\S+)", RegexOptions.IgnoreCase);
								if(regMatch != null && regMatch.Success)
								{
									//エスケープ文字を解除する
									separator = UnescapeString(regMatch.Groups[2].Value);
								}

								//コメントキーを設定する
								regMatch = Regex.Match(otherOption, "(Comment=)(\\S+)", RegexOptions.IgnoreCase);
								if(regMatch != null && regMatch.Success)
								{
									//エスケープ文字を解除する
									commnetKey = UnescapeString(regMatch.Groups[2].Value);
								}

								//タブ除去オプションを設定する
								regMatch = Regex.Match(otherOption, "(SuppressTab=)(true|false)", RegexOptions.IgnoreCase);
								if(regMatch != null && regMatch.Success)
								{
									suppressCurrentTab = (regMatch.Groups[2].Value.ToLower() == "true");
								}

								//CRLF除去オプションを設定する
								regMatch = Regex.Match(otherOption, "(SuppressCRLF=)(true|false)", RegexOptions.IgnoreCase);
								if(regMatch != null && regMatch.Success)
								{
									suppressCRLF = (regMatch.Groups[2].Value.ToLower() == "true");
								}

								//行継続検出文字列を設定する
								regMatch = Regex.Match(otherOption, "(ContinueLine=)(\\S+)", RegexOptions.IgnoreCase);
								// With no ContinueLine option, continueLine stays "" from the
								// reset above.
								if(regMatch == null || !regMatch.Success) { continue; }
								continueLine = UnescapeString(regMatch.Groups[2].Value);
								// SuppressCRLF is read before ContinueLine no matter where each
								// appears in the tag. The suffix is stored on the section only
								// when line breaks are kept, and that stored value is what Save
								// uses to write the tag back out.
								if(!suppressCRLF) { m_sections[nowSectionName].ContinueLine = continueLine; }
								continue;
							}
						}
					}

					// Raw-mode lines skip the continuation and tab handling and go straight to the
					// key/value split.
					if(!isEndMark)
					{
						//-- 以下、終了行タイプでないものを処理する --

						//行継続中判断
						bool nowContinue = false;
						if(isContinue)
						{
							// This first check strips the suffix only when it is at the very end
							// of the line.
							if(lineString.EndsWith(continueLine))
							{
								nowContinue = true;
								lineString = lineString.Substring(0, lineString.Length - continueLine.Length);
							}
						}

						//タブ消去設定の場合は、( LFの前 ) ＋ ";"か"//" ＋ "( LFの直前にある( LTRL + '\t' ) )"の文字が存在するならば、それ以降の文字列も消去する
						if(suppressCurrentTab)
						{
							// Finds the earliest trailing comment, one that begins with a tab
							// followed by ";" or "//". For example, "a=1", a tab and "; note" is
							// cut to "a=1". A ";" with no tab before it stays part of the value.
							int nosyory = -1;
							int pos1 = lineString.IndexOf("\t;");
							if(pos1 >= 0)
							{
								nosyory = (nosyory >= 0) ? Math.Min(nosyory, pos1) : pos1;
							}
							int pos2 = lineString.IndexOf("\t//");
							if(pos2 >= 0)
							{
								nosyory = (nosyory >= 0) ? Math.Min(nosyory, pos2) : pos2;
							}
							if(nosyory >= 0)
							{
								lineString = lineString.Substring(0, nosyory);
							}
							// Only tabs are trimmed here. Spaces are kept.
							lineString = lineString.Trim(new char[] { '\t' });
							// Checks again because a trailing comment or tabs can hide the suffix.
							// With suffix "\", the line "more\" followed by a tab comment fails
							// the first check but passes once the comment is cut.
							if(isContinue && !nowContinue && lineString.EndsWith(continueLine))
							{
								nowContinue = true;
								lineString = lineString.Substring(0, lineString.Length - continueLine.Length);
								lineString = lineString.Trim(new char[] { '\t' });
							}
						}

						//行継続中ならば、今回取得行をキーの値へ連結する
						if(isContinue)
						{
							if(!suppressCRLF)
							{
								lineString = "\n" + lineString;
							}
							// The appended text goes onto the most recently stored key of the
							// current section.
							m_sections[nowSectionName][prevKey] += lineString;
							// Continuation goes on only if this line also ended with the suffix.
							isContinue = nowContinue;
							continue;
						}
					}

					//== 以下、行継続中でないものを処理する ==

					//セパレータ文字列から始まらないものを対象とする
					int pos = lineString.IndexOf(separator);
					// A line that starts with the separator has an empty key and is dropped, in
					// raw mode as well.
					if(pos == 0) { continue; }

					//セパレータ文字列があるかどうか
					string key = "", value = "";
					if(pos > 0)
					{
						key = lineString.Substring(0, pos);
						value = lineString.Substring(pos + separator.Length);
					}
					else
					{
						// A line with no separator becomes a key with an empty value. This is how
						// free-text lines in a raw block are kept.
						key = lineString;
					}

					//エントリ辞書へ新規追加キーもしく更新キーを挿入
					if(!isEndMark)
					{
						// Outside raw mode, the key is trimmed of all whitespace, but the value is
						// trimmed of tabs only. So "a = b" gives key "a" and value " b".
						key = key.Trim();
						if(suppressCurrentTab)
						{
							value = value.Trim(new char[] { '\t' });
						}

						//行継続判断
						if(continueLine.Length > 0 && value.EndsWith(continueLine))
						{
							isContinue = true;
							value = value.Substring(0, value.Length - continueLine.Length);
							if(suppressCurrentTab)
							{
								value = value.Trim(new char[] { '\t' });
							}
						}
					}
					// Needed for the unnamed section "", which is only created once an entry is
					// stored in it.
					if(!m_sections.ContainsKey(nowSectionName)) { m_sections.Add(nowSectionName, new BxResEntries()); }
					m_sections[nowSectionName][key] = value;
					prevKey = key;
				}
			}
		}

		/// <summary>
		/// ファイルからの読み込み
		/// </summary>
		/// <param name="iniFile">Resファイル名</param>
		/// <param name="encoding">エンコーディング。null ならば、コンストラクタで指定したエンコーディングが使用される</param>
		/// <returns>成功・失敗フラグ</returns>
		public bool Load(string iniFile, Encoding encoding = null)
		{
			// Returns true only when the whole file has been read. Only IOException is caught,
			// which includes a missing file. The ArgumentException for an empty name always
			// propagates.
			var loaded = false;
			try
			{
				if(string.IsNullOrEmpty(iniFile))
				{
					throw new ArgumentException("filename");
				}
				// FileName is set before the open is attempted, so it keeps the new name even if
				// reading fails, and a later Save writes there.
				FileName = iniFile;
				if(encoding != null)
				{
					// The encoding replaces the instance default and is also used by later Save
					// calls.
					Encoding = encoding;
				}
				// FileShare.ReadWrite lets the file be read while another handle has it open for
				// writing.
				using(System.IO.FileStream stream = new System.IO.FileStream(FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
				{
					// Existing sections are not cleared, so loading merges into what is already
					// held, and repeated keys take the newly read values.
					LoadCore(stream);
				}
				loaded = true;
			}
			catch(System.IO.IOException)
			{
				if(UseException) { throw; }
			}
			return loaded;
		}

		/// <summary>
		/// ストリームからの読み込み
		/// </summary>
		/// <param name="stream">iniファイル名</param>
		/// <param name="encoding">エンコーディング。null ならば、コンストラクタで指定したエンコーディングが使用される</param>
		/// <returns>成功・失敗フラグ</returns>
		public bool Load(System.IO.Stream stream, Encoding encoding = null)
		{
			// LoadCore disposes its StreamReader, which closes the caller's stream. The stream
			// cannot be read again after this call.
			var loaded = false;
			try
			{
				if(stream == null)
				{
					// This ArgumentException is not an IOException, so it propagates even when
					// UseException is false.
					throw new ArgumentException("Stream");
				}
				if(encoding != null)
				{
					Encoding = encoding;
				}
				LoadCore(stream);
				loaded = true;
			}
			catch(System.IO.IOException)
			{
				if(UseException) { throw; }
			}
			return loaded;
		}

		/// <summary>
		/// Resファイルへの保存
		/// </summary>
		/// <param name="iniFile">Resファイル名 null ならば、読み込んだファイル名に保存する</param>
		/// <param name="encoding">エンコーディング。null ならば、コンストラクタで指定したエンコーディング(もしくは、ファイル読み込み時に指定したエンコーディング)が使用される</param>
		public void Save(string iniFile = null, Encoding encoding = null)
		{
			try
			{
				if(!string.IsNullOrEmpty(iniFile))
				{
					// A given name goes through the FileName setter, so a bare name is resolved
					// against the assembly directory.
					FileName = iniFile;
				}
				if(string.IsNullOrEmpty(FileName))
				{
					// This and the Writable check throw InvalidOperationException, which the catch
					// below does not handle, so they always reach the caller.
					throw new InvalidOperationException("FileName");
				}
				if(!Writable)
				{
					throw new InvalidOperationException("Writable");
				}
				if(encoding != null)
				{
					Encoding = encoding;
				}
				// FileMode.Create truncates an existing file, so the whole content is rewritten
				// each time.
				using(System.IO.FileStream stream = new System.IO.FileStream(FileName, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Read))
				{
					using(System.IO.StreamWriter writer = new System.IO.StreamWriter(stream, Encoding))
					{
						// Unnamed entries go first and without a tag, so a reload puts them back
						// under "".
						if(m_sections.ContainsKey(""))
						{
							foreach(var key in m_sections[""].Keys)
							{
								writer.WriteLine(string.Format("{0}{1}{2}", key, Separator, m_sections[""][key]));
							}
						}
						foreach(var moji in m_sections.Keys)
						{
							if(moji != "")
							{
								// Line breaks in values are written as continued lines, under a tag that
								// joins them with "\n" again on reload.
								var continueLine = m_sections[moji].ContinueLine;
								// For example, with ContinueLine "\" the tag is written as "[Msg]
								// ContinueLine=\\ SuppressCRLF=false", because EscapeString
								// doubles the backslash. A value "a\nb" is then written as
								// "key=a\" followed by a line "b".
								writer.WriteLine(continueLine == null ? string.Format("[{0}]", moji)
									: string.Format("[{0}] ContinueLine={1} SuppressCRLF=false", moji, EscapeString(continueLine)));
								foreach(var key in m_sections[moji].Keys)
								{
									var value = m_sections[moji][key];
									if(continueLine != null) { value = value.Replace("\n", continueLine + "\n"); }
									writer.WriteLine(string.Format("{0}{1}{2}", key, Separator, value));
								}
							}
						}
					}
				}
			}
			catch(System.IO.IOException)
			{
				if(UseException) { throw; }
			}
		}

		/// <summary>
		/// 文字列型で取得
		/// </summary>
		/// <param name="section">セクション名</param>
		/// <param name="entry">エントリ名</param>
		/// <param name="defValue">デフォルト値</param>
		/// <returns>値</returns>
		public string GetString(string section, string entry, string defValue = "")
		{
			// defValue may be null. GetEscapedString passes null to tell a missing entry apart
			// from an empty one.
			if(m_sections.ContainsKey(section))
			{
				if(m_sections[section].ContainsKey(entry))
				{
					return m_sections[section][entry];
				}
			}
			return defValue;
		}

		/// <summary>
		/// 倍精度浮動小数点型で取得
		/// </summary>
		/// <param name="section">セクション名</param>
		/// <param name="entry">エントリ名</param>
		/// <param name="defValue">デフォルト値</param>
		/// <returns>値</returns>
		public double GetDouble(string section, string entry, double defValue = 0.0)
		{
			double value;
			// A missing entry returns the default as text, which is then parsed back. Both steps
			// use the current culture, so a default of 1.5 becomes "1.5" and then 1.5.
			if(double.TryParse(GetString(section, entry, defValue.ToString()), out value))
			{
				return value;
			}
			return defValue;
		}

		/// <summary>
		/// 単精度浮動小数点型で取得
		/// </summary>
		/// <param name="section">セクション名</param>
		/// <param name="entry">エントリ名</param>
		/// <param name="defValue">デフォルト値</param>
		/// <returns>値</returns>
		public float GetFloat(string section, string entry, float defValue = 0.0f)
		{
			float value;
			if(float.TryParse(GetString(section, entry, defValue.ToString()), out value))
			{
				return value;
			}
			return defValue;
		}

		/// <summary>
		/// 64bit整数型で取得
		/// </summary>
		/// <param name="section">セクション名</param>
		/// <param name="entry">エントリ名</param>
		/// <param name="defValue">デフォルト値</param>
		/// <returns>値</returns>
		public long GetLong(string section, string entry, long defValue = 0)
		{
			long value;
			if(long.TryParse(GetString(section, entry, defValue.ToString()), out value))
			{
				return value;
			}
			return defValue;
		}

		/// <summary>
		/// 32bit整数型で取得
		/// </summary>
		/// <param name="section">セクション名</param>
		/// <param name="entry">エントリ名</param>
		/// <param name="defValue">デフォルト値</param>
		/// <returns>値</returns>
		public int GetInt(string section, string entry, int defValue = 0)
		{
			int value;
			if(int.TryParse(GetString(section, entry, defValue.ToString()), out value))
			{
				return value;
			}
			return defValue;
		}

		/// <summary>
		/// 論理型で取得
		/// </summary>
		/// <param name="section">セクション名</param>
		/// <param name="entry">エントリ名</param>
		/// <param name="defValue">デフォルト値</param>
		/// <returns>値</returns>
		/// RES では true/false しか返ってこないのに bool.TryParse しか使用していなかったので 0/1も返すように変更しました
		public bool GetBool(string section, string entry, bool defValue = false)
		{
			string str = GetString(section, entry, defValue.ToString());
			int iBuf;
			bool Buf;
			// Integers are tried first, so "0" gives false and any other integer, such as "2" or
			// "-1", gives true. After that, bool.TryParse accepts "true" or "false" in any case.
			// Anything else returns defValue.
			if(int.TryParse(str, out iBuf))
			{
				if(iBuf == 0) { return (false); }
				else { return (true); }
			}
			else if(bool.TryParse(str, out Buf))
			{
				return (Buf);
			}
			return (defValue);
		}

		/// <summary>
		/// 文字列の書込み
		/// </summary>
		/// <param name="section">セクション名</param>
		/// <param name="entry">エントリ名</param>
		/// <param name="value">値</param>
		/// <remarks>セクション名、エントリ名がない場合は新規生成する</remarks>
		public void WriteString(string section, string entry, string value)
		{
			// The section is created if it is missing. With AutoSave on, the whole file is
			// rewritten on each call.
			if(!m_sections.ContainsKey(section)) { m_sections.Add(section, new BxResEntries()); }
			m_sections[section][entry] = value;
			if(AutoSave)
			{
				Save();
			}
		}

		/// <summary>
		/// 倍精度浮動小数点型の書込み
		/// </summary>
		/// <param name="section">セクション名</param>
		/// <param name="entry">エントリ名</param>
		/// <param name="value">値</param>
		/// <remarks>セクション名、エントリ名がない場合は新規生成する</remarks>
		public void WriteDouble(string section, string entry, double value)
		{
			// Formatted with the current culture, matching the parse in GetDouble.
			WriteString(section, entry, value.ToString());
		}

		/// <summary>
		/// 単精度浮動小数点型の書込み
		/// </summary>
		/// <param name="section">セクション名</param>
		/// <param name="entry">エントリ名</param>
		/// <param name="value">値</param>
		/// <remarks>セクション名、エントリ名がない場合は新規生成する</remarks>
		public void WriteFloat(string section, string entry, float value)
		{
			WriteString(section, entry, value.ToString());
		}

		/// <summary>
		/// 64bit整数型の書込み
		/// </summary>
		/// <param name="section">セクション名</param>
		/// <param name="entry">エントリ名</param>
		/// <param name="value">値</param>
		/// <remarks>セクション名、エントリ名がない場合は新規生成する</remarks>
		public void WriteLong(string section, string entry, long value)
		{
			WriteString(section, entry, value.ToString());
		}

		/// <summary>
		/// 32bit整数型の書込み
		/// </summary>
		/// <param name="section">セクション名</param>
		/// <param name="entry">エントリ名</param>
		/// <param name="value">値</param>
		/// <remarks>セクション名、エントリ名がない場合は新規生成する</remarks>
		public void WriteInt(string section, string entry, int value)
		{
			WriteString(section, entry, value.ToString());
		}

		/// <summary>
		/// 論理型の書込み
		/// </summary>
		/// <param name="section">セクション名</param>
		/// <param name="entry">エントリ名</param>
		/// <param name="value">値</param>
		/// <remarks>セクション名、エントリ名がない場合は新規生成する</remarks>
		public void WriteBool(string section, string entry, bool value)
		{
			WriteString(section, entry, value.ToString());
		}

		/// <summary>
		/// 文字列の書込み
		/// </summary>
		/// <param name="section">セクション名</param>
		/// <param name="entry">エントリ名</param>
		/// <param name="value">値</param>
		/// <remarks>セクション名、エントリ名がない場合は新規生成する</remarks>
		public void Write(string section, string entry, string value)
		{
			// Each Write overload forwards to the typed writer for its value type, and every path
			// ends in WriteString.
			WriteString(section, entry, value);
		}

		/// <summary>
		/// 倍精度浮動小数点型の書込み
		/// </summary>
		/// <param name="section">セクション名</param>
		/// <param name="entry">エントリ名</param>
		/// <param name="value">値</param>
		/// <remarks>セクション名、エントリ名がない場合は新規生成する</remarks>
		public void Write(string section, string entry, double value)
		{
			WriteDouble(section, entry, value);
		}

		/// <summary>
		/// 単精度浮動小数点型の書込み
		/// </summary>
		/// <param name="section">セクション名</param>
		/// <param name="entry">エントリ名</param>
		/// <param name="value">値</param>
		/// <remarks>セクション名、エントリ名がない場合は新規生成する</remarks>
		public void Write(string section, string entry, float value)
		{
			WriteFloat(section, entry, value);
		}

		/// <summary>
		/// 64bit整数型の書込み
		/// </summary>
		/// <param name="section">セクション名</param>
		/// <param name="entry">エントリ名</param>
		/// <param name="value">値</param>
		/// <remarks>セクション名、エントリ名がない場合は新規生成する</remarks>
		public void Write(string section, string entry, long value)
		{
			WriteLong(section, entry, value);
		}

		/// <summary>
		/// 32bit整数型の書込み
		/// </summary>
		/// <param name="section">セクション名</param>
		/// <param name="entry">エントリ名</param>
		/// <param name="value">値</param>
		/// <remarks>セクション名、エントリ名がない場合は新規生成する</remarks>
		public void Write(string section, string entry, int value)
		{
			WriteInt(section, entry, value);
		}

		/// <summary>
		/// 論理型の書込み
		/// </summary>
		/// <param name="section">セクション名</param>
		/// <param name="entry">エントリ名</param>
		/// <param name="value">値</param>
		/// <remarks>セクション名、エントリ名がない場合は新規生成する</remarks>
		public void Write(string section, string entry, bool value)
		{
			WriteBool(section, entry, value);
		}

		/// <summary>
		/// 読み込んでいるファイルをクリアする
		/// </summary>
		public void Clear()
		{
			// With AutoSave on, this saves an empty file.
			m_sections.Clear();
			if(AutoSave)
			{
				Save();
			}
		}

		/// <summary>
		/// 格納しているセクション一覧を取得する
		/// </summary>
		/// <returns>セクション一覧</returns>
		public List<string> GetSections()
		{
			// The unnamed section "" is left out.
			return m_sections.Keys.Where(key => key.Length > 0).ToList();
		}

		/// <summary>
		/// 格納しているエントリパターンでのセクション一覧を取得する
		/// </summary>
		/// <param name="regPattern">検索する正規表現パターン</param>
		/// <returns>エントリ一覧</returns>
		public List<string> GetSectionsPattern(string regPattern)
		{
			// The match is case-insensitive and not anchored, so "^item" matches "Item1", and a
			// pattern that matches "" also returns the unnamed section.
			return m_sections.Keys.Where(keyname => Regex.IsMatch(keyname, regPattern, RegexOptions.IgnoreCase)).ToList();
		}

		/// <summary>
		/// 格納しているエントリ一覧を取得する
		/// </summary>
		/// <param name="section">セクション名</param>
		/// <returns>エントリ一覧</returns>
		public List<string> GetEntries(string section)
		{
			if(m_sections.ContainsKey(section))
			{
				return m_sections[section].Keys.ToList();
			}
			// A missing section gives a new empty list rather than null.
			return new List<string>();
		}

		/// <summary>
		/// 格納しているエントリパターンでのエントリ一覧を取得する
		/// </summary>
		/// <param name="section">セクション名</param>
		/// <param name="regPattern">検索する正規表現パターン</param>
		/// <returns>エントリ一覧</returns>
		public List<string> GetEntriesPattern(string section, string regPattern)
		{
			if(m_sections.ContainsKey(section))
			{
				return m_sections[section].Keys.Where(entryname => Regex.IsMatch(entryname, regPattern, RegexOptions.IgnoreCase)).ToList();
			}
			return new List<string>();
		}

		/// <summary>
		/// 指定したセクションを削除する
		/// </summary>
		/// <param name="section">セクション名</param>
		public void RemoveSection(string section)
		{
			if(m_sections.ContainsKey(section))
			{
				m_sections.Remove(section);
			}
			// Saves even when nothing was removed.
			if(AutoSave)
			{
				Save();
			}
		}

		/// <summary>
		/// 指定したパターンにマッチするセクションをすべて削除する
		/// </summary>
		/// <param name="regPattern">正規表現パターン</param>
		public void RemoveSectionsPattern(string regPattern)
		{
			// The matching names are copied into a list first, so removing them does not change
			// the collection being enumerated.
			foreach(var moji in new List<string>(m_sections.Keys.Where(sectionname => Regex.IsMatch(sectionname, regPattern, RegexOptions.IgnoreCase))))
			{
				m_sections.Remove(moji);
			}
			if(AutoSave)
			{
				Save();
			}
		}

		/// <summary>
		/// 指定したエントリを削除する
		/// </summary>
		/// <param name="section">セクション名</param>
		/// <param name="entry">エントリ名</param>
		public void RemoveEntry(string section, string entry)
		{
			if(m_sections.ContainsKey(section))
			{
				if(m_sections[section].ContainsKey(entry))
				{
					m_sections[section].Remove(entry);
				}
			}
			if(AutoSave)
			{
				Save();
			}
		}

		/// <summary>
		/// 指定したパターンにマッチするエントリをすべて削除する
		/// </summary>
		/// <param name="section">セクション名</param>
		/// <param name="regPattern">正規表現パターン</param>
		public void RemoveEntriesPattern(string section, string regPattern)
		{
			if(m_sections.ContainsKey(section))
			{
				// The matching keys are copied into a list before removal, for the same reason.
				foreach(var moji in new List<string>(m_sections[section].Keys.Where(entryname => Regex.IsMatch(entryname, regPattern, RegexOptions.IgnoreCase))))
				{
					m_sections[section].Remove(moji);
				}
			}
			if(AutoSave)
			{
				Save();
			}
		}

		/// <summary>
		/// 指定したセクションがあるかどうか調べる
		/// </summary>
		/// <param name="section">セクション名</param>
		/// <returns>存在すればtrue、ない場合はfalseを返す</returns>
		public bool IsExistsSection(string section)
		{
			return (m_sections.ContainsKey(section));
		}

		/// <summary>
		/// 指定したエントリがあるかどうか調べる
		/// </summary>
		/// <param name="section">セクション名</param>
		/// <param name="entry">エントリ名</param>
		/// <returns>存在すればtrue、ない場合はfalseを返す</returns>
		public bool IsExistsEntry(string section, string entry)
		{
			return (m_sections.ContainsKey(section) && m_sections[section].ContainsKey(entry));
		}

		/// <summary>
		/// 文字列リストの書込み
		/// </summary>
		/// <param name="section">セクション名</param>
		/// <param name="entry">エントリ名</param>
		/// <param name="values">値リスト null の場合はエントリ行は削除される</param>
		/// <remarks>セクション名、エントリ名がない場合は新規生成する</remarks>
		public void WriteStringList(string section, string entry, List<string> values)
		{
			// A null list removes the entry. Otherwise the items are joined by EscapeStringList:
			// ["a", "x,y", ""] is stored as a, "x,y", "".
			if(values != null)
			{
				WriteString(section, entry, EscapeStringList(values));
			}
			else
			{
				RemoveEntry(section, entry);
			}
		}

		/// <summary>
		/// 文字列リスト取得
		/// </summary>
		/// <param name="section">セクション名</param>
		/// <param name="entry">エントリ名</param>
		/// <param name="defValues">デフォルト値配列</param>
		/// <returns>値</returns>
		public List<string> GetStringList(string section, string entry, List<string> defValues)
		{
			// A missing entry returns defValues itself, not a copy.
			if(!IsExistsEntry(section, entry))
			{
				return defValues;
			}
			return UnescapeStringList(GetString(section, entry));
		}

		/// <summary>
		/// 文字列型で取得(エスケープ対応)
		/// </summary>
		/// <param name="section">セクション名</param>
		/// <param name="entry">エントリ名</param>
		/// <param name="defValue">デフォルト値</param>
		/// <returns>値</returns>
		public string GetEscapedString(string section, string entry, string defValue = "")
		{
			// The null default separates a missing entry, which returns defValue, from a stored
			// empty string, which is unescaped.
			var d = GetString(section, entry, null);
			if(d == null)
			{
				return defValue;
			}
			return UnescapeStringWithQuote(d);
		}

		/// <summary>
		/// 文字列型で書込み(エスケープ対応)
		/// </summary>
		/// <param name="section">セクション名</param>
		/// <param name="entry">エントリ名</param>
		/// <param name="value">値</param>
		public void WriteEscapedString(string section, string entry, string value)
		{
			// Quotes are added only when needed, for an empty value, a leading or trailing space,
			// or a comma, and escapes are applied in all cases.
			var s = EscapeStringWithQuote(value, false);
			WriteString(section, entry, s);
		}

		/// <summary>
		/// 色値取得
		/// </summary>
		/// <param name="section">セクション名</param>
		/// <param name="entry">エントリ名</param>
		/// <param name="defValue">デフォルト値 null の場合は Color.Empty</param>
		/// <returns></returns>
		public Color GetColor(string section, string entry, string defValue = "")
		{
			Color color = Color.Empty;
			string text = GetString(section, entry, defValue);
			if(!string.IsNullOrEmpty(text))
			{
				try
				{
					// Text that FromHtml cannot parse throws, and the exception is swallowed,
					// leaving Color.Empty.
					color = ColorTranslator.FromHtml(text);
				}
				catch(Exception)
				{
				}
			}
			return color;
		}

		/// <summary>
		/// 色値取得
		/// </summary>
		/// <param name="section">セクション名</param>
		/// <param name="entry">エントリ名</param>
		/// <param name="defColor">デフォルト値</param>
		/// <returns></returns>
		public Color GetColor(string section, string entry, Color defColor)
		{
			var c = GetColor(section, entry, "");
			// Both a missing value and one that fails to parse give defColor.
			if(c == Color.Empty) { return (defColor); }
			return (c);
		}

		/// <summary>
		/// フォント値取得
		/// </summary>
		/// <param name="section">セクション名</param>
		/// <param name="entry">エントリ名</param>
		/// <param name="defValue">デフォルト値 フォーマット( <ファミリー名>, <サイズ>, <[B|I|S|U][B|I|S][B|I|U][B|I]...> )</param>
		/// <returns></returns>
		public Font GetFont(string section, string entry, string defValue = "")
		{
			Font font = null;
			string bufStr = GetString(section, entry, defValue);
			if(!string.IsNullOrEmpty(bufStr))
			{
				try
				{
					string family = SystemFonts.DefaultFont.FontFamily.Name;
					float size = SystemFonts.DefaultFont.Size;
					FontStyle style = FontStyle.Regular;

					float f;
					// Fields are comma-separated: family, then size, then style flags. Empty
					// fields keep the system default font's values. For example, "MyFont,12,b,i"
					// gives MyFont at 12 in Bold and Italic.
					var f2 = bufStr.Split(new char[] { ',' });
					if(f2.Length >= 1 && f2[0].Length > 0) { family = f2[0]; }
					if(f2.Length >= 2 && f2[1].Length > 0 && float.TryParse(f2[1], out f)) { size = f; }
					for(int i = 2; i < f2.Length; i++)
					{
						if(f2[i].Length <= 0) { continue; }
						// Only the first character of each style field counts, so "bi" yields Bold
						// only, and unknown letters are ignored.
						char c = f2[i].ToLower()[0];
						switch(c)
						{
							case 'i':
								style |= FontStyle.Italic;
								break;

							case 'b':
								style |= FontStyle.Bold;
								break;

							case 's':
								style |= FontStyle.Strikeout;
								break;

							case 'u':
								style |= FontStyle.Underline;
								break;
						}
					}

					// Any exception from parsing or from the Font constructor is swallowed, and
					// the method returns null.
					font = new Font(family, size, style);
				}
				catch(Exception)
				{
				}
			}
			return font;
		}

		/// <summary>
		/// フォント値取得
		/// </summary>
		/// <param name="section">セクション名</param>
		/// <param name="entry">エントリ名</param>
		/// <param name="defFont">デフォルト値</param>
		/// <returns></returns>
		public Font GetFont(string section, string entry, Font defFont)
		{
			var f = GetFont(section, entry, "");
			// Both a missing value and one that fails to parse give defFont.
			if(f == null) { return (defFont); }
			return (f);
		}


		/// <summary>
		/// エスケープ対応
		/// http://stackoverflow.com/questions/967326/string-escaping-in-c-sharp#answer-967369
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static string EscapeString(string value)
		{
			var sb = new StringBuilder();

			foreach(char c in value)
			{
				switch(c)
				{
					case '\\': sb.Append("\\\\"); break;
					case '\t': sb.Append("\\t"); break;
					case '\r': sb.Append("\\r"); break;
					case '\n': sb.Append("\\n"); break;
					case '\'': sb.Append("\\'"); break;
					case '\"': sb.Append("\\\""); break;
					case '\0': sb.Append("\\0"); break;
					case '\a': sb.Append("\\a"); break;
					case '\b': sb.Append("\\b"); break;
					case '\f': sb.Append("\\f"); break;
					case '\v': sb.Append("\\v"); break;
					default:
						// Other control characters become \x with two lowercase hex digits, so
						// 0x1B becomes "\x1b". Characters at 0x80 and above pass through
						// unchanged.
						if(c < 0x20 || c == 0x7F)
						{
							// コントロールコード
							sb.AppendFormat("\\x{0:x02}", (int)c);
						}
						else
						{
							sb.Append(c);
						}
						break;
				}
			}

			return sb.ToString();
		}

		/// <summary>
		/// エスケープ解除対応
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public static string UnescapeString(string text)
		{
			return Regex.Replace(
				text, @"\\([\\trn\'""0abfv]|x[0-9A-Fa-f]{2}|u[0-9A-Fa-f]{4})",
				(Match m) =>
				{
					char c = m.Groups[1].Value[0];
					switch(c)
					{
						case '\\': return "\\";
						case 't': return "\t";
						case 'r': return "\r";
						case 'n': return "\n";
						case '\'': return "\'";
						case '\"': return "\"";
						case '0': return "\0";
						case 'a': return "\a";
						case 'b': return "\b";
						case 'f': return "\f";
						case 'v': return "\v";
						case 'x':
						case 'u':
							int val = 0;
							if(int.TryParse(m.Groups[1].Value.Substring(1)
								, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out val))
							{
								return ((char)val).ToString();
							}
							break;
					}
					// Falls back to the original text if the hex value does not parse.
					return m.Value;
				}
			);
		}

		/// <summary>
		/// 文字列プロパティ用のエスケープ関数
		/// </summary>
		/// <param name="value"></param>
		/// <param name="alwaysQuote">true なら必ずダブルクオーテーションで囲む false ならば特定条件時のみ囲む</param>
		/// <returns></returns>
		public static string EscapeStringWithQuote(string value, bool alwaysQuote = false)
		{
			value = EscapeString(value);
			// These are the cases in which UnescapeStringList would otherwise trim the value or
			// split it at a comma. An empty value becomes "" in quotes so that it still counts as
			// an item.
			if(alwaysQuote || value.Length == 0 || value.StartsWith(" ") || value.EndsWith(" ") || value.IndexOfAny(new char[] { ',' }) >= 0)
			{
				value = "\"" + value + "\"";
			}
			return value;
		}

		/// <summary>
		/// 文字列プロパティ用のエスケープ解除関数
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static string UnescapeStringWithQuote(string value)
		{
			if(string.IsNullOrEmpty(value))
			{
				return value;
			}
			// One leading quote and, if present, one trailing quote are removed before unescaping.
			// "a" in quotes becomes a.
			if(value.StartsWith("\""))
			{
				if(value.EndsWith("\""))
				{
					value = value.Substring(1, value.Length - 2);
				}
				else
				{
					value = value.Substring(1);
				}
			}
			return UnescapeString(value);
		}

		/// <summary>
		/// リストを文字列プロパティの値用にエスケープする
		/// </summary>
		/// <param name="values">入力値</param>
		/// <returns></returns>
		public static string EscapeStringList(List<string> values)
		{
			if(values == null) { return null; }
			var buf = values.Select(val => EscapeStringWithQuote(val, false)).ToList();

			// Items are joined with ", ". The space after each comma is dropped as leading
			// whitespace when the list is read back.
			return string.Join(", ", buf);
		}

		/// <summary>
		/// 文字列プロパティの値を通常文字列リストにエスケープ解除する
		/// </summary>
		/// <param name="strValue">エスケープされた値</param>
		/// <returns></returns>
		public static List<string> UnescapeStringList(string strValue)
		{
			var result = new List<string>();

			// Quoting is open and a closing quote is awaited.
			bool isQuoted = false;
			// This item used quotes, so an empty quoted item still counts.
			bool isQuoted2 = false;
			// Becomes true once the item has started with content or a quote. After that,
			// whitespace is kept tentatively and quotes no longer open quoting.
			bool isEven = false;
			// Number of whitespace characters appended since the last other character. They are
			// cut off when the item ends, which trims trailing whitespace.
			int nosyori = 0;
			var sb = new StringBuilder();

			for(int pos = 0; pos < strValue.Length; pos++)
			{
				char c = strValue[pos];
				if(isQuoted)
				{
					// A closing quote ends quoting, but any characters after it are still added to
					// the same item.
					if(c == '"')
					{
						isQuoted = false;
						continue;
					}
				}
				else
				{
					if(!isEven && c == '"')
					{
						isQuoted = true;
						isQuoted2 = true;
						isEven = true;
						nosyori = 0;
						continue;
					}
					else if(c == ',')
					{
						// Removes the tentative trailing whitespace before the item is stored.
						if(nosyori > 0 && nosyori <= sb.Length)
						{
							sb.Length = sb.Length - nosyori;
						}
						result.Add(sb.ToString());
						sb.Clear();
						isQuoted2 = isEven = isQuoted = false;
						nosyori = 0;
						continue;
					}

					// Leading whitespace is skipped. Any character up to space counts, including
					// control characters.
					if(!isEven && c <= ' ')
					{
						continue;
					}

					if(c <= ' ')
					{
						nosyori++;
						sb.Append(c);

						continue;
					}
				}

				// Any other character, including whitespace and commas inside quotes, makes the
				// pending whitespace part of the item.
				isEven = true;
				nosyori = 0;

				if(c == '\\')
				{
					//エスケープシーケンス

					int restLen = strValue.Length - pos - 1;

					// A backslash at the end of the input is kept as a literal backslash.
					if(restLen == 0)
					{
						//文字列終端が '\'
						sb.Append('\\');
						continue;
					}

					pos++;
					var nextCh = strValue[pos];
					if(nextCh == '\\')
					{
						sb.Append('\\');
					}
					else if(nextCh == 't')
					{
						sb.Append('\t');
					}
					else if(nextCh == 'r')
					{
						sb.Append('\r');
					}
					else if(nextCh == 'n')
					{
						sb.Append('\n');
					}
					else if(nextCh == '\'')
					{
						sb.Append('\'');
					}
					else if(nextCh == '"')
					{
						sb.Append('"');
					}
					else if(nextCh == '0')
					{
						sb.Append('\0');
					}
					else if(nextCh == 'a')
					{
						sb.Append('\a');
					}
					else if(nextCh == 'b')
					{
						sb.Append('\b');
					}
					else if(nextCh == 'f')
					{
						sb.Append('\f');
					}
					else if(nextCh == 'v')
					{
						sb.Append('\v');
					}
					else if(nextCh == 'x' && restLen >= 3)
					{
						//16進数過程
						var hexStr = strValue.Substring(pos + 1, 2);
						int hex = 0;
						if(Regex.IsMatch(hexStr, @"^[0-9a-fA-F]+$") && int.TryParse(hexStr, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out hex))
						{
							sb.Append((char)hex);
							pos += 2;
						}
						else
						{
							// If the digits are not valid hex, a literal "\x" is kept and the
							// following characters are read normally.
							sb.Append(@"\x");
						}
					}
					else if(nextCh == 'u' && restLen >= 5)
					{
						//16進数過程
						var hexStr = strValue.Substring(pos + 1, 4);
						int hex = 0;
						if(Regex.IsMatch(hexStr, @"^[0-9a-fA-F]+$") && int.TryParse(hexStr, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out hex))
						{
							sb.Append((char)hex);
							pos += 4;
						}
						else
						{
							sb.Append(@"\u");
						}
					}
					else
					{
						// An unknown escape keeps both the backslash and the character.
						sb.Append('\\');
						sb.Append(nextCh);
					}
				}
				else
				{
					isEven = true;
					sb.Append(c);
				}
			}
			if(nosyori > 0 && nosyori <= sb.Length)
			{
				sb.Length = sb.Length - nosyori;
			}
			// The last item is added if it has text, if earlier items exist (so "a," gives ["a",
			// ""]), or if it was quoted (so an empty quoted item gives [""]). An empty input gives
			// an empty list.
			if(sb.Length > 0 || result.Count > 0 || isQuoted2)
			{
				result.Add(sb.ToString());
			}

			return result;
		}
	}
}
