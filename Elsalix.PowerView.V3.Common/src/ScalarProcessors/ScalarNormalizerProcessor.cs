/*
 * For each quantity type whose scalars carry mixed unit prefixes, moves every scalar in that group
 * to one median prefix. Unitless, seconds and minutes values are left out of the grouping. Groups
 * that already share a single prefix are not touched.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.ScalarProcessors
{
  public class ScalarNormalizerProcessor : IScalarProcessor
  {
    private readonly BasicScaler _basicScaler;
    
    public ScalarNormalizerProcessor(BasicScaler basicScaler)
    {
      _basicScaler = basicScaler;
    }

    public void Process(IEnumerable<ScalarValue> scalarValues)
    {
      foreach (IGrouping<QuantityType, ScalarValue> mixedPrefixScalarsGroup in GetMixedPrefixScalarsGroups(scalarValues))
      {
        // Prefixes are deduplicated and then ordered by their ratio, so the median is taken by
        // magnitude rather than by enum order.
        IOrderedEnumerable<UnitPrefix> units = mixedPrefixScalarsGroup.Select(s => s.UnitInfo.UnitPrefix).Distinct()
          .OrderBy(PQConversion.GetRatioFromUnitPrefix);

        // Count / 2 picks the middle entry. Three distinct prefixes give 1, which is the second.
        // Two give 1, which is the larger.
        UnitPrefix mediumPrefix = units.Skip(units.Count() / 2).Take(1).Single();

        mixedPrefixScalarsGroup.ToList().ForEach(s => _basicScaler.ChangePrefix(s, mediumPrefix));
      }
    }

    private static IEnumerable<IGrouping<QuantityType, ScalarValue>> GetMixedPrefixScalarsGroups(IEnumerable<ScalarValue> scalarValues)
    {
      // Only groups with at least two distinct prefixes come out, so the median step always has
      // two or more prefixes to choose from.
      return scalarValues
        .Where(s => s.UnitInfo.Unit != Unit.None)
        .Where(s => s.UnitInfo.Unit != Unit.Seconds)
        .Where(s => s.UnitInfo.Unit != Unit.Minutes)
        .GroupBy(p => p.QuantityInfo.QuantityType)
        .Where(dictionary => !dictionary.All(scalar => scalar.UnitInfo.UnitPrefix == dictionary.First().UnitInfo.UnitPrefix));
    }
  }
}
