/*
 * Supplies, per instrument family, the default interval type for each quantity and the
 * voltage-unbalance criteria added to a criteria list. Get returns the PV variant only for
 * Family.PowerPV and the PQ variant for every other family. The two variants recognise different
 * quantity types: the PQ one uses the VoltageUnsymmetry quantities, the PV one the sequence
 * voltage ratio quantities.
 */
namespace Elsalix.PowerView.PQ
{
    using System.Collections.Generic;

    public class InstrumentBasedGostCriteriaProvider : IInstrumentBasedGostCriteriaProvider
    {
        private class InstrumentBasedGostCriteriaPQ : IInstrumentBasedGostCriteria
        {
            /// <summary>
            /// The quantity is first reduced with GetQuantityTypeWithoutQualifierAndSign, so
            /// qualified or signed variants reach the same case; anything not listed gets
            /// IntervalType.Undefined.
            /// </summary>
            public IntervalType GetDefaultIntervalType(QuantityType quantity)
            {
                switch (PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantity))
                {
                    case QuantityType.Frequency:
                    case QuantityType.FlickerPLT:
                    case QuantityType.VoltageUnsymmetry:
                        return IntervalType.RmsAvg;
                    case QuantityType.VoltageTHD:
                        return IntervalType.THDpercAvg;
                    case QuantityType.VoltageHarmonic:
                    case QuantityType.VoltageInterHarmonic:
                        return IntervalType.HarmAvgPerc;
                }

                return IntervalType.Undefined;
            }

            /// <summary>
            /// Appends four percent criteria, two each for negative and zero sequence unbalance.
            /// Within each pair the last two arguments are 2.0 with 95.0 and 4.0 with 100.0. Each
            /// row takes its interval type from GetDefaultIntervalType, so changing that switch
            /// changes these criteria too.
            /// </summary>
            public void AddUnsymmetryCriteria(ICollection<PQCriteria> criteriaList)
            {
                criteriaList.Add(new PQCriteria(new QuantityInfo(QuantityType.VoltageUnsymmetryNegative, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.VoltageUnsymmetryNegative)), new UnitInfo(Unit.Percent), 0.0, 0.0, 2.0, 95.0));
                criteriaList.Add(new PQCriteria(new QuantityInfo(QuantityType.VoltageUnsymmetryNegative, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.VoltageUnsymmetry)), new UnitInfo(Unit.Percent), 0.0, 0.0, 4.0, 100.0));
                criteriaList.Add(new PQCriteria(new QuantityInfo(QuantityType.VoltageUnsymmetryZero, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.VoltageUnsymmetryNegative)), new UnitInfo(Unit.Percent), 0.0, 0.0, 2.0, 95.0));
                criteriaList.Add(new PQCriteria(new QuantityInfo(QuantityType.VoltageUnsymmetryZero, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.VoltageUnsymmetry)), new UnitInfo(Unit.Percent), 0.0, 0.0, 4.0, 100.0));
            }
        }

        private class InstrumentBasedGostCriteriaPV : IInstrumentBasedGostCriteria
        {
            /// <summary>
            /// Frequency uses RmsAvgOn and harmonics HarmAvgPercPV here, unlike the PQ variant; THD
            /// and flicker are not listed and return Undefined.
            /// </summary>
            public IntervalType GetDefaultIntervalType(QuantityType quantity)
            {
                switch (PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantity))
                {
                    case QuantityType.Frequency:
                        return IntervalType.RmsAvgOn;
                    case QuantityType.VoltageHarmonic:
                    case QuantityType.VoltageInterHarmonic:
                        return IntervalType.HarmAvgPercPV;
                    case QuantityType.NegativeSequenceVoltageRatio:
                    case QuantityType.ZeroSequenceVoltageRatio:
                        return IntervalType.RmsAvg;

                }

                return IntervalType.Undefined;
            }

            /// <summary>
            /// Same four-row layout as the PQ variant, but keyed on the sequence voltage ratio
            /// quantities, each asking this class's own switch for its interval type.
            /// </summary>
            public void AddUnsymmetryCriteria(ICollection<PQCriteria> criteriaList)
            {
                criteriaList.Add(new PQCriteria(new QuantityInfo(QuantityType.NegativeSequenceVoltageRatio, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.NegativeSequenceVoltageRatio)), new UnitInfo(Unit.Percent), 0.0, 0.0, 2.0, 95.0));
                criteriaList.Add(new PQCriteria(new QuantityInfo(QuantityType.NegativeSequenceVoltageRatio, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.NegativeSequenceVoltageRatio)), new UnitInfo(Unit.Percent), 0.0, 0.0, 4.0, 100.0));
                criteriaList.Add(new PQCriteria(new QuantityInfo(QuantityType.ZeroSequenceVoltageRatio, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.ZeroSequenceVoltageRatio)), new UnitInfo(Unit.Percent), 0.0, 0.0, 2.0, 95.0));
                criteriaList.Add(new PQCriteria(new QuantityInfo(QuantityType.ZeroSequenceVoltageRatio, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.ZeroSequenceVoltageRatio)), new UnitInfo(Unit.Percent), 0.0, 0.0, 4.0, 100.0));
            }
        }

        public IInstrumentBasedGostCriteria Get(Family family)
        {
            if (family == Family.PowerPV)
            {
                return new InstrumentBasedGostCriteriaPV();
            }

            return new InstrumentBasedGostCriteriaPQ();
        }
    }
}
