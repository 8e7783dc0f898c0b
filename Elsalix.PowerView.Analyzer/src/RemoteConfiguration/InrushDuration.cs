/*
 * Supplies inrush-recording pretrigger and duration choices as combobox items. Each label is a
 * number plus the localized seconds or minutes unit, and each value is the matching count of
 * seconds as a string. Pretrigger choices are cut to those below a limit the caller gives, while
 * duration choices are a fixed list.
 */
using Elsalix.PowerView.Presentation;
using System.Collections.Generic;
using System.Linq;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    public class InrushDuration : IDuration
    {
        public IList<ComboboxItem> GetPretriggerItems(double maxValue)
        {
            // Each value is parsed back to int and kept only if it is strictly below maxValue. For
            // example, maxValue 10 keeps 0, 1, 2 and 5, and a maxValue of 0 or less returns an
            // empty list.
            return new List<ComboboxItem>
            {
                new ComboboxItem("0 " + Localization.GetUnit(PQ.Unit.Seconds), "0"),
                new ComboboxItem("1 " + Localization.GetUnit(PQ.Unit.Seconds), "1"),
                new ComboboxItem("2 " + Localization.GetUnit(PQ.Unit.Seconds), "2"),
                new ComboboxItem("5 " + Localization.GetUnit(PQ.Unit.Seconds), "5"),
                new ComboboxItem("10 " + Localization.GetUnit(PQ.Unit.Seconds), "10"),
                new ComboboxItem("20 " + Localization.GetUnit(PQ.Unit.Seconds), "20"),
                new ComboboxItem("30 " + Localization.GetUnit(PQ.Unit.Seconds), "30"),
            }.Where(x => int.Parse(x.Value.ToString()) < maxValue).ToList();
        }
        public IList<ComboboxItem> GetDurationItems()
        {
            // The last item is labelled "1" with the minutes unit but stores "60", so every stored
            // value stays in seconds.
            return new List<ComboboxItem>
            {
                new ComboboxItem("1 " + Localization.GetUnit(PQ.Unit.Seconds), "1"),
                new ComboboxItem("2 " + Localization.GetUnit(PQ.Unit.Seconds), "2"),
                new ComboboxItem("5 " + Localization.GetUnit(PQ.Unit.Seconds), "5"),
                new ComboboxItem("10 " + Localization.GetUnit(PQ.Unit.Seconds), "10"),
                new ComboboxItem("20 " + Localization.GetUnit(PQ.Unit.Seconds), "20"),
                new ComboboxItem("30 " + Localization.GetUnit(PQ.Unit.Seconds), "30"),
                new ComboboxItem("1 " + Localization.GetUnit(PQ.Unit.Minutes), "60"),
            };
        }
    }
}
