/*
 * Binds BaseRemoteConfigForm to RemoteData as a non-abstract class whose only added member is an
 * empty public constructor.
 */
#region :   Using
using Elsalix.PowerView.RemoteConfiguration.Data;
#endregion

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
  public class PQRemoteCFBase : BaseRemoteConfigForm<RemoteData>
  {
    #region Constructor
    public PQRemoteCFBase()
    {
    }
    #endregion
  }
}
