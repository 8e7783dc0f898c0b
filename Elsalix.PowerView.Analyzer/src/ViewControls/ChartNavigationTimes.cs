/*
 * Supplies the fixed list of chart navigation steps, each a combo box entry that pairs a localized
 * label with its TimeSpan.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Analyzer.ViewControls
{
    public class ChartNavigationTimes
    {
        public IList<ComboboxItem> GetItems()
        {
            // Entries run from the shortest step to the longest, one minute up to one week (built
            // as seven days), and a new list is built on each call.
            return new List<ComboboxItem>
                       {
                           new ComboboxItem("1 " + Localization.GetString("Minutes"), TimeSpan.FromMinutes(1)),
                           new ComboboxItem("1 " + Localization.GetString("Hour"), TimeSpan.FromHours(1)),
                           new ComboboxItem("1 " + Localization.GetString("Day"), TimeSpan.FromDays(1)),
                           new ComboboxItem("1 " + Localization.GetString("Week"), TimeSpan.FromDays(7))
                       };
        }
    }
}
