/*
 * Builds the quantity filter that matches an instrument's phase wiring. Each Create call makes new
 * instrument-model and hardware dependency objects and then chooses a filter by wiring. Wye and
 * FourWire filters also get the hardware checks. Delta and Aron share one filter.
 */
using System;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.ScalarProcessors.Filters
{
  public class ChannelFilterFactory : IChannelFilterFactory
  {
    private readonly PhaseWiring _phaseWiring;
    private readonly PQInstrument _instrument;

    public ChannelFilterFactory(PQInstrument instrument, PhaseWiring wiring)
    {
      _phaseWiring = wiring;
      _instrument = instrument;
    }

    public IFilter<QuantityInfo> Create()
    {
      var specifications = new InstrumentBasedDependencies( _instrument.InstrumentModel );
      var hardwareBasedDependencies = new HardwareBasedDependencies(_instrument);

      switch (_phaseWiring)
      {
        case PhaseWiring.OneWire:
          return new OneWireFilter(specifications);
        case PhaseWiring.Wye:
          return new TwoWireFilter(specifications, hardwareBasedDependencies);
        case PhaseWiring.Delta:
        case PhaseWiring.Aron:
          return new ThreeWireAronFilter(specifications);
        case PhaseWiring.FourWire:
          return new FourWireFilter(specifications, hardwareBasedDependencies);
        case PhaseWiring.Inverter1W:
          return new OneWireInverterFilter(specifications);
        case PhaseWiring.Inverter3W:
          return new ThreeWireInverterFilter(specifications);
      }

      // Reached only for a wiring value with no case above, including any value added to
      // PhaseWiring later; a null filter is never returned.
      throw new NotSupportedException();
    }
  }
}
