/*
 * Builds and reuses a merged migemo-dict cache file. BxMigemoDictCache collects add-on dictionary
 * files that match a wildcard next to the base dictionary, then asks IsCacheAvairable whether the
 * existing cache and its log still match. If they do not, it imports the base and add-on
 * dictionaries into a BxMigemoDict, exports the result, and writes a log holding the assembly's
 * linker time, the tweak flags and the add-on names. BxMigemoDictTweaksExtensions converts those
 * flags to and from the comma-separated text stored in that log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Reflection;

namespace AlbeTix.Misc
{
	#region 拡張メソッドクラス(BxMigemoDictTweaks列挙型用)

	/// <summary>
	/// BxMigemoDictTweaks列挙型用の拡張メソッドを集めた静的クラスです。
	/// </summary>
	public static class BxMigemoDictTweaksExtensions
	{
		/// <summary>
		/// Case-insensitive name-to-value table, built once by MakeDict and shared by every later
		/// call.
		/// </summary>
		private static Dictionary<string, BxMigemoDictTweaks> m_dict = null;

		private static void MakeDict()
		{
			//キー名と定数値の対照表は初回呼出し時にのみ作成
			if (m_dict == null)
			{
				m_dict = new Dictionary<string, BxMigemoDictTweaks>(StringComparer.OrdinalIgnoreCase);
				foreach (BxMigemoDictTweaks v in typeof(BxMigemoDictTweaks).GetEnumValues())
					m_dict.Add(Enum.GetName(typeof(BxMigemoDictTweaks), v), v);
			}
		}
		/// <summary>
		/// 該当のBxMigemoDictTweaks値を文字列化して返します。
		/// </summary>
		/// <param name="me">BxMigemoDictTweaks値</param>
		/// <returns>この値の文字列表現</returns>
		public static string ToString(this BxMigemoDictTweaks me)
		{
			//変換用対照表を作成
			MakeDict();
			//名前のないビットはUnknownとして扱う
			HashSet<string> tw = new HashSet<string>();
			for (int i = 0; i < 32; i++)
			{
				uint bit = (uint)1 << i;
				// Each of the 32 single-bit values is tested. A set bit with a name contributes
				// that name, and a set bit without one contributes Unknown's name, which the
				// HashSet keeps once however many such bits occur. A value of 0 gives an empty
				// string.
				if (me.HasFlag((BxMigemoDictTweaks)bit))
				{
					string key = Enum.GetName(typeof(BxMigemoDictTweaks), (BxMigemoDictTweaks)bit);
					// Unknown.ToString() here binds to Enum.ToString because instance methods win
					// over extension methods; for the same reason, callers invoke this method
					// through the class name.
					if (!string.IsNullOrEmpty(key))
						tw.Add(key);
					else
						tw.Add(BxMigemoDictTweaks.Unknown.ToString());
				}
			}
			return string.Join(", ", tw);
		}

		/// <summary>
		/// 文字列を解析し、該当のValueに対応したBxMigemoDictTweaks値を返します。
		/// </summary>
		/// <param name="value">BxMigemoDictTweaks値を表す文字列</param>
		/// <returns>この値のBxMigemoDictTweaks値</returns>
		public static BxMigemoDictTweaks Parse(string value)
		{
			//変換用対照表を作成
			MakeDict();
			var tw = BxMigemoDictTweaks.None;
			foreach (var key in value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
				.Select(item => item.Trim())
				.Where(item => item.Length > 0))
			{
				// Tokens are split on commas, trimmed and matched ignoring case, and any token
				// that is not a member name sets Unknown instead of failing. Example: an empty
				// string gives None, and one valid name plus "xyz" gives that flag ORed with
				// Unknown.
				if (m_dict.ContainsKey(key))
					tw |= m_dict[key];
				else
					tw |= BxMigemoDictTweaks.Unknown;
			}
			return tw;
		}
	}
	#endregion

	#region キャッシュ生成機能を集めたクラス

	/// <summary>
	/// ローマ字変換辞書ファイルの結合キャッシュを作成する機能を集めたクラスです。
	/// </summary>
	public class BxMigemoDictCache
	{
		#region 定数・変数
		/// <summary>
		/// 対象のmigemo-dict.datファイルのフルパス名
		/// </summary>
		private string m_migemoDictPath;
		/// <summary>
		/// キャッシュファイル名のフルパス名
		/// </summary>
		private string m_cachePath;
		/// <summary>
		/// 追加ローマ字変換辞書の検索用ワイルドカード
		/// </summary>
		private string m_dictAddonWildcard;
		/// <summary>
		/// 今回指定の辞書調整指定
		/// </summary>
		private BxMigemoDictTweaks m_newDictTweaks;
		/// <summary>
		/// キャッシュのログファイルのフルパス名
		/// </summary>
		private string m_cacheLogPath;
		/// <summary>
		/// ログから読み取ったキャッシュ辞書を作成した辞書調整指定
		/// </summary>
		private BxMigemoDictTweaks m_cachedDictTweaks;
		/// <summary>
		/// 既定のキャッシュファイル名
		/// </summary>
		private const string defaultCacheName = "migemo-dict.mergedcache";
		/// <summary>
		/// 既定の拡張ローマ字変換辞書の検索用ワイルドカード
		/// </summary>
		private const string defaultDictAddonWildcard = "migemo-dict-addon-*.dat";
		/// <summary>
		/// ログファイルのセパレータ文字列
		/// </summary>
		private const string iniSeparator = "\t";
		/// <summary>
		/// ログファイルのセクション名
		/// </summary>
		private const string sectionInfo = "Info", sectionAddons = "Addons";

		/// <summary>
		/// ログファイルから読み取ったキャッシュに含まれるローマ字辞書名コレクション
		/// </summary>
		/// <remarks>
		/// 読み取りに失敗した場合は空コレクション
		/// </remarks>
		HashSet<string> m_cachedAddonNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// ログファイルから読み取ったキャッシュを作成した実行ファイルのリンカタイムスタンプ
		/// </summary>
		/// <remarks>
		/// 初期値は1999/12/31（絶対ありえない日時）
		/// </remarks>
		DateTime m_cachedExeLinkedTime = new DateTime(1999, 12, 31);
		#endregion

		#region メンバ関数

		/// <summary>
		/// 指定のローマ字変換辞書ファイルに対応する結合キャッシュファイルを作成・取得するインスタンスを初期化します。
		/// </summary>
		/// <param name="migemoDictPath">既定のローマ字変換辞書ファイルのパス名</param>
		/// <param name="newDictTweaks">今回指定の辞書調整指定</param>
		/// <param name="cacheName">キャッシュファイル名(パス部分が指定された場合は無視します)</param>
		/// <param name="dictAddonWildcard">追加ローマ字変換辞書の検索用ワイルドカード</param>
		public BxMigemoDictCache(string migemoDictPath, BxMigemoDictTweaks newDictTweaks,
			string cacheName = defaultCacheName, string dictAddonWildcard = defaultDictAddonWildcard)
		{
			m_migemoDictPath = migemoDictPath;
			m_newDictTweaks = newDictTweaks;
			// The cache sits in the base dictionary's directory, and its log path is the cache
			// path with ".log" appended.
			m_cachePath = Path.Combine(Path.GetDirectoryName(migemoDictPath), cacheName);
			m_cacheLogPath = m_cachePath + ".log";
			m_dictAddonWildcard = dictAddonWildcard;
		}

		/// <summary>
		/// キャッシュファイルに対するログファイルを読み込みます。
		/// </summary>
		/// <returns>true:正常 false:失敗</returns>
		/// <remarks>
		/// メンバ変数「m_cachedExeLinkedTime」「m_cachedDictTweaks」「m_cachedAddonNames」を対象のログファイルから読み取りなおします。
		/// </remarks>
		private bool LoadCacheLog()
		{
			// The fields are reset first, so a failed or partial read leaves year 1, Unknown and
			// an empty name set rather than values from an earlier call.
			m_cachedDictTweaks = BxMigemoDictTweaks.Unknown;
			m_cachedExeLinkedTime = new DateTime(1, 1, 1);
			m_cachedAddonNames.Clear();

			if (!File.Exists(m_migemoDictPath) || !File.Exists(m_cachePath) || !File.Exists(m_cacheLogPath))
				return false;

			//ログファイル読み込み
			var ini = new BxResFile(false, iniSeparator);
			if (!ini.Load(m_cacheLogPath)) return false;

			//実行ファイルのリンカタイムスタンプ
			string sVal = ini.GetString(sectionInfo, "exeLinkedTime", "");
			// The time is parsed with the current culture, matching the DateTime.ToString used by
			// SaveCacheLog; an unparsable entry keeps year 1.
			if (DateTime.TryParse(sVal, out var dtVal))
				m_cachedExeLinkedTime = dtVal;

			//辞書調整指定
			sVal = ini.GetString(sectionInfo, "tweaks", "");
			m_cachedDictTweaks = BxMigemoDictTweaksExtensions.Parse(sVal);

			//キャッシュに含まれたローマ字変換辞書
			foreach (var itm in ini.GetEntries(sectionAddons))
			{
				string name = itm.Trim();
				if (name.Length > 0) m_cachedAddonNames.Add(name);
			}
			return true;
		}

		/// <summary>
		/// キャッシュファイルに対するログファイルを保存します。
		/// </summary>
		/// <param name="newAddonFiles">キャッシュに含めたローマ字変換辞書コレクション</param>
		private void SaveCacheLog(HashSet<string> newAddonFiles)
		{
			if (!File.Exists(m_migemoDictPath) || !File.Exists(m_cachePath))
				return;
			var ini = new BxResFile(true, iniSeparator);
			ini.WriteString(sectionInfo, "exeLinkedTime", Assembly.GetExecutingAssembly().GetLinkerTime(null).ToString());
			// Called through the class name, because an instance-style call would bind to
			// Enum.ToString instead.
			ini.WriteString(sectionInfo, "tweaks", BxMigemoDictTweaksExtensions.ToString(m_newDictTweaks));
			// Each add-on name is stored as an entry name with an empty value, the form that
			// LoadCacheLog reads back through GetEntries.
			foreach (var itm in newAddonFiles)
				ini.WriteString(sectionAddons, itm, "");
			ini.Save(m_cacheLogPath);
		}

		/// <summary>
		/// ローマ字変換辞書キャッシュが利用可能かどうかを取得します。
		/// </summary>
		/// <param name="newAddonFiles">キャッシュに含めたローマ字変換辞書コレクション</param>
		/// <returns>キャッシュ使用可ならtrue</returns>
		private bool IsCacheAvairable(HashSet<string> newAddonFiles)
		{
			//既定のmigemoファイルが存在しなければfalse
			if (!File.Exists(m_migemoDictPath)) return false;

			//キャッシュかログファイルが存在しなければfalse
			if (!File.Exists(m_cachePath) || !File.Exists(m_cacheLogPath))
				return false;

			//migemo-dict.datがログファイルより新しければfalse
			if (File.GetLastWriteTime(m_migemoDictPath) > File.GetLastWriteTime(m_cacheLogPath))
				return false;

			//対象のログファイル情報を（再）読み取り
			if (!LoadCacheLog())
				return false;

			//実行ファイルのリンカタイムスタンプが違えばfalse
			if (m_cachedExeLinkedTime != Assembly.GetExecutingAssembly().GetLinkerTime(null))
				return false;

			//辞書調整指定が違ったらfalse
			if (m_cachedDictTweaks != m_newDictTweaks)
				return false;

			//ログに含まれるローマ字辞書名一覧を作る
			HashSet<string> lst = new HashSet<string>(m_cachedAddonNames);

			//追加の辞書名までセットして、内容が異なっていたらfalse
			lst.SymmetricExceptWith(newAddonFiles);
			// The symmetric difference holds the names found in only one of the two sets, so any
			// added or removed add-on forces a rebuild. Example: logged {a, b} and found {a, c}
			// leave {b, c}, count 2.
			if (lst.Count != 0)
				return false;

			//キャッシュファイルより新しい追加辞書ファイルがあるならfalse
			var dtCache = File.GetLastWriteTime(m_cachePath);
			string dictDir = Path.GetDirectoryName(m_migemoDictPath);
			foreach (var addonFile in newAddonFiles)
			{
				// Comparing with the cache file's write time catches an add-on edited after the
				// cache was built, even when its name is unchanged.
				if (File.GetLastWriteTime(Path.Combine(dictDir, addonFile)) > dtCache)
					return false;
			}
			return true;
		}

		/// <summary>
		/// 辞書キャッシュを作成します。
		/// </summary>
		/// <param name="encoding">辞書ファイルを自前で読み込むのに使う文字列エンコーディング(nullならShiftJIS)</param>
		/// <returns>キャッシュファイルのフルパス名(キャッシュできなかった場合はnull)</returns>
		public string CreateMergedCache(Encoding encoding = null)
		{
			try
			{
				if (!File.Exists(m_migemoDictPath)) return null;
				string dictDir = Path.GetDirectoryName(m_migemoDictPath);

				// キャッシュ対象の追加辞書一覧 ディレクトリ抜きファイル名で判断する。
				//ファイル一覧の取得
				var addonFiles = new HashSet<string>();
				// Names are lowercased file names without a directory, the same form saved in the
				// log, so set comparisons do not depend on the letter case found on disk.
				addonFiles.AddRange(
					Directory.EnumerateFiles(dictDir, m_dictAddonWildcard, SearchOption.TopDirectoryOnly)
						.Select(itm => Path.GetFileName(itm).ToLower()));

				// The cache is reused only when every check passes; this call also reloads the
				// logged state into this instance.
				if (IsCacheAvairable(addonFiles))	//キャッシュの採択条件確認
				{
					return m_cachePath;
				}

				// shift_jis is used when no encoding is given, both for reading each dictionary
				// and for writing the cache.
				if (encoding == null) encoding = Encoding.GetEncoding("shift_jis");
				var dict = new BxMigemoDict(m_newDictTweaks);

				// キャッシュ作成
				dict.Import(m_migemoDictPath, encoding);
				// The base dictionary is imported first, then each add-on into the same
				// BxMigemoDict.
				foreach (string addonFile in addonFiles)
					dict.Import(Path.Combine(dictDir, addonFile), encoding);
				// The log is written only after Export returns, because its contents and write
				// time are what the next IsCacheAvairable compares; any exception in this block
				// makes the method return null.
				dict.Export(m_cachePath, encoding);

				//キャッシュファイル作成したので対象のログファイルを保存
				SaveCacheLog(addonFiles);
			}
			catch (Exception)
			{
				//失敗したらnull戻し
				return null;
			}
			return m_cachePath;
		}
		#endregion
	}
	#endregion
}
