/*
 * Builds six one-wire inverter connection-check entries: voltage, current and phase at index 1, a
 * power value from Pinv, frequency and results, each parsed lazily with Int32.Parse.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Xml.SnapshotRecord;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData.ConnectionCheck.ConnectionCheckBuilderWithoutCurrentSequence
{
    class ConnectionCheckBuilderOneWireInverterNew : IConnectionCheckBuilder
    {
        public IEnumerable<ConnectionCheckValue> Build(ProjectUIF_RESULTSCONNECTION_CHECK check)
        {
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Voltage, 1, Int32.Parse(check.Ua));
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Current, 1, Int32.Parse(check.Ia));
            // Power comes between current and phase and carries index 10, unlike the index 1 used
            // by the surrounding entries.
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Power, 10, Int32.Parse(check.Pinv));
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Phase, 1, Int32.Parse(check.PhA));
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Frequency, Int32.Parse(check.freq));
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Result, Int32.Parse(check.results));
        }
    }
}
