/*
 * Declares a source of quantity info items.
 */
#region

using System.Collections.Generic;
using Elsalix.PowerView.PQ;

#endregion

namespace Elsalix.PowerView.Reporting.EnergyDemand.Logic
{
    public interface IWiringBasedQuantityInfo
    {
        IEnumerable<IQuantityInfo> GetInfo();
    }
}
