using System;
using System.Collections.Generic;
using System.IO;

namespace AlbeTix.Misc
{
	/// <summary>
	/// 一時ファイル操作を少し楽にするための部品
	/// </summary>
	public class BxTempFiles : IDisposable
	{
		/// <summary>
		/// 一時的なフォルダ名の最低限の文字数
		/// 文字列の長さがここで指定した数値未満の時、一時的なファイル・フォルダの操作を行わないようにする
		/// (不意に空文字列同士で比較した時に問題を起こさないようにしたい)
		/// </summary>
		private const int MIN_TEMP_PATH_LENGTH = 6;

		// - メンバ変数 -
		/// <summary>
		/// すでに破棄済み?
		/// </summary>
		private bool m_disposed;

		// - プロパティ -
		/// <summary>
		/// TempRootFolder 直下の新規ファイル名
		/// 文字列の初期値は空文字列で、TempRootFolder 直下に新規ファイルを作成した場合は値が設定される
		/// 　BaseTempFile が空文字列の場合で拡張子指定で一時ファイル作成要求をした場合は、別に一時ファイルをもう1つ作成してそちらを返す
		/// 　BaseTempFile が空文字列の場合でディレクトリ指定で一時フォルダ作成要求をした場合は、テキトーな一時ファイルをもう1つ作成してそちらを返す
		/// また、BaseTempFile へ一時ファイル名を設定する時は末尾に拡張子つけちゃダメ
		/// (setter に拡張子をもたせると、拡張子なし名称で作成した一時ファイルと名前の重複が起きる可能性があるため)
		/// </summary>
		protected string BaseTempFile { get; private set; }

		/// <summary>
		/// 一時ファイル一覧
		/// </summary>
		protected HashSet<string> TempFiles { get; private set; }

		/// <summary>
		/// 一時フォルダ一覧
		/// </summary>
		protected HashSet<string> TempDirs { get; private set; }

		/// <summary>
		/// 一時ファイル・フォルダを作成する親ディレクトリ
		/// </summary>
		private string TempRootFolder { get; set; }

		// - コンストラクタ -
		public BxTempFiles()
		{
			BaseTempFile = "";
			TempRootFolder = System.IO.Path.GetTempPath();
			// Paths are compared without case, matching Windows file name rules, so the same path
			// is tracked once.
			TempFiles = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			TempDirs = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		}

		#region IDisposable 実装
		/// <summary>
		/// リソースの解放
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// 当クラスで確保しているリソースの解放を行う
		/// </summary>
		/// <param name="disposing">true だったらリソースの解放を実際に行う</param>
		protected virtual void Dispose(bool disposing)
		{
			if(m_disposed)
			{
				return;
			}
			if(disposing)
			{
				//(マネージドリソースの解放をここで行う)

				//このクラスで確保した一時フォルダ・一時ファイルを後片付け
				CleanupTempFiles();
			}
			m_disposed = true;
		}
		#endregion IDisposable 実装

		#region 一時ファイル・フォルダ作成先指定
		/// <summary>
		/// 一時ファイルを作る親ディレクトリを変更する
		/// </summary>
		/// <param name="tempFolder"></param>
		[Obsolete("古いメソッド。代わりに 'SetTempRootFolder(string)' を使用すること。")]
		public void SetTempFolder(string tempFolder)
		{
			this.SetTempRootFolder(tempFolder);
		}

		/// <summary>
		/// 一時ファイルを作る親ディレクトリを変更する
		/// </summary>
		/// <param name="tempFolder"></param>
		public void SetTempRootFolder(string tempFolder)
		{
			if(string.IsNullOrEmpty(tempFolder))
			{
				throw new ArgumentException("temp folder name is empty");
			}
			if(tempFolder.Length < MIN_TEMP_PATH_LENGTH)
			{
				throw new ArgumentException("temp folder name is too short");
			}
			if(!Directory.Exists(tempFolder))
			{
				throw new DirectoryNotFoundException();
			}
			TempRootFolder = tempFolder;
		}

		/// <summary>
		/// このクラスし設定されている一時ファイル作成先フォルダを取得する
		/// </summary>
		/// <returns>一時ファイル作成先フォルダパス</returns>
		public string GetTempRootFolder()
		{
			return TempRootFolder;
		}
		#endregion

		#region クリーンアップ
		/// <summary>
		/// 一時ファイル・一時フォルダの後片付け
		/// このクラスで生成したインスタンスにて作成された一時ファイル・フォルダをすべて消す
		/// ※ 全部消えない場合もあるので、再帰呼出しすると無意味に処理が重い場合があるかも？
		///    念のため in Dispose の時にも呼んでるし ><
		/// </summary>
		public void CleanupTempFiles()
		{
			//ネーム用一時ファイルのクリア
			BaseTempFile = "";

			//追加を考慮しているので、古いものは退避する
			var newTmpFiles = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			var newTmpDirs = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

			//ファイル一時ファイルの削除
			foreach(var tmpFile in TempFiles)
			{
				try
				{
					File.Delete(tmpFile);
				}
				catch(Exception)
				{
					newTmpFiles.Add(tmpFile);
				}
			}
			TempFiles = newTmpFiles;

			//一時フォルダの削除
			foreach(var tmpDir in TempDirs)
			{
				try
				{
					//ドライブルートの場合は削除対象外(安全対策)
					if(tmpDir.Length > MIN_TEMP_PATH_LENGTH + @"\a".Length)
					{
						string root = Path.GetPathRoot(tmpDir);
						if(!tmpDir.Equals(root, StringComparison.OrdinalIgnoreCase))
						{
							try
							{
								Directory.Delete(tmpDir, /* サブディレクトリ等を含めて削除する */ true);
							}
							catch(Exception)
							{
								// Folders that are skipped as too short or a root are not kept for
								// retry.
								newTmpDirs.Add(tmpDir);
							}
						}
					}
				}
				catch(Exception)
				{
					//おそらく、パスが不完全
				}
			}
			TempDirs = newTmpDirs;
		}
		#endregion

		#region 一時ファイル・フォルダ生成
		/// <summary>
		/// TempRootFolder 直下に、新規ファイル作成
		/// </summary>
		/// <exception cref="IOException">一時ファイル作成先のディレクトリが存在しない/不正な値である等、新規作成時に例外が発生した</exception>
		private void RenewBaseTempFile()
		{
			if(TempRootFolder.Length < MIN_TEMP_PATH_LENGTH)
			{
				throw new InvalidOperationException("TempRootFolder is not properly initialized");
			}

			//ファイル生成ループ
			for(int i = 0; i < 10; i++)
			{
				//ばーーん
				var tmpfile = Path.Combine(TempRootFolder, System.IO.Path.GetRandomFileName());

				//てすと
				if(File.Exists(tmpfile))
				{
					continue;
				}

				try
				{
					//新規作成でファイルを作成する
					using(var ast = new FileStream(tmpfile, FileMode.CreateNew, FileAccess.Write, FileShare.Read))
					{
						//おわったよ
					}

					BaseTempFile = tmpfile;
					// The empty base file itself is tracked, so it is deleted on cleanup along
					// with any files named after it.
					this.TempFiles.Add(BaseTempFile);
				}
				catch(Exception)
				{
					//おしまい
					continue;
				}

				return;
			}

			//ファイルができてなかったら
			//にげる！
			throw new IOException(Trns.Get("$AlbeTix.BxTempFiles.UnableToCreateTempFile,Unable to create temporary file.", false));
		}

		/// <summary>
		/// 一時的なファイル名を取得する
		/// ファイルの生成は行わないので、拡張子をつける場合は都合が良い
		/// </summary>
		/// <param name="ext">拡張子。パス区切り文字等を指定しないフォルダ名相当の文字列のみを指定可能</param>
		/// <param name="renew">
		/// true の場合は必ず新規ファイル生成する
		/// false の場合は、BaseTempFile が正しく設定されている場合は、新規取得ではなくそのファイルを使いまわす
		/// </param>
		/// <returns></returns>
		public string GetTempFile(string ext = "", bool renew = true)
		{
			//ファイル名が空か再作成要求
			if(renew || string.IsNullOrEmpty(BaseTempFile))
			{
				//ファイル名を再作成する
				RenewBaseTempFile();
			}
			// With an extension the returned name is not created on disk; it is only added to the
			// cleanup list.
			var result = BaseTempFile + ext;

			//拡張子があるなら、リストに積んでおく
			if(ext.Length > 0)
			{
				//後で掃除するリストに追加する
				this.TempFiles.Add(result);
			}
			return result;
		}

		/// <summary>
		/// 一時ファイルを作って、そのディレクトリパスを返す
		/// </summary>
		/// <returns></returns>
		public string GetTempFolder()
		{

			//ファイル名を再作成する
			RenewBaseTempFile();

			// The folder name is the base file name plus ".dir", so it can't collide with the base
			// file, which stays tracked for deletion.
			var result = BaseTempFile + ".dir";

			//BaseTempFile は使わなくなるので、空文字列に戻す
			BaseTempFile = "";

			//ディレクトリを作る
			try
			{
				System.IO.Directory.CreateDirectory(result);
			}
			catch(Exception)
			{
				throw new IOException(Trns.Get("$AlbeTix.BxTempFiles.UnableToCreateTempFolder,Unable to create temporary folder.", false));
			}

			//後で消すリストに追加する
			this.TempDirs.Add(result);

			return result;
		}
		#endregion
	}
}
