/*
 * Starts the WinForms application by hooking crash logging onto UI-thread and app-domain exception
 * events, loading options, setting up translation and running the main window. An exception
 * escaping startup or the message loop is appended to a log file beside the executable and then
 * shown in an error box. The temporary files held by the options are disposed on both the normal
 * and the failing exit path.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Text;
using AlbeTix.Misc;
using System.Reflection;
using System.Threading;
using System.Diagnostics;

namespace LazyVoiceFinder {
    static class Program {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main() {
            // 例外ハンドラを設定
            Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);       // 捕捉されなかったスレッドの例外をマーシャリング
            Thread.GetDomain().UnhandledException += new UnhandledExceptionEventHandler(Application_UnhandledException);     // 捕捉されなかったスレッドの例外
            // This must run before any form or control is created. ThrowException makes UI-thread
            // exceptions propagate out of Application.Run to the catch below rather than go to the
            // ThreadException handler.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);                        // スレッドの例外を捕捉されなかった場合はハンドルされない例外

            try {
                AppOptions.Load();     // 設定値のロード

                Trns.DebugMode = AppOptions.debugMode;

                // When Initialize returns false, uiLanguage is overwritten with whatever
                // Trns.Language reports and startup continues instead of aborting.
                if (!Trns.Initialize(AppOptions.uiLanguage)) {
                    // ロードに失敗 → 正規化して継続
                    AppOptions.uiLanguage = Trns.Language;
                }

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                Application.Run(new MainForm());
            }
            catch (Exception exp) {
                // The crash is logged before the message box is shown, so it is on disk even if
                // the box cannot be displayed.
                SaveCrashLog(exp, "Exception caught at main()");
                // 起動失敗
                MessageBox.Show(Trns.Get("$Msg.InitializeFailed,Initialize failed. Some important files are missing.", false) + "\r\n" + exp.Message, AppConst.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally {
                // 一時ディレクトリの開放
                AppOptions.TempFiles.Dispose();
            }
        }


        /// <summary>スレッドの例外」ハンドラ</summary>
        /// <param name="sender">例外を送出するスレッド</param>
        /// <param name="e">スレッドに対する例外を含む ThreadExceptionEventArgs。</param>
        public static void Application_ThreadException(Object sender, ThreadExceptionEventArgs e) {
            Exception exp = e.Exception;
            if (exp != null) {
                // エラーログ出力
                SaveCrashLog(exp, "ThreadException");
            }
        }
        /// <summary>捕捉されなかったスレッドの例外」ハンドラ</summary>
        /// <param name="sender">例外を送出するスレッド</param>
        /// <param name="e">スレッドに対する例外を含む UnhandledExceptionEventArgs。</param>
        public static void Application_UnhandledException(Object sender, UnhandledExceptionEventArgs e) {
            // ExceptionObject is typed as object, so a thrown value that is not an Exception fails
            // the cast and is not logged.
            Exception exp = e.ExceptionObject as Exception;
            if (exp != null) {
                // エラーログ出力
                SaveCrashLog(exp, "UnhandledException");
            }
        }

        /// <summary>エラーログファイル出力</summary>
        /// <param name="exp">例外</param>
        /// <param name="description">概要</param>
        private static void SaveCrashLog(Exception exp, String description = "") {
            // Logging runs inside exception handlers, so its own failures are caught here and only
            // written to debug output.
            try {
                // アプリケーションパスと同じディレクトリに生成する
                String logFile = Path.ChangeExtension(Application.ExecutablePath, ".log");
                // The log sits next to the executable with its extension changed, e.g.
                // C:\Tools\App.exe writes C:\Tools\App.log. Append creates the file if needed and
                // keeps earlier entries.
                using (FileStream fsr = new FileStream(logFile, FileMode.Append, FileAccess.Write, FileShare.Read)) {
                    using (StreamWriter sw = new StreamWriter(fsr, Encoding.GetEncoding("utf-8"))) {
                        if (String.IsNullOrEmpty(description)) {
                            sw.WriteLine("-----------------------------------------------------");
                        }
                        else {
                            sw.WriteLine(String.Format("---[ {0} ]----------------------------------------------------", description));
                        }
                        DateTime build = System.Reflection.Assembly.GetExecutingAssembly().GetLinkerTime();
                        String linkerTime = String.Format("Build: {0}(UTC) / {1}(Local)",
                                                            build.ToUniversalTime().ToString("yyyy/MM/dd HH:mm:ss"),
                                                            build.ToString("yyyy/MM/dd HH:mm:ss"));

                        // A space comes before the sub-version only when it is non-empty, e.g.
                        // "1.2" and "beta" give "1.2 beta", and "1.2" with none stays "1.2".
                        sw.WriteLine(DateTime.Now.ToString() + ", " + AppConst.AppVersion + ((AppConst.AppSubVersion.Length > 0) ? " " : "") + AppConst.AppSubVersion + ", " + linkerTime);
                        sw.WriteLine(exp.Message);
                        sw.WriteLine(exp.StackTrace);
                        // Only one level of inner exception is written.
                        if (exp.InnerException != null) {
                            sw.WriteLine("Inner Exception: " + exp.InnerException.Message);
                            sw.WriteLine(exp.InnerException.StackTrace);
                        }
                    }
                }
            }
            catch (Exception e) {
                //IDE上でのデバッグ実行時のみ動作
                Debug.WriteLine("----");
                Debug.WriteLine("SaveCrashLoge:Exception");
                Debug.WriteLine("{0}:{1}", e.GetType(), e.Message);
                Debug.WriteLine(e.StackTrace);
                Debug.WriteLine("----");
            }
        }
    }
}
