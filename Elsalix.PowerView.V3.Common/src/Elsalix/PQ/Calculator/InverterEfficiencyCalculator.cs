using System.Linq;
using Elsalix.PowerView.PQ;

namespace Elsalix.PQ.Calculator
{
    /// <summary>
    /// The inverter efficiency of a record: Calculated puts the AC active power in percent of the DC
    /// active power (both in the inverter's forward direction) into the efficiency channel, interval
    /// by interval; Sensor keeps the values the instrument recorded. Either way the record is marked
    /// with the chosen type (PQ's scaling reads it).
    /// </summary>
    public class InverterEfficiencyCalculator
    {
        private readonly InverterEfficiencyType _type;

        public InverterEfficiencyCalculator(InverterEfficiencyType type)
        {
            _type = type;
        }

        public void Process(PQDataSingleRecord record)
        {
            record.PQRecordProperties.InverterEfficiencyType = _type;
            if (_type != InverterEfficiencyType.Calculated)
            {
                return;
            }

            var pqRecord = record.PQRecord;
            var ac = pqRecord.GetChannels(QuantityType.InverterActivePowerPositive).FirstOrDefault();
            var dc = pqRecord.GetChannels(QuantityType.InverterActivePowerDcPositive).FirstOrDefault();
            if (ac == null || dc == null)
            {
                return;
            }

            var efficiency = new PQChannel(ac.QuantityInfo.SetQuantityType(QuantityType.InverterEfficiency));
            foreach (var acMeasurement in ac.PQMeasurements)
            {
                var dcMeasurement = dc.FindMeasurement(acMeasurement.IntervalType);
                if (dcMeasurement == null)
                {
                    continue;
                }
                var values = new float[System.Math.Min(acMeasurement.Length, dcMeasurement.Length)];
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = dcMeasurement[i] != 0 ? 100 * acMeasurement[i] / dcMeasurement[i] : float.NaN;
                }
                efficiency.PQMeasurements.Add(new PQMeasurement(acMeasurement.IntervalType, new UnitInfo(Unit.Percent), values));
            }

            pqRecord.RemoveChannels(q => q.QuantityType == QuantityType.InverterEfficiency);
            pqRecord.AddChannel(efficiency);
        }
    }
}
