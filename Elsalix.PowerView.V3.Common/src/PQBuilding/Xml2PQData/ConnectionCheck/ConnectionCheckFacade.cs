/*
 * Picks the connection-check value factory for a record based on its file version.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData.ConnectionCheck.ConnectionCheckBuilder;
using Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData.ConnectionCheck.ConnectionCheckBuilderWithoutCurrentSequence;
using Elsalix.PowerView.V3.Common.Xml.SnapshotRecord;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData.ConnectionCheck
{
    public class ConnectionCheckFacade : IConnectionCheckFacade
    {


        public IValueFactory<ConnectionCheckValue> GetConnectionCheckParams(PhaseWiring wiring, ProjectUIF_RESULTSCONNECTION_CHECK connectionCheck, FileVersion fileVersion)
        {
            // When the version supports current sequence, the ConnectionCheckParams path is used,
            // whose four-wire builder emits CurrentSequence and CurrentColor entries. Otherwise
            // ConnectionCheckParamsNew receives the same wiring and record.
            if (CurrentSequenceSupported.IsSupported(fileVersion))
                return new ConnectionCheckParams(wiring, connectionCheck);
            else
                return new ConnectionCheckParamsNew(wiring, connectionCheck);
        }

    }
}
