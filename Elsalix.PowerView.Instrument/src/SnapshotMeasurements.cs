/*
 * Pairs measurements with their conversion constants for consumers that work through interfaces.
 * MeasurementData holds a sequence of such pairs together with the record settings. CreateFrom
 * converts every measurement of a SmartPQMList into a new list at call time.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    public class SingleMeasurement : ISingleMeasurement
    {
        private readonly IPQMeasurement _meas;
        private List<ScalarValue> _scalarValues;
        private readonly ConversionConstants _consts;

        public IPQMeasurement Measurement => _meas;

        public List<ScalarValue> ScalarValues
        {
            get { return _scalarValues; }
            // The only mutable member; no constructor or factory here fills it, so it stays null
            // until a caller sets it.
            set { _scalarValues = value; }
        }

        public ConversionConstants ConversionConstants => _consts;

        public SingleMeasurement(IPQMeasurement meas, ConversionConstants consts)
        {
            _meas = meas;
            _consts = consts;
        }

        public static SingleMeasurement From(PQMeasurement measurement) 
            => new SingleMeasurement(measurement, measurement.ConversionConstants);
    }


    public class MeasurementData : IMeasurementData
    {
        public IEnumerable<ISingleMeasurement> Measurements => _meas;

        private readonly IEnumerable<ISingleMeasurement> _meas;


        public PQRecordSetting Settings => _settings;

        private readonly PQRecordSetting _settings;

        public MeasurementData(IEnumerable<ISingleMeasurement> meas, PQRecordSetting sett)
        {
            this._meas = meas;
            _settings = sett;
        }

        public static MeasurementData CreateFrom(SmartPQMList allMeasurements, PQRecordSetting settings)
        {
            var converted = new List<ISingleMeasurement>();
            // Copied into a new list, so measurements added to the source list afterwards do not
            // appear in the result.
            foreach (var m in allMeasurements)
                converted.Add(new SingleMeasurement(m, m.ConversionConstants));
            return new MeasurementData(converted, settings);
        }
    }
}
