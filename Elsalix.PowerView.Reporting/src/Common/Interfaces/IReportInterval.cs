/*
 * Declares settable actual start and stop times, plus a read-only flag saying whether the report
 * interval is enabled.
 */
#region

using System;

#endregion

namespace Elsalix.PowerView.Reporting.Common.Interfaces
{
    public interface IReportInterval
    {
        DateTime ActualStartTime { get; set; }
        DateTime ActualStopTime { get; set; }

        bool IsReportIntervalEnabled { get; }
    }
}
