/*
 * Turns a connection-check record into nine values for a two-wire layout: voltage, current and
 * angle for phases 1 and 2, then frequency, the colour flag and the result code, with no sequence
 * values. ConnectionCheckParams picks this builder for TwoWire and enumerates it fully through
 * AddRange, so a field that fails Int32.Parse throws from Map.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Xml.SnapshotRecord;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData.ConnectionCheck.ConnectionCheckBuilder
{
    class ConnectionCheckBuilderTwoWire : IConnectionCheckBuilder
    {
        /// <summary>
        /// Uc, Ic and PhC are never read here.
        /// </summary>
        public IEnumerable<ConnectionCheckValue> Build(ProjectUIF_RESULTSCONNECTION_CHECK check)
        {
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Voltage, 1, Int32.Parse(check.Ua));
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Voltage, 2, Int32.Parse(check.Ub));
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Current, 1, Int32.Parse(check.Ia));
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Current, 2, Int32.Parse(check.Ib));
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Phase, 1, Int32.Parse(check.PhA));
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Phase, 2, Int32.Parse(check.Phb));
            // Frequency takes no phase index, while the entries above use 1 and 2 to tell the two
            // phases apart.
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Frequency, Int32.Parse(check.freq));
            yield return new ConnectionCheckValue(ConnectionCheckEnum.CurrentColor, Int32.Parse(check.IseqColor));
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Result, Int32.Parse(check.results));
        }
    }
}
