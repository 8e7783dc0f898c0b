/*
 * Holds a server, user and password, and the listen and destination ports for a local and a remote
 * forward; GetParameters returns these settings as one string.
 */
using System.Xml.Serialization;

namespace Elsalix.PowerView.RemoteConnection.Plink
{
	public interface ISSHOptions
	{
		string Server { get; set; }
		string User { get; set; }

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
