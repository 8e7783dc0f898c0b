/*
 * Builds a RecordInfo, where the alias below resolves that name to the class inside the RecordInfo
 * namespace.
 */
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.V3
{
    using RecordInfo = Elsalix.PowerView.Presentation.RecordInfo.RecordInfo;
    public interface IRecordInfoBuilder
    {
        RecordInfo Build();
    }
}
