/*
 * Takes phase wiring, a connection-check results element and a file version, and returns a value
 * factory for ConnectionCheckValue objects.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData;
using Elsalix.PowerView.V3.Common.Xml.SnapshotRecord;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData.ConnectionCheck
{
    public interface IConnectionCheckFacade
    {
        IValueFactory<ConnectionCheckValue> GetConnectionCheckParams(PhaseWiring wiring, ProjectUIF_RESULTSCONNECTION_CHECK connectionCheck, FileVersion fileVersion);
    }
}
