/*
 * Turns a connection-check record into eight values for two-wire wiring. Voltage, current and
 * phase each produce indices 1 and 2, followed by frequency and result. Unlike the three- and
 * four-wire variants, no voltage sequence value is produced and the C fields are not read.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.PQBuilding;
using Elsalix.PowerView.V3.Common.Xml.SnapshotRecord;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData.ConnectionCheck.ConnectionCheckBuilderWithoutCurrentSequence
{

    internal class ConnectionCheckBuilderTwoWireNew : IConnectionCheckBuilder
    {
        public IEnumerable<ConnectionCheckValue> Build(ProjectUIF_RESULTSCONNECTION_CHECK check)
        {
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Voltage, 1, Int32.Parse(check.Ua));
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Voltage, 2, Int32.Parse(check.Ub));

            yield return new ConnectionCheckValue(ConnectionCheckEnum.Current, 1, Int32.Parse(check.Ia));
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Current, 2, Int32.Parse(check.Ib));

            yield return new ConnectionCheckValue(ConnectionCheckEnum.Phase, 1, Int32.Parse(check.PhA));
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Phase, 2, Int32.Parse(check.Phb));

            // Int32.Parse runs lazily here, so a malformed field fails only when this value is
            // reached.
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Frequency, Int32.Parse(check.freq));
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Result, Int32.Parse(check.results));
        }
    }

}
