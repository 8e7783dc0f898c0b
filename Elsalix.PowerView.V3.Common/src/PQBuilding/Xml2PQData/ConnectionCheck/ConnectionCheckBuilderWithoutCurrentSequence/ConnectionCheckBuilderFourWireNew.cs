/*
 * Builds four-wire connection-check entries for records without current-sequence data. It yields
 * the same voltage, current and phase triples and frequency as the four-wire builder, but no Iseq
 * or IseqColor entry, so those two fields are never read.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Xml.SnapshotRecord;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData.ConnectionCheck.ConnectionCheckBuilderWithoutCurrentSequence
{
    class ConnectionCheckBuilderFourWireNew : IConnectionCheckBuilder
    {
        /// <summary>
        /// Yields twelve entries lazily in a fixed order. Each field is parsed only as the caller
        /// reaches it, so a bad value throws during enumeration.
        /// </summary>
        public IEnumerable<ConnectionCheckValue> Build(ProjectUIF_RESULTSCONNECTION_CHECK check)
        {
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

            // Only the voltage sequence is kept here, and results follows directly.
            yield return new ConnectionCheckValue(ConnectionCheckEnum.VoltageSequence, Int32.Parse(check.Useq));

            // Results is the last entry, as in every builder shown here.
            yield return new ConnectionCheckValue(ConnectionCheckEnum.Result, Int32.Parse(check.results));
        }
    }
}
