/*
 * Chooses a connection-check builder by phase wiring and holds the entries it produces. Callers
 * construct it with the wiring and record, call Map to fill the result list, then read it through
 * GetFilteredValues. Before Map, or when the record is null, that list is empty.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Xml.SnapshotRecord;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData.ConnectionCheck.ConnectionCheckBuilder
{
    class ConnectionCheckParams : IValueFactory<ConnectionCheckValue>
    {
        private readonly PhaseWiring _wiring;
        private readonly ProjectUIF_RESULTSCONNECTION_CHECK _data;
        /// <summary>
        /// Filled only by Map, and each Map call appends, so calling it twice duplicates every
        /// entry.
        /// </summary>
        private readonly List<ConnectionCheckValue> _results = new List<ConnectionCheckValue>();

        public ConnectionCheckParams(PhaseWiring wiring, ProjectUIF_RESULTSCONNECTION_CHECK data)
        {
            _wiring = wiring;
            _data = data;
        }

        public void Map()
        {
            // A null record yields no entries rather than an exception.
            if (_data != null)
            {
                IConnectionCheckBuilder builder = null;
                switch (_wiring)
                {
                    case PhaseWiring.OneWire:
                        builder = new ConnectionCheckBuilderOneWire();
                        break;
                    case PhaseWiring.TwoWire:
                        builder = new ConnectionCheckBuilderTwoWire();
                        break;
                    case PhaseWiring.FourWire:
                        builder = new ConnectionCheckBuilderFourWire();
                        break;
                    case PhaseWiring.ThreeWire:
                    // DC shares the three-wire builder, so it needs all three phases present
                    // in the data.
                    case PhaseWiring.DC:
                        builder = new ConnectionCheckBuilderThreeWire();
                        break;
                    case PhaseWiring.Inverter1W:
                        builder = new ConnectionCheckBuilderOneWireInverter();
                        break;
                    case PhaseWiring.Inverter3W:
                        builder = new ConnectionCheckBuilderThreeWireInverter();
                        break;
                    // Any PhaseWiring value without a case throws here, so each wiring needs its
                    // own case.
                    default:
                        throw new NotImplementedException();
                }

                // AddRange enumerates the builder's lazy sequence, so Int32.Parse errors from the
                // record surface here.
                _results.AddRange(builder.Build(_data));
            }
        }

        /// <summary>
        /// Returns the list itself without filtering, so a later Map call changes what a held
        /// reference sees.
        /// </summary>
        public IEnumerable<ConnectionCheckValue> GetFilteredValues()
        {
            return _results;
        }
    }
}
