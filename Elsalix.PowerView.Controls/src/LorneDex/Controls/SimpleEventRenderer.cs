/*
 * Draws one event as a filled rectangle with a bevelled edge: light pen on the top and left, dark
 * pen on the bottom and right. Colors come from the scheme table that EventChartColorSchemeCreator
 * builds.
 */
using System.Drawing;
using Elsalix.PowerView.Controls;

namespace Elsalix.LorneDex.Controls
{
    internal class SimpleEventRenderer : ISingleEventRenderer
    {
        private readonly EventChartColorScheme[] _schemeByEventType;

        public SimpleEventRenderer() : this(false)
        {
        }

        public SimpleEventRenderer(bool highlight)
        {
            var creator = new EventChartColorSchemeCreator();
            _schemeByEventType = creator.CreateScheme(highlight);
        }

        public void Render(Graphics graphics, Rectangle bounds, IEventInfo eventInfo, int x, int y, int width, int height)
        {
            EventChartColorScheme colorScheme = GetColorScheme(eventInfo);
            // Height is reduced by one so the bottom line at y + height stays inside the given
            // height. Width is not reduced, so the right line falls at x + width.
            height--;
            graphics.FillRectangle(colorScheme.Fill, new Rectangle(x, y, width, height));
            graphics.DrawLine(colorScheme.LightBorder, x, y, x, y + height);
            graphics.DrawLine(colorScheme.DarkBorder, x, y + height, x + width, y + height);
            graphics.DrawLine(colorScheme.DarkBorder, x + width, y, x + width, y + height);
            graphics.DrawLine(colorScheme.LightBorder, x, y, x + width, y);
        }

        private EventChartColorScheme GetColorScheme(IEventInfo eventInfo)
        {
            // Shifts the signal level by two to index the four-entry table, so only levels -2 to 1
            // work. Level 0 selects index 2, the green scheme, and any other level throws
            // IndexOutOfRangeException.
            return _schemeByEventType[eventInfo.SignalLevel + 2];
        }
    }
}
