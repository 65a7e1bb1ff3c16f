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
        public void UnparseableAutoLoginIsFalse()
        {
            Assert.False(UpdaterSettings.FromXml("<settings><autologin value=\"yes\" /></settings>").AutoLogin);
        }
    }
}
