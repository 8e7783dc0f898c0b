/*
 * Declares building a max power result entity from one data record.
 */
#region

using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.EnergyDemand.ReportRows;

#endregion

namespace Elsalix.PowerView.Reporting.EnergyDemand.Logic
{
    internal interface IMaxPowerDemandLogic
    {
        MaxPowerEntityResult Build(PQDataSingleRecord record);
    }
}
