/*
 * Chooses chart line colors for a report. A few quantity types get fixed HTML colors; every other
 * quantity gets the shared color scheme's color for its phase number.
 */
using System.Collections.Generic;
using System.Drawing;
using Elsalix.PowerView.Reporting.Common.Chart;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Reporting.LANRIMEX
{
    class LanrimexLineColorScheme : ILineColorScheme
    {
        private readonly ColorScheme _colorScheme = new ColorScheme();
        
        /// <summary>
        /// Lookup is by quantity type alone, so a listed type keeps its color on every phase.
        /// Several types share the same value.
        /// </summary>
        private readonly IDictionary<QuantityType, string> _specificColors =
            new Dictionary<QuantityType, string>()
                {
                    { QuantityType.Current1, "#3366cc" },
                    { QuantityType.Frequency2, "#3366cc" },
                    { QuantityType.PowerFactor2, "#3366cc" },
                    { QuantityType.Current, "#80aa00" },
                    { QuantityType.Current2, "#3366cc" }
                };

        public Color GetLineColor(QuantityInfo quantityInfo)
        {
            string htmlColor;
            if (_specificColors.TryGetValue(quantityInfo.QuantityType, out htmlColor))
            {
                // The stored strings are HTML color notation, parsed here on each call.
                return ColorTranslator.FromHtml(htmlColor);
            }
            return _colorScheme.GetLineColor(quantityInfo.PhaseNumber);
        }
    }
}
