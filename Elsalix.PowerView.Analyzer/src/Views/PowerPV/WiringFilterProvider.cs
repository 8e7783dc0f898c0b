/*
 * Picks the table filter for the wiring chosen at construction, and gives each new filter its own
 * IEEE row builder.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer.Views.PowerPV
{
    /// <summary>
    /// Provides wiring table filter for current wiring system.
    /// </summary>
    public class WiringFilterProvider : IProvideWiringFilter
    {
        private readonly PhaseWiring _wiring;
        private readonly Dealer _dealer;

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="wiring">Selects wiring system</param>
        public WiringFilterProvider(PhaseWiring wiring, Dealer dealer)
        {
            _wiring = wiring;
            _dealer = dealer;
        }

        /// <summary>
        /// Each call builds a fresh builder and filter, so no filter instance is returned twice.
        /// Aron and ThreeWireAronCrest share one filter type, the only one that receives the
        /// dealer. Any wiring without its own case gets the four-wire filter.
        /// </summary>
        public IWiringTableFilter GetWiringTableFilter()
        {
            var rowBuilder = new Ieee1459PowerMeasurementRowBuilder();
            switch (_wiring)
            {
                case PhaseWiring.OneWire:
                    return new OneWireTableFilter(rowBuilder);
                case PhaseWiring.Aron:
                case PhaseWiring.ThreeWireAronCrest:
                    return new ThreeWireAronTableFilter(rowBuilder, _dealer);
                case PhaseWiring.FourWire:
                    return new FourWireTableFilter(rowBuilder);
                case PhaseWiring.TwoWire:
                    return new TwoWireTableFilter(rowBuilder);
                case PhaseWiring.Inverter1W:
                    return new OneWireInverterTableFilter(rowBuilder);
                case PhaseWiring.Inverter3W:
                    return new ThreeWireInverterTableFilter(rowBuilder);
                default:
                    return new FourWireTableFilter(rowBuilder);
            }
        }
    }
}
