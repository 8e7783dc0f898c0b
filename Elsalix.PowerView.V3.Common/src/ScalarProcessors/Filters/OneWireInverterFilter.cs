/*
 * Exclusion rule for single-wire inverter wiring, checked in a fixed order where the first match
 * wins. Non-inverter neutral channels on phases 0, 2 or 3 go first, then the instrument-model
 * list. Next comes a set of quantity types: powers are dropped on totals or phase 0, and the other
 * listed types are always dropped. Remaining system and power category quantities are dropped on
 * Line. Anything else is dropped on Totals.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.ScalarProcessors.Filters
{
  public class OneWireInverterFilter : IFilter<QuantityInfo>
  {
    private readonly IInstrumentBasedDependencies _dependenciesFilter;

    public OneWireInverterFilter(IInstrumentBasedDependencies dependenciesFilter)
    {
      _dependenciesFilter = dependenciesFilter;
    }

    public bool ShouldBeExcluded(QuantityInfo qInfo)
    {
      // A neutral channel on phase 1, or one that is an inverter measurement, passes on to the
      // later checks.
      if (qInfo.PhaseType == PhaseType.Neutral && !PQConversion.IsInverterMeasurement(qInfo.QuantityType) &&
          (qInfo.PhaseNumber == 2 || qInfo.PhaseNumber == 3 || qInfo.PhaseNumber == 0))
        return true;

      if (_dependenciesFilter.ChannelToRemove(qInfo))
        return true;

      switch (qInfo.QuantityType)
      {
        case QuantityType.ActivePower:
        case QuantityType.ReactivePower:
        case QuantityType.ApparentPower:
          return qInfo.PhaseType == PhaseType.Totals || qInfo.PhaseNumber == 0;
        case QuantityType.SymetricalComponents:
        case QuantityType.Harmonics:
        case QuantityType.VoltageTHD:
        case QuantityType.PowerFactor:
        case QuantityType.DisplacementFactor:
        case QuantityType.Tangens:
        case QuantityType.CosPhi:
        case QuantityType.AH:
        case QuantityType.ActiveEnergy:
        case QuantityType.ReactiveEnergy:
          return true;
      }

      // Example: a system quantity on Line is excluded, while the same quantity on Neutral phase 1
      // is kept.
      if (PQConversion.GetQuantityCategory(qInfo.QuantityType) == QuantityCategory.SystemQuantity ||
          PQConversion.GetQuantityCategory(qInfo.QuantityType) == QuantityCategory.Power)
        return qInfo.PhaseType == PhaseType.Line;

      return qInfo.PhaseType == PhaseType.Totals;
    }
  }
}
