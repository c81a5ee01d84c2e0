using System.IO;
using System.Windows.Forms;
using AlbeTix.FormEx;
using Xunit;

namespace LazyVoiceFinder.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowStartsAndReportsTheEnvironment()
        {
            string game = TesTestData.TempDir();
            Directory.CreateDirectory(Path.Combine(game, "Data"));
            using (var app = AppHarness.Start("[SkyrimSE]\r\ninstallFolder=" + game + "\r\n"))
            {
                string log = app.Log;
                Assert.Contains("Skyrim Special Edition - " + game, log);
                Assert.Contains("Oblivion - Not Installed", log);
                Assert.Contains("set the sound editor's path", log);
                Assert.DoesNotContain("No xWMAEncode.exe installed", log);
                Assert.Contains("Initialized.", log);
                Assert.True(AppOptions.gameModeSE.Installed);
            }
        }

        [Fact]
        public void SettingsWrittenOnCloseAreReadAtTheNextStart()
        {
            BxVolumeSlider slider;
            // A hand-written section of continued lines that keep their line breaks.
            using (var app = AppHarness.Start("[Notes] ContinueLine=\\\\ SuppressCRLF=false\r\nline=first\\\r\nsecond\r\n"))
            {
                AppOptions.soundEditorPath = "/opt/editor";
                AppOptions.playbackVolume = 37;
                // Options → Playback Volume shows the slider, then Escape.
                var volumeMenu = app.Field<ToolStripMenuItem>("mainMenuItem_Options_PlaybackVolume");
                volumeMenu.ShowDropDown();
                app.PumpUntil(() => volumeMenu.DropDown.Visible);
                volumeMenu.HideDropDown();
                slider = app.Field<BxToolStripVolumeSliderItem>("mainMenuItem_Options_PlaybackVolume_Slider").Slider;
            }
            // The slider goes with the window, not in a finalizer after the window system is gone.
            Assert.True(slider.IsDisposed);
            // Closing saved the ini into the exe folder, which is now the current folder.
            AppOptions.soundEditorPath = "";
            AppOptions.playbackVolume = 0;
            AppOptions.Load();
            Assert.Equal("/opt/editor", AppOptions.soundEditorPath);
            Assert.Equal(37, AppOptions.playbackVolume);
            Assert.Equal("first\nsecond", AppOptions.ResFile.GetString("Notes", "line"));
        }
    }
}
