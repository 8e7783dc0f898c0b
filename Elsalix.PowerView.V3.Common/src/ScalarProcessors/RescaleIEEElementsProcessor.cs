/*
 * Puts every IEEE-table scalar on the unit prefix of the first voltage scalar among them.
 * Quantities outside the table are filtered out first, along with unitless, seconds and minutes
 * values. If no voltage scalar remains, nothing is changed.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Utils;

namespace Elsalix.PowerView.V3.Common.ScalarProcessors
{
  public class RescaleIEEElementsProcessor : IScalarProcessor
  {
    private readonly BasicScaler _basicScaler;

    public RescaleIEEElementsProcessor(BasicScaler basicScaler)
    {
      _basicScaler = basicScaler;
    }

    public void Process(IEnumerable<ScalarValue> scalarValues)
    {
      // The result is a lazy query that is run twice, once by FirstOrDefault and once by the loop,
      // so the source must be enumerable more than once.
      scalarValues = GetSuitableScalars(scalarValues);

      ScalarValue voltScalar = scalarValues.FirstOrDefault(s => s.QuantityInfo.QuantityType == QuantityType.Voltage);

      if (voltScalar == null)
        return;

      // The voltage scalar is also in this sequence and is passed its own prefix.
      foreach (ScalarValue scalarValue in scalarValues)
        _basicScaler.ChangePrefix(scalarValue, voltScalar.UnitInfo.UnitPrefix);
    }

    public static IEnumerable<ScalarValue> GetSuitableScalars(IEnumerable<ScalarValue> scalarValues)
    {
      scalarValues = scalarValues.Where(s => MeterTabUtils.IsTypeInIEEETable(s.QuantityInfo.QuantityType));

      scalarValues = scalarValues
        .Where(s => s.UnitInfo.Unit != Unit.None)
        .Where(s => s.UnitInfo.Unit != Unit.Seconds)
        .Where(s => s.UnitInfo.Unit != Unit.Minutes);

      return scalarValues;
    }
  }
}
