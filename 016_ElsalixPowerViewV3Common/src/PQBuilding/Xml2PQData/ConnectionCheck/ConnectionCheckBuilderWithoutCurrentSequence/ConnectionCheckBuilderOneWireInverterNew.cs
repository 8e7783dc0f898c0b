using System;
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Xml.SnapshotRecord;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData.ConnectionCheck.ConnectionCheckBuilderWithoutCurrentSequence
{
    /// <summary>
    /// Single-phase inverter without current sequence: the POWER_I_SEQ_COLOR entry is dropped.
    /// </summary>
    class ConnectionCheckBuilderOneWireInverterNew : IConnectionCheckBuilder
    {
        public IEnumerable<ConnectionCheckValue> Build(ProjectUIF_RESULTSCONNECTION_CHECK check)
        {
            yield return new ConnectionCheckValue(ConnectionCheckEnum.MEAS_UV, 1, Int32.Parse(check.Ua));
            yield return new ConnectionCheckValue(ConnectionCheckEnum.MEAS_I, 1, Int32.Parse(check.Ia));
            // Inverter power keeps index 10, the same as in the builder that includes current
            // sequence.
            yield return new ConnectionCheckValue(ConnectionCheckEnum.POWER_P, 10, Int32.Parse(check.Pinv));
            yield return new ConnectionCheckValue(ConnectionCheckEnum.MEAS_ANGLE, 1, Int32.Parse(check.PhA));
            yield return new ConnectionCheckValue(ConnectionCheckEnum.MEAS_FREQUENCY, Int32.Parse(check.freq));
            yield return new ConnectionCheckValue(ConnectionCheckEnum.MEASURE_RESULTS, Int32.Parse(check.results));
        }
    }
}
