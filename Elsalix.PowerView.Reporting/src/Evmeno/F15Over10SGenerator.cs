/*
 * Builds a detailed frequency channel from a record. It takes the record's frequency measurement
 * and the 15-minute series that EvmenoSpecificIntervalsProvider derives from it. When aggregate is
 * set, it thins that series and caps its length at the record's time axis. It then stores the
 * values twice, once as the deviation from the record's nominal frequency in Hz and once as that
 * deviation in percent of nominal.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.PV;
using Elsalix.PowerView.V3.Common.Xml;
using System.Linq;

namespace Elsalix.PowerView.Reporting.Evmeno
{
    public class F15Over10SGenerator
    {
        public PQChannel Get(PQRecord record, bool aggregate)
        {
            var measurement = EvmenoSpecificIntervalsProvider.GetFrequencyData(record);

            //in case where we are not aggregating we take every value
            System.Func<float, int, bool> selector = (x, i) => true;

            //make generic function where on every 30th values will match
            if (aggregate)
                selector = (x, i) => i % 30 == 0;

            // With aggregate set, the selector keeps indices 0, 30, 60 and so on, so 95 values
            // shrink to 4. The next filter then keeps no more values than the time axis has
            // entries. Without aggregate, every value passes.
            var values = EvmenoSpecificIntervalsProvider.GetFreq15(measurement).Where(selector);
            
            //only aggregate these  values
            if (aggregate)
                values = values.Where((x, i) => i < record.ParentPQDataSingleRecord.PQTimeAxis.ActualDateTime.Length);

            var resultChannel = PQChannelBuilder.StartBuilding().WithQuantityType(QuantityType.Frequency15MinOver10sDetailed).WithPhaseType(measurement.QuantityInfo.PhaseType).WithPhaseNumber(measurement.QuantityInfo.PhaseNumber).Build();

            var nominalFrequency = record.ParentPQDataSingleRecord.PQRecordProperties.ActualSettingsUsed.NominalFrequency;

            // values is a deferred query, so it is enumerated once for each of the two
            // measurements. Example with a nominal frequency of 50 and a value of 50.2: the Hz
            // series stores 0.2, and the percent series stores 0.2 / 50 * 100 = 0.4.
            var hzmeasurement = PQMeasurementBuilder.StartBuilding().WithIntervalType(IntervalType.Avg3s).WithQuantityType(QuantityType.Frequency15MinOver10sDetailed).WithDefaultUnit().WithData(values.Select(x => x - (float)nominalFrequency).ToArray()).Build();
            var perCentMeasurement = PQMeasurementBuilder.StartBuilding().WithIntervalType(IntervalType.Individual).WithQuantityType(QuantityType.Frequency15MinOver10sDetailed).WithUnit(Unit.Percent).WithData(values.Select(x => ((x - (float)nominalFrequency) / (float)nominalFrequency) * 100).ToArray()).Build();

            resultChannel.AddMeasurement(hzmeasurement);
            resultChannel.AddMeasurement(perCentMeasurement);

            return resultChannel;
        }
    }
}
