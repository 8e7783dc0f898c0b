/*
 * Collects connection-check values for a wiring type. Map picks the builder that matches the
 * wiring and stores everything it produces. GetFilteredValues then returns that stored list.
 * Before Map is called, or when the record is null, the list is empty.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.PQBuilding;
using Elsalix.PowerView.V3.Common.Xml.SnapshotRecord;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData.ConnectionCheck.ConnectionCheckBuilderWithoutCurrentSequence
{
    
    internal class ConnectionCheckParamsNew : IValueFactory<ConnectionCheckValue>
    {
        #region private constructor variable
        private readonly PhaseWiring _wiring;
        private readonly ProjectUIF_RESULTSCONNECTION_CHECK _data;
        #endregion

        #region private variable
        /// <summary>
        /// Filled only by Map. A second Map call appends the same values again.
        /// </summary>
        private readonly List<ConnectionCheckValue> _results = new List<ConnectionCheckValue>();
        #endregion

        public ConnectionCheckParamsNew(PhaseWiring wiring, ProjectUIF_RESULTSCONNECTION_CHECK data)
        {
            _wiring = wiring;
            _data = data;
        }

        public void Map()
        {
            // Missing record data leaves the results empty instead of failing.
            if(_data == null)
                return;

            IConnectionCheckBuilder builder;
            switch (_wiring)
            {
                case PhaseWiring.OneWire:
                    builder = new ConnectionCheckBuilderOneWireNew();
                    break;
                case PhaseWiring.TwoWire:
                    builder = new ConnectionCheckBuilderTwoWireNew();
                    break;
                case PhaseWiring.FourWire:
                    builder = new ConnectionCheckBuilderFourWireNew();
                    break;
                // Aron wiring falls through to the three-wire builder, so both produce the same
                // twelve values.
                case PhaseWiring.ThreeWire:
                case PhaseWiring.Aron:
                    builder = new ConnectionCheckBuilderThreeWireNew();
                    break;
                case PhaseWiring.Inverter1W:
                    builder = new ConnectionCheckBuilderOneWireInverterNew();
                    break;
                case PhaseWiring.Inverter3W:
                    builder = new ConnectionCheckBuilderThreeWireInverterNew();
                    break;
                // Wiring types without a case here throw, and the results are left unchanged.
                default:
                    throw new NotImplementedException();
            }

            // AddRange enumerates the lazy builder at once, so any Int32.Parse failure surfaces
            // from Map, possibly after earlier values were already added.
            _results.AddRange(builder.Build(_data));
        }

        /// <summary>
        /// Returns the live list without any filtering, despite the name.
        /// </summary>
        public IEnumerable<ConnectionCheckValue> GetFilteredValues() { return _results; }

    }

}
