/*
 * Hides a vector by quantity type alone: neutral angles, voltage-current angles that are totals or
 * phase 0, and every symmetrical component.
 */
using System.Diagnostics.CodeAnalysis;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.ScalarProcessors.Filters
{
  /// <summary>
  /// Hides vectors for three-wire inverter wiring.
  /// </summary>
  public class ThreeWireInverterVectorFilIter : IFilter<VectorValue>
  {
    [SuppressMessage("ReSharper", "RedundantIfElseBlock")]
    public bool ShouldBeExcluded(VectorValue type)
    {
      switch (type.QuantityInfo.QuantityType)
      {
        case QuantityType.Angle:
          // Non-neutral angles, such as line angles, stay visible.
          return type.QuantityInfo.PhaseType == PhaseType.Neutral;
        case QuantityType.VoltCurrentAngle:
          return type.QuantityInfo.PhaseType == PhaseType.Totals || type.QuantityInfo.PhaseNumber == 0;
        case QuantityType.SymetricalComponents:
          // Symmetrical components are always hidden.
          return true;
      }

      // Any quantity type without a case here is kept, so a new type must be added above to be
      // hidden.
      return false;
    }
  }
}
