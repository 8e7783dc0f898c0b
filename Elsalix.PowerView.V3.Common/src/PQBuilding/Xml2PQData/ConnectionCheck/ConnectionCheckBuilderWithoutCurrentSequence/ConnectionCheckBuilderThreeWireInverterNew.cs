/*
 * Turns a connection-check record into values for three-wire inverter wiring. Voltage, current and
 * phase each produce indices 1 to 3, and a power value with index 10 is parsed from Pinv between
 * the currents and the phases. Frequency, voltage sequence and result follow, thirteen values in
 * all. Parsing is lazy, so Int32.Parse fails on a malformed field only when that value is
 * enumerated.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.PQBuilding;
using Elsalix.PowerView.V3.Common.Xml.SnapshotRecord;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData.ConnectionCheck.ConnectionCheckBuilderWithoutCurrentSequence
{
   
	internal class ConnectionCheckBuilderThreeWireInverterNew : IConnectionCheckBuilder
    {
        public IEnumerable<ConnectionCheckValue> Build(ProjectUIF_RESULTSCONNECTION_CHECK check)
        {
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Voltage, 1, Int32.Parse(check.Ua));
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Voltage, 2, Int32.Parse(check.Ub));
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Voltage, 3, Int32.Parse(check.Uc));

            yield return new ConnectionCheckValue(ConnectionCheckEnum.Current, 1, Int32.Parse(check.Ia));
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Current, 2, Int32.Parse(check.Ib));
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Current, 3, Int32.Parse(check.Ic));

            // Power appears only in this inverter variant, always under index 10.
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Power, 10, Int32.Parse(check.Pinv));

            yield return new ConnectionCheckValue(ConnectionCheckEnum.Phase, 1, Int32.Parse(check.PhA));
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Phase, 2, Int32.Parse(check.Phb));
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Phase, 3, Int32.Parse(check.PhC));

            // Int32.Parse throws on a null or non-numeric field.
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Frequency, Int32.Parse(check.freq));
            yield return new ConnectionCheckValue(ConnectionCheckEnum.VoltageSequence, Int32.Parse(check.Useq));
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Result, Int32.Parse(check.results));
        }
    }
}
