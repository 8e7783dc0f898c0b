/*
 * Supplies waveform-recording pretrigger and duration choices as combobox items. Each label is a
 * number with a localized seconds or minutes unit, and each value is the matching number of
 * seconds, turned into a string with int.ToString. Pretrigger choices are limited by the caller's
 * maximum, while duration choices are fixed.
 */
using Elsalix.PowerView.Presentation;
using System.Collections.Generic;
using System.Linq;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    public class WaveformDuration : IDuration
    {
        public IList<ComboboxItem> GetPretriggerItems(double maxValue)
        {
            // maxValue is a double, so a fractional limit works too. For example, 2.5 keeps 0, 1
            // and 2, and 30 keeps everything below 30.
            return new List<ComboboxItem>
            {
                new ComboboxItem("0 " + Localization.GetUnit(PQ.Unit.Seconds), 0.ToString()),
                new ComboboxItem("1 " + Localization.GetUnit(PQ.Unit.Seconds), 1.ToString()),
                new ComboboxItem("2 " + Localization.GetUnit(PQ.Unit.Seconds), 2.ToString()),
                new ComboboxItem("5 " + Localization.GetUnit(PQ.Unit.Seconds), 5.ToString()),
                new ComboboxItem("10 " + Localization.GetUnit(PQ.Unit.Seconds), 10.ToString()),
                new ComboboxItem("20 " + Localization.GetUnit(PQ.Unit.Seconds), 20.ToString()),
                new ComboboxItem("30 " + Localization.GetUnit(PQ.Unit.Seconds), 30.ToString()),
            }.Where(x => int.Parse(x.Value.ToString()) < maxValue).ToList();
        }
        public IList<ComboboxItem> GetDurationItems()
        {
            // The final entry shows "1" with the minutes unit but stores 60, which keeps the
            // stored values in seconds.
            return new List<ComboboxItem>
            {
                new ComboboxItem("1 " + Localization.GetUnit(PQ.Unit.Seconds), 1.ToString()),
                new ComboboxItem("2 " + Localization.GetUnit(PQ.Unit.Seconds), 2.ToString()),
                new ComboboxItem("5 " + Localization.GetUnit(PQ.Unit.Seconds), 5.ToString()),
                new ComboboxItem("10 " + Localization.GetUnit(PQ.Unit.Seconds), 10.ToString()),
                new ComboboxItem("20 " + Localization.GetUnit(PQ.Unit.Seconds), 20.ToString()),
                new ComboboxItem("30 " + Localization.GetUnit(PQ.Unit.Seconds), 30.ToString()),
                new ComboboxItem("1 " + Localization.GetUnit(PQ.Unit.Minutes), 60.ToString()),
            };
        }
    }
}
