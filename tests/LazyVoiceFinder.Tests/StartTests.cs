using System.IO;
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
            using (var app = AppHarness.Start())
            {
                AppOptions.soundEditorPath = "/opt/editor";
                AppOptions.playbackVolume = 37;
            }
            // Closing saved the ini into the exe folder, which is now the current folder.
            AppOptions.soundEditorPath = "";
            AppOptions.playbackVolume = 0;
            AppOptions.Load();
            Assert.Equal("/opt/editor", AppOptions.soundEditorPath);
            Assert.Equal(37, AppOptions.playbackVolume);
        }
    }
}
