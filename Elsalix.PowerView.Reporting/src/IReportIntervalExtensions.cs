/*
 * Converts a report interval's actual start and stop times into an Itenso TimeRange.
 */
using Itenso.TimePeriod;
using Elsalix.PowerView.Reporting.Common.Interfaces;

namespace Elsalix.PowerView.Reporting
{
  /// <summary>
  /// Extension methods for IReportInterval
  /// </summary>
  public static class IReportIntervalExtensions
  {
    public static TimeRange GetTimeRange(this IReportInterval reportInterval)
    {
      // The false argument creates the range as not read-only.
      return new TimeRange(reportInterval.ActualStartTime, reportInterval.ActualStopTime, false);
    }
  }
}
