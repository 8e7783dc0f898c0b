/*
 * Declares choosing a harmonic pollution quantity from an energy direction and a phase wiring. The
 * alias makes EnergyDirection mean the reporting enum rather than any same-named type brought in
 * by the PQ namespace.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common;
using EnergyDirection = Elsalix.PowerView.Reporting.Common.EnergyDirection;

namespace Elsalix.PowerView.Reporting.EnergyDemand.Logic
{
    internal interface IHarmonicPollutionQuantityProvider
    {
        IHarmonicPollutionDirectionQuantity GetType(EnergyDirection direction, PhaseWiring wiring);
    }
}
