/*
 * Turns the inrush slope enumeration into selectable items with localized text.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.PQ.PV;
using Elsalix.PowerView.Presentation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    public class InrushRecorderSettings
    {
        public IList<ComboboxItem> GetSlopeItems()
        {
            // Enum value 0 is skipped. Each item stores its integer value as a string, not as a
            // number.
            return Enum.GetValues(typeof(InrushSlopeEnum)).Cast<int>().Where(value => value != 0).
                Select(value => new ComboboxItem(Localization.GetSlopeString((InrushSlopeEnum)value), value.ToString())).ToList();
        }
    }
}
