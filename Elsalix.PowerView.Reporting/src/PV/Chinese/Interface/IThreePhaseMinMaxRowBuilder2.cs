/*
 * Contract for building one three-phase min/max data row.
 */
using Elsalix.PowerView.Reporting.PV.Chinese.DataRow;

namespace Elsalix.PowerView.Reporting.PV.Chinese.Interface
{
    public interface IThreePhaseMinMaxRowBuilder2
    {
        ThreePhaseMinMaxRow Build();
    }
}
