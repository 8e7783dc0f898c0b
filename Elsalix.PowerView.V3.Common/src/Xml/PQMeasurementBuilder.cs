/*
 * Chains settings for a PQMeasurement, each StartBuilding call giving a fresh builder, and picks
 * percent units and percent interval types when a phase or channel path contains "Pr".
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.Xml
{
    public class PQMeasurementBuilder
    {
        private Unit _unit;
        private QuantityType _qType;
        private IntervalType _intervalType;
        private float[] _data;

        public static PQMeasurementBuilder StartBuilding()
        {
            return new PQMeasurementBuilder();
        }

        public PQMeasurementBuilder WithQuantityType(QuantityType value)
        {
            _qType = value;
            return this;
        }

        public PQMeasurementBuilder WithDefaultUnit()
        {
            // Reads the quantity type set so far, so WithQuantityType must come first; otherwise
            // the unit for the default quantity type is used.
            _unit = PQConversion.GetDefaultUnit(_qType);
            return this;
        }

        public PQMeasurementBuilder WithDefaultUnitOrPercent(string phase)
        {
            // The "Pr" check is case-sensitive and throws on a null phase.
            _unit = phase.Contains("Pr") ? Unit.Percent : PQConversion.GetDefaultUnit(_qType);
            return this;
        }

        public PQMeasurementBuilder WithData(float[] data)
        {
            _data = data;
            return this;
        }

        public PQMeasurementBuilder WithIntervalType(IntervalType value)
        {
            _intervalType = value;
            return this;
        }

        public PQMeasurementBuilder WithAttributeBasedInterval(IntervalType value, string channelXpath)
        {
            if (channelXpath.Contains("Pr"))
            {
                // Only these three values are mapped, e.g. HarmAvg becomes HarmAvgPerc; other
                // values pass through unchanged.
                if (value == IntervalType.HarmMax) value = IntervalType.HarmMaxPerc;
                if (value == IntervalType.HarmAvg) value = IntervalType.HarmAvgPerc;
                if (value == IntervalType.Cumulative) value = IntervalType.All;
            }

            _intervalType = value;
            return this;
        }

        public PQMeasurement Build()
        {
            PQMeasurement measurement;

            // Without data the measurement is built from interval type and unit alone.
            if (_data != null)
                measurement = new PQMeasurement(_intervalType, _unit, _data);
            else
                measurement = new PQMeasurement(_intervalType, _unit);

            return measurement;
        }

        public PQMeasurementBuilder WithUnit(Unit unit)
        {
            _unit = unit;
            return this;
        }

    }
}
