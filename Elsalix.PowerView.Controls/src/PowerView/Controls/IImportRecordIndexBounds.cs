using System;

namespace Elsalix.PowerView.Controls
{
    /// <summary>
    /// Time bounds of a record and the mapping of a time to its 1-based interval index.
    /// </summary>
    public interface IImportRecordIndexBounds
    {
        DateTime StartTimeBounds { get; }
        DateTime EndTimeBounds { get; }
        int IntervalDuration { get; }

        int StartIndex(DateTime currentTime);
        int EndIndex(DateTime currentTime);
    }
}
