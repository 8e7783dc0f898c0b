/*
 * Applies the three-wire inverter quantity rule to scalar values by handing each value's
 * QuantityInfo to a ThreeWireInverterFilter built once in the constructor.
 */
using System.Diagnostics.CodeAnalysis;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.ScalarProcessors.Filters
{
  public class ThreeWireInverterScalarFilter : IFilter<ScalarValue>
  {
    private readonly IFilter<QuantityInfo> _filter;

    public ThreeWireInverterScalarFilter(IInstrumentBasedDependencies instrument)
    {
      _filter = new ThreeWireInverterFilter(instrument);
    }

    [SuppressMessage("ReSharper", "RedundantIfElseBlock")]
    public bool ShouldBeExcluded(ScalarValue type) => _filter.ShouldBeExcluded(type.QuantityInfo);
  }
}
