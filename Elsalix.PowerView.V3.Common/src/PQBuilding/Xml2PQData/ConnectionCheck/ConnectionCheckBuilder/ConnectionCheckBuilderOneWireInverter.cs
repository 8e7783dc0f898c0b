/*
 * Turns a connection-check record into seven values for a single-phase inverter: voltage, current
 * and angle for phase 1, inverter power, frequency, the colour flag and the result code. Build is
 * an iterator, so each Int32.Parse runs only when the caller moves to that value.
 * ConnectionCheckParams picks this builder for Inverter1W.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Xml.SnapshotRecord;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData.ConnectionCheck.ConnectionCheckBuilder
{
    /// <summary>
    /// Single-phase inverter layout: like one-wire, with inverter power added.
    /// </summary>
    class ConnectionCheckBuilderOneWireInverter : IConnectionCheckBuilder
    {
        /// <summary>
        /// Only Ua, Ia, Pinv, PhA, freq, IseqColor and results are read, and a null one throws
        /// ArgumentNullException once its value is reached.
        /// </summary>
        public IEnumerable<ConnectionCheckValue> Build(ProjectUIF_RESULTSCONNECTION_CHECK check)
        {
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Voltage, 1, Int32.Parse(check.Ua));
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Current, 1, Int32.Parse(check.Ia));
            // Inverter power is stored under index 10, not under a phase number.
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Power, 10, Int32.Parse(check.Pinv));
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Phase, 1, Int32.Parse(check.PhA));
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Frequency, Int32.Parse(check.freq));
            yield return new ConnectionCheckValue(ConnectionCheckEnum.CurrentColor, Int32.Parse(check.IseqColor));
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Result, Int32.Parse(check.results));
        }
    }
}
