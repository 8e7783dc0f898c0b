/*
 * Holds the settings for reaching a remote server: its URL, the selected known instrument, the
 * socket port, the UPnP switch and the connection type, plus a second URL form.
 */
using Elsalix.PowerView.Connections;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Elsalix.PowerView.RemoteConnection
{
	public interface IRemoteServerConfiguration : INotifyPropertyChanged
	{
		string ServerUrl { get; }
		KnownInstrument SelectedInstrument { get; }
		int SocketPort { get; set; }
		bool EnableUPnP { get; set; }
		ConnectionType ConnectionType { get; set; }

		[XmlIgnore]
		string ServerUrlViaConnectionType { get; }
	}
}
