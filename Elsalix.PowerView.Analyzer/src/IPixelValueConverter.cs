/*
 * Converts between integer pixel positions and double quantity values in both directions.
 */
using DravoTec.WinForms;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Analyzer
{
    public interface IPixelValueConverter
    {
        double PixelToQuantity(int pixel);

        int QuantityToPixel(double value);
    }
}
