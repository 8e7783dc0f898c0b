/*
 * Derives a VoltageSwells channel from a 10-second detailed frequency channel. It copies the
 * channel's first measurement, runs RmsProcessAlgorithm over the copy with NumberOfRecords as its
 * first argument, and stores the result using the source interval type. If the static
 * Page3Controller.VsfPqResult is set, it also adds that result's deltas as percent of its
 * reference value.
 */
using System;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Evmeno.Page5;
using Elsalix.PowerView.V3.Common.Xml;
using Elsalix.PowerView.V3.Common.Logic;

namespace Elsalix.PowerView.Reporting.Evmeno
{
    public class VsfGenerator
    {
        private const int NumberOfRecords = 6;

        public PQChannel Get(PQChannel f10SdetailedChannel)
        {
            // Any other quantity type throws before any data is read.
            if (f10SdetailedChannel.QuantityInfo.QuantityType != QuantityType.Frequency10sDetailed)
                throw new InvalidOperationException("QT has to be Frequency10sDetailed");

            var values = f10SdetailedChannel.PQMeasurements[0].AsArray;

            // The algorithm is handed this copy, and the copy is what gets stored afterwards. The
            // source channel's array is never passed to the algorithm.
            var vsf = new float[values.Length];
            Array.Copy(values, vsf, values.Length);

            var resultChannel = PQChannelBuilder.StartBuilding().WithQuantityType(QuantityType.VoltageSwells).WithPhaseType(f10SdetailedChannel.QuantityInfo.PhaseType).WithPhaseNumber(f10SdetailedChannel.QuantityInfo.PhaseNumber).Build();

            new RmsProcessAlgorithm().Proccess(NumberOfRecords, vsf);

            var measurement = PQMeasurementBuilder.StartBuilding().WithIntervalType(f10SdetailedChannel.PQMeasurements[0].IntervalType).WithQuantityType(QuantityType.VoltageSwells).WithDefaultUnit().WithData(vsf).Build();
            resultChannel.AddMeasurement(measurement);

            //lets add the delta data
            if (Page3Controller.VsfPqResult != null)
            {
                var threshold = Page3Controller.VsfPqResult.PQCriteria.ReferenceValue;

                // Deltas are sorted by OriginalIndex and scaled, e.g. 0.3 with a reference of 1.5
                // gives 0.3 * 100 / 1.5 = 20. A zero reference gives infinite or NaN entries in
                // float.
                var percentMeasurement = PQMeasurementBuilder.StartBuilding().WithIntervalType(IntervalType.Undefined).WithQuantityType(QuantityType.VoltageSwells).WithDefaultUnit().WithData(Page3Controller.VsfPqResult.AllDeltas.OrderBy(x => x.OriginalIndex).Select(x => (float)(x.Value * 100) / (float)threshold).ToArray()).Build();
                resultChannel.AddMeasurement(percentMeasurement);
            }

            return resultChannel;
        }
    }
}
