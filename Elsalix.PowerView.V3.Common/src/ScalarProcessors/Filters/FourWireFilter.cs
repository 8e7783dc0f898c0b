/*
 * Decides whether a quantity channel is hidden under four-wire wiring. The instrument-model
 * removal list is checked first, and a match there excludes the channel. Otherwise the quantity
 * type picks the rule. Power and factor quantities are dropped on totals. Energies are dropped on
 * totals or phase 0. Harmonic, THD, signalling and THD-R quantities are dropped only when the
 * matching hardware check agrees and the channel is a total.
 */
using System.Diagnostics.CodeAnalysis;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.ScalarProcessors.Filters
{
  public class FourWireFilter : IFilter<QuantityInfo>
  {
    private readonly HardwareBasedDependencies _dependenciesFilter;
    private readonly IInstrumentBasedDependencies _instrumentBasedDependencies;

    public FourWireFilter(IInstrumentBasedDependencies instrumentBasedDependencies,
      HardwareBasedDependencies dependenciesFilter)
    {
      _dependenciesFilter = dependenciesFilter;
      _instrumentBasedDependencies = instrumentBasedDependencies;
    }

    [SuppressMessage("ReSharper", "RedundantIfElseBlock")]
    public bool ShouldBeExcluded(QuantityInfo qInfo)
    {
      if (_instrumentBasedDependencies.ChannelToRemove(qInfo))
        return true;

      switch (qInfo.QuantityType)
      {
        case QuantityType.ActivePower:
        case QuantityType.ReactivePower:
        case QuantityType.ApparentPower:
        case QuantityType.PowerFactor:
        case QuantityType.DisplacementFactor:
        case QuantityType.Tangens:
        case QuantityType.CosPhi:
          return IsTotalMapped(qInfo);
        case QuantityType.ActiveEnergy:
        case QuantityType.ActiveEnergyPositive:
        case QuantityType.ActiveEnergyNegative:
          return IsPhasesMapped(qInfo);
        case QuantityType.VoltageTHD:
        case QuantityType.Harmonics:
          // Both conditions must hold, so a per-phase harmonic channel is kept even on hardware
          // that excludes harmonics.
          return _dependenciesFilter.ExcludeHarmonics() && IsTotalMapped(qInfo);
        case QuantityType.MainSigInLevels:
          return _dependenciesFilter.ExcludeSignalling() && IsTotalMapped(qInfo);
        case QuantityType.ThdR:
          return _dependenciesFilter.ExcludeThd() && IsTotalMapped(qInfo);
        default:
          // Any quantity type not listed, such as plain voltage, is kept unless the model list
          // removed it.
          return false;
      }
    }

    /// <summary>
    /// Phase 0 counts as mapped as well as totals: an ActiveEnergy channel on Line phase 0 is
    /// excluded, while the same channel on phase 1 is kept.
    /// </summary>
    private static bool IsPhasesMapped(QuantityInfo qInfo) => qInfo.PhaseType == PhaseType.Totals || qInfo.PhaseNumber == 0;

    private static bool IsTotalMapped(QuantityInfo qInfo) => qInfo.PhaseType == PhaseType.Totals;
  }
}
