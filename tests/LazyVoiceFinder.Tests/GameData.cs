// GameData: a game's files written for a test, and the main window loading them.
//
//   var g = new GameData(Game.SkyrimSE);                 // g.Dir: a fresh folder under GameData.Root (removed by a later
//                                                        // test run; GameData.NewDir() makes another), or new GameData(game, dir)
//   var lines = new[] { new Line(0x802, 1, "Hello."), new Line(0x802, 2, "Bye."), new Line(0x803, 1, "No voice.") };
//   string esp = g.Plugin("Test.esp", lines);            // TES4 (+MAST), QUST <Base>Quest 0x800 "<Base> Quest",
//                                                        // DIAL <Base>Topic 0x801 "<Base> Topic" (quest link), INFOs
//   g.Plugin("Test.esp", lines, localized: true, langs: new[] { "english", "french" });
//                                                        // texts are string ids; <Dir>/strings/test_<lang>.(strings|
//                                                        // dlstrings|ilstrings) written, non-first langs get "<lang>:" + text
//   g.Plugin("Test.esm", lines, flags: GameData.MasterFlag, masters: "Base.esm"); // own FormIDs get the master count as top
//                                                        // byte (MasterFlag, LightFlag, LocalizedFlag); GameData.StringsTables
//                                                        // (lines, base) gives the tables' bytes, e.g. to put into an archive
//   g.LooseVoices("Test.esp", lines.Take(2), payload)     // <Dir>/sound/voice/test.esp/<voicetype>/<name> (lowercase, as the
//                                                        // program lower-cases loose paths); payload default: fake bytes
//   g.VoiceArchive("Test.esp", lines)                    // <Dir>/Test.bsa (Oblivion 103, FO3/NV/SkyrimLE 104 zlib,
//                                                        // SkyrimSE 105 LZ4) or Test.ba2 (FO4/76, GNRL zlib)
//   g.Archive("X.bsa", files)                            // any archive: files = (path inside with backslashes, content);
//                                                        // g.VoiceExt, g.DefaultVoiceType, g.DefaultLang: the game's defaults
//   g.VoicePath("Test.esp", line, ext)                   // sound\voice\test.esp\malenord\testquest_testtopic_00000802_1.fuz
//                                                        // (Oblivion: ...\<race>\m\...; FO4/76: 00000802_1.fuz)
//   line.VoiceType / line.Text / line.Info / line.Num    // voice type default per game (malenord, imperial, maleadult01...)
//   GameData.Open(app, paths...)                         // MainForm.DoCheckMain(paths) as File > Open from File, waits for the
//                                                        // load and the first search to end
//   GameData.WaitLoaded(app)                             // the same wait, after any other way in
//   GameData.OnDialog(f => ...); menuItem.PerformClick()  // acts on the modal dialog the click opens (from a timer)
//   GameData.PickFile(dialog, path)                      // types the path into Mono's file dialog and presses Open/Save; set
//                                                        // AppOptions.openFileLastFolder / lastExportedCsvPath first (Mono)
//   GameData.Rows(app)                                   // the grid's rows (DataRowView, display order); row[ColumnConst.X]
//   GameData.Ini(game, installFolder, more)              // ini text: [General] gameMode=<Key> + more, [<Key>] installFolder=
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using static LazyVoiceFinder.Tests.TesTestData;

namespace LazyVoiceFinder.Tests
{
    public enum Game { Oblivion, Fallout3, FalloutNV, SkyrimLE, SkyrimSE, Fallout4, Fallout76 }

    /// <summary>One response of an INFO: INFO FormID (low 24 bits), response number, text, voice type folder.</summary>
    internal sealed class Line
    {
        public int Info;
        public byte Num;
        public string Text;
        public string VoiceType;
        /// <summary>Fields written into the INFO after its responses (e.g. CTDA conditions).</summary>
        public byte[] Extra;

        public Line(int info, byte num, string text, string voiceType = null)
        {
            Info = info; Num = num; Text = text; VoiceType = voiceType;
        }
    }

    internal sealed class GameData
    {
        public const uint MasterFlag = 0x1, LocalizedFlag = 0x80, LightFlag = 0x200;
        public const int QuestId = 0x800, TopicId = 0x801;

        public readonly Game Game;
        public readonly string Dir;

        /// <summary>Folders made here live under one folder per test process; those of ended processes are removed.</summary>
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "lvf-gamedata-" + System.Diagnostics.Process.GetCurrentProcess().Id);

        static GameData()
        {
            foreach (string old in Directory.GetDirectories(Path.GetTempPath(), "lvf-gamedata-*"))
            {
                try { System.Diagnostics.Process.GetProcessById(int.Parse(old.Substring(old.LastIndexOf('-') + 1))); }
                catch (ArgumentException) { Directory.Delete(old, true); }
            }
        }

        public static string NewDir()
        {
            string dir = Path.Combine(Root, Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public GameData(Game game, string dir = null)
        {
            Game = game;
            Dir = dir ?? NewDir();
            Directory.CreateDirectory(Dir);
        }

        private bool Old { get { return Game <= Game.FalloutNV; } }
        private bool Fo4 { get { return Game >= Game.Fallout4; } }

        public string DefaultVoiceType
        {
            get { return Game == Game.Oblivion ? "imperial" : Game <= Game.FalloutNV ? "maleadult01" : Fo4 ? "npcmboston" : "malenord"; }
        }

        public string VoiceExt
        {
            get { return Game == Game.Oblivion ? ".mp3" : Game <= Game.FalloutNV ? ".ogg" : ".fuz"; }
        }

        public string DefaultLang { get { return Fo4 ? "en" : "english"; } }

        public static string Ini(Game game, string installFolder = null, string more = "")
        {
            return "[General]\r\ngameMode=" + game + "\r\n" + more +
                (installFolder != null ? "[" + game + "]\r\ninstallFolder=" + installFolder + "\r\n" : "");
        }

        // ---- plugin ----

        private byte[] Rec(string type, uint flags, int formId, params byte[][] fields)
        {
            byte[] data = Concat(fields);
            return Bytes(bw =>
            {
                bw.Write(Ascii(type)); bw.Write(data.Length); bw.Write(flags); bw.Write(formId); bw.Write(0);
                if (Game != Game.Oblivion) { bw.Write(FormVersion); bw.Write((ushort)0); }
                bw.Write(data);
            });
        }

        private byte[] Group(string label, int groupType, params byte[][] records)
        {
            return Group(BitConverter.ToInt32(Ascii(label), 0), groupType, records);
        }

        private byte[] Group(int label, int groupType, params byte[][] records)
        {
            byte[] data = Concat(records);
            int headerLen = Game == Game.Oblivion ? 20 : 24;
            return Bytes(bw =>
            {
                bw.Write(Ascii("GRUP")); bw.Write(headerLen + data.Length); bw.Write(label); bw.Write(groupType);
                bw.Write(0); if (headerLen == 24) bw.Write(0); bw.Write(data);
            });
        }

        private ushort FormVersion
        {
            get { return (ushort)(Game <= Game.FalloutNV ? 15 : Game == Game.SkyrimLE ? 43 : Game == Game.SkyrimSE ? 44 : 131); }
        }

        private float HeaderVersion
        {
            get { return Game == Game.Oblivion ? 1.0f : Game == Game.Fallout3 ? 0.94f : Game == Game.FalloutNV ? 1.34f : Game == Game.SkyrimLE ? 0.94f : Game == Game.SkyrimSE ? 1.71f : 1.0f; }
        }

        /// <summary>
        /// Writes the plugin into Dir and returns its path. Localized plugins get their strings tables
        /// in Dir/strings (ids: topic 1, quest 2, responses 100 + index in lines).
        /// </summary>
        public string Plugin(string name, IEnumerable<Line> lines, bool localized = false, uint flags = 0, string[] langs = null, params string[] masters)
        {
            var all = lines.ToList();
            string baseName = Path.GetFileNameWithoutExtension(name);
            int own = masters.Length << 24;
            Func<int, string, byte[]> text = (id, s) => localized ? BitConverter.GetBytes(id) : ZString(s);

            var tes4 = new List<byte[]> { Field("HEDR", Bytes(bw => { bw.Write(HeaderVersion); bw.Write(3 + all.Count); bw.Write(0x1000u); })) };
            foreach (string m in masters)
            {
                tes4.Add(Field("MAST", ZString(m))); tes4.Add(Field("DATA", new byte[8]));
            }
            byte[] quest = Rec("QUST", 0, own | QuestId, Field("EDID", ZString(baseName + "Quest")), Field("FULL", text(2, baseName + " Quest")));
            byte[] topic = Rec("DIAL", 0, own | TopicId, Field("EDID", ZString(baseName + "Topic")), Field("FULL", text(1, baseName + " Topic")),
                Field(Old ? "QSTI" : "QNAM", BitConverter.GetBytes(own | QuestId)), Field("DATA", Old ? new byte[1] : new byte[4]));
            var infos = all.GroupBy(l => l.Info).Select(g => Rec("INFO", 0, own | g.Key,
                Concat(g.Select(l => Response(l.Num, text(100 + all.IndexOf(l), l.Text))).Concat(g.Select(l => l.Extra ?? new byte[0])).ToArray()))).ToArray();

            byte[] plugin = Concat(
                Rec("TES4", flags | (localized ? LocalizedFlag : 0), 0, tes4.ToArray()),
                Group("QUST", 0, quest),
                Group("DIAL", 0, topic, Group(own | TopicId, 7, infos)));
            string path = Path.Combine(Dir, name);
            File.WriteAllBytes(path, plugin);

            if (localized)
            {
                Directory.CreateDirectory(Path.Combine(Dir, "strings"));
                langs = langs ?? new[] { DefaultLang };
                foreach (string lang in langs)
                {
                    string prefix = lang == langs[0] ? "" : lang + ":";
                    foreach (var t in StringsTables(all, baseName, prefix))
                        File.WriteAllBytes(Path.Combine(Dir, "strings", (baseName + "_" + lang + t.Key).ToLower()), t.Value);
                }
            }
            return path;
        }

        /// <summary>The three tables (extension, content) of a localized plugin made by Plugin.</summary>
        public static Dictionary<string, byte[]> StringsTables(List<Line> all, string baseName, string prefix = "")
        {
            return new Dictionary<string, byte[]>
            {
                { ".strings", StringsFile(false, new KeyValuePair<int, string>(1, prefix + baseName + " Topic"), new KeyValuePair<int, string>(2, prefix + baseName + " Quest")) },
                { ".dlstrings", StringsFile(true) },
                { ".ilstrings", StringsFile(true, all.Select(l => new KeyValuePair<int, string>(100 + all.IndexOf(l), prefix + l.Text)).ToArray()) },
            };
        }

        private byte[] Response(byte num, byte[] text)
        {
            byte[] head = Fo4
                ? Field("TRDA", Bytes(bw => { bw.Write(0); bw.Write(num); bw.Write(new byte[15]); }))
                : Field("TRDT", Bytes(bw => { bw.Write(0); bw.Write(50); bw.Write(0); bw.Write(num); bw.Write(new byte[Old ? 3 : 11]); }));
            return Concat(head, Field("NAM1", text), Field("NAM2", ZString("")), Game == Game.Oblivion ? new byte[0] : Field("NAM3", ZString("")));
        }

        // ---- voice files ----

        /// <summary>Path of a line's voice file inside Data (backslashes, lowercase).</summary>
        public string VoicePath(string plugin, Line line, string ext = null)
        {
            string baseName = Path.GetFileNameWithoutExtension(plugin);
            string vt = line.VoiceType ?? DefaultVoiceType;
            string file = Fo4 ? string.Format("{0:x8}_{1}", line.Info, line.Num)
                : string.Format("{0}_{1}_{2:x8}_{3}", Trunc(baseName + "Quest", 10), Trunc(baseName + "Topic", 15), line.Info, line.Num);
            return string.Join("\\", "sound", "voice", plugin, vt + (Game == Game.Oblivion ? "\\m" : ""), file + (ext ?? VoiceExt)).ToLower();
        }

        private static string Trunc(string s, int n) { return s.Length > n ? s.Substring(0, n) : s; }

        private static byte[] Payload(Line l) { return Encoding.ASCII.GetBytes("voice " + l.Info + "_" + l.Num); }

        /// <summary>Loose voice files under Dir; returns their full paths.</summary>
        public List<string> LooseVoices(string plugin, IEnumerable<Line> lines, byte[] payload = null, string ext = null)
        {
            var paths = new List<string>();
            foreach (Line l in lines)
            {
                string path = Path.Combine(Dir, VoicePath(plugin, l, ext).Replace('\\', Path.DirectorySeparatorChar));
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllBytes(path, payload ?? Payload(l));
                paths.Add(path);
            }
            return paths;
        }

        /// <summary>The plugin's own archive (&lt;Base&gt;.bsa or .ba2) holding the lines' voice files.</summary>
        public string VoiceArchive(string plugin, IEnumerable<Line> lines, byte[] payload = null, string archiveName = null, string ext = null)
        {
            return Archive(archiveName ?? Path.GetFileNameWithoutExtension(plugin) + (Fo4 ? ".ba2" : ".bsa"),
                lines.Select(l => new KeyValuePair<string, byte[]>(VoicePath(plugin, l, ext), payload ?? Payload(l))));
        }

        /// <summary>An archive in Dir in this game's format, all files compressed; returns its path.</summary>
        public string Archive(string name, IEnumerable<KeyValuePair<string, byte[]>> files)
        {
            var list = files.ToList();
            string path = Path.Combine(Dir, name);
            File.WriteAllBytes(path, Fo4 ? Ba2(list) : Bsa(list, Game == Game.Oblivion ? 103u : Game == Game.SkyrimSE ? 105u : 104u));
            return path;
        }

        private static byte[] Bsa(List<KeyValuePair<string, byte[]>> files, uint version)
        {
            var folders = files.GroupBy(f => f.Key.Substring(0, f.Key.LastIndexOf('\\'))).ToList();
            int folderRecLen = version == 105 ? 24 : 16;
            int namesLen = files.Sum(f => f.Key.Length - f.Key.LastIndexOf('\\'));
            int pos = 36 + folders.Count * folderRecLen;
            var blockPos = new List<int>();
            foreach (var d in folders) { blockPos.Add(pos); pos += d.Key.Length + 2 + 16 * d.Count(); }
            int dataPos = pos + namesLen;
            var data = files.Select(f => Concat(BitConverter.GetBytes(f.Value.Length), version == 105 ? Lz4Frame(f.Value) : Zlib(f.Value))).ToList();
            return Bytes(bw =>
            {
                bw.Write(Ascii("BSA\0")); bw.Write(version); bw.Write(36); bw.Write(0x1 | 0x2 | 0x4);
                bw.Write(folders.Count); bw.Write(files.Count); bw.Write(folders.Sum(d => d.Key.Length + 1)); bw.Write(namesLen); bw.Write(0x10);
                for (int i = 0; i < folders.Count; i++)
                {
                    bw.Write(0UL); bw.Write(folders[i].Count());
                    if (version == 105) { bw.Write(0); bw.Write((long)(blockPos[i] + namesLen)); }
                    else bw.Write(blockPos[i] + namesLen);
                }
                int at = dataPos;
                foreach (var d in folders)
                {
                    bw.Write((byte)(d.Key.Length + 1)); bw.Write(ZString(d.Key));
                    foreach (var f in d) { byte[] b = data[files.IndexOf(f)]; bw.Write(0UL); bw.Write(b.Length); bw.Write(at); at += b.Length; }
                }
                foreach (var d in folders) foreach (var f in d) bw.Write(ZString(f.Key.Substring(f.Key.LastIndexOf('\\') + 1)));
                foreach (var d in folders) foreach (var f in d) bw.Write(data[files.IndexOf(f)]);
            });
        }

        private static byte[] Ba2(List<KeyValuePair<string, byte[]>> files)
        {
            var packed = files.Select(f => Zlib(f.Value)).ToList();
            int dataPos = 24 + 36 * files.Count;
            return Bytes(bw =>
            {
                bw.Write(Ascii("BTDX")); bw.Write(1); bw.Write(Ascii("GNRL")); bw.Write(files.Count);
                bw.Write((long)(dataPos + packed.Sum(p => p.Length)));
                int at = dataPos;
                for (int i = 0; i < files.Count; i++)
                {
                    bw.Write(0); bw.Write(Ascii((Path.GetExtension(files[i].Key).TrimStart('.') + "\0\0\0\0").Substring(0, 4))); bw.Write(0); bw.Write(0);
                    bw.Write((long)at); bw.Write(packed[i].Length); bw.Write(files[i].Value.Length); bw.Write(0xBAADF00D);
                    at += packed[i].Length;
                }
                foreach (byte[] p in packed) bw.Write(p);
                foreach (var f in files) { bw.Write((ushort)f.Key.Length); bw.Write(Ascii(f.Key)); }
            });
        }

        // ---- the main window ----

        /// <summary>Loads the plugins as File > Open from File does once the files are picked.</summary>
        public static void Open(AppHarness app, params string[] paths)
        {
            app.Call("DoCheckMain", paths.ToList(), null);
            WaitLoaded(app);
        }

        /// <summary>Pumps until no busy status is left (the load and the search it starts have ended).</summary>
        public static void WaitLoaded(AppHarness app)
        {
            app.PumpUntil(() => app.Field<int>("UpdateStatusMessage_counter") == 0);
            app.Pump(50);
            app.PumpUntil(() => app.Field<int>("UpdateStatusMessage_counter") == 0);
        }

        /// <summary>
        /// Runs act on the next modal dialog once it is shown; the timer ticks inside the dialog's own
        /// message loop, so call this before the click that opens the dialog.
        /// </summary>
        public static void OnDialog(Action<Form> act)
        {
            var before = Application.OpenForms.Cast<Form>().ToList();
            var t = new Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                Form f = Application.OpenForms.Cast<Form>().ToList().LastOrDefault(x => x.Modal && x.Visible && !before.Contains(x));
                if (f == null) return;
                t.Stop(); t.Dispose();
                act(f);
            };
            t.Start();
        }

        /// <summary>
        /// Types a full path into Mono's open/save file dialog and presses its Open/Save button. Mono refuses
        /// this while the dialog's own folder is missing (with no initial folder it starts in the last folder
        /// any Mono dialog used, kept in ~/.mono, or ~/Desktop): set the program's last folder first.
        /// </summary>
        public static void PickFile(Form dialog, string path)
        {
            var all = AllControls(dialog).ToList();
            all.Where(c => c.GetType() == typeof(ComboBox)).ElementAt(1).Text = path;
            all.OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
        }

        public static IEnumerable<Control> AllControls(Control c)
        {
            foreach (Control x in c.Controls)
            {
                yield return x;
                foreach (Control y in AllControls(x)) yield return y;
            }
        }

        /// <summary>The grid's rows in display order.</summary>
        public static List<DataRowView> Rows(AppHarness app)
        {
            return app.Field<DataGridView>("dataGridView1").Rows.Cast<DataGridViewRow>()
                .Select(r => (DataRowView)r.DataBoundItem).ToList();
        }
    }
}
