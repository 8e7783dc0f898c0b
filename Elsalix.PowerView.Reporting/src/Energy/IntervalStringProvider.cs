/*
 * Turns a report interval into its label: None gives an empty string, and Hour, Day and Week give
 * "1 " followed by the localized unit name, e.g. "1 " plus the Day text.
 */
using System;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Reporting.Energy
{
    internal class IntervalStringProvider
    {
        public static string GetIntervalString(EnergyReportMain.Interval interval)
        {
            switch (interval)
            {
                case EnergyReportMain.Interval.None:
                    return "";
                case EnergyReportMain.Interval.Hour:
                    return "1 " + Localization.GetString("Hour");
                case EnergyReportMain.Interval.Day:
                    return "1 " + Localization.GetString("Day");
                case EnergyReportMain.Interval.Week:
                    return "1 " + Localization.GetString("Week");
                // Any other Interval value throws NotSupportedException.
                default:
                    throw new NotSupportedException("Interval type not supported");
            }
        }
    }
}
