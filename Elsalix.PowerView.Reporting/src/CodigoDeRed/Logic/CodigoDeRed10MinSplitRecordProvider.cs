using System;
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common.Logic;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.V3.Common.Interfaces;
using Elsalix.PowerView.V3.Common.Mean;

namespace Elsalix.PowerView.Reporting.CodigoDeRed.Logic
{
    /// <summary>
    /// Builds the record that the 10-minute part of the report reads, holding the H1Completo,
    /// H1Directo and unbalance channels of the main record.
    /// </summary>
    public class CodigoDeRed10MinSplitRecordProvider : ISplitRecordProvider
    {
        private readonly IReportRecordProvider _reportRecordProvider;
        private readonly CodigoDeRedReportSettings _reportSettings;

        public CodigoDeRed10MinSplitRecordProvider(IReportRecordProvider reportRecordProvider, CodigoDeRedReportSettings reportSettings)
        {
            _reportRecordProvider = reportRecordProvider;
            _reportSettings = reportSettings;
        }

        public PQDataSingleRecord GetSplitRecord()
        {
            var main = _reportRecordProvider.GetMainRecord();
            // The record is cut into 10-minute intervals, limited to the range from the report
            // settings, with weeks starting on Monday. The order of the two false flags matches
            // the splitter's constructor parameters.
            var result = new GeneralRecordSplitter(
                new PQEventSplitter(
                    new PhaseToLineEventConverter()),
                new CodigoDeRed10MinApplicableChannels(),
                new GroupedBatchIndexProviderFactory(
                    new GroupingFunctionProvider()),
                StartDay.FirstWeekDay,
                false,
                false).GetRecord(
                main,
                TimeSpan.FromMinutes(10),
                _reportSettings.GetTimeRange());

            return result;
        }

        /// <summary>
        /// Selects the channels whose quantity type is H1Completo or H1Directo, and the voltage and
        /// current unbalance that the 10-minute pages read. All other channels are left out.
        /// </summary>
        public class CodigoDeRed10MinApplicableChannels : IApplicableChannels
        {
            public IEnumerable<PQChannel> GetApplicableChannels(PQDataSingleRecord rec)
            {
                return rec.PQRecord.GetChannels(x => x.QuantityType == QuantityType.H1Completo || x.QuantityType == QuantityType.H1Directo
                    || x.QuantityType == QuantityType.NegativeSequenceVoltageRatio || x.QuantityType == QuantityType.NegativeSequenceCurrentRatio);
            }
        }
    }
}
