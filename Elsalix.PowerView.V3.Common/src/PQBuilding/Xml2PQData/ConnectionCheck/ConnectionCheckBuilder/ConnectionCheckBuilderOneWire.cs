/*
 * Builds six one-wire connection-check entries from a record: voltage, current and phase at index
 * 1, then frequency, IseqColor and results, each parsed with Int32.Parse as the sequence is
 * enumerated.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Xml.SnapshotRecord;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData.ConnectionCheck.ConnectionCheckBuilder
{
    class ConnectionCheckBuilderOneWire : IConnectionCheckBuilder
    {
        public IEnumerable<ConnectionCheckValue> Build(ProjectUIF_RESULTSCONNECTION_CHECK check)
        {
                // Ub, Uc and the other second- and third-phase fields are never read here, so
                // their content does not matter for this wiring.
                yield return new ConnectionCheckValue(ConnectionCheckEnum.Voltage, 1, Int32.Parse(check.Ua));
                yield return new ConnectionCheckValue(ConnectionCheckEnum.Current, 1, Int32.Parse(check.Ia));
                yield return new ConnectionCheckValue(ConnectionCheckEnum.Phase, 1, Int32.Parse(check.PhA));
                yield return new ConnectionCheckValue(ConnectionCheckEnum.Frequency, Int32.Parse(check.freq));
                yield return new ConnectionCheckValue(ConnectionCheckEnum.CurrentColor, Int32.Parse(check.IseqColor));
                yield return new ConnectionCheckValue(ConnectionCheckEnum.Result, Int32.Parse(check.results));
        }
    }
}
