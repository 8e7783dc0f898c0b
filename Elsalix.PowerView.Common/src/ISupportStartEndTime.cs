using System;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// A row or item that covers a time span (event rows, alarm rows); table ranges read it to
    /// select the span in the views.
    /// </summary>
    public interface ISupportStartEndTime
    {
        DateTime StartTime { get; }

        DateTime EndTime { get; }
    }
}
