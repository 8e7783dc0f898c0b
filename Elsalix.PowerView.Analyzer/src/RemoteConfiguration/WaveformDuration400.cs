/*
 * Gives a shorter set of waveform pretrigger and duration choices, labelled with the localized
 * seconds unit. Here the item values are ints rather than strings.
 */
using Elsalix.PowerView.Presentation;
using System.Collections.Generic;
using System.Linq;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    public class WaveformDuration400 : IDuration
    {
        public IList<ComboboxItem> GetPretriggerItems(double maxValue)
        {
            // The filter calls ToString before int.Parse, so it accepts these int values. For
            // example, maxValue 1 keeps only 0.
            return new List<ComboboxItem>
            {
                new ComboboxItem("0 " + Localization.GetUnit(PQ.Unit.Seconds), 0),
                new ComboboxItem("1 " + Localization.GetUnit(PQ.Unit.Seconds), 1),
                new ComboboxItem("2 " + Localization.GetUnit(PQ.Unit.Seconds), 2),
            }.Where(x => int.Parse(x.Value.ToString()) < maxValue).ToList();
        }
        public IList<ComboboxItem> GetDurationItems()
        {
            // The fixed durations stop at 5 seconds.
            return new List<ComboboxItem>
            {
                new ComboboxItem("1 " + Localization.GetUnit(PQ.Unit.Seconds), 1),
                new ComboboxItem("2 " + Localization.GetUnit(PQ.Unit.Seconds), 2),
                new ComboboxItem("5 " + Localization.GetUnit(PQ.Unit.Seconds), 5),
            };
        }
    }
}
