using System;
using System.IO;
using Xunit;

namespace GameLauncher.Tests
{
    public class ServerDocumentTests
    {
        [Fact]
        public void ReadsValuesAndEmptiesMissingOnes()
        {
            const string xml = "<settings><autologin value=\"true\" /><siteaddress value=\"http://site/\" />"
                + "<clientrevision value=\"17\" /><loginserveraddress value=\"10.0.0.1:2106\" /></settings>";
            var updater = UpdaterSettings.FromXml(xml);
            var game = GameSettings.FromXml(xml);
            Assert.True(updater.AutoLogin);
            Assert.Equal(("http://site/", "17", ""), (updater.SiteAddress, updater.ClientRevision, updater.Files));
            Assert.Equal(("10.0.0.1:2106", ""), (game.LoginServerAddress, game.ClientAdditionalArgs));
        }

        [Fact]
        public void StubDocumentGivesWhatTheLauncherNeeds()
        {
            string xml = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/server/launcher.xml"));
            var updater = UpdaterSettings.FromXml(xml);
            var game = GameSettings.FromXml(xml);
            Assert.False(updater.AutoLogin);
            Assert.Equal("http://127.0.0.1:8080/files.xml", updater.Files);
            Assert.All(new[] { updater.SiteAddress, updater.SiteRegisterLink, updater.UpdaterLink, updater.FrameLink }, link => Assert.StartsWith("http://127.0.0.1:8080/", link));
            Assert.Equal(("1042", ""), (updater.ClientRevision, updater.UpdaterHash));
            Assert.Equal(("127.0.0.1:2106", "-noweb -cc:7 -ng"), (game.LoginServerAddress, game.ClientAdditionalArgs));
        }

        [Fact]
        public void UnparseableAutoLoginIsFalse()
        {
            Assert.False(UpdaterSettings.FromXml("<settings><autologin value=\"yes\" /></settings>").AutoLogin);
        }
    }
}
