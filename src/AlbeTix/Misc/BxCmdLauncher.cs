/*
 * Runs an external program with no window and redirected output, waits for it and returns its exit
 * code. Both LaunchWait overloads attach the same handlers, which append each received line to
 * per-instance buffers exposed by StdoutText and StderrText. A timeout kills the process and
 * throws TimeoutException, and the token overload also kills it on cancellation. ReformOutputText
 * is a separate helper that condenses captured text containing bare carriage returns.
 */
#pragma warning disable IDE0063
using System.Diagnostics;
using System.Text;
using System.Threading;
using System.Threading.Tasks;


namespace AlbeTix.Misc
{
	/// <summary>
	/// コマンドライン形式で外部プログラムの起動を行う機能を提供します。
	/// </summary>
	public class BxCmdLauncher
	{
		/// <summary>
		/// Nothing clears these buffers, so output from every launch on one instance accumulates in
		/// order.
		/// </summary>
		private StringBuilder m_sbStdout;
		private StringBuilder m_sbStderr;

		/// <summary>
		/// プロセスの標準出力に書き込まれたテキストの末端の値を表すストリームから読み取られたテキストを取得する。
		/// </summary>
		public string StdoutText { get { return m_sbStdout.ToString(); } }
		/// <summary>
		/// プロセスのエラー出力に書き込まれたテキストの末端の値を表すストリームから読み取られたテキストを取得する。
		/// </summary>
		public string StderrText { get { return m_sbStderr.ToString(); } }

		public BxCmdLauncher()
		{
			m_sbStdout = new StringBuilder();
			m_sbStderr = new StringBuilder();
		}

		/// <summary>
		/// プロセスの標準出力&amp;エラー出力を再書式化します。
		/// </summary>
		/// <param name="orgText">再書式化する文字列</param>
		/// <returns>再書式化後の文字列</returns>
		public static string ReformOutputText(string orgText)
		{
			if (string.IsNullOrEmpty(orgText)) return "";
			StringBuilder sb = new StringBuilder();
			string ffm = orgText.Replace("\r\n", "\n");	//CR+LFをLFに統一
			ffm = ffm.Trim(new char[] { '\t', '\r', '\n', ' ' });		//①前後の空白と空行を除去
			// After CR+LF becomes LF, any CR left is a bare carriage return, and the text is split
			// on those. Only the first two pieces are used: the last line of the first piece and
			// the whole second piece. Example: "abc\rdef" splits into "abc" and "def"; the first
			// has no LF, so the result is "abc" + LF + "def", returned as "abc\r\ndef".
			string[] sar = ffm.Split(new char[] { '\r' }, System.StringSplitOptions.RemoveEmptyEntries);
			if (sar.Length == 0) return "";
			else if (sar.Length == 1)
			{
				return ffm.Replace("\r", "\n").Replace("\n", "\r\n");
			}
			//② sar[0]に対して、改行文字を探し、それ以前の文字列を除去
			int sepPos = sar[0].LastIndexOf('\n');
			if (sepPos > 0)
			{
				sb.Append(sar[0].Substring(sepPos + 1));
			}
			else
			{
				sb.Append(sar[0]);
				sb.Append('\n');
			}
			//③ sar[1]をそのまま出力
			sb.Append(sar[1]);
			return sb.ToString().Replace("\n", "\r\n");
		}

		#region プロセスの標準出力&エラー出力を取得

		private void OutputDataReceived_Event(object sender, System.Diagnostics.DataReceivedEventArgs ev)
		{
			// Data is null for the event raised when the stream closes, which AppendLine turns
			// into an empty line.
			m_sbStdout.AppendLine(ev.Data);
		}

		private void ErrorDataReceived_Event(object sender, System.Diagnostics.DataReceivedEventArgs ev)
		{
			m_sbStderr.AppendLine(ev.Data);
		}

		#endregion

		/// <summary>
		/// 指定された外部プログラムを起動し、終了するまで待機します。
		/// </summary>
		/// <param name="cmdPath">起動するプログラムのファイルパス</param>
		/// <param name="cmdArg">起動モジュールに渡すコマンドライン引数</param>
		/// <param name="workPath">作業フォルダ</param>
		/// <param name="timeout">起動後の待機時間(ミリ秒単位)</param>
		/// <returns>起動したプログラムの終了コード</returns>
		public int LaunchWait(string cmdPath, string cmdArg, string workPath, int timeout = -1)
		{
			System.Diagnostics.Process process = new System.Diagnostics.Process();
			process.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Minimized;

			process.StartInfo.FileName = cmdPath;
			process.StartInfo.Arguments = cmdArg;
			process.StartInfo.WorkingDirectory = workPath;
			process.StartInfo.UseShellExecute = false;		//true:ファイルをシェル(Windows)で起動 false:直接起動
			process.StartInfo.CreateNoWindow = true;
			process.StartInfo.ErrorDialog = false;
			process.StartInfo.RedirectStandardOutput = true;
			process.StartInfo.RedirectStandardError = true;

			process.OutputDataReceived += new System.Diagnostics.DataReceivedEventHandler(OutputDataReceived_Event);
			process.ErrorDataReceived += new System.Diagnostics.DataReceivedEventHandler(ErrorDataReceived_Event);

			process.Start();
			process.BeginOutputReadLine();
			process.BeginErrorReadLine();
			// A timeout of -1 waits indefinitely. On expiry the process is killed, ignoring any
			// failure to do so, and the exception names only the program's file name.
			if (!process.WaitForExit(timeout))
			{
				try { process.Kill(); } catch { }
				throw new System.TimeoutException(BxPath.GetFileName(cmdPath) + " time out.");
			}
			// The parameterless wait after a successful timed wait also waits for the asynchronous
			// output handlers to finish, so StdoutText and StderrText are complete when the exit
			// code is returned.
			process.WaitForExit();
			return process.ExitCode;
		}
		public int LaunchWait(string cmdPath, string cmdArg, string workPath, CancellationToken cancelToken, int timeout = -1)
		{
			//WPF GUIベースのプログラムとの連携用
			var process = new System.Diagnostics.Process
			{
				StartInfo =
				{
					FileName = cmdPath,
					Arguments = cmdArg,
					WorkingDirectory = workPath,
					UseShellExecute = false,
					CreateNoWindow = true,
					ErrorDialog = false,
					RedirectStandardOutput = true,
					RedirectStandardError = true,
				}
			};
			process.OutputDataReceived += new System.Diagnostics.DataReceivedEventHandler(OutputDataReceived_Event);
			process.ErrorDataReceived += new System.Diagnostics.DataReceivedEventHandler(ErrorDataReceived_Event);
			process.Start();
			process.BeginOutputReadLine();
			process.BeginErrorReadLine();
			//待機タスク
			var waitForProcessTask = Task.Run(() =>
			{
				// Blocking on a pool thread lets the caller's wait observe both the timeout and
				// the token; the parameterless WaitForExit also drains the output handlers before
				// the task completes.
				process.WaitForExit();                                  // ブロッキングする
			});
			//待機処理
			try 
			{ 
				// Wait returns false on timeout and throws OperationCanceledException when the
				// token is cancelled; both paths kill the process before the exception leaves.
				if (!waitForProcessTask.Wait(timeout, cancelToken))
				{
					try { process.Kill(); } catch { }
					throw new System.TimeoutException(BxPath.GetFileName(cmdPath) + " time out.");
				}
			}
			catch (System.OperationCanceledException)		//キャンセル
			{
				try { process.Kill(); } catch { }
				throw;
			}
			//戻り値
			return process.ExitCode;
		}
	}
}
