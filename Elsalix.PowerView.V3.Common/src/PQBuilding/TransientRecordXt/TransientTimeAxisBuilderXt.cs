/*
 * Builds the time axis of a transient record from its settings: NUM samples starting at START_TIME
 * and spaced STEP seconds apart, with each stamp computed as a tick offset from the start.
 */
using System;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Xml.Settings;

namespace Elsalix.PowerView.V3.Common.PQBuilding.TransientRecordXt
{
    public class TransientTimeAxisBuilderXt : IPQTimeAxisBuilder
    {
        private readonly ProjectUIF_PARAMSTRANSIENTS_RECORD_PARAMS _results;

        public TransientTimeAxisBuilderXt(ProjectUIF_PARAMSTRANSIENTS_RECORD_PARAMS results)
        {
            _results = results;
        }
        public PQTimeAxis Create()
        {
            int.TryParse(_results.NUM, out var numOfSamples);
            var start = _results.START_TIME.ConvertTimeStructure();
            decimal.TryParse(_results.STEP, System.Globalization.NumberStyles.Any,
                System.Globalization.CultureInfo.InvariantCulture, out decimal stepInSeconds);
            // Converts seconds to ticks of 100 ns each. STEP "0.0001" gives 1000 ticks, so sample
            // 3 lands 3000 ticks, or 0.3 ms, after the start.
            var step = stepInSeconds * 10000000;


            var dateTimes = new DateTime[numOfSamples];
            for (int j = 0; j < numOfSamples; j++)
            {
                // Each offset is computed from the start as j times step rather than accumulated,
                // so truncation in the int cast does not build up across samples.
                int samples = (int)(j * step);
                dateTimes[j] = start.AddTicks(samples);
            }

            return new PQTimeAxis()
            {
                QuantityType = QuantityType.DateTime,
                Unit = Unit.Seconds,
                Representation = Representation.EquallySpacedArray,
                SnapshotLengthMs = dateTimes.Last().Subtract(dateTimes.First()).TotalMilliseconds,
                NumberOfSamples = numOfSamples,
                ActualDateTime = dateTimes.ToArray()
            };
            
        }
    }
}
