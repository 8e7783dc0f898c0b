/*
 * Builds the record that the 5-minute part of the report reads. It takes the main record from the
 * record provider and splits it into 5-minute intervals over the time range in the report
 * settings, keeping only the channels chosen by the nested channel filter.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common.Logic;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.V3.Common.Interfaces;
using Elsalix.PowerView.V3.Common.Mean;

namespace Elsalix.PowerView.Reporting.CodigoDeRed.Logic
{
    public class CodigoDeRed5MinSplitRecordProvider : ISplitRecordProvider
    {
        private readonly IReportRecordProvider _reportRecordProvider;
        private readonly CodigoDeRedReportSettings _reportSettings;

        public CodigoDeRed5MinSplitRecordProvider(IReportRecordProvider reportRecordProvider, CodigoDeRedReportSettings reportSettings)
        {
            _reportRecordProvider = reportRecordProvider;
            _reportSettings = reportSettings;
        }

        /// <summary>
        /// A new splitter is built on every call, so each call fetches the main record again and
        /// returns a newly split record.
        /// </summary>
        public PQDataSingleRecord GetSplitRecord()
        {
            var main = _reportRecordProvider.GetMainRecord();
            var result = new GeneralRecordSplitter(
                new PQEventSplitter(
                    new PhaseToLineEventConverter()),
                new CodigoDeRed5MinApplicableChannels(),
                new GroupedBatchIndexProviderFactory(
                    new GroupingFunctionProvider()),
                StartDay.FirstWeekDay,
                false,
                false).GetRecord(
                main,
                TimeSpan.FromMinutes(5),
                _reportSettings.GetTimeRange());

            return result;
        }

        public class CodigoDeRed5MinApplicableChannels : IApplicableChannels
        {
            public IEnumerable<PQChannel> GetApplicableChannels(PQDataSingleRecord rec)
            {
                // Keeps every channel that is not harmonic. A TimeFrequencyDeviation channel is
                // kept even when it is flagged as harmonic.
                return rec.PQRecord.GetChannels(x => !x.IsHarmonic || x.QuantityType == QuantityType.TimeFrequencyDeviation);
            }
        }
    }
}
