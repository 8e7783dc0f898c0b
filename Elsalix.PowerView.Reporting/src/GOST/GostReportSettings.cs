using System;
using System.Collections.Generic;
using System.ComponentModel;
using Elsalix.PowerView.Presentation.Contacts;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.Reporting.Resources;

namespace Elsalix.PowerView.Reporting.GOST
{
    /// <summary>
    /// Settings of the GOST R 54149 report, shown in a property grid: the protocol form (B1, B2 and
    /// their daily forms B3.1, B3.2), the number of the first report, how the record is cut into
    /// reports and the contacts.
    /// </summary>
    public class GostReportSettings : NotifyReportSettingsBase, IContacts, IReportId, IReportPeriodics, ISupportStartWeekDay, IReportInterval
    {
        /// <summary>
        /// B1 and B3.1 evaluate the voltage deviation over the whole day, B2 and B3.2 per tariff
        /// zone; B1 and B2 cover a week, B3.1 and B3.2 a day.
        /// </summary>
        [TypeConverter(typeof(EnumTypeConverter))]
        public enum ReportTypeEnum
        {
            [EnumDescription("B1")] B1,
            [EnumDescription("B2")] B2,
            [EnumDescription("B31")] B31,
            [EnumDescription("B32")] B32
        }

        public GostReportSettings()
        {
            ReportType = ReportTypeEnum.B1;
            ReportNo = "1";
            StartDay = LocalizedStartDay.NextDay;
        }

        [Browsable(false)]
        public Contact Company { get; set; }

        [Browsable(false)]
        public Contact Client { get; set; }

        [CustomCategory("General"), CustomDisplayName("ReportType"), Browsable(true), ReadOnly(false)]
        public ReportTypeEnum ReportType
        {
            get { return _reportType; }
            set { _reportType = value; OnPropertyChanged("ReportType"); }
        } private ReportTypeEnum _reportType;

        [CustomCategory("General"), CustomDisplayName("ReportNumber"), Browsable(true), ReadOnly(false)]
        public string ReportNo
        {
            get { return _reportNo; }
            set { _reportNo = value; OnPropertyChanged("ReportNo"); }
        } private string _reportNo;

        [TypeConverter(typeof(EnumTypeConverter))]
        [RefreshProperties(RefreshProperties.All)]
        [CustomCategory("General"), CustomDisplayName("StartDay"), Browsable(true), ReadOnly(false)]
        public LocalizedStartDay StartDay
        {
            get { return _startDay; }
            set
            {
                _startDay = value;
                // Start and stop are edited only for a custom range, the periodics only otherwise.
                var isReadOnly = _startDay != LocalizedStartDay.CustomRange;
                SetReadOnlyProperty("ActualStartTime", isReadOnly);
                SetReadOnlyProperty("ActualStopTime", isReadOnly);
                SetReadOnlyProperty("ReportPeriodics", !isReadOnly);
                OnPropertyChanged("StartDay");
            }
        } private LocalizedStartDay _startDay;

        public V3.Common.Mean.StartDay GetStartDay()
        {
            return _startDay.GetStartDay();
        }

        [CustomCategory("ReportInterval"), CustomDisplayName("Start"), RefreshProperties(RefreshProperties.All), Browsable(true), ReadOnly(false)]
        public DateTime ActualStartTime
        {
            get { return _actualStartTime; }
            set { _actualStartTime = value; OnPropertyChanged("ActualStartTime"); }
        } private DateTime _actualStartTime;

        [CustomCategory("ReportInterval"), CustomDisplayName("Stop"), RefreshProperties(RefreshProperties.All), Browsable(true), ReadOnly(false)]
        public DateTime ActualStopTime
        {
            get { return _actualStopTime; }
            set { _actualStopTime = value; OnPropertyChanged("ActualStopTime"); }
        } private DateTime _actualStopTime;

        [Browsable(false)]
        public bool IsReportIntervalEnabled => _startDay == LocalizedStartDay.CustomRange;

        [CustomCategory("General"), CustomDisplayName("ReportPeriodics"), Browsable(true), ReadOnly(false)]
        public ReportPeriodics ReportPeriodics
        {
            get { return _reportPeriodics; }
            set { _reportPeriodics = value; OnPropertyChanged("ReportPeriodics"); }
        } private ReportPeriodics _reportPeriodics;

        /// <summary>
        /// The length of each report the record is cut into: a week for B1 and B2, a day for B3.1
        /// and B3.2.
        /// </summary>
        public IEnumerable<TimeSpan> GetTimeSpansOfInterest()
        {
            yield return _reportType == ReportTypeEnum.B31 || _reportType == ReportTypeEnum.B32
                ? TimeSpan.FromDays(1)
                : TimeSpan.FromDays(7);
        }
    }
}
