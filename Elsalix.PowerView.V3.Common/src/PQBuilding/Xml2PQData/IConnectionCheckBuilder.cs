/*
 * Internal contract that turns one connection-check results element into a sequence of
 * ConnectionCheckValue objects.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Xml.SnapshotRecord;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData
{
    interface IConnectionCheckBuilder
    {
        IEnumerable<ConnectionCheckValue> Build(ProjectUIF_RESULTSCONNECTION_CHECK check);
    }
}
