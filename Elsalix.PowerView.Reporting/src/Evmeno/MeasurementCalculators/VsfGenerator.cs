/*
 * Builds a PowerSupplyVoltageVariationVSF channel from a Frequency10sDetailed channel. The first
 * measurement's values are copied, processed with ProcessAlgorithm and RootMeanSquareCalc over a
 * window of NumberOfRecords, and stored with the source interval type. If the static
 * Page5Controller.VsfPqResult has been set before this call, a second measurement is added that
 * holds that result's deltas as a percentage of its reference value.
 */
using System;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.PQ.Calculator;
using Elsalix.PowerView.Reporting.Evmeno.Page5;
using Elsalix.PowerView.V3.Common.Logic;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.Reporting.Evmeno.MeasurementCalculators
{
    /// <summary>
    /// This class helps to generate Vsf based on F10s detailed
    /// </summary>
    public class VsfGenerator
    {
        #region Fields
        private readonly PhaseWiring _wiring;
        /// <summary>
        /// Window size passed to ProcessAlgorithm.Process.
        /// </summary>
        private const int NumberOfRecords = 6;

        #endregion

        #region Init

        public VsfGenerator(PhaseWiring wiring)
        {
            _wiring = wiring;
        }

        #endregion

        #region Public method

        public PQChannel Get(PQChannel f10SdetailedChannel)
        {
            // Any other quantity type throws InvalidOperationException before anything is built.
            if (f10SdetailedChannel.QuantityInfo.QuantityType != QuantityType.Frequency10sDetailed)
            {
                throw new InvalidOperationException("QT has to be Frequency10sDetailed");
            }

            // Only the first measurement of the input channel is used; any others are ignored.
            var fDataArray = f10SdetailedChannel.PQMeasurements[0].AsArray;
            var vsfDataArray = new float[fDataArray.Length];
            // Process writes into the array it is given, and its output is read back from
            // vsfDataArray, so working on a copy keeps fDataArray out of that call.
            Array.Copy(fDataArray, vsfDataArray, fDataArray.Length);

            var xmlChannel = new PQChannelBuilder(_wiring)
                .StartBuilding()
                .WithQuantityType(QuantityType.PowerSupplyVoltageVariationVSF)
                .WithPhaseType(f10SdetailedChannel.QuantityInfo.PhaseType)
                .WithPhaseNumber(f10SdetailedChannel.QuantityInfo.PhaseNumber)
                .Build();

            // Convert to Vsf == RMS of 6 elements
            var processing = new ProcessAlgorithm(new RootMeanSquareCalc());
            processing.Process(NumberOfRecords, vsfDataArray);

            var xmlMeasurement = PQMeasurementBuilder.StartBuilding()
                .WithIntervalType(f10SdetailedChannel.PQMeasurements[0].IntervalType)
                .WithQuantityType(QuantityType.PowerSupplyVoltageVariationVSF)
                .WithDefaultUnit()
                .WithData(vsfDataArray)
                .Build();
            xmlChannel.AddMeasurement(xmlMeasurement);

            // and also define delta presentation in case that vsf is aggregated by PowerView PQ library 
            // (for example, if it comes from the power quality instrument).
            if (Page5Controller.VsfPqResult != null)
            {
                // Each delta is scaled by 100 over the reference, so 2.3 against 230 gives 1. With
                // this branch taken, the channel holds two measurements instead of one.
                var reference = Page5Controller.VsfPqResult.PQCriteria.ReferenceValue;
                var vsfCalculatedPercentageMeasurement = PQMeasurementBuilder.StartBuilding()
                    .WithIntervalType(IntervalType.Percent)
                    .WithQuantityType(QuantityType.PowerSupplyVoltageVariationVSF)
                    .WithDefaultUnit()
                    .WithData(
                        Page5Controller.VsfPqResult.AllDeltas.OrderBy(x => x.OriginalIndex)
                            .Select(x => x.Value * 100f / (float)reference)
                            .ToArray()
                    )
                    .Build();
                xmlChannel.AddMeasurement(vsfCalculatedPercentageMeasurement);
            }

            return xmlChannel;
        }

        #endregion
    }
}
