/*
 * Chooses a series line color from the measurement's phase number alone, so the other quantity
 * details don't affect the color.
 */
using System.Drawing;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Reporting.Common.Chart
{
    internal class LineColorScheme : ILineColorScheme
    {
        readonly ColorScheme _colorScheme = new ColorScheme();

        public Color GetLineColor(QuantityInfo quantityInfo)
        {
            return _colorScheme.GetLineColor(quantityInfo.PhaseNumber);
        }
    }
}
