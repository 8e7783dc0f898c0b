/*
 * Event signature carrying the changed node and standard property-changed arguments.
 */
using System.ComponentModel;

namespace Elsalix.PowerView.RemoteConnection
{
    public delegate void NodePropertyChanged(INetworkNode sender, PropertyChangedEventArgs args);
}
