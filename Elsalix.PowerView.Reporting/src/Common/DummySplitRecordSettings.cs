/*
 * Implements ISplitRecordSettings over object, and its GetSettings returns null on every call.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common.Interfaces;

namespace Elsalix.PowerView.Reporting.Common
{
    public class DummySplitRecordSettings : ISplitRecordSettings<object>
    {
        public object GetSettings()
        {
            return null;
        }
    }
}
