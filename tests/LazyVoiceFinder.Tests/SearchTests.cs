using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AlbeTix.FormEx;
using AlbeTix.Misc;
using Xunit;

namespace LazyVoiceFinder.Tests
{
    /// <summary>
    /// A Skyrim SE plugin with English and French strings (Dialogue 2 = French) and voices in its
    /// archive for the first three lines, loaded into the main window; the toolbar drives searches.
    /// </summary>
    internal sealed class SearchData
    {
        public static readonly Line[] Lines =
        {
            new Line(0x802, 1, "The dragon attacks the city.") { Extra = TesTestData.Concat(PcIsSex(0, true), PcIsSex(1, false)) },
            new Line(0x802, 2, "Concatenate the strings."),
            new Line(0x803, 1, "A cat sat. The Dog barked.", "femaleelfhaughty") { Extra = PcIsSex(0, false) },
            new Line(0x804, 1, "日本語!台詞です。"),
        };

        /// <summary>A Skyrim condition "GetPCIsSex == 1" on sex 0 (male) or 1 (female), ORed with the next one.</summary>
        private static byte[] PcIsSex(int sex, bool or)
        {
            return TesTestData.Field("CTDA", TesTestData.Bytes(bw =>
            {
                bw.Write((byte)(or ? 1 : 0)); bw.Write(new byte[3]); bw.Write(1f); bw.Write((ushort)131); bw.Write((ushort)0);
                bw.Write(sex); bw.Write(0); bw.Write(0); bw.Write(0); bw.Write(-1);
            }));
        }

        public readonly string Root = TesTestData.TempDir();
        public readonly GameData Game;
        public readonly string Esp;

        public SearchData()
        {
            Game = new GameData(LazyVoiceFinder.Tests.Game.SkyrimSE, Path.Combine(Root, "Data"));
            Esp = Game.Plugin("Test.esp", Lines, localized: true, langs: new[] { "english", "french" });
            Game.VoiceArchive("Test.esp", Lines.Take(3));
        }

        /// <summary>Starts the program on this game (more: ini text added at the end) and loads the plugin.</summary>
        public AppHarness Start(string more = "")
        {
            var app = AppHarness.Start("[General]\r\ngameMode=SkyrimSE\r\nautoSearchStartDelay=20\r\nautoSearchStartDelay2=20\r\n" +
                "[SkyrimSE]\r\ninstallFolder=" + Root + "\r\ndialogueLanguage2=French\r\n" + more);
            GameData.Open(app, Esp);
            return app;
        }

        /// <summary>The shown rows as letters A–D (the index of their line).</summary>
        public static string Shown(AppHarness app)
        {
            return string.Concat(GameData.Rows(app).Select(r => (char)('A' + Array.FindIndex(Lines, l =>
                ((string)r[ColumnConst.FormId]).EndsWith(l.Info.ToString("x6"), StringComparison.OrdinalIgnoreCase) && (int)r[ColumnConst.ResponseNum] == l.Num))));
        }

        public static ToolStripSearchTextBox Box(AppHarness app) { return app.Field<ToolStripSearchTextBox>("toolBarItem_SearchTextBox"); }

        public static string Status(AppHarness app) { return app.Field<ToolStripStatusLabelEx>("statusBarItem_Message").Text; }

        public static void Toggle(AppHarness app, string button, bool on)
        {
            var item = app.Field<ToolStripButton>(button);
            if (item.Checked != on) item.PerformClick();
        }

        /// <summary>A private field or method result of any object (the search manager, the search box).</summary>
        public static object Member(object obj, string name, params object[] args)
        {
            var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public;
            for (var type = obj.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(name, flags);
                if (field != null) return field.GetValue(obj);
                var method = type.GetMethod(name, flags);
                if (method != null) return method.Invoke(obj, args);
            }
            throw new MissingMemberException(name);
        }

        /// <summary>
        /// A mouse click on a menu item as its menu receives it (Mono raises a menu's ItemClicked
        /// from the mouse, not from PerformClick).
        /// </summary>
        public static void Click(ToolStripItem item)
        {
            var center = new Point(item.Bounds.X + item.Bounds.Width / 2, item.Bounds.Y + item.Bounds.Height / 2);
            var args = new MouseEventArgs(MouseButtons.Left, 1, center.X, center.Y, 0);
            Member(item.Owner, "OnMouseMove", args);
            Member(item.Owner, "OnMouseDown", args);
            Member(item.Owner, "OnMouseUp", args);
        }

        /// <summary>A shortcut key pressed in the main window, as the message loop hands it to the tool strips.</summary>
        public static void Key(AppHarness app, Keys keys)
        {
            object[] args = { Message.Create(app.Form.Handle, 0x100, (IntPtr)(int)(keys & Keys.KeyCode), IntPtr.Zero), keys };
            typeof(ToolStripManager).GetMethod("ProcessCmdKey", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).Invoke(null, args);
        }

        /// <summary>
        /// Picks target and mode by their shortcuts (Ctrl+1…6, Alt+N/E/A/R/P/S/X), sets the options and types the text;
        /// the search starts after the delay and the rows are read when it has ended.
        /// </summary>
        public static string Search(AppHarness app, SearchTarget target, SearchMode mode, string text, bool matchCase = false, bool matchWord = false,
            bool migemo = false, MigemoMode migemoMode = MigemoMode.Standard)
        {
            var expected = new AppSearchCondition { SearchTarget = target, SearchMode = mode, Pattern = text, MatchCase = matchCase, MatchWord = matchWord,
                MatchMigemo = migemo, MigemoMode = migemoMode };
            expected.CombinationCheck();
            Key(app, Keys.Control | (Keys.D1 + (int)target));
            Key(app, Keys.Alt | (Keys)"NEARPSX"[(int)mode]);
            Toggle(app, "toolBarItem_MatchCase", matchCase);
            Toggle(app, "toolBarItem_MatchWord", matchWord);
            Toggle(app, "toolBarItem_MatchMigemo", migemo);
            Box(app).Text = text;
            app.PumpUntil(() => expected.Equals(AppOptions.lastSearchCondition) && app.Field<int>("UpdateStatusMessage_counter") == 0);
            return Shown(app);
        }
    }

    public class SearchTests
    {
        [Fact]
        public void ToolbarSearchFindsRowsByEachTargetAndMode()
        {
            var data = new SearchData();
            using (var app = data.Start())
            {
                Assert.Equal("ABCD", SearchData.Shown(app));
                Assert.Equal("4 / 4 items", SearchData.Status(app));
                var cases = new[]
                {
                    // target, mode, text, case, word, rows shown
                    Tuple.Create(SearchTarget.Dialogue1, SearchMode.Partial, "cat", false, false, "BC"),
                    Tuple.Create(SearchTarget.Dialogue1, SearchMode.Partial, "cat", false, true, "C"),
                    Tuple.Create(SearchTarget.Dialogue1, SearchMode.Partial, "the", true, false, "AB"),
                    Tuple.Create(SearchTarget.Dialogue1, SearchMode.Regex, "^(The|A) .*\\.$", false, false, "AC"),
                    Tuple.Create(SearchTarget.Dialogue1, SearchMode.And, "dog cat", false, false, "C"),
                    Tuple.Create(SearchTarget.Dialogue1, SearchMode.Or, "dragon dog", false, false, "AC"),
                    Tuple.Create(SearchTarget.Dialogue1, SearchMode.Prefix, "a", false, false, "C"),
                    Tuple.Create(SearchTarget.Dialogue1, SearchMode.Suffix, "city.", false, false, "A"),
                    Tuple.Create(SearchTarget.Dialogue1, SearchMode.Exact, "concatenate the strings.", false, false, "B"),
                    Tuple.Create(SearchTarget.Dialogue2, SearchMode.Partial, "french:a cat", false, false, "C"),
                    Tuple.Create(SearchTarget.Dialogue1, SearchMode.Partial, "french:a cat", false, false, ""),
                    Tuple.Create(SearchTarget.FormId, SearchMode.Regex, "803$", false, false, "C"),
                    Tuple.Create(SearchTarget.Edid, SearchMode.Partial, "00000804]", false, false, "D"),
                    Tuple.Create(SearchTarget.FileName, SearchMode.Partial, "00000802_2", false, false, "B"),
                    Tuple.Create(SearchTarget.RelativePath, SearchMode.Partial, "femaleelfhaughty\\", false, false, "C"),
                    Tuple.Create(SearchTarget.RelativePath, SearchMode.Partial, "", false, false, "ABCD"),
                };
                foreach (var c in cases)
                {
                    Assert.True(c.Item6 == SearchData.Search(app, c.Item1, c.Item2, c.Item3, c.Item4, c.Item5), string.Join(" ", c));
                    Assert.Equal(c.Item6.Length + " / 4 items", SearchData.Status(app));
                }

                // An unfinished regex turns the box red with the parser's message and searches nothing.
                var box = SearchData.Box(app);
                app.Field<ToolStripMenuItem>("toolBarItem_SearchMode_Regex").PerformClick();
                box.Text = "(dragon";
                app.Pump(100);
                Assert.NotEqual(SystemColors.Window, box.BackColor);
                Assert.StartsWith("Search text error.", box.ToolTipText);
                Assert.Equal("ABCD", SearchData.Shown(app));
                // Without the automatic start, Enter searches.
                AppOptions.allowAutoSearchStart = false;
                try
                {
                    SearchData.Key(app, Keys.Control | Keys.D1);
                    box.Text = "dragon";
                    Assert.Equal(SystemColors.Window, box.BackColor);
                    app.Pump(100);
                    Assert.Equal("ABCD", SearchData.Shown(app));
                    SearchData.Member(box.TextBox, "OnKeyDown", new KeyEventArgs(Keys.Return));
                    app.PumpUntil(() => AppOptions.lastSearchCondition.Pattern == "dragon" && app.Field<int>("UpdateStatusMessage_counter") == 0);
                    Assert.Equal("A", SearchData.Shown(app));
                }
                finally
                {
                    AppOptions.allowAutoSearchStart = true;
                }

                // The target and mode buttons step to the next one and wrap.
                app.Field<ToolStripSplitButton>("toolBarItem_SearchTarget").PerformButtonClick();
                Assert.Equal(SearchTarget.Dialogue2, AppOptions.searchTarget);
                SearchData.Key(app, Keys.Control | Keys.D6);
                app.Field<ToolStripSplitButton>("toolBarItem_SearchTarget").PerformButtonClick();
                Assert.Equal(SearchTarget.Dialogue1, AppOptions.searchTarget);
                app.Field<ToolStripSplitButton>("toolBarItem_SearchMode").PerformButtonClick();
                Assert.Equal(SearchMode.And, AppOptions.searchMode);
            }
        }

        [Fact]
        public void SearchHistoryAndAutoCompleteAreOfferedSavedAndCleared()
        {
            var data = new SearchData();
            using (var app = data.Start())
            {
                SearchData.Search(app, SearchTarget.Dialogue1, SearchMode.And, "dog cat");
                SearchData.Search(app, SearchTarget.FormId, SearchMode.Regex, "802$");
                var box = SearchData.Box(app);
                // The suggestions are the values of the target column, once each, also after a reload.
                app.Field<ToolStripMenuItem>("mainMenuItem_File_ReloadCurrentFiles").PerformClick();
                GameData.WaitLoaded(app);
                Assert.Single(box.AutoCompleteCustomSource.Cast<string>(), "00000803");
                Assert.Equal(AutoCompleteMode.Suggest, box.AutoCompleteMode);
                app.Field<ToolStripMenuItem>("mainMenuItem_Options_UseAutoComplete").PerformClick();
                Assert.Equal(AutoCompleteMode.None, box.AutoCompleteMode);

                // The box's drop-down lists the conditions newest first; picking one restores and runs it.
                SearchData.Member(box, "OnDropDown");
                var menu = (ContextMenuStrip)SearchData.Member(app.Field<object>("m_searchManager"), "m_searchHistoryMenu");
                Assert.True(menu.Visible);
                Assert.Equal(new[] { "802$", "dog cat", "", "Clear Search History" }, menu.Items.Cast<ToolStripItem>().Select(i => i.Text));
                SearchData.Click(menu.Items[1]);
                app.PumpUntil(() => AppOptions.lastSearchCondition.Pattern == "dog cat" && app.Field<int>("UpdateStatusMessage_counter") == 0);
                Assert.Equal("C", SearchData.Shown(app));
                Assert.Equal(SearchMode.And, AppOptions.searchMode);
                Assert.Equal("dog cat", box.Text);
            }
            string ini = File.ReadAllText(Path.Combine(AppHarness.ExeFolder, "LazyVoiceFinder.ini"));
            Assert.Contains("[SearchConditionHistory]" + Environment.NewLine + "0=$SearchTarget.Dialogue1, $SearchMode.And, dog cat" + Environment.NewLine +
                "1=$SearchTarget.FormId, $SearchMode.Regex, 802$", ini);
            Assert.Contains("useAutoComplete=False", ini);

            // The next start offers them again; Clear Search History empties the list and the section.
            using (var app = AppHarness.Start(ini))
            {
                Assert.Equal(AutoCompleteMode.None, SearchData.Box(app).AutoCompleteMode);
                SearchData.Member(SearchData.Box(app), "OnDropDown");
                var menu = (ContextMenuStrip)SearchData.Member(app.Field<object>("m_searchManager"), "m_searchHistoryMenu");
                Assert.Equal(new[] { "dog cat", "802$", "", "Clear Search History" }, menu.Items.Cast<ToolStripItem>().Select(i => i.Text));
                SearchData.Click(menu.Items[3]);
                Assert.Equal(2, menu.Items.Count);
            }
            Assert.DoesNotContain("[SearchConditionHistory]", File.ReadAllText(Path.Combine(AppHarness.ExeFolder, "LazyVoiceFinder.ini")));
        }

        [Fact]
        public void MigemoFindsJapaneseFromRomajiAndKeepsItsSettingsPerLanguage()
        {
            var data = new SearchData();
            string cacheLog = Path.Combine(AppHarness.ExeFolder, "Migemo", "dict", "cp932", "migemo-dict.mergedcache.log");
            DateTime cacheTime;
            using (var app = data.Start())
            {
                Assert.Contains("Migemo feature ready.", app.Log);
                cacheTime = File.GetLastWriteTimeUtc(cacheLog);
                var migemo = app.Field<ToolStripButton>("toolBarItem_MatchMigemo");
                Assert.True(migemo.Visible && migemo.Enabled && !migemo.Checked);
                Assert.Equal("", SearchData.Search(app, SearchTarget.Dialogue1, SearchMode.Partial, "nihongo"));

                // Alt+M turns it on for the dialogue language; romaji finds the Japanese line.
                SearchData.Member(app.Form, "OnKeyDown", new KeyEventArgs(Keys.Alt | Keys.M));
                Assert.True(migemo.Checked);
                Assert.Equal("D", SearchData.Search(app, SearchTarget.Dialogue1, SearchMode.Partial, "nihongo", migemo: true));
                Assert.Equal("", SearchData.Search(app, SearchTarget.Dialogue1, SearchMode.Partial, "nihongo!serifu", migemo: true));
                Assert.Equal("", SearchData.Search(app, SearchTarget.FormId, SearchMode.Partial, "nihongo"));
                Assert.False(migemo.Enabled);

                // A right click opens the mode menu; Extended matches romaji and punctuation in turn.
                app.Field<ToolStripMenuItem>("toolBarItem_SearchTarget_Dialogue1").PerformClick();
                Assert.True(migemo.Checked);
                SearchData.Member(migemo, "OnMouseUp", new MouseEventArgs(MouseButtons.Right, 1, 1, 1, 0));
                SearchData.Click(app.Field<ToolStripMenuItem>("migemoModeMenu_ExtendedMode"));
                Assert.Equal("D", SearchData.Search(app, SearchTarget.Dialogue1, SearchMode.Partial, "nihongo!serifu", migemo: true, migemoMode: MigemoMode.Extended));
            }
            string ini = File.ReadAllText(Path.Combine(AppHarness.ExeFolder, "LazyVoiceFinder.ini"));
            Assert.Contains("matchMigemoLangs=English", ini);
            Assert.Contains("migemoModes=English:Extended", ini);

            // The next start restores both and reuses the merged dictionary cache.
            using (var app = AppHarness.Start(ini))
            {
                GameData.Open(app, data.Esp);
                Assert.True(app.Field<ToolStripButton>("toolBarItem_MatchMigemo").Checked);
                Assert.Equal(cacheTime, File.GetLastWriteTimeUtc(cacheLog));
            }
        }

        /// <summary>Another X program takes the clipboard with the text (it keeps serving it).</summary>
        private static void X11Copy(string command, string text)
        {
            TesTestData.Run("sh", "-c \"printf '%s' '" + text + "' | " + command + "\"");
        }

        [Fact]
        public void ClipboardFormIdSearchesAndSelectsItsRow()
        {
            var data = new SearchData();
            using (var app = data.Start())
            {
                app.Field<ToolStripMenuItem>("mainMenuItem_Options_SearchByClipboard").PerformClick();
                // Copied in another program: the clipboard is polled while the window is inactive.
                Assert.Null(Form.ActiveForm);
                // A file list put on the clipboard by Copy Source File, then taken by a program
                // that offers its text in every format, which Mono can't read: the polling goes on.
                app.Field<ToolStripMenuItem>("listDataMenuItem_CopySourceFiles").PerformClick();
                Assert.Contains("Copied file to clipboard:", app.Log);
                X11Copy("xclip -selection clipboard", "abc");
                app.Pump(1200);
                // The row menu opens too, with Rename & Copy off as for a clipboard without text.
                var grid = app.Field<DataGridView>("dataGridView1");
                app.Call("dataGridView1_CellMouseClick", grid, new DataGridViewCellMouseEventArgs(grid.Columns[ColumnConst.Dialogue1].Index, 0, 1, 1, new MouseEventArgs(MouseButtons.Right, 1, 1, 1, 0)));
                Assert.True(app.Field<ContextMenuStrip>("listDataMenu").Visible);
                Assert.False(app.Field<ToolStripMenuItem>("listDataMenuItem_RenameCopySourceFilesWithClipboardText").Enabled);
                app.Field<ContextMenuStrip>("listDataMenu").Close();
                X11Copy("xsel -b -i", "[FE000803]");
                app.PumpUntil(() => AppOptions.lastSearchCondition != null && AppOptions.lastSearchCondition.Pattern == "000803$" && app.Field<int>("UpdateStatusMessage_counter") == 0);
                Assert.Equal("C", SearchData.Shown(app));
                Assert.Equal(SearchTarget.FormId, AppOptions.searchTarget);
                Assert.Equal(SearchMode.Regex, AppOptions.searchMode);
                Assert.Equal(0, app.Field<DataGridView>("dataGridView1").CurrentCell.RowIndex);

                // Each kind of copied text sets its target and mode: text, pattern, target, rows.
                var cases = new[]
                {
                    Tuple.Create("01000802 Some Editor Suffix", "000802$", SearchTarget.FormId, "AB"),
                    Tuple.Create(@"C:\Games\Skyrim\Data\Sound\Voice\test.esp\femaleelfhaughty\testquest_testtopic_00000803_1.fuz",
                        @"Sound\Voice\test.esp\femaleelfhaughty\testquest_testtopic_00000803_1", SearchTarget.RelativePath, "C"),
                    Tuple.Create("testquest_testtopic_00000802_2.fuz", "testquest_testtopic_00000802_2", SearchTarget.FileName, "B"),
                    Tuple.Create("testquest_testtopic_00000802_1", "testquest_testtopic_00000802_1", SearchTarget.FileName, "A"),
                    Tuple.Create("<00000804]>", "00000804]", SearchTarget.Edid, "D"),
                    Tuple.Create("  Dragon\r\nsecond line", "Dragon", SearchTarget.Dialogue1, "A"),
                };
                foreach (var c in cases)
                {
                    app.Call("DoFindByClipboard", c.Item1);
                    app.PumpUntil(() => AppOptions.lastSearchCondition.Pattern == c.Item2 && app.Field<int>("UpdateStatusMessage_counter") == 0);
                    Assert.Equal(c.Item3, AppOptions.searchTarget);
                    Assert.True(c.Item4 == SearchData.Shown(app), c.Item1);
                }
            }
            Assert.Contains("searchByClipboard=True", File.ReadAllText(Path.Combine(AppHarness.ExeFolder, "LazyVoiceFinder.ini")));
            // The closed window stays subscribed to the process-wide clipboard polling.
            AppOptions.searchByClipboard = false;
        }

        [Fact]
        public void RegexRulesOfEachMode()
        {
            // mode, pattern, case, word, texts that match | texts that don't
            var cases = new[]
            {
                Tuple.Create(SearchMode.Partial, "a.b", false, false, "xA.By", "axb"),
                Tuple.Create(SearchMode.Partial, "cat", false, true, "a cat.|CAT", "concat|cats"),
                // Word boundaries only where the pattern's own ends are word characters.
                Tuple.Create(SearchMode.Partial, "-a", false, true, " -a", "x -ab"),
                Tuple.Create(SearchMode.Partial, "Ab", true, false, "xAb", "xab"),
                Tuple.Create(SearchMode.Regex, "^a.c$", false, false, "ABC|a\nc", "abcd"),
                // And: every word in any order; quotes keep a phrase; a repeated word counts once.
                Tuple.Create(SearchMode.And, "dog  \"big cat\" dog", false, false, "big cat and dog|dog, big cat", "big dog cat|big cat"),
                Tuple.Create(SearchMode.And, "cat", false, true, "the cat", "cats"),
                Tuple.Create(SearchMode.And, "  ", false, false, "anything|", ""),
                Tuple.Create(SearchMode.Or, "dog cat", false, false, "dog|cat", "bird"),
                Tuple.Create(SearchMode.Or, "\"a b\"", false, false, "xa by", "a-b"),
                Tuple.Create(SearchMode.Prefix, "cat", false, true, "cat sat|Cat", "catalog|a cat"),
                Tuple.Create(SearchMode.Suffix, "cat", false, true, "a cat|cat", "bobcat|cat."),
                Tuple.Create(SearchMode.Exact, "a.c", false, true, "A.C", "abc|a.cd"),
            };
            foreach (var c in cases)
            {
                var condition = new AppSearchCondition { SearchMode = c.Item1, Pattern = c.Item2, MatchCase = c.Item3, MatchWord = c.Item4 };
                var regex = condition.GetRegex();
                foreach (string text in c.Item5.Split('|'))
                    Assert.True(regex.IsMatch(text), regex + " should match " + text);
                foreach (string text in c.Item6.Split('|').Where(t => t.Length > 0))
                    Assert.False(regex.IsMatch(text), regex + " should not match " + text);
            }
            Assert.Throws<ArgumentException>(() => new AppSearchCondition { SearchMode = SearchMode.Regex, Pattern = "a[" }.GetRegex());

            // Case is kept only for the dialogue and EDID targets, word and Migemo only for partial
            // style searches of the dialogues.
            var formId = new AppSearchCondition { SearchTarget = SearchTarget.FormId, MatchCase = true, MatchWord = true, MatchMigemo = true };
            formId.CombinationCheck();
            Assert.False(formId.MatchCase || formId.MatchWord || formId.MatchMigemo);
            var edidRegex = new AppSearchCondition { SearchTarget = SearchTarget.Edid, SearchMode = SearchMode.Regex, MatchCase = true, MatchWord = true };
            edidRegex.CombinationCheck();
            Assert.True(edidRegex.MatchCase);
            Assert.False(edidRegex.MatchWord);
        }
    }
}
