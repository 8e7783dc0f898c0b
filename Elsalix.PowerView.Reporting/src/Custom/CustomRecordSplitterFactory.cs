using Itenso.TimePeriod;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.V3.Common.Interfaces;
using Elsalix.PowerView.V3.Common.Mean;
using StartDay = Elsalix.PowerView.V3.Common.Mean.StartDay;

namespace Elsalix.PowerView.Reporting.Custom
{
    public class CustomRecordSplitterFactory : IGeneralRecordSplitterFactory
    {
        private readonly IApplicableChannels _applicableChannels;

        public CustomRecordSplitterFactory(IApplicableChannels applicableChannels)
        {
            _applicableChannels = applicableChannels;
        }

        /// <summary>
        /// splitRecordSettings is not used; every call builds the same splitter with fixed options:
        /// no weekday start (V3.Common's StartDay holds no weekdays; the splitter only tells FirstWeekDay from
        /// the rest, so the Wednesday named here is Immediately) and both flags false.
        /// </summary>
        public ISplitGeneralRecord Get<T>(ISplitRecordSettings<T> splitRecordSettings)
        {
            return new GeneralRecordSplitter(
                new PQEventSplitter(new DummyEventConverter()),
                _applicableChannels,
                new GroupedBatchIndexProviderFactory(new GroupingFunctionProvider()),
                StartDay.Immediately,
                false,
                false);
        }
    }
}
