/*
 * Declares a remote view typed to VoltScanner remote data, adding nothing.
 */
namespace Elsalix.PowerView.RemoteConfiguration.Forms
{
    public class VSRemoteDataView : RemoteView<RemoteConfiguration.VoltScanner.RemoteData>
    {
        public VSRemoteDataView() : base()
        {

        }
    }

}
