/*
 * Parses an XML document into the game's login server address and extra client arguments, reading
 * each from the value attribute of a child element of the root.
 */
using System.Xml.Linq;

namespace GameLauncher
{
    public sealed class GameSettings
    {
        public string LoginServerAddress { get; init; } = "192.168.1.1:2106";
        public string ClientAdditionalArgs { get; init; } = "-noweb -cc:7 -ng";

        public static GameSettings FromXml(string xml)
        {
            XElement root = XDocument.Parse(xml).Root!;
            // A missing element or attribute yields an empty string rather than the property
            // default.
            return new GameSettings
            {
                LoginServerAddress = root.Element("loginserveraddress")?.Attribute("value")?.Value ?? "",
                ClientAdditionalArgs = root.Element("clientadditionalargs")?.Attribute("value")?.Value ?? ""
            };
        }
    }
}
