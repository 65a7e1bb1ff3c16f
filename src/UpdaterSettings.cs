/*
 * Parses the updater XML into site links, the file list value, client revision, an updater hash
 * and the auto-login flag, each from the value attribute of a root child element.
 */
using System.Xml.Linq;

namespace GameLauncher
{
    public sealed class UpdaterSettings
    {
        public bool AutoLogin { get; init; } = true;
        public string SiteAddress { get; init; } = "";
        public string SiteRegisterLink { get; init; } = "";
        public string UpdaterLink { get; init; } = "";
        public string FrameLink { get; init; } = "";
        public string Files { get; init; } = "";
        public string ClientRevision { get; init; } = "0";
        public string UpdaterHash { get; init; } = "";

        public static UpdaterSettings FromXml(string xml)
        {
            XElement root = XDocument.Parse(xml).Root!;
            // Missing elements or attributes become an empty string, so ClientRevision can end up
            // empty rather than its default "0".
            string V(string name) => root.Element(name)?.Attribute("value")?.Value ?? "";
            return new UpdaterSettings
            {
                AutoLogin = bool.TryParse(V("autologin"), out bool auto) && auto,
                SiteAddress = V("siteaddress"), SiteRegisterLink = V("siteregisterlink"),
                UpdaterLink = V("updaterlink"), FrameLink = V("framelink"), Files = V("files"),
                ClientRevision = V("clientrevision"), UpdaterHash = V("updaterhash")
            };
        }
    }
}
