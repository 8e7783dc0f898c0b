/*
 * Describes the settings for a Plink connection: the server, the user, the local and remote
 * forwarding ports, a read-only password and a method that builds a parameter string.
 */
using System.Xml.Serialization;
using Elsalix.PowerView.Connections;

namespace Elsalix.PowerView.RemoteConnection.Plink
{
    public interface IPlinkOptions
    {
        string Server { get; set; }
        string User { get; set; }

        /// <summary>
        /// Both listen ports carry XmlIgnore, so XML serialization keeps only the destination
        /// ports.
        /// </summary>
        [XmlIgnore]
        int LocalForwardListenPort { get; set; }
        int LocalForwardDestinationPort { get; set; }

        [XmlIgnore]
        int RemoteForwardListenPort { get; set; }
        int RemoteForwardDestinationPort { get; set; }

        string Password { get; }

        string GetParameters();
    }
}
