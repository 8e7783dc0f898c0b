/*
 * Turns a connection-check record into five values for one-wire wiring: voltage, current and phase
 * for index 1, then frequency and result. Only the phase-A fields are read. Int32.Parse runs
 * lazily, when each value is enumerated.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.PQBuilding;
using Elsalix.PowerView.V3.Common.Xml.SnapshotRecord;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData.ConnectionCheck.ConnectionCheckBuilderWithoutCurrentSequence
{
    
    internal class ConnectionCheckBuilderOneWireNew : IConnectionCheckBuilder
    {
        public IEnumerable<ConnectionCheckValue> Build(ProjectUIF_RESULTSCONNECTION_CHECK check)
        {
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Voltage, 1, Int32.Parse(check.Ua));
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Current, 1, Int32.Parse(check.Ia));
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Phase, 1, Int32.Parse(check.PhA));
            // The same record type carries phase B and C fields, but they are not read here.
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Frequency, Int32.Parse(check.freq));
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Result, Int32.Parse(check.results));
        }
    }

}
