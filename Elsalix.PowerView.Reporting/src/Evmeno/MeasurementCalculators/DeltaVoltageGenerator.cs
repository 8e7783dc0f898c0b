/*
 * Turns each voltage criteria result into a Deltau channel that carries the result's deltas twice:
 * as a percentage of the criteria reference value on a 1-second interval, and as raw values with
 * an undefined interval. Each channel is built with the wiring given to the constructor and with
 * the result's phase type and number.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.Reporting.Evmeno.MeasurementCalculators
{
    public class DeltaVoltageGenerator
    {
        #region Fields

        private readonly PhaseWiring _wiring;

        #endregion

        #region Init

        public DeltaVoltageGenerator(PhaseWiring wiring)
        {
            _wiring = wiring;
        }

        #endregion

        #region Public method

        /// <summary>
        /// Builds the list eagerly, one channel per input result in input order; an empty input
        /// gives an empty list.
        /// </summary>
        public IEnumerable<PQChannel> Get(IEnumerable<PQCriteriaResult> voltageCriteriaResults)
        {
            var result = new List<PQChannel>();

            foreach (var selectedResult in voltageCriteriaResults)
            {
                var xmlChannel = new PQChannelBuilder(_wiring)
                    .StartBuilding()
                    .WithQuantityType(QuantityType.Deltau)
                    .WithPhaseType(selectedResult.QuantityInfo.PhaseType)
                    .WithPhaseNumber(selectedResult.QuantityInfo.PhaseNumber)
                    .Build();

                var reference = selectedResult.PQCriteria.ReferenceValue;

                // Each delta is scaled by 100 over the reference, so a delta of 11.5 against a
                // reference of 230 becomes 5.
                var dvPercMeasurement = PQMeasurementBuilder.StartBuilding()
                    .WithIntervalType(IntervalType.Interval1Sec)
                    .WithQuantityType(QuantityType.Deltau)
                    .WithUnit(Unit.Percent)
                    .WithData(
                        selectedResult.AllDeltas.OrderBy(x => x.OriginalIndex)
                            .Select(x => x.Value * 100f / (float)reference)
                            .ToArray()
                    )
                    .Build();

                var dvMeasurement = PQMeasurementBuilder.StartBuilding()
                    .WithIntervalType(IntervalType.Undefined)
                    .WithQuantityType(QuantityType.Deltau)
                    .WithDefaultUnit()
                    .WithData(
                        selectedResult.AllDeltas.OrderBy(x => x.OriginalIndex)
                            .Select(x => x.Value).ToArray()
                    )
                    .Build();

                xmlChannel.AddMeasurement(dvPercMeasurement);
                xmlChannel.AddMeasurement(dvMeasurement);

                result.Add(xmlChannel);
            }

            return result;
        }

        #endregion
    }
}
