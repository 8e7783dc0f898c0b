/*
 * Holds the maximum power entries and the time-axis offset their indices count from. The list
 * starts empty and the unit defaults to watts.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Reporting.EnergyDemand.ReportRows
{
    class MaxPowerEntityResult
    {
        public int FirstIndex { get; set; }
        public int LastIndex { get; set; }
        public IList<MaxPowerEntity> MaxPowerEntity { get; set; } = new List<MaxPowerEntity>();
        public UnitInfo PtotUnitInfo { get; set; } = new UnitInfo(Unit.Watts);
    }
}
