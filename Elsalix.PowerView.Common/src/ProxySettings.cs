using System.Xml.Serialization;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// The names match the Localization keys "ProxyType" + value.
    /// </summary>
    public enum ProxyType
    {
        Automatic,
        NoProxy,
        HTTPS,
        SOCKS4,
        SOCKS5
    }

    /// <summary>
    /// The proxy used for network access, saved beside the program settings.
    /// </summary>
    public class ProxySettings : SettingsHelper<ProxySettings>
    {
        private static readonly string FileName = UserFolders.GetApplicationDataPath(@"\Elsalix\PowerView") + "Elsalix.PowerView.Proxy.config";

        [XmlIgnore]
        public override string DefaultFileName => FileName;

        public override string Version { get; set; } = "1";

        public ProxyType ProxyType { get; set; } = ProxyType.Automatic;

        public string Address { get; set; } = string.Empty;

        public int Port { get; set; }
    }
}
