using System;
using System.IO;
using Xunit;

namespace GameLauncher.Tests
{
    public class ServerDocumentTests
    {
        [Fact]
        public void StubDocumentGivesWhatTheLauncherNeeds()
        {
            string xml = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/server/launcher.xml"));
            var updater = UpdaterSettings.FromXml(xml);
            var game = GameSettings.FromXml(xml);
            Assert.Equal((false, "http://127.0.0.1:8080/files.xml", "1042", ""), (updater.AutoLogin, updater.Files, updater.ClientRevision, updater.UpdaterHash));
            Assert.All(new[] { updater.SiteAddress, updater.SiteRegisterLink, updater.UpdaterLink, updater.FrameLink }, link => Assert.StartsWith("http://127.0.0.1:8080/", link));
            Assert.Equal(("127.0.0.1:2106", "-noweb -cc:7 -ng"), (game.LoginServerAddress, game.ClientAdditionalArgs));
        }

        [Fact]
        public void MissingElementIsEmptyAndUnparseableAutoLoginIsFalse()
        {
            const string xml = "<settings><autologin value=\"yes\" /></settings>";
            var updater = UpdaterSettings.FromXml(xml);
            Assert.Equal((false, "", ""), (updater.AutoLogin, updater.SiteAddress, GameSettings.FromXml(xml).LoginServerAddress));
        }
    }
}
