using System;

namespace Elsalix.PowerView.Controls
{
    /// <summary>
    /// Text shown for the time range selected in a range control.
    /// </summary>
    public interface IGetRangeControlText
    {
        string GetText();
        string GetText(DateTime start, DateTime stop);
    }
}
