/*
 * Builds an ISplitGeneralRecord from split settings of any type T.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common.Interfaces;

namespace Elsalix.PowerView.V3.Common.Interfaces
{
    public interface IGeneralRecordSplitterFactory
    {
        ISplitGeneralRecord Get<T>(
            ISplitRecordSettings<T> settings);
    }
}
