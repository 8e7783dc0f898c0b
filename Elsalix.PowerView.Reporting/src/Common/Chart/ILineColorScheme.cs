/*
 * Declares choosing a line color from a quantity's info.
 */
using System.Drawing;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Reporting.Common.Chart
{
    internal interface ILineColorScheme
    {
        Color GetLineColor(QuantityInfo quantityInfo);
    }
}
