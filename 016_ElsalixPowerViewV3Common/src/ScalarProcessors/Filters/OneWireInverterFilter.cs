using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.ScalarProcessors.Filters
{
  /// <summary>
  /// Hides quantities for single-inverter wiring.
  /// </summary>
  public class OneWireInverterFilter : IFilter<QuantityInfo>
  {
    private readonly IInstrumentBasedDependencies _dependenciesFilter;

    public OneWireInverterFilter(IInstrumentBasedDependencies dependenciesFilter)
    {
      _dependenciesFilter = dependenciesFilter;
    }

    public bool ShouldBeExcluded(QuantityInfo qInfo)
    {
      // Neutral phases 0, 2 and 3 are hidden unless the quantity is an inverter measurement, and
      // this runs before the instrument rule.
      if (qInfo.PhaseType == PhaseType.Neutral && !qInfo.QuantityType.IsInverterMeasurement() &&
          (qInfo.PhaseNumber == 2 || qInfo.PhaseNumber == 3 || qInfo.PhaseNumber == 0))
        return true;

      if (_dependenciesFilter.ChannelToRemove(qInfo))
        return true;

      switch (qInfo.QuantityType)
      {
        case QuantityType.Watt:
        case QuantityType.VAR:
        case QuantityType.VA:
          return qInfo.PhaseType == PhaseType.Totals || qInfo.PhaseNumber == 0;
        case QuantityType.SymetricalComponents:
        case QuantityType.Harmonics:
        case QuantityType.THD:
        case QuantityType.PF:
        case QuantityType.DPF:
        case QuantityType.TanFi:
        case QuantityType.CosFi:
        case QuantityType.AH:
        case QuantityType.WattHours:
        case QuantityType.VARHours:
          // These types never apply to single-inverter wiring.
          return true;
      }

      // System and power quantities hide L1L2; all others hide the total.
      if (qInfo.QuantityType.GetQuantityCategory() == QuantityCategory.SystemQuantity ||
          qInfo.QuantityType.GetQuantityCategory() == QuantityCategory.PowerQuantity)
        return qInfo.PhaseType == PhaseType.Line;

      return qInfo.PhaseType == PhaseType.Totals;
    }
  }
}
