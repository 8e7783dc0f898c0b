/*
 * Keeps only Angle and VoltCurrentAngle vectors on phase 1 that are not totals. Every other vector
 * is excluded, for example an Angle vector on phase 2.
 */
using System.Diagnostics.CodeAnalysis;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.ScalarProcessors.Filters
{
  public class OneWireInverterVectorFilter : IFilter<VectorValue>
  {
    [SuppressMessage("ReSharper", "RedundantIfElseBlock")]
    public bool ShouldBeExcluded(VectorValue type)
    {
      var qType = type.QuantityInfo.QuantityType;

      return (qType != QuantityType.Angle && qType != QuantityType.VoltCurrentAngle)
             || type.QuantityInfo.PhaseType == PhaseType.Totals
             || type.QuantityInfo.PhaseNumber != 1;
    }
  }
}
