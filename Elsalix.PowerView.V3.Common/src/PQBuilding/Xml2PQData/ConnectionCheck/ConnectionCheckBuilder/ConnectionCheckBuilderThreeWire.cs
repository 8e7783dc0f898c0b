/*
 * Turns a connection-check record into fourteen values in a fixed order: voltages, currents and
 * angles for phases 1 to 3, then frequency, voltage sequence, current sequence, the colour flag
 * and the result code. ConnectionCheckParams picks this builder for ThreeWire and DC, and
 * enumerates it through AddRange inside Map.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Xml.SnapshotRecord;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData.ConnectionCheck.ConnectionCheckBuilder
{
    /// <summary>
    /// Three-wire layout: the same value set as four-wire. ConnectionCheckParams also uses this
    /// builder for DC.
    /// </summary>
    class ConnectionCheckBuilderThreeWire : IConnectionCheckBuilder
    {
        /// <summary>
        /// Every listed field must hold an integer. Int32.Parse throws during enumeration
        /// otherwise.
        /// </summary>
        public IEnumerable<ConnectionCheckValue> Build(ProjectUIF_RESULTSCONNECTION_CHECK check)
        {
                // Each field must be a whole number: "-12" parses, while "230.5" or "" throws
                // FormatException.
                yield return new ConnectionCheckValue(ConnectionCheckEnum.Voltage, 1, Int32.Parse(check.Ua));
                yield return new ConnectionCheckValue(ConnectionCheckEnum.Voltage, 2, Int32.Parse(check.Ub));
                yield return new ConnectionCheckValue(ConnectionCheckEnum.Voltage, 3, Int32.Parse(check.Uc));
                yield return new ConnectionCheckValue(ConnectionCheckEnum.Current, 1, Int32.Parse(check.Ia));
                yield return new ConnectionCheckValue(ConnectionCheckEnum.Current, 2, Int32.Parse(check.Ib));
                yield return new ConnectionCheckValue(ConnectionCheckEnum.Current, 3, Int32.Parse(check.Ic));
                // Here the angles follow all three currents, while the three-phase inverter
                // builder puts inverter power between them.
                yield return new ConnectionCheckValue(ConnectionCheckEnum.Phase, 1, Int32.Parse(check.PhA));
                yield return new ConnectionCheckValue(ConnectionCheckEnum.Phase, 2, Int32.Parse(check.Phb));
                yield return new ConnectionCheckValue(ConnectionCheckEnum.Phase, 3, Int32.Parse(check.PhC));
                yield return new ConnectionCheckValue(ConnectionCheckEnum.Frequency, Int32.Parse(check.freq));
                // Sequence values use the constructor without a phase index, as frequency does.
                yield return new ConnectionCheckValue(ConnectionCheckEnum.VoltageSequence, Int32.Parse(check.Useq));
                yield return new ConnectionCheckValue(ConnectionCheckEnum.CurrentSequence, Int32.Parse(check.Iseq));
                yield return new ConnectionCheckValue(ConnectionCheckEnum.CurrentColor, Int32.Parse(check.IseqColor));
                // The result code is yielded last, so a bad value in any earlier field ends
                // enumeration before it is read.
                yield return new ConnectionCheckValue(ConnectionCheckEnum.Result, Int32.Parse(check.results));
        }
    }
}
