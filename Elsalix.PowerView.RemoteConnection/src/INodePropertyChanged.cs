/*
 * Declares a single event through which a network node reports changed properties.
 */
using Elsalix.PowerView.RemoteConnection.Plink;

namespace Elsalix.PowerView.RemoteConnection
{
    public interface INodePropertyChanged
    {
        event NodePropertyChanged PropertyChanged;
    }
}
