/*
 * Lists transient-recording pretrigger and duration choices as combobox items. Each label is a
 * bare number with no unit, and each value is the same number as a string.
 */
using Elsalix.PowerView.Presentation;
using System.Collections.Generic;
using System.Linq;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    public class TransientDuration400 : IDuration
    {
        public IList<ComboboxItem> GetPretriggerItems(double maxValue)
        {
            // The comparison is strict, so maxValue 100 keeps 0, 10, 20 and 50 but drops 100 and
            // 200.
            return new List<ComboboxItem>
            {
                new ComboboxItem("0", "0"),
                new ComboboxItem("10", "10"),
                new ComboboxItem("20", "20"),
                new ComboboxItem("50", "50"),
                new ComboboxItem("100", "100"),
                new ComboboxItem("200", "200"),
            }.Where(x => int.Parse(x.Value.ToString()) < maxValue).ToList();
        }
        public IList<ComboboxItem> GetDurationItems()
        {
            // Durations from 10 to 500 are returned in full, with no limit applied.
            return new List<ComboboxItem>
            {
                new ComboboxItem("10", "10"),
                new ComboboxItem("20", "20"),
                new ComboboxItem("50", "50"),
                new ComboboxItem("100", "100"),
                new ComboboxItem("200", "200"),
                new ComboboxItem("500", "500"),
            };
        }
    }
}
