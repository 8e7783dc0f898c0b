/*
 * Maps a zero-based series index to a chart color: indexes inside the fixed palette get that
 * palette entry, and later ones get a color from RandomHelper.RandomColor.
 */
using System.Drawing;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Reporting.Energy
{
    public static class ChartColorScheme
    {
        private static readonly Color[] Colors = new[]
        {
            ColorTranslator.FromHtml("#000000"),//black
            ColorTranslator.FromHtml("#326f94"),//blue
            ColorTranslator.FromHtml("#ce5217"),//orange
            ColorTranslator.FromHtml("#0d9c40"),//green
            ColorTranslator.FromHtml("#cec617"),//yellow-orange
            ColorTranslator.FromHtml("#ce8517")//orange
        };

        public static Color GetColor(int index)
        {
            // A negative index passes this check and makes the array access throw.
            if (index >= Colors.Length)
                return RandomHelper.RandomColor();

            return Colors[index];
        }
    }
}
