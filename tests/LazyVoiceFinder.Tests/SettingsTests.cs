using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AlbeTix.Tes;
using Xunit;

namespace LazyVoiceFinder.Tests
{
    /// <summary>Drives a modal dialog from inside its own modal loop.</summary>
    internal static class Modal
    {
        /// <summary>
        /// Runs act on the dialog of type T once it is shown; a failure there closes the dialog and
        /// is thrown again by the returned check, which also fails if the dialog never came.
        /// </summary>
        public static Action When<T>(Action<T> act) where T : Form
        {
            Exception error = null;
            bool shown = false;
            var timer = new Timer { Interval = 20 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null) return;
                timer.Dispose();
                shown = true;
                try { act(form); }
                catch (Exception ex) { error = ex; form.Close(); }
            };
            timer.Start();
            return () =>
            {
                if (error != null) throw new Exception(typeof(T).Name + ": " + error.Message, error);
                Assert.True(shown, typeof(T).Name + " was not shown");
            };
        }

        public static T Get<T>(Form form, string name) { return (T)SearchData.Member(form, name); }
    }

    public class SettingsTests
    {
        [Fact]
        public void GeneralSettingsAreSavedAndShapeTheNextLoad()
        {
            var data = new SearchData();
            string editor = typeof(SettingsTests).Assembly.Location;
            using (var app = data.Start())
            {
                Assert.Equal("ABCD", SearchData.Shown(app));
                var check = Modal.When<OptionForm>(form =>
                {
                    Assert.Equal("pageGeneral", form.CurrentPage);
                    var path = Modal.Get<TextBox>(form, "textSoundEditorPath");
                    var ok = Modal.Get<Button>(form, "btnOk");
                    // The editor must be an existing file given by an absolute path.
                    path.Text = "editor.exe";
                    Assert.False(ok.Enabled);
                    path.Text = editor;
                    Assert.True(ok.Enabled);
                    Assert.False(Modal.Get<Button>(form, "btnSetAudacityPath").Enabled);

                    var master = Modal.Get<CheckBox>(form, "chkReadMasterRecords");
                    var voicePathMaster = Modal.Get<CheckBox>(form, "chkReadVoicePathMasterRecords");
                    master.Checked = false;
                    Assert.False(voicePathMaster.Checked);
                    voicePathMaster.Checked = true;
                    Assert.True(master.Checked);

                    // Default hides dialogues without voice and keeps voices without dialogue.
                    Modal.Get<CheckBox>(form, "chkShowVoicesWithoutDialogue").Checked = false;
                    Modal.Get<Button>(form, "btnProcOptionsDefault").PerformClick();
                    Assert.False(Modal.Get<CheckBox>(form, "chkShowDialoguesWithoutVoice").Checked);
                    Assert.True(Modal.Get<CheckBox>(form, "chkShowVoicesWithoutDialogue").Checked);
                    Modal.Get<CheckBox>(form, "chkOverrideDupVoiceFiles").Checked = false;
                    ok.PerformClick();
                });
                SearchData.Key(app, Keys.F9);
                check();
                Assert.Equal(editor, AppOptions.soundEditorPath);
                Assert.False(AppOptions.showDialoguesWithoutVoice);
                Assert.DoesNotContain("set the sound editor's path", app.Log.Substring(app.Log.LastIndexOf("Initialized.")));

                // Shown at the next load.
                Assert.Equal("ABCD", SearchData.Shown(app));
                app.Field<ToolStripMenuItem>("mainMenuItem_File_ReloadCurrentFiles").PerformClick();
                GameData.WaitLoaded(app);
                Assert.Equal("ABC", SearchData.Shown(app));
            }
            string ini = File.ReadAllText(Path.Combine(AppHarness.ExeFolder, "LazyVoiceFinder.ini"));
            using (var app = AppHarness.Start(ini))
            {
                Assert.Equal(editor, AppOptions.soundEditorPath);
                Assert.False(AppOptions.overrideDupVoiceFiles);
                GameData.Open(app, data.Esp);
                Assert.Equal("ABC", SearchData.Shown(app));
            }
        }
    }
}
