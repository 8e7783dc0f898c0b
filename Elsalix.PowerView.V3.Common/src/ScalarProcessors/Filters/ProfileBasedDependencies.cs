/*
 * Decides which measurements a profile removes for a given interval type. Outside the USA profile
 * nothing is removed. Under USA, removal is the default, and each listed quantity type is kept
 * only for certain interval types and phase mappings. Types without a case are removed too.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.ScalarProcessors.Filters
{
  public class ProfileBasedDependencies : IProfileBasedDependencies
  {
    /// <summary>
    /// These values are compared with the integer value of the interval type, so they must equal
    /// the numeric values of the matching IntervalType members.
    /// </summary>
    private const int ThdQualityNoteInterval = 8192;
    private const int HarmonicsQualityNoteInterval = 131072;
    private const int HarmonicThresholdQualityNoteInterval = 524288;

    private readonly ProfileEnum _profile;

    public ProfileBasedDependencies(ProfileEnum profile)
    {
      _profile = profile;
    }

    public bool MeasurementToRemove(QuantityInfo qInfo, IntervalType intervalType)
    {
      if (_profile != ProfileEnum.USA)
        return false;

      switch (qInfo.QuantityType)
      {
        case QuantityType.ACPhaseVoltage1s200MS:
          // Phase 0 voltage is removed for every interval before any keep rule is tried.
          if (qInfo.PhaseNumber == 0)
            return true;

          // Total voltage is kept only at 200 ms. Line voltage matches no keep rule here and is
          // removed.
          if (qInfo.PhaseType == PhaseType.Totals && intervalType == IntervalType.Avg200Ms)
            return false;

          // Neutral voltage on a non-zero phase is kept for 200 ms, 3 s and 1 min intervals and
          // removed for the others.
          if (qInfo.PhaseType == PhaseType.Neutral)
          {
            if (intervalType == IntervalType.Avg200Ms || intervalType == IntervalType.Avg3s ||
                intervalType == IntervalType.Interval1Min)
            {
              if (qInfo.PhaseNumber != 0)
                return false;
            }
          }

          break;
        case QuantityType.ACCurrent1s200MS:
          if (intervalType == IntervalType.Avg200Ms)
            return false;
          break;
        case QuantityType.Watt1s200Ms:
        case QuantityType.VA1s200ms:
          if (intervalType == IntervalType.Avg200Ms && IsTotalMapped())
            return false;
          break;
        case QuantityType.DPF200ms:
        case QuantityType.DPF3s:
        case QuantityType.PF200ms:
        case QuantityType.PF3s:
          if (intervalType == IntervalType.Avg200Ms && IsTotalMapped())
            return false;
          break;
        case QuantityType.ActivePower:
          if (intervalType == IntervalType.Avg200Ms && IsTotalMapped())
            return false;
          break;
        case QuantityType.ActiveEnergy:
          if (intervalType == IntervalType.Avg200Ms && qInfo.PhaseWiring == PhaseWiring.OneWire)
            return false;
          break;
        // Line-mapped power and displacement factors are kept for every interval type.
        case QuantityType.DisplacementFactor:
        case QuantityType.PowerFactor:
          if (qInfo.PhaseType == PhaseType.Line)
            return false;
          break;
        case QuantityType.VoltageTHD:
          if ((int) intervalType == ThdQualityNoteInterval && qInfo.PhaseNumber != 0)
            return false;
          break;
        case QuantityType.Harmonics:
          if ((int) intervalType == HarmonicsQualityNoteInterval && qInfo.PhaseNumber != 0)
            return false;
          break;
        case QuantityType.Current:
          // Only harmonic orders 1 to 25 are kept: order 25 survives at the threshold interval,
          // while order 0 or 26 is removed.
          if ((int) intervalType == HarmonicThresholdQualityNoteInterval &&
              qInfo.HarmonicNumber <= 25 && qInfo.HarmonicNumber > 0)
            return false;
          break;
        case QuantityType.Voltage:
          if ((int) intervalType == HarmonicThresholdQualityNoteInterval &&
              qInfo.HarmonicNumber <= 25 && qInfo.HarmonicNumber > 0 && qInfo.PhaseNumber != 0)
            return false;
          break;
        case QuantityType.CosPhi:
          if (intervalType == IntervalType.Interval1Sec)
            return false;
          break;
        case QuantityType.ReactivePower:
        case QuantityType.ActiveEnergyNegative:
        case QuantityType.ActiveEnergyPositive:
          if (intervalType == IntervalType.Avg200Ms)
            return false;
          break;
        default:
          return true;
      }

      return true;

      // The total a wiring maps to: one-wire uses Neutral phase 1, and every other wiring uses
      // Line. Example: OneWire with Neutral phase 1 gives true, OneWire with Line gives false, and
      // Wye with Line gives true.
      bool IsTotalMapped()
      {
        if (qInfo.PhaseWiring == PhaseWiring.OneWire)
        {
          if (qInfo.PhaseType == PhaseType.Neutral && qInfo.PhaseNumber == 1)
            return true;
        }
        else if (qInfo.PhaseType == PhaseType.Line)
          return true;

        return false;
      }
    }
  }
}
