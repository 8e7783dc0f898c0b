using System.Drawing;
using Elsalix.PowerView.Controls;

namespace Elsalix.LorneDex.Controls
{
    /// <summary>
    /// Draws one event bar of an event chart at the given place.
    /// </summary>
    public interface ISingleEventRenderer
    {
        void Render(Graphics graphics, Rectangle bounds, IEventInfo eventInfo, int x, int y, int width, int height);
    }
}
