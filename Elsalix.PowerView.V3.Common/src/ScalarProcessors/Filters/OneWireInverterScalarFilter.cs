/*
 * Applies the single-wire inverter quantity rule to scalar values by passing each value's
 * QuantityInfo to a OneWireInverterFilter built once in the constructor.
 */
using System.Diagnostics.CodeAnalysis;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.ScalarProcessors.Filters
{
  public class OneWireInverterScalarFilter : IFilter<ScalarValue>
  {
    private readonly IFilter<QuantityInfo> _filter;

    public OneWireInverterScalarFilter(IInstrumentBasedDependencies dependencies)
    {
      _filter = new OneWireInverterFilter(dependencies);
    }

    [SuppressMessage("ReSharper", "RedundantIfElseBlock")]
    public bool ShouldBeExcluded(ScalarValue type) => _filter.ShouldBeExcluded(type.QuantityInfo);
  }
}
