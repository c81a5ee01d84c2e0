/*
 * Static helpers on MainForm that turn a message or an exception into a log line. Each one picks a
 * color from AppFormat and a prefix text from Trns.Get, may raise the ok, warning or error counter
 * on the main form's log window manager, and passes the text to _LogWriteByColor, returning what
 * that call returns. The Format variants run string.Format first. The Exp variants append the
 * exception's message and type name, the inner exception unless the exception is an
 * AlbeTix.Tes.TesException, and the stack trace when AppOptions.debugStackTrace is set. Debug
 * variants write only while AppOptions.debugMode is on; otherwise they return a string tagged with
 * the thread id and write nothing.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace LazyVoiceFinder
{
	public partial class MainForm : Form
	{
#region ログ関係の動作

		/// <summary>
		/// The warning counter is raised before the line is written, and only when
		/// AppOptions.mainForm and its m_logWindowManager both exist, so calls made before the form
		/// is set up skip the count. noHeader is passed on unchanged.
		/// </summary>
		public static string LogWarnWrite(string msg, bool noHeader = false)
		{
			if (AppOptions.mainForm != null && AppOptions.mainForm.m_logWindowManager != null)
			{
				AppOptions.mainForm.m_logWindowManager.AddWarnCount(1);
			}
			var warnColor = AppFormat.Log_WarningColor;
			var prefix = AlbeTix.Misc.Trns.Get("$Msg.Prefix.Warning,Warning: ", false);
			return _LogWriteByColor(warnColor, prefix + msg, noHeader);
		}

		public static string LogErrWrite(string msg, bool noHeader = false)
		{
			var errorColor = AppFormat.Log_ErrorColor;
			var prefix = AlbeTix.Misc.Trns.Get("$Msg.Prefix.Error,ERROR: ", false);
			return _LogWriteByColor(errorColor, prefix + msg, noHeader);
		}

		public static string LogDebugWrite(string msg, bool noHeader = false)
		{
			// With debug mode off, nothing is written and no counter changes, but the caller still
			// gets the text; on thread 7 that is "[7] " followed by the Debug prefix and the
			// message.
			if (AppOptions.debugMode)
			{
				var debugColor = AppFormat.Log_DebugColor;
				var prefix = AlbeTix.Misc.Trns.Get("$Msg.Prefix.Debug,Debug: ", false);
				return _LogWriteByColor(debugColor, prefix + msg, noHeader);
			}
			return "[" + Thread.CurrentThread.ManagedThreadId + "] " + AlbeTix.Misc.Trns.Get("$Msg.Prefix.Debug,Debug: ", false) + msg;
		}

		/// <summary>
		/// Help text carries no prefix and no counter change, and noHeader is forced to true.
		/// </summary>
		public static string LogHelpWrite(string msg)
		{
			var helpColor = AppFormat.Log_HelpColor;
			return _LogWriteByColor(helpColor, msg, true);
		}

		// value
		// 'color' log text color
		// 'format' log format
		// 'objs' log args
		//
		// return
		// Actual output string

		private static object m_logLocker = new object();

		/// <summary>
		/// string.Format runs before anything is written, so a format whose placeholders do not
		/// match objs throws here and nothing reaches the log; these lines are always written with
		/// noHeader false.
		/// </summary>
		private static string _LogFormatByColor(Color color, string format, params object[] objs)
		{
			string msg = string.Format(format, objs);
			return _LogWriteByColor(color, msg, false);
		}

		// value
		// 'format' log format
		// 'objs' log args
		//
		// return
		// Actual output string

		public static string LogFormat(string format, params object[] objs)
		{
			// LogFormat and LogInfoFormat differ only in color, and both count the line as ok.
			if (AppOptions.mainForm != null && AppOptions.mainForm.m_logWindowManager != null)
			{
				AppOptions.mainForm.m_logWindowManager.AddOkCount(1);
			}
			var normalColor = AppFormat.Log_NormalColor;
			return _LogFormatByColor(normalColor, format, objs);
		}

		public static string LogInfoFormat(string format, params object[] objs)
		{
			if (AppOptions.mainForm != null && AppOptions.mainForm.m_logWindowManager != null)
			{
				AppOptions.mainForm.m_logWindowManager.AddOkCount(1);
			}
			var infoColor = AppFormat.Log_InfoColor;
			return _LogFormatByColor(infoColor, format, objs);
		}

		public static string LogWarnFormat(string format, params object[] objs)
		{
			if (AppOptions.mainForm != null && AppOptions.mainForm.m_logWindowManager != null)
			{
				AppOptions.mainForm.m_logWindowManager.AddWarnCount(1);
			}
			var warningColor = AppFormat.Log_WarningColor;
			var prefix = AlbeTix.Misc.Trns.Get("$Msg.Prefix.Warning,Warning: ", false);
			// The prefix is joined to the format before formatting, so any brace in the prefix
			// text is parsed as part of the format as well.
			return _LogFormatByColor(warningColor, prefix + format, objs);
		}

		public static string LogErrFormat(string format, params object[] objs)
		{
			if (AppOptions.mainForm != null && AppOptions.mainForm.m_logWindowManager != null)
			{
				AppOptions.mainForm.m_logWindowManager.AddErrorCount(1);
			}
			var errorColor = AppFormat.Log_ErrorColor;
			var prefix = AlbeTix.Misc.Trns.Get("$Msg.Prefix.Error,Error: ", false);
			return _LogFormatByColor(errorColor, prefix + format, objs);
		}

		// value
		// 'format' log format
		// 'objs' log args
		//
		// return
		// Actual output string

		public static string LogDebugFormat(string format, params object[] objs)
		{
			if (AppOptions.debugMode)
			{
				if (AppOptions.mainForm != null && AppOptions.mainForm.m_logWindowManager != null)
				{
					AppOptions.mainForm.m_logWindowManager.AddOkCount(1);
				}
				var debugColor = AppFormat.Log_DebugColor;
				var prefix = AlbeTix.Misc.Trns.Get("$Msg.Prefix.Debug,Debug: ", false);
				return _LogFormatByColor(debugColor, prefix + format, objs);
			}
			// With debug mode off the text is still formatted for the return value, so a malformed
			// format throws even though nothing is written.
			return "[" + Thread.CurrentThread.ManagedThreadId + "] " + string.Format(AlbeTix.Misc.Trns.Get("$Msg.Prefix.Debug,Debug: ", false) + format, objs);
		}

		// value
		// 'format' log format
		// 'objs' log args
		//
		// return
		// Actual output string

		public static string LogHelpFormat(string format, params object[] objs)
		{
			if (AppOptions.mainForm != null && AppOptions.mainForm.m_logWindowManager != null)
			{
				AppOptions.mainForm.m_logWindowManager.AddOkCount(1);
			}
			var helpColor = AppFormat.Log_HelpColor;
			return _LogFormatByColor(helpColor, format, objs);
		}

		// (private) log write by the exception object.
		//
		// value
		// 'color' log text color
		// 'exp' exception object
		// 'prefix' log prefix string
		// 'msg' message head string
		//
		// return
		// Actual output string

		private static string _LogExpWriteByColor(Color color, Exception exp, string prefix, string msg)
		{
			// Builds "prefix [msg ]message (Type)[ inner (InnerType)]\n". For prefix "Error: ",
			// msg "Load failed\r\n" and an IOException "File missing" with no inner exception, the
			// trailing CRLF is cut and the result is "Error: Load failed File missing
			// (IOException)\n".
			var logText = prefix;
			if (msg != null && msg.Length > 0)
			{
				// Only one trailing line break is removed, which keeps the head text and the
				// exception text on one line.
				if (msg.EndsWith("\r\n"))
				{
					msg = msg.Substring(0, msg.Length - 2);
				}
				else if (msg.EndsWith("\n"))
				{
					msg = msg.Substring(0, msg.Length - 1);
				}
				logText += msg + " ";
			}
			logText += exp.Message + " (" + exp.GetType().Name + ")";
			// Tes例外のインナー例外はタグ内の情報を表示するので出さない
			if (exp.InnerException != null && exp.GetType() != typeof(AlbeTix.Tes.TesException))
			{
				logText += " " + exp.InnerException.Message  + " (" + exp.InnerException.GetType().Name + ")";
			}
			// Ensures the stack trace, when it is added, starts on its own line.
			if (!logText.EndsWith("\n"))
			{
				logText += "\n";
			}
			// exp.StackTrace is null for an exception that was never thrown; in that case this
			// adds only "\n".
			if (AppOptions.debugStackTrace)
			{
				logText += exp.StackTrace + "\n";
			}
			return _LogWriteByColor(color, logText, false);
		}

		// value
		// 'exp' exception object
		// 'msg' message head string
		//
		// return
		// Actual output string

		public static string LogDebugExpWrite(Exception exp, string msg = null)
		{
			// In debug mode an exception logged through this path raises the error counter, not
			// the ok counter.
			if (AppOptions.debugMode)
			{
				if (AppOptions.mainForm != null && AppOptions.mainForm.m_logWindowManager != null)
				{
					AppOptions.mainForm.m_logWindowManager.AddErrorCount(1);
				}
				var debugColor = AppFormat.Log_DebugColor;
				var prefix = AlbeTix.Misc.Trns.Get("$Msg.Prefix.Debug,Debug: ", false);
				return _LogExpWriteByColor(debugColor, exp, prefix, msg);
			}
			return "[" + Thread.CurrentThread.ManagedThreadId + "] " + string.Format(AlbeTix.Misc.Trns.Get("$Msg.Prefix.Debug,Debug: ", false), msg);
		}

		// value
		// 'exp' exception object
		// 'msg' message head string
		//
		// return
		// Actual output string

		public static string LogWarnExpWrite(Exception exp, string msg = null)
		{
			if (AppOptions.mainForm != null && AppOptions.mainForm.m_logWindowManager != null)
			{
				AppOptions.mainForm.m_logWindowManager.AddWarnCount(1);
			}
			var warningColor = AppFormat.Log_WarningColor;
			var prefix = AlbeTix.Misc.Trns.Get("$Msg.Prefix.Warning,Warning: ", false);
			return _LogExpWriteByColor(warningColor, exp, prefix, msg);
		}

		// value
		// 'exp' exception object
		// 'msg' message head string
		//
		// return
		// Actual output string

		public static string LogErrExpWrite(Exception exp, string msg = null)
		{
			if (AppOptions.mainForm != null && AppOptions.mainForm.m_logWindowManager != null)
			{
				AppOptions.mainForm.m_logWindowManager.AddErrorCount(1);
			}
			var errorColor = AppFormat.Log_ErrorColor;
			var prefix = AlbeTix.Misc.Trns.Get("$Msg.Prefix.Error,Error: ", false);
			return _LogExpWriteByColor(errorColor, exp, prefix, msg);
		}

		// (private) log write by the exception object.
		//
		// value
		// 'color' log text color
		// 'exp' exception object
		// 'prefix' log prefix string
		// 'format' message head string
		// 'objs' log args
		//
		// return
		// Actual output string

		private static string _LogExpFormatByColor(Color color, Exception exp, string prefix, string format, params object[] objs)
		{
			// A null format skips formatting, so the line starts with the exception message; the
			// prefix is joined only in the final call.
			string msg = "";
			if (format != null)
			{
				msg = string.Format(format, objs);
				if (msg.EndsWith("\r\n"))
				{
					msg = msg.Substring(0, msg.Length - 2);
				}
				else if (msg.EndsWith("\n"))
				{
					msg = msg.Substring(0, msg.Length - 1);
				}
			}
			// The separator space is added only when head text remains, so an empty format, or one
			// that is only a line break, gives no doubled space.
			if (msg.Length > 0)
			{
				msg += " ";
			}
			msg += exp.Message + " (" + exp.GetType().Name + ")";
			// Tes例外のインナー例外はタグ内の情報を表示するので出さない
			if (exp.InnerException != null && exp.GetType() != typeof(AlbeTix.Tes.TesException))
			{
				msg += " " + exp.InnerException.Message  + " (" + exp.InnerException.GetType().Name + ")";
			}
			if (!msg.EndsWith("\n"))
			{
				msg += "\n";
			}
			if (AppOptions.debugStackTrace)
			{
				msg += exp.StackTrace + "\n";
			}
			return _LogWriteByColor(color, prefix + msg, false);
		}

		// value
		// 'exp' exception object
		// 'format' message head string
		// 'objs' log args
		//
		// return
		// Actual output string

		public static string LogDebugExpFormat(Exception exp, string format = null, params object[] objs)
		{
			if (AppOptions.debugMode)
			{
				if (AppOptions.mainForm != null && AppOptions.mainForm.m_logWindowManager != null)
				{
					AppOptions.mainForm.m_logWindowManager.AddErrorCount(1);
				}
				var debugColor = AppFormat.Log_DebugColor;
				var prefix = AlbeTix.Misc.Trns.Get("$Msg.Prefix.Debug,Debug: ", false);
				return _LogExpFormatByColor(debugColor, exp, prefix, format, objs);
			}
			return "[" + Thread.CurrentThread.ManagedThreadId + "] " + string.Format(AlbeTix.Misc.Trns.Get("$Msg.Prefix.Debug,Debug: ", false), format, objs);
		}

		// value
		// 'exp' exception object
		// 'format' message head string
		// 'objs' log args
		//
		// return
		// Actual output string

		public static string LogWarnExpFormat(Exception exp, string format = null, params object[] objs)
		{
			if (AppOptions.mainForm != null && AppOptions.mainForm.m_logWindowManager != null)
			{
				AppOptions.mainForm.m_logWindowManager.AddWarnCount(1);
			}
			var warningColor = AppFormat.Log_WarningColor;
			var prefix = AlbeTix.Misc.Trns.Get("$Msg.Prefix.Warning,Warning: ", false);
			return _LogExpFormatByColor(warningColor, exp, prefix, format, objs);
		}

		// value
		// 'exp' exception object
		// 'format' message head string
		// 'objs' log args
		//
		// return
		// Actual output string

		public static string LogErrExpFormat(Exception exp, string format = null, params object[] objs)
		{
			if (AppOptions.mainForm != null && AppOptions.mainForm.m_logWindowManager != null)
			{
				AppOptions.mainForm.m_logWindowManager.AddErrorCount(1);
			}
			var errorColor = AppFormat.Log_ErrorColor;
			var prefix = AlbeTix.Misc.Trns.Get("$Msg.Prefix.Error,Error: ", false);
			return _LogExpFormatByColor(errorColor, exp, prefix, format, objs);
		}

		// value
		// NONE
		//
		// return
		// NONE

		public static void LogClear()
		{
			// Counters are reset on the calling thread before the thread check.
			if (AppOptions.mainForm != null && AppOptions.mainForm.m_logWindowManager != null)
			{
				AppOptions.mainForm.m_logWindowManager.ClearCount();
			}
			// From a worker thread the method runs itself again on the UI thread through
			// Control.Invoke, which waits for the clear to finish; the counter reset then runs a
			// second time there.
			if (AppOptions.mainForm.textLog.InvokeRequired)
			{
				LogClearCallback d = new LogClearCallback(LogClear);
				AppOptions.mainForm.Invoke(d, new object[]{});
			}
			else
			{
				// Clear, Refresh and the tab stop reset happen together under m_logLocker, so they
				// do not interleave with other code that holds the same lock.
				lock (m_logLocker)
				{
					AppOptions.mainForm.textLog.Clear();
					AppOptions.mainForm.textLog.Refresh();
					AppOptions.mainForm.textLog.SetTabStops(new int[]{2, 2, 2});
				}
			}
		}

#endregion
	}
}
