/*
 * Turns a connection-check record into twelve values for three-wire and Aron wiring. Voltage,
 * current and phase each produce indices 1 to 3, followed by unindexed frequency, voltage sequence
 * and result. Int32.Parse runs lazily, so a malformed field fails only when its value is
 * enumerated.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.PQBuilding;
using Elsalix.PowerView.V3.Common.Xml.SnapshotRecord;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData.ConnectionCheck.ConnectionCheckBuilderWithoutCurrentSequence
{
    
	internal class ConnectionCheckBuilderThreeWireNew : IConnectionCheckBuilder
    {
        public IEnumerable<ConnectionCheckValue> Build(ProjectUIF_RESULTSCONNECTION_CHECK check)
        {
            // Int32.Parse throws on a null field or on text that is not an integer.
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Voltage, 1, Int32.Parse(check.Ua));
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Voltage, 2, Int32.Parse(check.Ub));
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Voltage, 3, Int32.Parse(check.Uc));

            yield return new ConnectionCheckValue(ConnectionCheckEnum.Current, 1, Int32.Parse(check.Ia));
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Current, 2, Int32.Parse(check.Ib));
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Current, 3, Int32.Parse(check.Ic));

            yield return new ConnectionCheckValue(ConnectionCheckEnum.Phase, 1, Int32.Parse(check.PhA));
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Phase, 2, Int32.Parse(check.Phb));
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Phase, 3, Int32.Parse(check.PhC));

            yield return new ConnectionCheckValue(ConnectionCheckEnum.Frequency, Int32.Parse(check.freq));
            yield return new ConnectionCheckValue(ConnectionCheckEnum.VoltageSequence, Int32.Parse(check.Useq));
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Result, Int32.Parse(check.results));
        }
    }

}
