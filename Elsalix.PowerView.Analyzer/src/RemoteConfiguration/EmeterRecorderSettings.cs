using System;
using Elsalix.PowerView.PQ;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    public class EmeterRecorderSettings
    {
        public IList<ComboboxItem> GetMeasuredValueItems()
        {
            // Undefined (the unknown mode) is left out so it can never be chosen. Each label comes from the
            // "EmeterMode" resource key prefix, and each value is the enum's int.
            return Enum.GetValues(typeof(EmeterMode))
                .Cast<EmeterMode>()
                .Where(value => value != EmeterMode.Undefined)
                .Select(value => new ComboboxItem(Localization.GetString("EmeterMode" + value), (int)value))
                .ToList();
        }
    }
}
