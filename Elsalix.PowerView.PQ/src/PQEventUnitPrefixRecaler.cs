/*
 * Adapts one PQEvent to prefix scaling: Rescale multiplies its recorded value in place,
 * ChangePrefix sets its prefix, and both absolute-value properties report RecordedValue as is.
 */
using System.Xml.Serialization;

namespace Elsalix.PowerView.PQ
{
    public class PQEventUnitPrefixRecaler : ISupportUnitPrefixScaling, ISupportQuantityUnit, ISupportQuantityInfo
    {
        private readonly PQEvent _event;

        public PQEventUnitPrefixRecaler(PQEvent e)
        {
            _event = e;
        }

        #region ISupportUnitPrefixScaling Members

        public void Rescale(double scaleFactor)
        {
            _event.RecordedValue *= scaleFactor;
        }

        public double MaxAbsoluteValue => _event.RecordedValue;

        public void ChangePrefix(UnitPrefix unitPrefix)
        {
            _event.UnitPrefix = unitPrefix;
        }

        [XmlIgnore]
        public double AvgAbsoluteValue => _event.RecordedValue;

        #endregion

        #region ISupportQuantityUnit Members

        /// <summary>
        /// Built fresh on every read, always as a voltage quantity with the event's phase type and
        /// number.
        /// </summary>
        public QuantityInfo QuantityInfo => new QuantityInfo(QuantityType.Voltage, _event.PhaseType, _event.PhaseNo);

        public UnitInfo UnitInfo => new UnitInfo(_event.Unit, _event.UnitPrefix);

        #endregion
    }
}
