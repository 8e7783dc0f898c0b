/*
 * Builds the fixed set of power-quality limits for the CodigoDeRed standard and wraps them in a
 * ListCriteriaProvider. GetDefault gathers voltage, frequency, unbalance, flicker and power factor
 * criteria from private helpers. The voltage and frequency helpers each yield one band tagged
 * Normal plus one wider tagged band, and DependentCriteriaProvider turns each such pair into four
 * outer bands. Voltage limits scale with the nominal voltage through VoltageCriteriaFactory, which
 * accepts only a fixed list of kV values, while every other limit is a constant. The helpers are
 * lazy iterators, so their criteria are built anew each time they are enumerated.
 */
namespace Elsalix.PowerView.PQ
{
    using Elsalix.PowerView.Common;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class CodigoDeRedCriteriaProvider : ICriteriaProvider
    {
        public IPQCriteriaProvider GetDefault(AnalysisSettings settings, PQDataSingleRecord rec)
        {
            // The finished list holds 17 criteria: 2 voltage, 4 voltage-dependent, 2 frequency, 4
            // frequency-dependent, 2 unbalance, 2 flicker and 1 power factor, with each tagged
            // pair added before its dependent bands.
            var criteria = new List<PQCriteria>();
            var dependentCriteriaFactory = new DependentCriteriaProvider();

            // Nominal voltage arrives in volts and is turned into kV to match the table in
            // VoltageCriteriaFactory; 13800 V becomes 13.8.
            var voltageCriteria = GetVoltageCriteria(settings.NominalVoltage / 1000);
            // The iterator first runs here, so an unsupported nominal voltage throws
            // NotImplementedException at this AddRange rather than at the call above. The
            // dependent factory enumerates the same iterator again and gets new PQCriteria
            // objects, not the ones added to the list.
            criteria.AddRange(voltageCriteria);
            // Each pair yields four more band criteria derived from the Normal and the other
            // tagged limit.
            criteria.AddRange(dependentCriteriaFactory.GetDependentCriteria(voltageCriteria));

            var frequencyCriteria = this.GetFrequencyCriteria();
            criteria.AddRange(frequencyCriteria);
            criteria.AddRange(dependentCriteriaFactory.GetDependentCriteria(frequencyCriteria));

            // Both unbalance criteria use negative-sequence ratios in percent. Current may reach
            // 15 % with a relative limit of 100, while voltage allows 2 % with 95.
            criteria.Add(this.GetCurrentUnbalanceCriteria());
            criteria.Add(this.GetVoltageUnbalanceCriteria());
            criteria.AddRange(this.GetFlickerCriteria());

            criteria.AddRange(this.GetPowerFactorCriteria());
            return new ListCriteriaProvider(PQStandard.CodigoDeRed, settings, criteria);
        }

        private IEnumerable<PQCriteria> GetPowerFactorCriteria()
        {
            // Unlike the other quantities, no interval type is set here, and the phase is Totals
            // rather than Undefined.
            var quantity = new QuantityInfo(QuantityType.PowerFactorVector, PhaseType.Totals, 0);
            // Power factor is held at 0.975 ± 0.025, that is between 0.95 and 1.0, for 95 % of
            // values.
            yield return new PQCriteria(
                quantity,
                new UnitInfo(Unit.None),
                0.975,
                -0.025,
                0.025,
                95,
                "Normal",
                new UnitInfo(Unit.Unknown));
        }

        private IEnumerable<PQCriteria> GetFlickerCriteria()
        {
            // Pst
            var quantity = new QuantityInfo(QuantityType.FlickerPST, PhaseType.Undefined);
            // Pst is bounded by 0 and 1 here, and Plt below by 0 and 0.8. Both use 95 as the
            // relative limit, the same form as the power factor criterion.
            quantity = quantity.SetIntervalType(IntervalType.RmsAvg);
            yield return new PQCriteria(
                          quantity: quantity,
                          unit: new UnitInfo(Unit.None),
                          weightedReferenceValue: 0,
                          weightedMinLimit: 0,
                          weightedMaxLimit: 1,
                          weightedNegativeRelativeLimit: 95,
                          identifier: "Normal",
                          criteriaUnit: new UnitInfo(Unit.Unknown));

            // Plt
            quantity = new QuantityInfo(QuantityType.FlickerPLT, PhaseType.Undefined);
            quantity = quantity.SetIntervalType(IntervalType.RmsAvg);
            yield return new PQCriteria(
                          quantity: quantity,
                          unit: new UnitInfo(Unit.None),
                          weightedReferenceValue: 0,
                          weightedMinLimit: 0,
                          weightedMaxLimit: 0.8,
                          weightedNegativeRelativeLimit: 95,
                          identifier: "Normal",
                          criteriaUnit: new UnitInfo(Unit.Unknown));
        }

        private PQCriteria GetCurrentUnbalanceCriteria()
        {
            var quantity = new QuantityInfo(QuantityType.NegativeSequenceCurrentRatio, PhaseType.Undefined);
            quantity = quantity.SetIntervalType(IntervalType.RmsAvg);
            return new PQCriteria(
                           quantity: quantity,
                           unit: new UnitInfo(Unit.Percent),
                           weightedReferenceValue: 0,
                           weightedMinLimit: 0,
                           weightedMaxLimit: 15,
                           weightedNegativeRelativeLimit: 100,
                           identifier: "Normal",
                           criteriaUnit: new UnitInfo(Unit.Percent));
        }

        private PQCriteria GetVoltageUnbalanceCriteria()
        {
            var quantity = new QuantityInfo(QuantityType.NegativeSequenceVoltageRatio, PhaseType.Undefined);
            return new PQCriteria(
                           quantity: quantity.SetIntervalType(IntervalType.RmsAvg),
                           unit: new UnitInfo(Unit.Percent),
                           weightedReferenceValue: 0,
                           weightedMinLimit: 0,
                           weightedMaxLimit: 2,
                           weightedNegativeRelativeLimit: 95,
                           identifier: "Normal",
                           criteriaUnit: new UnitInfo(Unit.Percent));
        }

        private IEnumerable<PQCriteria> GetFrequencyCriteria()
        {
            var quantity = new QuantityInfo(QuantityType.Frequency10sDetailed, PhaseType.Undefined);
            // Chinese3WFullIntervalsProvider gives its synthesized Frequency10sDetailed channel
            // this RmsAvgOn interval type only for PowerPV records, and RmsAvgAgg for other
            // families.
            quantity = quantity.SetIntervalType(IntervalType.RmsAvgOn);
            // Normal band: 60 Hz with limits of -1 and +1, so 59 to 61 Hz, with 100 as the
            // relative limit.
            yield return new PQCriteria(
                           quantity: quantity,
                           unit: new UnitInfo(Unit.Hertz, UnitPrefix.None),
                           weightedReferenceValue: 60,
                           weightedMinLimit: -1,
                           weightedMaxLimit: 1,
                           weightedNegativeRelativeLimit: 100,
                           identifier: "Normal",
                           criteriaUnit: new UnitInfo(Unit.Hertz));

            // Wider band of 58 to 62.5 Hz tagged 30Min, paired with the 59 to 61 Hz Normal band to
            // build dependent criteria.
            yield return new PQCriteria(
                quantity: quantity,
                unit: new UnitInfo(Unit.Hertz, UnitPrefix.None),
                weightedReferenceValue: 60,
                weightedMinLimit: -2,
                weightedMaxLimit: 2.5,
                weightedNegativeRelativeLimit: 100,
                identifier: "30Min",
                criteriaUnit: new UnitInfo(Unit.Hertz));
        }

        private IEnumerable<PQCriteria> GetVoltageCriteria(double nominalVoltage)
        {
            var factory = new VoltageCriteriaFactory();
            // The 10 % band is tagged 20Min and the 5 % band Normal; for 13.8 kV that gives ±1.38
            // kV and ±0.69 kV.
            yield return factory.GetCriteria(new VoltageCriteriaParameters()
            {
                NominalVoltage = nominalVoltage,
                Offset = 0.1,
                Tag = "20Min"
            });

            yield return factory.GetCriteria(new VoltageCriteriaParameters()
            {
                NominalVoltage = nominalVoltage,
                Offset = 0.05,
                Tag = "Normal"
            });
        }

        private class VoltageCriteriaFactory
        {
            public PQCriteria GetCriteria(VoltageCriteriaParameters parameters)
            {
                // The offset is worked out before the switch but is used only for a supported
                // voltage. It is passed as symmetric minus and plus limits around the nominal
                // value, in kV like the reference.
                var offset = parameters.NominalVoltage * parameters.Offset;
                // Line voltage is tested. In Chinese3WFullIntervalsProvider, Line channels pass
                // its wiring filter only for three-wire setups.
                var quantity = new QuantityInfo(QuantityType.Voltage, PhaseType.Line);
                quantity = quantity.SetIntervalType(IntervalType.RmsAvg);
                var baseUnit = new UnitInfo(Unit.Volts, UnitPrefix.Kilo);
                // Only the listed kV values are supported; any other nominal voltage throws, so
                // settings must match a table entry exactly, e.g. 13.8 and not 13.80001.
                switch (parameters.NominalVoltage)
                {
                    // All eleven levels share one branch; only the reference value and the offset
                    // that derives from it differ between them.
                    case 400:
                    case 230:
                    case 161:
                    case 138:
                    case 115:
                    case 85:
                    case 69:
                    case 34.5:
                    case 23:
                    case 13.8:
                    case 5:
                        return new PQCriteria(
                                  quantity: quantity,
                                  unit: baseUnit,
                                  weightedReferenceValue: parameters.NominalVoltage,
                                  weightedMinLimit: -offset,
                                  weightedMaxLimit: offset,
                                  weightedNegativeRelativeLimit: 100,
                                  identifier: parameters.Tag,
                                  criteriaUnit: baseUnit);
                    default:
                        throw new NotImplementedException();
                }
            }
        }

        private class VoltageCriteriaParameters
        {
            public double NominalVoltage { get; set; }

            public string Tag { get; set; }

            public double Offset { get; set; }
        }

        public class DependentCriteriaProvider
        {
            /// <summary>
            /// Needs exactly two criteria, one tagged Normal and one with another tag; any other
            /// count yields nothing, and two non-Normal criteria make First throw.
            /// </summary>
            public IEnumerable<PQCriteria> GetDependentCriteria(IEnumerable<PQCriteria> criteria)
            {
                // Count() enumerates the source once and each First below enumerates it again, so
                // a lazy source such as GetVoltageCriteria is rebuilt three times. Being an
                // iterator, this check runs only when the result is enumerated.
                if (criteria.Count() != 2)
                {
                    yield break;
                }

                // If several criteria carry the same tag, First takes the earliest. Because the
                // lookup goes by tag, it makes no difference that the wider band comes first for
                // voltage and second for frequency.
                var inner = criteria.First(x => x.Identifier == "Normal");
                var outer = criteria.First(x => x.Identifier != "Normal");

                // For the 13.8 kV voltage pair this gives LeftMid from -1.38 to -0.69, Left below
                // -1.38, RightMid from 0.69 to 1.38 and Right above 1.38.
                var reference = inner.ReferenceValue;
                double minWeightThreshold = inner.MinThreshold;
                double minCriteriaThreshold = outer.MinThreshold;
                // The four bands LeftMid, Left, RightMid and Right split the axis between the
                // outer and inner limits; with -1/+1 and -2/+2.5 Hz the thresholds are -2..-1,
                // -∞..-2, 1..2.5 and 2.5..+∞.
                yield return new PQCriteria(inner.QuantityInfo, inner.UnitInfo, reference, minCriteriaThreshold, minWeightThreshold, 100, "LeftMid", inner.CriteriaUnit);

                // Left and Right take the outer band's reference, LeftMid and RightMid the inner
                // one. All four use the inner QuantityInfo, UnitInfo and CriteriaUnit.
                reference = outer.ReferenceValue;
                minCriteriaThreshold = Double.NegativeInfinity;
                minWeightThreshold = outer.MinThreshold;
                yield return new PQCriteria(inner.QuantityInfo, inner.UnitInfo, reference, minCriteriaThreshold, minWeightThreshold, 100, "Left", inner.CriteriaUnit);


                reference = inner.ReferenceValue;
                double maxCriteriaThreshold = inner.MaxThreshold;
                double maxWeightThreshold = outer.MaxThreshold;
                // The argument order differs from LeftMid: there the outer limit comes first, here
                // the inner one, so each band is passed as its lower bound followed by its upper
                // bound.
                yield return new PQCriteria(inner.QuantityInfo, inner.UnitInfo, reference, maxCriteriaThreshold, maxWeightThreshold, 100, "RightMid", inner.CriteriaUnit);

                reference = outer.ReferenceValue;
                maxCriteriaThreshold = outer.MaxThreshold;
                maxWeightThreshold = Double.PositiveInfinity;

                yield return new PQCriteria(inner.QuantityInfo, inner.UnitInfo, reference, maxCriteriaThreshold, maxWeightThreshold, 100, "Right", inner.CriteriaUnit);
            }
        }
    }
}
