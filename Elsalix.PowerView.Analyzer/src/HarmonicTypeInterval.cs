using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// Pairs a hovered quantity with the harmonics shown in the harmonics popup: the single
    /// harmonic type of the same kind (voltage or current), its THD, and the interval of a series
    /// to show (average, absolute or in percent as the display settings say).
    /// </summary>
    internal class HarmonicTypeInterval
    {
        public QuantityType GetHarmonicType(QuantityType quantityType)
        {
            return quantityType.GetHarmonicType();
        }

        public QuantityType GetThdFromHarmonicType(QuantityType harmonicType)
        {
            return harmonicType == QuantityType.VoltageHarmonic ? QuantityType.VoltageTHD : QuantityType.CurrentTHD;
        }

        public IntervalType GetIntervalType(MultipleIntervals intervals, QuantityType quantityType)
        {
            var display = SettingsHelper<ViewOptions>.Current.Display;
            bool percent = display.ShowHarmonicIntervalTypesInPercent;
            bool thd = quantityType == QuantityType.VoltageTHD || quantityType == QuantityType.CurrentTHD;
            IntervalType preferred = thd
                ? (percent ? IntervalType.THDpercAvg : IntervalType.THDabsAvg)
                : (percent ? IntervalType.HarmAvgPerc : IntervalType.HarmAvg);

            var all = intervals.GetAllIntervals();
            if (all.Any(i => i.IntervalType == preferred))
                return preferred;
            var shown = all.FirstOrDefault(i => (i.IntervalType & display.IntervalTypesToFilterExtended) != 0);
            if (shown != null)
                return shown.IntervalType;
            var any = intervals.GetAnyInterval();
            return any != null ? any.IntervalType : preferred;
        }
    }
}
