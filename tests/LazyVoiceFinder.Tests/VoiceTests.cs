/*
 * VoiceAudio is an xUnit class fixture, built once for all VoiceTests. It uses ffmpeg to make a
 * tone in several formats, rewraps the wmav2 output as xWMA, and packs that with lip bytes into a
 * .fuz. Each test builds game data through GameData, with a plugin of three lines and voice files
 * placed loose or in an archive. It then starts the program with AppHarness and opens the plugin.
 * From there it selects a grid row and calls private handlers by name, or clicks menu and toolbar
 * items. The assertions check play state, temp files, the clipboard, the log and the saved ini.
 * The Private helper reads non-public fields by reflection to reach the player and the play temp
 * folder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using NAudio.Wave;
using Xunit;
using static LazyVoiceFinder.Tests.TesTestData;

namespace LazyVoiceFinder.Tests
{
    /// <summary>
    /// One second of a 440 Hz tone at 22050 Hz mono, as a PCM WAV and made with ffmpeg into .ogg,
    /// .mp3 and wmav2; the wmav2 packets are put into an xWMA file (.xwm) and that into a .fuz.
    /// </summary>
    public sealed class VoiceAudio
    {
        /// <summary>
        /// AssertDecoded expects every WAV the program produces to come back at this rate.
        /// </summary>
        public const int Rate = 22050;
        public readonly byte[] Wav, Ogg, Mp3, Xwm, Fuz;
        public readonly byte[] Lip = Ascii("lip data");

        public VoiceAudio()
        {
            string dir = TempDir();
            // Runs ffmpeg with its output in the fixture's folder and reads the result back. -y
            // lets it overwrite the file.
            Func<string, string, byte[]> ffmpeg = (args, name) =>
            {
                string path = Path.Combine(dir, name);
                Run("ffmpeg", "-nostdin -v error -y " + args + " \"" + path + "\"");
                return File.ReadAllBytes(path);
            };
            // a.wav has to be made first, because every later call reads it through src.
            Wav = ffmpeg("-f lavfi -i sine=frequency=440:duration=1:sample_rate=" + Rate + " -ac 1 -c:a pcm_s16le", "a.wav");
            string src = "-i \"" + Path.Combine(dir, "a.wav") + "\"";
            Ogg = ffmpeg(src + " -c:a libvorbis", "a.ogg");
            Mp3 = ffmpeg(src + " -c:a libmp3lame", "a.mp3");
            // wmav2 is written inside a WAV container so that its 'fmt ' and 'data' chunks can be
            // lifted into the xWMA file.
            Xwm = XwmFromWmaInWav(ffmpeg(src + " -c:a wmav2 -b:a 48k -f wav", "wma.wav"));
            Fuz = Concat(Ascii("FUZE"), BitConverter.GetBytes(1), BitConverter.GetBytes(Lip.Length), Lip, Xwm);
        }

        /// <summary>RIFF 'XWMA': the 'fmt ' chunk as is, 'dpds' (decoded bytes after each packet), 'data'.</summary>
        private static byte[] XwmFromWmaInWav(byte[] wav)
        {
            var chunks = new Dictionary<string, byte[]>();
            // Walks the RIFF chunks from offset 12, just past "RIFF", the size and the form type.
            // Odd-sized bodies are followed by one pad byte, so a chunk of size 5 moves p by 8+5+1
            // = 14.
            for (int p = 12; p + 8 <= wav.Length; )
            {
                int size = BitConverter.ToInt32(wav, p + 4);
                // A repeated chunk id keeps only its last body.
                chunks[Encoding.ASCII.GetString(wav, p, 4)] = wav.Skip(p + 8).Take(size).ToArray();
                p += 8 + size + (size & 1);
            }
            byte[] fmt = chunks["fmt "], data = chunks["data"];
            // WAVEFORMATEX offsets: channel count at 2, sample rate at 4, block align at 12.
            int channels = BitConverter.ToInt16(fmt, 2), rate = BitConverter.ToInt32(fmt, 4), blockAlign = BitConverter.ToInt16(fmt, 12);
            // The 22050 Hz tone is not above 22050 but is above 16000, so frameLen is 1024.
            int frameLen = rate > 22050 ? 2048 : rate > 16000 ? 1024 : 512;
            // One cumulative entry per packet, counting data.Length / blockAlign whole packets.
            // Entry i is (i+1) × frameLen × channels × 2 bytes of 16-bit output, so mono at 1024
            // gives 2048, 4096 and so on.
            byte[] dpds = Bytes(bw => { for (int i = 0; i < data.Length / blockAlign; i++) bw.Write((i + 1) * frameLen * channels * 2); });
            // Pads odd bodies with one zero byte, the same rule the parse loop above follows.
            Func<string, byte[], byte[]> chunk = (id, b) => Concat(Ascii(id), BitConverter.GetBytes(b.Length), b, new byte[b.Length & 1]);
            byte[] body = Concat(Ascii("XWMA"), chunk("fmt ", fmt), chunk("dpds", dpds), chunk("data", data));
            // The RIFF size is the body length, counting the "XWMA" form type.
            return Concat(Ascii("RIFF"), BitConverter.GetBytes(body.Length), body);
        }
    }

    public class VoiceTests : IClassFixture<VoiceAudio>
    {
        /// <summary>
        /// Lines[0] and Lines[1] share 0x802, and Lines[2] has 0x803. The tests give voice files
        /// only to some lines, so Lines[2] is the row without audio.
        /// </summary>
        private static readonly Line[] Lines = { new Line(0x802, 1, "Who? Me."), new Line(0x802, 2, "Farewell."), new Line(0x803, 1, "Unvoiced.") };
        private readonly VoiceAudio m_audio;

        public VoiceTests(VoiceAudio audio)
        {
            m_audio = audio;
        }

        /// <summary>Starts the program for the game and opens its Test.esp; the lines' voice files are made by prepare.</summary>
        private static AppHarness Load(Game game, Action<GameData> prepare)
        {
            // The plugin and voice files are written before the program starts and opens the
            // plugin, so the files are already in place when it looks for them.
            var g = new GameData(game);
            string esp = g.Plugin("Test.esp", Lines);
            prepare(g);
            var app = AppHarness.Start(GameData.Ini(game));
            GameData.Open(app, esp);
            return app;
        }

        /// <summary>Makes the grid row of the line the current one, as a click does.</summary>
        private static void Select(AppHarness app, Line line)
        {
            var grid = app.Field<DataGridView>("dataGridView1");
            // First throws if no row has the text, so each line's text has to be unique in the
            // grid.
            DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().First(r => ((DataRowView)r.DataBoundItem)[ColumnConst.Dialogue1].Equals(line.Text));
            grid.CurrentCell = row.Cells[ColumnConst.Dialogue1];
        }

        private static VoiceMasterOperator Operator(AppHarness app)
        {
            return app.Field<VoiceMasterOperator>("m_voiceOperator");
        }

        private static T Private<T>(object target, string name)
        {
            // GetField with these flags only finds fields of the runtime type itself. A name that
            // isn't found gives null, and GetValue then throws.
            return (T)target.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(target);
        }

        /// <summary>The WAV the last play made or reused, from the row's cached name in the play temp folder.</summary>
        private static string PlayedWav(AppHarness app, Line line)
        {
            Select(app, line);
            var item = (CheckResultItem)app.Call("GetSelectedResultItem");
            var temp = Private<AlbeTix.Misc.BxTempFiles>(Operator(app), "_playTempFiles");
            // The play temp folder's root joined with the row's cached WAV name.
            return Path.Combine(temp.GetTempRootFolder(), item.VoiceFileRef.CachedWavFileName);
        }

        private static void AssertDecoded(string wavPath)
        {
            using (var reader = new WaveFileReader(wavPath))
            {
                Assert.Equal(VoiceAudio.Rate, reader.WaveFormat.SampleRate);
                // Accepts 0.9 to 1.2 seconds around the one-second source tone.
                Assert.InRange(reader.TotalTime.TotalSeconds, 0.9, 1.2);
            }
        }

        private static void Key(AppHarness app, string handler, Keys keys)
        {
            // Calls the key handler directly, with the form as sender.
            app.Call(handler, app.Form, new KeyEventArgs(keys));
        }

        /// <summary>The folder an action makes in the program's temp folder.</summary>
        private static string NewTempFolder(Action action)
        {
            string[] before = Directory.GetDirectories(AppOptions.tempFolder);
            action();
            // Single throws unless the action makes exactly one new folder in the program's temp
            // folder.
            return Directory.GetDirectories(AppOptions.tempFolder).Except(before).Single();
        }

        [Fact]
        public void PlayFuzFromBsaThroughXwmaEncodeThenStopReplayAndStopKey()
        {
            string bsa = null;
            using (var app = Load(Game.SkyrimSE, g => bsa = g.VoiceArchive("Test.esp", Lines.Take(1), m_audio.Fuz)))
            {
                Select(app, Lines[0]);
                // Return on the grid plays the selected row, which needs xWMAEncode to turn the
                // xwm into a WAV.
                Key(app, "dataGridView1_KeyDown", Keys.Return);
                Assert.True(app.Form.IsPlayingState());
                string wav = PlayedWav(app, Lines[0]);
                AssertDecoded(wav);

                // The same row again stops it; the next play reuses the cached WAV.
                var grid = app.Field<DataGridView>("dataGridView1");
                // A double-click on the row that is playing stops it instead of restarting it.
                app.Call("dataGridView1_CellDoubleClick", grid, new DataGridViewCellEventArgs(0, grid.CurrentCell.RowIndex));
                Assert.False(app.Form.IsPlayingState());
                DateTime written = File.GetLastWriteTime(wav);
                app.Field<ToolStripButton>("toolBarItem_StartPlayback").PerformClick();
                Assert.True(app.Form.IsPlayingState());
                Assert.Equal(wav, PlayedWav(app, Lines[0]));
                // The unchanged write time shows the cached WAV was reused, not converted again.
                Assert.Equal(written, File.GetLastWriteTime(wav));
                Assert.True(app.Field<ToolStripButton>("toolBarItem_StopPlaybackSearch").Enabled);

                // Pause on the form stops playback and disables the stop button.
                Key(app, "MainForm_KeyDown", Keys.Pause);
                Assert.False(app.Form.IsPlayingState());
                Assert.False(app.Field<ToolStripButton>("toolBarItem_StopPlaybackSearch").Enabled);
            }
        }

        [Fact]
        public void VolumeSlidersReachThePlayerAndAreSavedInTheIni()
        {
            using (var app = Load(Game.SkyrimSE, g => g.LooseVoices("Test.esp", Lines.Take(1), m_audio.Wav, ".wav")))
            {
                Select(app, Lines[0]);
                app.Call("DoSoundPlay");
                // Two steps of reflection: the operator's _naSoundPlayer, then that player's
                // _naWaveChannel.
                var channel = Private<WaveChannel32>(Private<object>(Operator(app), "_naSoundPlayer"), "_naWaveChannel");
                Assert.Equal(1.0f, channel.Volume);

                app.Field<AlbeTix.FormEx.BxToolStripVolumeSliderItem>("playbackVolumeMenu_Slider").Volume = 40;
                // The popup slider and the menu slider stay in step. 40 becomes a volume of 0.4
                // and shows as "40%" on the toolbar button.
                Assert.Equal(0.4f, channel.Volume);
                Assert.Equal(40, app.Field<AlbeTix.FormEx.BxToolStripVolumeSliderItem>("mainMenuItem_Options_PlaybackVolume_Slider").Volume);
                Assert.Contains("40%", app.Field<ToolStripButton>("toolBarItem_PlaybackVolume").Text);
                app.Field<AlbeTix.FormEx.BxToolStripVolumeSliderItem>("mainMenuItem_Options_PlaybackVolume_Slider").Muted = true;
                // Muting drops the channel volume to 0 while the slider value stays at 40, which
                // is saved below.
                Assert.Equal(0f, channel.Volume);

                // At the end of the clip the player stops and the stop button is disabled.
                app.PumpUntil(() => !app.Field<ToolStripButton>("toolBarItem_StopPlaybackSearch").Enabled, 5000);
                Assert.False(app.Form.IsPlayingState());
            }
            // The ini is read after the using block, because closing the program is what writes
            // it.
            string ini = File.ReadAllText(Path.Combine(AppHarness.ExeFolder, "LazyVoiceFinder.ini"));
            Assert.Contains("playbackVolume=40", ini);
            Assert.Contains("playbackVolumeMuted=True", ini, StringComparison.OrdinalIgnoreCase);
        }

        private byte[] Audio(string ext)
        {
            // Any other extension, such as .fuz, maps to the Fuz bytes.
            return ext == ".wav" ? m_audio.Wav : ext == ".ogg" ? m_audio.Ogg : ext == ".mp3" ? m_audio.Mp3 : ext == ".xwm" ? m_audio.Xwm : m_audio.Fuz;
        }

        [Theory]
        [InlineData("SkyrimSE", ".xwm", false)]
        [InlineData("SkyrimSE", ".wav", false)]
        [InlineData("Fallout4", ".fuz", true)]
        [InlineData("FalloutNV", ".ogg", false)]
        [InlineData("Oblivion", ".mp3", true)]
        public void PlayEachVoiceFormatFromArchiveOrLooseFile(string game, string ext, bool inArchive)
        {
            Action<GameData> prepare = g =>
            {
                if (inArchive) g.VoiceArchive("Test.esp", Lines.Take(1), Audio(ext), null, ext);
                else g.LooseVoices("Test.esp", Lines.Take(1), Audio(ext), ext);
            };
            // The game names in InlineData have to match Game enum members, or Parse throws.
            using (var app = Load((Game)Enum.Parse(typeof(Game), game), prepare))
            {
                Select(app, Lines[0]);
                app.Call("DoSoundPlay");
                Assert.True(app.Form.IsPlayingState());
                AssertDecoded(PlayedWav(app, Lines[0]));
            }
        }

        [Fact]
        public void EditExtractsTheWavNamedByTheTextAndStartsTheEditorWithIt()
        {
            string dir = TempDir(), record = Path.Combine(dir, "arg.txt"), editor = Path.Combine(dir, "editor.sh");
            // The script writes its first argument to the record file with no trailing newline.
            // chmod makes it runnable, so this test needs sh and chmod.
            File.WriteAllText(editor, "#!/bin/sh\nprintf '%s' \"$1\" > '" + record + "'\n");
            Process.Start("chmod", "+x \"" + editor + "\"").WaitForExit();
            using (var app = Load(Game.SkyrimSE, g => g.VoiceArchive("Test.esp", Lines.Take(1), m_audio.Fuz)))
            {
                AppOptions.soundEditorPath = editor;
                AppOptions.renameEditFileWithText = true;
                Select(app, Lines[0]);
                string folder = NewTempFolder(() => Key(app, "dataGridView1_KeyDown", Keys.Control | Keys.E));
                // The editor runs as a separate process, so the test waits until the record file
                // exists and is not empty.
                app.PumpUntil(() => File.Exists(record) && new FileInfo(record).Length > 0);
                string wav = File.ReadAllText(record);
                // With renameEditFileWithText set, "Who? Me." becomes "Who_ Me_.wav": the ? and .
                // turn into underscores and the space stays.
                Assert.Equal(Path.Combine(folder, "Who_ Me_.wav"), wav);
                AssertDecoded(wav);
            }
        }

        [Fact]
        public void OpenExtractedFolderExtractsTheVoiceLipAndWav()
        {
            using (var app = Load(Game.SkyrimSE, g =>
            {
                g.VoiceArchive("Test.esp", Lines.Take(1), m_audio.Fuz);
                g.LooseVoices("Test.esp", Lines.Take(1), m_audio.Lip, ".lip");
            }))
            {
                Select(app, Lines[0]);
                string folder = NewTempFolder(() => Key(app, "dataGridView1_KeyDown", Keys.Control | Keys.O));
                // Lowercase name ending in the line's 0x802 as eight hex digits and its number 1.
                string name = "testquest_testtopic_00000802_1";
                Assert.Equal(new[] { name + ".fuz", name + ".lip", name + ".wav" },
                    Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n));
                Assert.Equal(m_audio.Lip, File.ReadAllBytes(Path.Combine(folder, name + ".lip")));
                AssertDecoded(Path.Combine(folder, name + ".wav"));
            }
        }

        [Fact]
        public void CopySourceWavRenamedFilesAndTextsToTheClipboard()
        {
            string name = "testquest_testtopic_00000802_1";
            using (var app = Load(Game.SkyrimSE, g =>
            {
                g.VoiceArchive("Test.esp", Lines.Take(1), m_audio.Fuz);
                g.LooseVoices("Test.esp", Lines.Take(1), m_audio.Lip, ".lip");
            }))
            {
                Select(app, Lines[0]);
                // dropped reads the clipboard on every call, so each use sees the latest copy.
                Func<string[]> dropped = () => Clipboard.GetFileDropList().Cast<string>().ToArray();
                // Ctrl+Shift+C copies the source files: the .fuz from the archive and the loose
                // .lip.
                Key(app, "dataGridView1_KeyDown", Keys.Control | Keys.Shift | Keys.C);
                Assert.Equal(new[] { name + ".fuz", name + ".lip" }, dropped().Select(Path.GetFileName));
                Assert.Equal(m_audio.Fuz, File.ReadAllBytes(dropped()[0]));
                Assert.Contains("Copied file to clipboard: " + name + ".fuz, " + name + ".lip", app.Log);

                app.Field<ToolStripMenuItem>("listDataMenuItem_CopyWaveFile").PerformClick();
                Assert.Equal(name + ".wav", Path.GetFileName(dropped().Single()));
                AssertDecoded(dropped()[0]);

                // Only the file name of the first clipboard line is used, without its extension,
                // so the copies become "My line.fuz" and "My line.lip".
                Clipboard.SetText("C:\\mods\\My line.wav\r\nmore", TextDataFormat.UnicodeText);
                app.Field<ToolStripMenuItem>("listDataMenuItem_RenameCopySourceFilesWithClipboardText").PerformClick();
                Assert.Equal(new[] { "My line.fuz", "My line.lip" }, dropped().Select(Path.GetFileName));
                Assert.True(dropped().All(File.Exists));

                app.Call("DoSoundCopySelectedFileNames");
                Assert.Equal(name + ".fuz", Clipboard.GetText().Trim());
                app.Call("DoSoundCopySelectedAssetPaths");
                // The asset path is compared with a fresh GameData's VoicePath for the same game.
                Assert.Equal(new GameData(Game.SkyrimSE).VoicePath("Test.esp", Lines[0]), Clipboard.GetText().Trim());
                app.Call("DoSoundCopySelectedText");
                // This text is compared without Trim, so it must be copied exactly.
                Assert.Equal("Who? Me.", Clipboard.GetText());
            }
        }

        [Fact]
        public void ExportWritesTheSelectedRowsFilesAtTheirAssetPaths()
        {
            GameData game = null;
            using (var app = Load(Game.SkyrimSE, g =>
            {
                game = g;
                g.VoiceArchive("Test.esp", Lines.Take(1), m_audio.Fuz);
                g.LooseVoices("Test.esp", Lines.Take(1), m_audio.Lip, ".lip");
                g.LooseVoices("Test.esp", Lines.Skip(1).Take(1), m_audio.Wav, ".wav");
            }))
            {
                AppOptions.exportFolder = TempDir();
                var grid = app.Field<DataGridView>("dataGridView1");
                grid.SelectAll();
                app.Call("DoExportSelectedFiles");
                // Asset paths use backslashes, which are turned into the platform separator under
                // the export folder.
                Func<string, string> exported = p => Path.Combine(AppOptions.exportFolder, p.Replace('\\', Path.DirectorySeparatorChar));
                Assert.Equal(m_audio.Fuz, File.ReadAllBytes(exported(game.VoicePath("Test.esp", Lines[0]))));
                Assert.Equal(m_audio.Lip, File.ReadAllBytes(exported(game.VoicePath("Test.esp", Lines[0], ".lip"))));
                Assert.Equal(m_audio.Wav, File.ReadAllBytes(exported(game.VoicePath("Test.esp", Lines[1], ".wav"))));
                Assert.Contains("Done.", app.Log);
            }
        }

        [Fact]
        public void AboutShowsVersionsCreditsAndTheXwmaEncodeBanner()
        {
            using (var app = AppHarness.Start())
            {
                string text = null;
                // Polls every 100 for the About form and reads its textInfo box before closing it.
                // The assertions after PerformClick expect text to have been set by the time it
                // returns.
                var timer = new Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    AboutForm about = Application.OpenForms.OfType<AboutForm>().FirstOrDefault();
                    if (about == null) return;
                    timer.Stop();
                    text = ((RichTextBox)about.Controls.Find("textInfo", true)[0]).Text;
                    about.Close();
                };
                timer.Start();
                app.Field<ToolStripMenuItem>("mainMenuItem_Help_About").PerformClick();
                Assert.Contains("Lazy Voice Finder Version ", text);
                // The build month comes from the assembly file's UTC write time, formatted
                // yyyy/MM.
                Assert.Contains("Build: " + File.GetLastWriteTimeUtc(typeof(MainForm).Assembly.Location).ToString("yyyy/MM"), text);
                Assert.Contains("External Libraries/Tools", text);
                Assert.Contains("xWMAEncode (stand-in)", text);
                Assert.Contains("Usage: xWMAEncode.exe", text);
            }
        }

        [Fact]
        public void FailingOrMissingXwmaEncodeIsLoggedAndARowWithoutAudioDoesNotPlay()
        {
            // Keeps the .fuz header and lip, which is every byte before the xwm part, and replaces
            // the xwm part with bytes that cannot be converted.
            byte[] badFuz = m_audio.Fuz.Take(m_audio.Fuz.Length - m_audio.Xwm.Length).Concat(Ascii("not xwm")).ToArray();
            using (var app = Load(Game.SkyrimSE, g =>
            {
                g.VoiceArchive("Test.esp", Lines.Take(1), badFuz);
                // Lines[1] gets a valid loose .fuz, so only the missing encoder below can make it
                // fail.
                g.LooseVoices("Test.esp", Lines.Skip(1).Take(1), m_audio.Fuz);
            }))
            {
                Select(app, Lines[0]);
                app.Call("DoSoundPlay");
                Assert.Contains("Error: cannot convert", app.Log);
                Assert.Contains("Error in external command '" + AppOptions.xwmaEncodePath + "'. Exit code", app.Log);

                // A path in a new, empty temp folder, so launching the encoder fails.
                AppOptions.xwmaEncodePath = Path.Combine(TempDir(), "xWMAEncode.exe");
                Select(app, Lines[1]);
                app.Call("DoSoundPlay");
                Assert.Contains("Cannot be launch external command '" + AppOptions.xwmaEncodePath + "'", app.Log);
                Assert.False(app.Form.IsPlayingState());

                // Lines[2] has no voice file, so the row is not playable and DoStartPlayback
                // leaves playback stopped.
                Select(app, Lines[2]);
                Assert.False(app.Form.IsPlayableState());
                app.Call("DoStartPlayback");
                Assert.False(app.Form.IsPlayingState());
            }
        }
    }
}
