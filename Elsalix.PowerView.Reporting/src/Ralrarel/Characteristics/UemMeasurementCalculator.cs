/*
 * Produces one synthetic voltage measurement whose samples are the element-wise average of the
 * record's Avg3s voltage channels for the phase type that the record's wiring selects. The result
 * is wrapped in a new channel that takes its quantity and unit info from the first matching
 * measurement.
 */
using System.Linq;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Reporting.Ralrarel.Characteristics
{
    public class UemMeasurementCalculator
    {
        private readonly PQDataSingleRecord _record;

        public UemMeasurementCalculator(PQDataSingleRecord record)
        {
            _record = record;
        }

        public PQMeasurement GetMeasurement()
        {
            var phaseType = VoltagePhaseTypeLogic.GetPhaseTypeForVoltage(_record.GetPhaseWiring());

            var measurements = _record.PQRecord.PQChannels
                .Where(x =>
                    PQConversion.GetQuantityTypeWithoutQualifierAndSign(x.QuantityInfo.QuantityType) == QuantityType.Voltage &&
                    x.QuantityInfo.PhaseType == phaseType)
                .Select(x => x.PQMeasurements.FirstOrDefault(y => y.IntervalType == IntervalType.Avg3s))
                .ToArray();

            // The length comes from the first measurement, so each other measurement needs at
            // least that many samples.
            var array = new float[measurements.First().Length];

            for (var i = 0; i < array.Length; i++)
            {
                // Example: channels [230, 231] and [232, 229] give [231, 230].
                array[i] = measurements.Select(x => x.AsArray[i]).Average();
            }

            var channel = new PQChannel(measurements.First().QuantityInfo);
            var measurement = new PQMeasurement(IntervalType.Avg3s, measurements.First().UnitInfo, array);

            channel.AddMeasurement(measurement);

            // The new channel starts empty, so its first measurement is the one built from the
            // averaged array.
            return channel.PQMeasurements.FirstOrDefault();
        }
    }
}
