/*
 * Exposes an ISupportStartWeekDay instance through ISplitRecordSettings, returning the
 * constructor's instance on every GetSettings call.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common.Interfaces;

namespace Elsalix.PowerView.Reporting.Common
{
    public class SplitRecordSettingsAdapter : ISplitRecordSettings<ISupportStartWeekDay>
    {
        private readonly ISupportStartWeekDay _startWeekDay;

        public SplitRecordSettingsAdapter(ISupportStartWeekDay startWeekDay)
        {
            _startWeekDay = startWeekDay;
        }

        public ISupportStartWeekDay GetSettings()
        {
            return _startWeekDay;
        }
    }
}
