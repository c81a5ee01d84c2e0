/*
 * Tests for the options dialog and settings persistence. Each test opens the dialog, edits its
 * controls and presses OK, then checks AppOptions, the saved LazyVoiceFinder.ini, and a second
 * harness started from that ini. A modal dialog blocks the test, so Modal.When arms a UI timer
 * before the key press or ShowDialog call that opens it, and the returned check runs after that
 * call comes back. Most tests reuse SearchData's four-line plugin, whose rows read as A–D.
 */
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
            // Written inside the timer's Tick handler during the modal loop and read by the
            // returned check, so a failing assert surfaces on the test's own call stack.
            Exception error = null;
            bool shown = false;
            // A Windows Forms timer ticks on the UI thread, so it keeps running inside the
            // dialog's modal message loop and can touch its controls.
            var timer = new Timer { Interval = 20 };
            timer.Tick += (s, e) =>
            {
                // The Visible filter skips a form that exists but is not shown yet, such as an
                // OptionForm built before its ShowDialog call.
                var form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null) return;
                // Disposed before act runs. act may open a nested modal dialog, and further ticks
                // during that inner loop would otherwise run act a second time.
                timer.Dispose();
                shown = true;
                // Closing the form on failure ends the modal loop, so the blocked opener returns
                // and the check can rethrow the error.
                try { act(form); }
                catch (Exception ex) { error = ex; form.Close(); }
            };
            // The timer starts now, so When must come before the call that shows the dialog,
            // because that call does not return until the dialog closes.
            timer.Start();
            return () =>
            {
                if (error != null) throw new Exception(typeof(T).Name + ": " + error.Message, error);
                Assert.True(shown, typeof(T).Name + " was not shown");
            };
        }

        /// <summary>
        /// Reads a private control field of the form by name through SearchData.Member and casts it
        /// to T.
        /// </summary>
        public static T Get<T>(Form form, string name) { return (T)SearchData.Member(form, name); }
    }

    public class SettingsTests
    {
        [Fact]
        public void GeneralSettingsAreSavedAndShapeTheNextLoad()
        {
            var data = new SearchData();
            // The test assembly's own path is an existing absolute file, so it passes the
            // editor-path check.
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
                    // A bare file name is relative, so OK stays disabled until an absolute
                    // existing path is given.
                    Assert.False(ok.Enabled);
                    path.Text = editor;
                    Assert.True(ok.Enabled);
                    Assert.False(Modal.Get<Button>(form, "btnSetAudacityPath").Enabled);

                    var master = Modal.Get<CheckBox>(form, "chkReadMasterRecords");
                    var voicePathMaster = Modal.Get<CheckBox>(form, "chkReadVoicePathMasterRecords");
                    // The two read-master boxes depend on each other: clearing the first clears
                    // the second, and checking the second checks the first again.
                    master.Checked = false;
                    Assert.False(voicePathMaster.Checked);
                    voicePathMaster.Checked = true;
                    Assert.True(master.Checked);

                    // Default hides dialogues without voice and keeps voices without dialogue.
                    Modal.Get<CheckBox>(form, "chkShowVoicesWithoutDialogue").Checked = false;
                    Modal.Get<Button>(form, "btnProcOptionsDefault").PerformClick();
                    Assert.False(Modal.Get<CheckBox>(form, "chkShowDialoguesWithoutVoice").Checked);
                    Assert.True(Modal.Get<CheckBox>(form, "chkShowVoicesWithoutDialogue").Checked);
                    // Turned off here so the second start can prove the value came back from the
                    // ini.
                    Modal.Get<CheckBox>(form, "chkOverrideDupVoiceFiles").Checked = false;
                    ok.PerformClick();
                });
                // F9 opens the dialog on its General page. check() runs only after the dialog has
                // closed and Key has returned.
                SearchData.Key(app, Keys.F9);
                check();
                Assert.Equal(editor, AppOptions.soundEditorPath);
                Assert.False(AppOptions.showDialoguesWithoutVoice);
                // Only the log text after the last "Initialized." is searched, so a warning
                // printed before that point does not count.
                Assert.DoesNotContain("set the sound editor's path", app.Log.Substring(app.Log.LastIndexOf("Initialized.")));

                // Shown at the next load.
                Assert.Equal("ABCD", SearchData.Shown(app));
                // The new options apply at the next load. Line D has no voice in the archive,
                // which holds only the first three lines, so hiding dialogues without voice leaves
                // "ABC".
                app.Field<ToolStripMenuItem>("mainMenuItem_File_ReloadCurrentFiles").PerformClick();
                GameData.WaitLoaded(app);
                Assert.Equal("ABC", SearchData.Shown(app));
            }
            // The saved ini is the input of the second start, so anything it fails to store shows
            // up as a wrong value below.
            string ini = File.ReadAllText(Path.Combine(AppHarness.ExeFolder, "LazyVoiceFinder.ini"));
            using (var app = AppHarness.Start(ini))
            {
                Assert.Equal(editor, AppOptions.soundEditorPath);
                Assert.False(AppOptions.overrideDupVoiceFiles);
                GameData.Open(app, data.Esp);
                Assert.Equal("ABC", SearchData.Shown(app));
            }
        }

        [Fact]
        public void GameSpecificSettingsRejectABadInstallFolderAndSaveTheRest()
        {
            var data = new SearchData();
            // A fresh empty folder with no Data inside, so it fails validation at first.
            string other = TesTestData.TempDir();
            using (var app = data.Start())
            {
                var check = Modal.When<OptionForm>(form =>
                {
                    Assert.Equal("pageSkyrimSE", form.CurrentPage);
                    var folder = Modal.Get<TextBox>(form, "textSkyrimSEInstallFolder");
                    var ok = Modal.Get<Button>(form, "btnOk");
                    var errors = Modal.Get<ErrorProvider>(form, "_errProvider");
                    Assert.Equal(data.Root, folder.Text);
                    // Absolute, existing and holding Data, or empty for the default.
                    foreach (string bad in new[] { "Data", Path.Combine(other, "missing"), other })
                    {
                        // Checked case by case: "Data" is relative, "missing" does not exist, and
                        // other exists but lacks Data. Each one disables OK and sets the same
                        // error text.
                        folder.Text = bad;
                        Assert.False(ok.Enabled, bad);
                        Assert.Equal("Wrong path.", errors.GetError(folder));
                    }
                    Directory.CreateDirectory(Path.Combine(other, "Data"));
                    // Once Data exists the folder is accepted even with a trailing space; the
                    // assert on GetForceInstallFolder below shows the space is not kept.
                    folder.Text = other + " ";
                    Assert.True(ok.Enabled);
                    Assert.Equal("", errors.GetError(folder));

                    // Archive rules: a system rule can't name the plugin; Default restores them.
                    var sysBsa = Modal.Get<RichTextBox>(form, "richSkyrimSESysBsa");
                    string defaults = sysBsa.Text;
                    // A rule naming the plugin base name is rejected in the system list but
                    // accepted in the user list further down.
                    sysBsa.Text = "<basename>.bsa";
                    Assert.False(ok.Enabled);
                    Modal.Get<Button>(form, "btnSkyrimSESysBsaDefault").PerformClick();
                    Assert.Equal(defaults, sysBsa.Text);
                    // The blank middle line is dropped: the saved user rules below hold exactly
                    // two entries.
                    Modal.Get<RichTextBox>(form, "richSkyrimSEUserBsa").Text = "<basename>.bsa\r\n\r\n<basename> - Voices*.bsa";
                    Assert.True(ok.Enabled);

                    // Dialogue languages: the game's list plus "(Custom)", swapped by the button.
                    var lang1 = Modal.Get<ComboBox>(form, "cbSkyrimSEDialogueLang1");
                    var lang2 = Modal.Get<ComboBox>(form, "cbSkyrimSEDialogueLang2");
                    Assert.Equal("French [UTF-8/1252]", lang2.Text);
                    Assert.Equal("(Custom)...", lang2.Items[lang2.Items.Count - 1].ToString());
                    // The swap exchanges the two combo boxes' selections, moving French into the
                    // first slot.
                    Modal.Get<Button>(form, "btnSkyrimSESwapLang").PerformClick();
                    Assert.Equal("French [UTF-8/1252]", lang1.Text);
                    Assert.Equal("English [UTF-8/1252]", lang2.Text);

                    // "(Custom)" opens the editor for the code page and the strings files' language code.
                    var editor = Modal.When<TesGameLangItemEditForm>(edit =>
                    {
                        var codePage = Modal.Get<TextBox>(edit, "textCodePage");
                        var langCode = Modal.Get<TextBox>(edit, "textLangCode");
                        var editOk = Modal.Get<Button>(edit, "btnOk");
                        Assert.False(editOk.Enabled);
                        // An unknown code page keeps OK off even with a valid language code.
                        codePage.Text = "no such page";
                        langCode.Text = "japanese";
                        Assert.False(editOk.Enabled);
                        codePage.Text = "932";
                        Assert.Contains("shift_jis", Modal.Get<RichTextBox>(edit, "richCodePageInfo").Text);
                        Assert.True(editOk.Enabled);
                        // A space in the language code is rejected with the letters-and-digits
                        // message.
                        langCode.Text = "ja jp";
                        Assert.False(editOk.Enabled);
                        Assert.StartsWith("Letters, digits", Modal.Get<ErrorProvider>(edit, "m_infoProvider").GetError(langCode));
                        langCode.Text = "japanese";
                        Modal.Get<CheckBox>(edit, "chkDetectUtf8").Checked = true;
                        editOk.PerformClick();
                    });
                    // Picking the last item, "(Custom)...", opens the editor modally, and control
                    // returns here only after it closes.
                    lang2.SelectedIndex = lang2.Items.Count - 1;
                    editor();
                    Assert.Equal("(Custom) japanese [UTF-8/932] ...", lang2.Text);
                    ok.PerformClick();
                });
                // F10 opens the dialog on the current game's page, here SkyrimSE.
                SearchData.Key(app, Keys.F10);
                check();
                var se = AppOptions.gameModeSE;
                Assert.Equal(other, se.TesEnv.GetForceInstallFolder());
                // Changing the install folder reloads. The log text from the last "Loading
                // Finished." onward must name the game and the new folder.
                Assert.Contains("Skyrim Special Edition - " + other, app.Log.Substring(app.Log.LastIndexOf("Loading Finished.")));
                Assert.Equal(new[] { "<basename>.bsa", "<basename> - Voices*.bsa" }, se.TesEnv.GetUserBsaNameRules());
                Assert.Equal("French", se.DialogueLangItem1.Name);
                // Choosing Custom puts the game's own custom item object into the second dialogue
                // slot.
                Assert.Same(se.CustomDialogueLangItem2, se.DialogueLangItem2);
            }
            string ini = File.ReadAllText(Path.Combine(AppHarness.ExeFolder, "LazyVoiceFinder.ini"));
            Assert.Contains("installFolder=" + other, ini);
            // After a restart, the custom language keeps its code and code page, 932, and the
            // swapped first language is still French.
            using (var app = AppHarness.Start(ini))
            {
                var se = AppOptions.gameModeSE;
                Assert.Equal("japanese", se.DialogueLangItem2.LangCode);
                Assert.Equal(932, se.DialogueLangItem2.TesEnc.Encoding.CodePage);
                Assert.Equal("French", se.DialogueLangItem1.Name);
            }
        }

        [Fact]
        public void ChangingTheUiLanguageAsksForARestart()
        {
            // A translation dropped into Res beside the program adds a language.
            string res = Path.Combine(AppHarness.ExeFolder, "Res");
            // A resource file named with the _resource_ pattern in Res beside the program adds
            // "Testish" to the UI language list.
            Directory.CreateDirectory(res);
            File.WriteAllText(Path.Combine(res, "LazyVoiceFinder_resource_Testish.txt"), "[Resource]\r\n$OptionForm.OK=O&K!\r\n");
            try
            {
                using (var app = AppHarness.Start())
                {
                    // As DoSettings shows it; its OK restarts the program when this flag is set.
                    var form = new OptionForm(OptionForm.InitialPage.General);
                    var check = Modal.When<OptionForm>(f =>
                    {
                        var lang = Modal.Get<ComboBox>(f, "cbUILang");
                        var warnings = Modal.Get<ErrorProvider>(f, "_warnProvider");
                        Assert.Equal(new[] { "English", "Testish" }, lang.Items.Cast<string>());
                        lang.SelectedItem = "Testish";
                        Assert.Equal("The tool will be restarted after saving the settings.", warnings.GetError(lang));
                        Modal.Get<Button>(f, "btnOk").PerformClick();
                    });
                    Assert.Equal(DialogResult.OK, form.ShowDialog(app.Form));
                    check();
                    Assert.True(form.IsRestartRequired);
                    Assert.Equal("Testish", AppOptions.uiLanguage);
                    // AppOptions is static, so the language is set back to English for the tests
                    // that follow in this process.
                    AppOptions.uiLanguage = "English";
                }
            }
            finally
            {
                // Removed in finally so the extra language does not appear in other tests even
                // when an assert fails.
                Directory.Delete(res, true);
            }
        }

        [Fact]
        public void TopMostIsAppliedAndKeptForTheNextStart()
        {
            using (var app = AppHarness.Start())
            {
                app.Field<ToolStripMenuItem>("mainMenuItem_Options_TopMost").PerformClick();
                Assert.True(app.Form.TopMost);
            }
            // The second start reads the ini written when the first closed, so TopMost is already
            // on before any click.
            using (var app = AppHarness.Start(File.ReadAllText(Path.Combine(AppHarness.ExeFolder, "LazyVoiceFinder.ini"))))
            {
                Assert.True(app.Form.TopMost);
                app.Field<ToolStripMenuItem>("mainMenuItem_Options_TopMost").PerformClick();
                Assert.False(app.Form.TopMost);
            }
        }

        [Fact]
        public void DialogueTwoMayBeNoneAndStaysSo()
        {
            // The ini names no second dialogue language, so that slot starts as TesGameLang.None.
            using (var app = AppHarness.Start("[General]\r\ngameMode=SkyrimSE\r\n"))
            {
                Assert.Same(TesGameLang.None, AppOptions.gameModeSE.DialogueLangItem2);
                var check = Modal.When<OptionForm>(form =>
                {
                    Assert.Equal("(None)", Modal.Get<ComboBox>(form, "cbSkyrimSEDialogueLang2").Text);
                    // "(None)" is offered only for the second slot; the first slot must always
                    // have a language.
                    Assert.DoesNotContain("(None)", Modal.Get<ComboBox>(form, "cbSkyrimSEDialogueLang1").Items.Cast<object>().Select(i => i.ToString()));
                    Modal.Get<Button>(form, "btnOk").PerformClick();
                });
                SearchData.Key(app, Keys.F10);
                check();
                // Pressing OK without changes keeps None, rather than replacing it with a real
                // language.
                Assert.Same(TesGameLang.None, AppOptions.gameModeSE.DialogueLangItem2);
            }
        }
    }
}
