using System;
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.Reporting.EN50160;
using Elsalix.PowerView.Reporting.GOST;
using Elsalix.PowerView.V3.Common.Interfaces;
using Elsalix.PowerView.V3.Common.Mean;
using StartDay = Elsalix.PowerView.V3.Common.Mean.StartDay;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// The record source of a standard report. The EN 50160 and GOST reports evaluate the record
    /// week by week, so their provider splits it with the standard's channels, starting on the
    /// week day of the report settings; the other reports read the record whole.
    /// </summary>
    internal class ReportRecordProviderFactory
    {
        public IReportRecordProvider Get(PQDataSingleRecord record, PQStandard standard)
        {
            switch (standard)
            {
                case PQStandard.EN50160:
                    return new SplitReportRecordProvider(record, new En50160ApplicableChannels());
                case PQStandard.GOST_P_54149_2010:
                    return new SplitReportRecordProvider(record, new GostApplicableChannels());
                default:
                    return new SimpleReportRecordProvider(record);
            }
        }

        private class SplitReportRecordProvider : IReportRecordProvider
        {
            private readonly PQDataSingleRecord _record;
            private readonly IApplicableChannels _channels;

            public SplitReportRecordProvider(PQDataSingleRecord record, IApplicableChannels channels)
            {
                _record = record;
                _channels = channels;
            }

            public PQDataSingleRecord GetMainRecord()
            {
                return _record;
            }

            /// <summary>
            /// These reports use one record only.
            /// </summary>
            public PQDataSingleRecord GetDependentRecord()
            {
                return null;
            }

            public IEnumerable<PQDataSingleRecord> GetRecordsSplit<T>(TimeSpan timeSpan, ISplitRecordSettings<T> splitRecordSettings)
            {
                var week = splitRecordSettings.GetSettings() as ISupportStartWeekDay;
                var startDay = week != null ? week.GetStartDay() : default(StartDay);
                var splitter = new GeneralRecordSplitter(
                    new PQEventSplitter(new DummyEventConverter()),
                    _channels,
                    new GroupedBatchIndexProviderFactory(new GroupingFunctionProvider()),
                    startDay,
                    true,
                    true);
                return splitter.GetRecordsSplit(_record, timeSpan);
            }
        }
    }
}
