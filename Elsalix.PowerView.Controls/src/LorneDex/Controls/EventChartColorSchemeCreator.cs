/*
 * Builds the table of color schemes that SimpleEventRenderer indexes by signal level plus two.
 * Both branches return four entries. Only index 2 holds the green scheme, and indices 0, 1 and 3
 * share one salmon-red scheme, so signal level 0 draws green and levels -2, -1 and 1 draw red. The
 * highlight branch builds the same colors with reduced alpha.
 */
using System.Drawing;

namespace Elsalix.LorneDex.Controls
{
    internal class EventChartColorSchemeCreator : IEventChartColorScheme
    {
        public EventChartColorScheme[] CreateScheme(bool highlight)
        {
            if (highlight)
            {
                // An alpha of 64 out of 255 keeps roughly a quarter of the opacity, so highlighted
                // rectangles let whatever is drawn beneath them show through.
                int color = 64;
                var transparentPowerFailure = new SolidBrush(Color.FromArgb(color, ColorTranslator.FromHtml("#ffa092")));
                var transparentPowerFailureBorder = new Pen(Color.FromArgb(color, ColorTranslator.FromHtml("#eb8074")), 1);
                var transparentFailure = new EventChartColorScheme(transparentPowerFailure, transparentPowerFailureBorder, new Pen(Color.FromArgb(color, Color.LightSalmon)));
                var transparentCorrect = new EventChartColorScheme(new SolidBrush(Color.FromArgb(color, Color.Green)), new Pen(Color.FromArgb(color, Color.DarkGreen)), new Pen(Color.FromArgb(color, Color.FromArgb(32, 164, 32))));
                return new EventChartColorScheme[4] { transparentFailure, transparentFailure, transparentCorrect, transparentFailure };
            }
            else
            {
                var powerFailure = new SolidBrush(ColorTranslator.FromHtml("#ffa092"));
                var powerFailureBorder = new Pen(ColorTranslator.FromHtml("#eb8074"), 1);
                // Pens.LightSalmon is a shared system pen, while the other pens here are created
                // new on each call.
                var failure = new EventChartColorScheme(powerFailure, powerFailureBorder, Pens.LightSalmon);
                var correct = new EventChartColorScheme(Brushes.Green, Pens.DarkGreen, new Pen(Color.FromArgb(32, 164, 32)));
                return new EventChartColorScheme[4] { failure, failure, correct, failure };
            }
        }
    }
}
