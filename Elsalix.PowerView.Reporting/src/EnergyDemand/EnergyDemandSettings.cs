/*
 * Holds the editable settings for an energy-demand report: start and stop times, first week day,
 * energy direction and an aggregation interval. Every setter except Interval's raises a
 * property-changed notification through the base class. The constructor seeds the times from a
 * time period and picks a default interval from its length. As an IReportInterval, it reports its
 * interval as always enabled.
 */
using System;
using System.ComponentModel;
using Itenso.TimePeriod;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Reporting.Common.Interfaces;

namespace Elsalix.PowerView.Reporting.EnergyDemand
{
    /// <summary>
    /// Class has fields for EnergyDemand Reports
    /// </summary>
    public class EnergyDemandSettings : NotifyPropertyChangedBase, IReportInterval
    {
        private DateTime _actualStartTime;
        private Common.LocalizedStartDay _firstWeekDay;
        private DateTime _actualStopTime;
        private Common.EnergyDirection _energyDirection;

        public TimeSpan Interval { get; set; }

        public DateTime ActualStartTime
        {
            get => _actualStartTime;
            set { _actualStartTime = value; OnPropertyChanged(nameof(ActualStartTime)); }
        }

        public Common.LocalizedStartDay FirstWeekDay
        {
            get => _firstWeekDay;
            set { _firstWeekDay = value; OnPropertyChanged(nameof(FirstWeekDay)); }
        }

        public DateTime ActualStopTime
        {
            get => _actualStopTime;
            set { _actualStopTime = value; OnPropertyChanged(nameof(ActualStopTime)); }
        }

        /// <summary>
        /// Hidden from property browsing, since the interval cannot be switched off for this
        /// report.
        /// </summary>
        [Browsable(false)]
        public bool IsReportIntervalEnabled => true;
        public Common.EnergyDirection EnergyDirection
        {
            get => _energyDirection;
            set { _energyDirection = value; OnPropertyChanged(nameof(EnergyDirection)); }
        }

        /// <summary>
        /// Duration.Days counts whole days only. A 20-day range gets a 7-day interval, a 3-day
        /// range gets 1 day, and a 36-hour range (Days = 1) gets 1 hour.
        /// </summary>
        public EnergyDemandSettings(ITimePeriod range)
        {
            ActualStartTime = range.Start;
            ActualStopTime = range.End;
            // The default interval follows the record's length, as the energy report's interval list does.
            Interval = range.Duration.Days >= 14 ? TimeSpan.FromDays(7) : range.Duration.Days >= 2 ? TimeSpan.FromDays(1) : TimeSpan.FromHours(1);
        }
    }
}
