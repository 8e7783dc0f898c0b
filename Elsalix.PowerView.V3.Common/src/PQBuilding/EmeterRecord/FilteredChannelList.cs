/*
 * Turns an array of energy-meter result entries into one flat list of scalar values. Each entry
 * yields the same 25 quantities in a fixed order: phase and line voltages, currents, per-phase and
 * total power, two power factors, two energies, the error and the meter energy. Each value is
 * stamped with its entry's index and time span. Map must run before GetFilteredValues, because the
 * list only exists once Map has built it.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Xml.EmeterRecord;

namespace Elsalix.PowerView.V3.Common.PQBuilding.EmeterRecord
{
    public class FilteredChannelList : IValueFactory<ScalarValue>
    {
        /// <summary>
        /// Kept by reference; each element's array index becomes the Window number of the values
        /// built from it.
        /// </summary>
        private readonly ProjectEMETER_RESULT[] _results;
       
        /// <summary>
        /// Null until Map runs; every Map call replaces it with a new list, so values from an
        /// earlier call are not carried over.
        /// </summary>
        IList<ScalarValue> _values;

        public FilteredChannelList(ProjectEMETER_RESULT[] results)
        {
            _results = results;
        }

        /// <summary>
        /// Walks the entries in array order and appends 25 values per entry, so the output is
        /// grouped by entry. For example, 3 entries give 75 values, and values 25 to 49 belong to
        /// entry index 1 with Window 1.
        /// </summary>
        public void Map()
        {
            _values = new List<ScalarValue>();
            for(var i=0;i<_results.Length;i++)
            {
                var scalarTypes = new List<ScalarValue>();

                // Phase number 0 marks the neutral (Un, In) and every Totals quantity. The line
                // voltages U12, U23 and U31 reuse numbers 1 to 3 under PhaseType.Line.
                var allscalars = Map(_results[i], f => f.U1, PhaseType.Phase, QuantityType.Voltage, 1);
                scalarTypes.Add(allscalars);
                allscalars = Map(_results[i], f => f.U2, PhaseType.Phase, QuantityType.Voltage, 2);
                scalarTypes.Add(allscalars);
                allscalars = Map(_results[i], f => f.U3, PhaseType.Phase, QuantityType.Voltage, 3);
                scalarTypes.Add(allscalars);
                allscalars = Map(_results[i], f => f.Un, PhaseType.Phase, QuantityType.Voltage, 0);
                scalarTypes.Add(allscalars);
                allscalars = Map(_results[i], f => f.U12, PhaseType.Line, QuantityType.Voltage, 1);
                scalarTypes.Add(allscalars);
                allscalars = Map(_results[i], f => f.U23, PhaseType.Line, QuantityType.Voltage,2);
                scalarTypes.Add(allscalars);
                allscalars = Map(_results[i], f => f.U31, PhaseType.Line, QuantityType.Voltage, 3);
                scalarTypes.Add(allscalars);
                allscalars = Map(_results[i], f => f.I1, PhaseType.Phase, QuantityType.Current, 1);
                scalarTypes.Add(allscalars);
                allscalars = Map(_results[i], f => f.I2, PhaseType.Phase, QuantityType.Current, 2);
                scalarTypes.Add(allscalars);
                allscalars = Map(_results[i], f => f.I3, PhaseType.Phase, QuantityType.Current, 3);
                scalarTypes.Add(allscalars);
                allscalars = Map(_results[i], f => f.In, PhaseType.Phase, QuantityType.Current, 0); 
                scalarTypes.Add(allscalars);
                allscalars = Map(_results[i], f => f.P1p, PhaseType.Phase, QuantityType.ActivePower, 1); 
                scalarTypes.Add(allscalars);
                allscalars = Map(_results[i], f => f.P2p, PhaseType.Phase, QuantityType.ActivePower, 2);
                scalarTypes.Add(allscalars);
                allscalars = Map(_results[i], f => f.P3p, PhaseType.Phase, QuantityType.ActivePower, 3);
                scalarTypes.Add(allscalars);
                allscalars = Map(_results[i], f => f.PTp, PhaseType.Totals, QuantityType.ActivePower, 0);
                scalarTypes.Add(allscalars);
                allscalars = Map(_results[i], f => f.P1m, PhaseType.Phase, QuantityType.ReactivePower, 1); 
                scalarTypes.Add(allscalars);
                allscalars = Map(_results[i], f => f.P2m, PhaseType.Phase, QuantityType.ReactivePower, 2); 
                scalarTypes.Add(allscalars);
                allscalars = Map(_results[i], f => f.P3m, PhaseType.Phase, QuantityType.ReactivePower, 3); 
                scalarTypes.Add(allscalars);
                allscalars = Map(_results[i], f => f.PTm, PhaseType.Totals, QuantityType.ReactivePower, 0);
                scalarTypes.Add(allscalars);
                allscalars = Map(_results[i], f => f.PFm, PhaseType.Totals, QuantityType.CosPhi, 0);
                scalarTypes.Add(allscalars);
                allscalars = Map(_results[i], f => f.PFp, PhaseType.Totals, QuantityType.DisplacementFactor, 0);
                scalarTypes.Add(allscalars);
                allscalars = Map(_results[i], f => f.MEAS_Ep, PhaseType.Totals, QuantityType.ActiveEnergy, 0);
                scalarTypes.Add(allscalars);
                allscalars = Map(_results[i], f => f.MEAS_Eq, PhaseType.Totals, QuantityType.ReactiveEnergy, 0);
                scalarTypes.Add(allscalars);
                allscalars = Map(_results[i], f => f.error, PhaseType.Totals, QuantityType.Error, 0);
                scalarTypes.Add(allscalars);
                allscalars = Map(_results[i], f => f.E_METER_ENERGY, PhaseType.Totals, QuantityType.MeterEnergy, 0);
                scalarTypes.Add(allscalars);

                // ForEach runs at once inside the loop iteration, so the lambda sees the current
                // i. All 25 values of one entry get the same Window, start and end time.
                scalarTypes.ForEach(x =>
                {
                    x.Window = i;
                    x.EndTime = _results[i].END_TIME.ConvertTimeStructure();
                    x.StartTime = _results[i].START_TIME.ConvertTimeStructure();
                });

                // Appending after stamping keeps each entry's block together in _values.
                _values.AddRange(scalarTypes);
            }
        }

        public IEnumerable<ScalarValue> GetFilteredValues()
        {
            return _values;
        }

        /// <summary>
        /// Reads one text field through the selector and parses it as a float. The parse result is
        /// ignored, so a field that fails to parse still yields a value holding whatever
        /// TryParseFloat wrote to its out argument.
        /// </summary>
        private ScalarValue Map(ProjectEMETER_RESULT list, Func<ProjectEMETER_RESULT,string> mapping, PhaseType phaseType, QuantityType qType, int phaseNumber)
        {
            mapping(list).TryParseFloat(out var value);
            return new ScalarValue(new QuantityInfo(qType, phaseType, phaseNumber), value);
        }
    }
}
