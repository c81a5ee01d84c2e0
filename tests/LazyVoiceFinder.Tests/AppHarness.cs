using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using AlbeTix.FormEx;
using AlbeTix.Misc;

namespace LazyVoiceFinder.Tests
{
    /// <summary>
    /// Starts the program as Program.Main does (AppOptions.Load, Trns.Initialize, MainForm) with an
    /// ini written into a fresh working folder, shows the main window and pumps its messages.
    /// </summary>
    internal sealed class AppHarness : IDisposable
    {
        public static readonly string ExeFolder = Path.GetDirectoryName(typeof(MainForm).Assembly.Location);

        public MainForm Form { get; private set; }
        public string Dir { get; private set; }

        public static AppHarness Start(string ini = "")
        {
            var h = new AppHarness();
            h.Dir = TesTestData.TempDir();
            // BxResFile resolves the bare ini name against the program assembly's folder.
            File.WriteAllText(Path.Combine(ExeFolder, "LazyVoiceFinder.ini"), ini);
            // The lists are static and Load appends to them; the program loads once per process.
            AppOptions.recentFiles.Clear();
            AppOptions.searchConditionHistory.Clear();
            foreach (var mode in AppOptions.gameModeList)
            {
                mode.MatchMigemoLangs.Clear();
                mode.MigemoModes.Clear();
            }

            AppOptions.Load();
            // Under the test host, Application.ExecutablePath is the host's; the program's own
            // folder (lib/, Migemo/) is the test output folder.
            AppOptions.exeFolder = ExeFolder;
            Directory.SetCurrentDirectory(ExeFolder);
            string encoder = Path.Combine(ExeFolder, "lib", "xWMAEncode.exe");
            AppOptions.xwmaEncodePath = File.Exists(encoder) ? encoder : "";
            Trns.DebugMode = AppOptions.debugMode;
            if (!Trns.Initialize(AppOptions.uiLanguage))
            {
                AppOptions.uiLanguage = Trns.Language;
            }
            h.Form = new MainForm();
            h.Form.Show();
            h.PumpUntil(() => h.Log.Contains("Initialized."));
            return h;
        }

        /// <summary>The text of the log pane.</summary>
        public string Log { get { return Field<RichTextBoxEx>("textLog").Text; } }

        public T Field<T>(string name)
        {
            return (T)typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(Form);
        }

        public object Call(string name, params object[] args)
        {
            try
            {
                return typeof(MainForm).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(Form, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        public void Pump(int milliseconds)
        {
            PumpUntil(() => false, milliseconds, false);
        }

        public void PumpUntil(Func<bool> done, int timeoutMs = 20000, bool mustSucceed = true)
        {
            var sw = Stopwatch.StartNew();
            while (!done())
            {
                if (sw.ElapsedMilliseconds > timeoutMs)
                {
                    if (mustSucceed) throw new TimeoutException("Timed out; log:\n" + Log);
                    return;
                }
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        public void Dispose()
        {
            if (Form != null && !Form.IsDisposed)
            {
                Form.Close();
                Form.Dispose();
            }
        }
    }
}
