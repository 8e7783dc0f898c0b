/*
 * Declares the quantity type for one harmonic pollution direction.
 */
#region

using Elsalix.PowerView.PQ;

#endregion

namespace Elsalix.PowerView.Reporting.EnergyDemand.Logic
{
    internal interface IHarmonicPollutionDirectionQuantity
    {
        QuantityType Qtype { get; }
    }
}
