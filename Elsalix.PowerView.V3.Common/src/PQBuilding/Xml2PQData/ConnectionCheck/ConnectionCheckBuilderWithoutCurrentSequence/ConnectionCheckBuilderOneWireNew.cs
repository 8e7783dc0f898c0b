/*
 * Builds five one-wire connection-check entries: voltage, current and phase at index 1, then
 * frequency and results. Unlike the one-wire builder without the New suffix, it emits no
 * CurrentColor entry, so IseqColor is never read.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Xml.SnapshotRecord;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData.ConnectionCheck.ConnectionCheckBuilderWithoutCurrentSequence
{
    class ConnectionCheckBuilderOneWireNew : IConnectionCheckBuilder
    {
        public IEnumerable<ConnectionCheckValue> Build(ProjectUIF_RESULTSCONNECTION_CHECK check)
        {
            // Parsing happens lazily during enumeration, so a non-numeric field throws
            // FormatException at that point.
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Voltage, 1, Int32.Parse(check.Ua));
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Current, 1, Int32.Parse(check.Ia));
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Phase, 1, Int32.Parse(check.PhA));
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Frequency, Int32.Parse(check.freq));

            yield return new ConnectionCheckValue(ConnectionCheckEnum.Result, Int32.Parse(check.results));

        }
    }
}
