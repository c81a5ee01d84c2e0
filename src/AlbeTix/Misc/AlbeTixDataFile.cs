/*
 * Resolves named data files from two places: a folder next to the assembly that contains this
 * class, and that assembly's embedded manifest resources. Resource names are the assembly name,
 * the folder with '\' and '/' turned into dots, and the file name, all joined by dots.
 * GetDataFileList merges names from both sources. GetDataFileStream opens the folder copy when it
 * exists and otherwise the resource stream, and GetDataResFile loads that stream into a BxResFile.
 * Every public method uses the shared static DataFolderName when dataFolder is null, while an
 * empty folder name means the assembly folder itself and no folder segment in resource names.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.Text.RegularExpressions;


namespace AlbeTix.Misc
{
	/// <summary>
	/// アプリケーション内に組み込んだデータリソースファイルを扱うための機能を集めたクラスです。
	/// </summary>
	/// <remarks>
	/// 実行フォルダにリソースファイル名と同名のファイルが存在する場合は外部参照可能とします。
	/// </remarks>
	public class AlbeTixDataFile
	{
		#region 内部配置設定

		/// <summary>
		/// .csprojファイルでのコンテンツのBuildActionの値は EmbeddedResource でなければなりません。Resource では動作しません。
		/// </summary>
		/// <remarks>
		/// &lt;AssemblyName&gt;.&lt;Data Folder Name&gt;.&lt;PathFileName&gt; からアセンブリ埋め込みリソースを読み取ります。
		/// &lt;Data Folder Name&gt;のディレクトリ区切り文字「\」「/」は「.」に置き換えて扱います。
		/// </remarks>
		public static string DataFolderName = "Data";

		#endregion

		#region アプリケーション情報

		/// <summary>
		/// アプリケーション名(拡張子なし)を返します。
		/// </summary>
		/// <returns>アプリケーション名(拡張子なし)</returns>
		private static string GetAppName()
		{
			// Assembly.GetExecutingAssembly is the assembly holding this class, so the result is
			// that library's simple name, the same prefix its embedded resource names begin with.
			return Assembly.GetExecutingAssembly().GetName().Name;
		}

		/// <summary>
		/// アプリケーションの実行フォルダを返します。
		/// </summary>
		/// <returns>アプリケーションの実行フォルダ</returns>
		private static string GetAppFolder()
		{
			// Directory of the file that the assembly holding this class was loaded from; external
			// data folders are resolved under it.
			return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
		}

		#endregion

		#region ディレクトリ&ファイル列挙

		/// <summary>
		/// アプリケーション内に保持されているデータファイルのファイル名を取得します。
		/// </summary>
		/// <param name="filePattern">ファイル名の正規表現パターン。大文字/小文字は区別しません</param>
		/// <param name="dataFolder">ファイルを格納するフォルダ名。初期値はDataFolderName</param>
		/// <returns>ファイル名の行配列</returns>
		public static List<string> GetDataFileList(string filePattern = ".*", string dataFolder = null)
		{
			// The set is sorted and case-insensitive, so a name present both as a resource and as
			// an external file is listed once, and the list comes back in ordinal order.
			var lst = new SortedSet<string>(StringComparer.OrdinalIgnoreCase);		//リソースファイルリスト
			if (dataFolder == null) dataFolder = DataFolderName;
			//アセンブリ内リソースを列挙
			var asm = Assembly.GetExecutingAssembly();
			string[] rsrc = asm.GetManifestResourceNames();
			string resName = asm.GetName().Name + ".";
			if (dataFolder.Length > 0) resName += dataFolder.Replace('\\', '.').Replace('/', '.') + ".";
			// filePattern is inserted as a raw regular expression after the escaped prefix and
			// anchored at both ends. Example: assembly AlbeTix and folder "Data\Sub" give the
			// prefix "AlbeTix.Data.Sub."; with pattern ".*\.txt" the resource
			// "AlbeTix.Data.Sub.list.txt" matches and is listed as "list.txt".
			string resNameRegEx = "^" + Regex.Escape(resName) + filePattern + "$";
			foreach (string itm in rsrc)
			{
				if (Regex.IsMatch(itm, resNameRegEx, RegexOptions.IgnoreCase))
				{
					// Dots from deeper resource folders survive the prefix cut, so with folder
					// "Data" and pattern ".*" the resource "AlbeTix.Data.Sub.x.txt" is listed as
					// "Sub.x.txt".
					var pureName = itm.Substring(resName.Length);
					if (pureName.Length > 0) lst.Add(pureName);
				}
			}
			//外部データフォルダを列挙
			string ext = GetAppFolder();
			// With an empty folder name the assembly folder itself is scanned.
			if (dataFolder.Length > 0) ext = Path.Combine(GetAppFolder(), dataFolder);
			var exPath = BxPath.AddLastDirChar(ext);
			var fileRegEx = "^" + filePattern + "$";
			if (Directory.Exists(ext))
			{
				foreach (string itm in Directory.EnumerateFiles(ext, "*", SearchOption.TopDirectoryOnly))
				{
					// Only files directly in the folder are scanned, and the pattern is tested
					// against the name left after removing the exPath prefix, not against the full
					// path.
					var pureName = itm.Substring(exPath.Length);
					if (pureName.Length > 0)
					{
						if (Regex.IsMatch(pureName, fileRegEx, RegexOptions.IgnoreCase))
							lst.Add(pureName);
					}
				}
			}
			return lst.ToList();
		}
		#endregion

		#region ファイルストリームデータ取得

		/// <summary>
		/// 外部フォルダのファイルのパスを返す
		/// </summary>
		/// <param name="filename">データファイル名</param>
		/// <param name="dataFolder">指定なしはDataFolderName</param>
		/// <returns>外部フォルダのファイルのパス</returns>
		public static string GetDataFilePath(string filename, string dataFolder = null)
		{
			if (dataFolder == null) dataFolder = DataFolderName;
			// Builds the path whether or not the file exists; an empty dataFolder puts the file
			// directly in the assembly folder.
			return Path.Combine(GetAppFolder(), dataFolder, filename);
		}

		/// <summary>
		/// 内部リソースからファイルのパスを返す
		/// </summary>
		/// <param name="filename">データファイル名</param>
		/// <param name="dataFolder">フォルダ名</param>
		/// <returns>内部リソースからファイルのパス</returns>
		public static string GetDataResPath(string filename, string dataFolder = null)
		{
			if (dataFolder == null) dataFolder = DataFolderName;
			var resName = string.Format("{0}.{1}{2}", GetAppName(), 
				dataFolder.Length > 0 ? dataFolder.Replace('\\', '.').Replace('/', '.') + "." : "",
				filename);
			var asm = Assembly.GetExecutingAssembly();
			string[] rsrc = asm.GetManifestResourceNames();
			foreach (string itm in rsrc)
			{
				// Manifest resource lookup by name is case-sensitive, so the exact stored spelling
				// replaces the built name. When nothing matches, the built name is returned
				// unchanged, and a later stream lookup with it finds nothing.
				if (itm.Equals(resName, StringComparison.OrdinalIgnoreCase))
				{
					resName = itm;
					break;
				}
			}
			return resName;
		}

		/// <summary>
		/// 外部フォルダまたは内部リソースからファイルストリームを取得する
		/// </summary>
		/// <param name="filename">データファイル名</param>
		/// <param name="dataFolder">指定なしはDataFolderName</param>
		/// <returns>外部フォルダまたは内部リソースからファイルストリーム。なければnull</returns>
		public static Stream GetDataFileStream(string filename, string dataFolder = null)
		{
			Stream strm = null;
			try
			{
				var fileName = GetDataFilePath(filename, dataFolder);
				// An external file takes precedence over the embedded resource; any exception
				// while checking or opening it is swallowed so that the resource is tried instead.
				if (File.Exists(fileName))		//外部フォルダにファイルがあれば
				{
					// FileShare.ReadWrite lets other handles read and write the file while this
					// stream is open.
					strm = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
				}
			}
			catch (Exception)
			{
			}
			// GetManifestResourceStream returns null when no resource has that name, which is how
			// this method reports that the file exists in neither place. The caller owns and must
			// dispose the returned stream.
			if (strm == null) strm = Assembly.GetExecutingAssembly().GetManifestResourceStream(GetDataResPath(filename, dataFolder));
			return strm;
		}

		/// <summary>
		/// 外部フォルダまたは内部リソースからファイルのデータを取得する
		/// </summary>
		/// <param name="filename">データファイル名</param>
		/// <param name="dataFolder">指定なしはDataFolderName</param>
		/// <param name="encoding">テキストファイルの文字列エンコーディング</param>
		/// <returns>外部フォルダまたは内部リソースから(テキスト)ファイルデータ。なければnull</returns>
		public static BxResFile GetDataResFile(string filename, string dataFolder = null, Encoding encoding = null)
		{
			using (Stream strm = GetDataFileStream(filename, dataFolder))
			{
				// The using block disposes the stream after Load, and also if Load throws.
				if (strm == null) return null;
				var resf = new BxResFile(false, "=", false, encoding);
				resf.Load(strm, null);
				return resf;
			}
		}
		#endregion
	}
}
