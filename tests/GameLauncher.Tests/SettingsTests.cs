using System.IO;
using Xunit;

namespace GameLauncher.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void PlayerSettingsComeBackAsSaved()
        {
            string path = Path.GetTempFileName();
            File.Delete(path);
            var settings = JsonFile.Load<PlayerSettings>(path);
            Assert.Equal(("", true), (settings.GamePath, settings.Use64Bit));
            JsonFile.Save(path, new PlayerSettings { GamePath = "/games/client", Use64Bit = false });
            settings = JsonFile.Load<PlayerSettings>(path);
            Assert.Equal(("/games/client", false), (settings.GamePath, settings.Use64Bit));
        }

        [Fact]
        public void ProtectedFilesCacheKeepsCaseInsensitiveKeys()
        {
            string path = Path.GetTempFileName();
            var cache = new ProtectedFilesCache();
            cache.Files["Data/A.pak"] = new ProtectedFileStamp { LastWriteUtcTicks = 42 };
            JsonFile.Save(path, cache);
            Assert.Equal(42, JsonFile.Load<ProtectedFilesCache>(path).Files["data/a.PAK"].LastWriteUtcTicks);
        }

        [Fact]
        public void ProgressBarClampsToPercent()
        {
            Assert.Equal(100, new OrangeProgressBar { Value = 150 }.Value);
            Assert.Equal(0, new OrangeProgressBar { Value = -5 }.Value);
        }
    }
}
