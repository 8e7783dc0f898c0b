/*
 * Pairs a batch position, relative to FirstIndex, with its maximum power.
 */
namespace Elsalix.PowerView.Reporting.EnergyDemand.ReportRows
{
    class MaxPowerEntity
    {
        public int Index { get; set; }
        public double Value { get; set; }
    }
}
