/*
 * PQFamilyHttpsInfo adds nothing to BaseHttpsInfo; VelraDexPackageInfo only fixes its package ID.
 */
using System.Web.Services;

namespace Elsalix.Updater
{
  public class PQFamilyHttpsInfo : BaseHttpsInfo
  {

  }

  public class VelraDexPackageInfo : PowerViewPackageInfo
  {
    public VelraDexPackageInfo()
    {
    }

    public override int ID
    {
      get
      {
        return 89;
      }
    }
  }
}
