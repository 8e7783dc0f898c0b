/*
 * Turns the voltage and current measurements of one harmonic order into a row of sample counts and
 * pass rates per phase. A pass rate is the percentage of samples strictly below the MaxThreshold
 * of the criterion that matches by quantity type and harmonic number in the injected list. Phase A
 * voltage is mandatory. Current columns are filled only when a phase A current exists, and phase B
 * and C columns only for wiring other than OneWire. With no matching criterion, that quantity's
 * pass rates are not written.
 */
namespace Elsalix.PowerView.Reporting.PV.Chinese.Page3
{
    using Interface;
    using Elsalix.PowerView.PQ;
    using Elsalix.PowerView.Reporting.PV.Chinese.DataRow;
    using Elsalix.PowerView.V3.Common.Extensions;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    internal class RowType3Builder : IThreePhaseSamplePassRow3Builder
    {
        private readonly PhaseWiring _phase;

        /// <summary>
        /// At most one criterion may exist per quantity type and harmonic number, or the
        /// SingleOrDefault lookups in Build throw.
        /// </summary>
        private readonly IEnumerable<PQCriteria> _pqCriterias;

        public RowType3Builder(
            PhaseWiring phase,
            IEnumerable<PQCriteria> pqCriterias)
        {
            _phase = phase;
            _pqCriterias = pqCriterias;
        }

        /// <summary>
        /// The input must hold exactly one RmsU measurement for phase 1, or Single throws; phases 2
        /// and 3 are needed unless the wiring is single-phase. Current measurements are optional,
        /// but a duplicate for any phase still throws.
        /// </summary>
        public ThreePhaseSamplePassRow Build(
            IEnumerable<PQMeasurement> measurements)
        {
            var voltagePhaseA = measurements
                .Single(y => y.QuantityInfo.PhaseNumber == 1 &&
                    y.QuantityInfo.QuantityType == QuantityType.Voltage);

            var voltagePhaseB = measurements
                .SingleOrDefault(y => y.QuantityInfo.PhaseNumber == 2 &&
                    y.QuantityInfo.QuantityType == QuantityType.Voltage);

            var voltagePhaseC = measurements
                .SingleOrDefault(y => y.QuantityInfo.PhaseNumber == 3 &&
                    y.QuantityInfo.QuantityType == QuantityType.Voltage);

            var currentPhaseA = measurements
                .SingleOrDefault(y => y.QuantityInfo.PhaseNumber == 1 &&
                    y.QuantityInfo.QuantityType == QuantityType.Current);

            var currentPhaseB = measurements
                .SingleOrDefault(y => y.QuantityInfo.PhaseNumber == 2 &&
                     y.QuantityInfo.QuantityType == QuantityType.Current);

            var currentPhaseC = measurements
                .SingleOrDefault(y => y.QuantityInfo.PhaseNumber == 3 &&
                    y.QuantityInfo.QuantityType == QuantityType.Current);

            var resultRow = new ThreePhaseSamplePassRow();

            // Both lookups use the phase A voltage's harmonic number, so current is judged against
            // the criterion for the same order; for a group of order 5, both the voltage and
            // current criteria for harmonic 5 apply.
            var voltageCriteria = _pqCriterias.SingleOrDefault(x => x.QuantityInfo.QuantityType == QuantityType.Voltage && voltagePhaseA.QuantityInfo.HarmonicNumber == x.QuantityInfo.HarmonicNumber);

            var currentCriteria = _pqCriterias.SingleOrDefault(x => x.QuantityInfo.QuantityType == QuantityType.Current && voltagePhaseA.QuantityInfo.HarmonicNumber == x.QuantityInfo.HarmonicNumber);

            resultRow.VoltageUnit = Elsalix.PowerView.Presentation.Localization.GetUnit(voltagePhaseA.UnitInfo);
            if (currentPhaseA != null)
                resultRow.CurrentUnit = Elsalix.PowerView.Presentation.Localization.GetUnit(currentPhaseA.UnitInfo);

            // This invariant-culture label is only a default; the page generator overwrites it
            // with a localized one.
            resultRow.ParameterVoltage = voltagePhaseA
                .QuantityInfo
                .HarmonicNumber
                .ToString(System.Globalization.CultureInfo.InvariantCulture);

            resultRow.HarmonicNumber = voltagePhaseA
                .QuantityInfo
                .HarmonicNumber;

            // The count includes NaN samples, but the pass filter below drops them because any
            // comparison with NaN is false, so NaN samples count as failures.
            resultRow.SampleNumPhaseAVoltage = voltagePhaseA
                .AsArray
                .Count();

            // For example, 144 samples with 143 below the threshold give 143 * 100f / 144, about
            // 99.3. An empty array gives 0f / 0, which is NaN rather than an exception.
            if (voltageCriteria != null)
                resultRow.PassRatePhaseAVoltage = voltagePhaseA
                    .AsArray
                    .Where(f => f < voltageCriteria.MaxThreshold)
                    .Count() * 100f / resultRow.SampleNumPhaseAVoltage;

            // A missing phase A current leaves every current column unwritten, including those for
            // phases B and C.
            if (currentPhaseA != null)
            {
                resultRow.ParameterCurrent = currentPhaseA
                .QuantityInfo
                .HarmonicNumber
                .ToString(System.Globalization.CultureInfo.InvariantCulture);

                resultRow.SampleNumPhaseACurrent = currentPhaseA
                .AsArray
                .Count();

                if (currentCriteria != null)
                    resultRow.PassRatePhaseACurrent = currentPhaseA
                            .AsArray
                            .Where(f => f < currentCriteria.MaxThreshold)
                            .Count() * 100f / resultRow.SampleNumPhaseACurrent;
            }


            // Single-phase wiring leaves the phase B and C columns blank.
            if (_phase != PhaseWiring.OneWire)
            {
                // Phases B and C reuse the phase A voltage criterion; their measurements are
                // dereferenced directly, so they must be present here.
                resultRow.SampleNumPhaseBVoltage = voltagePhaseB
                 .AsArray
                 .Count();

                if (voltageCriteria != null)
                    resultRow.PassRatePhaseBVoltage = voltagePhaseB
                        .AsArray
                        .Where(f => f < voltageCriteria.MaxThreshold)
                        .Count() * 100f / resultRow.SampleNumPhaseBVoltage;

                resultRow.SampleNumPhaseCVoltage = voltagePhaseC
                 .AsArray
                 .Count();

                if (voltageCriteria != null)
                    resultRow.PassRatePhaseCVoltage = voltagePhaseC
                        .AsArray
                        .Where(f => f < voltageCriteria.MaxThreshold)
                        .Count() * 100f / resultRow.SampleNumPhaseCVoltage;

                // The phase B and C current blocks depend only on phase A current being present,
                // so input with a phase A current must also carry phase B and C currents.
                if (currentPhaseA != null)
                {
                    resultRow.SampleNumPhaseBCurrent = currentPhaseB
                     .AsArray
                     .Count();

                    if (currentCriteria != null)
                        resultRow.PassRatePhaseBCurrent = currentPhaseB
                            .AsArray
                            .Where(f => f < currentCriteria.MaxThreshold)
                            .Count() * 100f / resultRow.SampleNumPhaseBCurrent;

                    resultRow.SampleNumPhaseCCurrent = currentPhaseC
                     .AsArray
                     .Count();

                    if (currentCriteria != null)
                        resultRow.PassRatePhaseCCurrent = currentPhaseC
                            .AsArray
                            .Where(f => f < currentCriteria.MaxThreshold)
                            .Count() * 100f / resultRow.SampleNumPhaseCCurrent;
                }
            }

            return resultRow;
        }
    }
}
