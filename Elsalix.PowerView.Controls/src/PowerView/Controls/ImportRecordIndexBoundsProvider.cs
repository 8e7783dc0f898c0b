using System;

namespace Elsalix.PowerView.Controls;
/// <summary>
/// Used for providing TimeRecord calculated data for import graph
/// </summary>
public class ImportRecordIndexBoundsProvider(DateTime startTime, DateTime endTime, int intervalDuration) : IImportRecordIndexBounds
{
    private readonly DateTime _startTime = startTime;
    private readonly DateTime _endTime = endTime;
    private readonly int _intervalDuration = intervalDuration;

    public DateTime StartTimeBounds
    {
        get { return _startTime; }
    }

    public DateTime EndTimeBounds
    {
        get { return _endTime; }
    }

    public int IntervalDuration
    {
        get { return _intervalDuration; }
    }

    /// <summary>
    /// Returns start index for selected time which is displayed with first record.
    /// </summary>
    /// <param name="currentTime">Start time</param>
    public int StartIndex(DateTime currentTime)
    {
        // Record indices are 1-based, so any time before the start maps to the first record.
        if (currentTime < _startTime)
            return 1;

        // The cast truncates, so a partial interval counts as the record it falls in. Example: 150
        // s after start with 60 s intervals gives 2 + 1 = 3.
        int startIndex = (int)((currentTime - _startTime).TotalSeconds / _intervalDuration) + 1;
        return startIndex;
    }

    public int EndIndex(DateTime currentTime)
    {
        DateTime checkedTime = currentTime;
        if (currentTime > _endTime)
            checkedTime = _endTime;

        // Rounding up means 150 s gives record 3, while exactly 120 s gives 2.
        return (int)Math.Ceiling((checkedTime - _startTime).TotalSeconds / _intervalDuration);
    }
}
