/*
 * Builds the default EVMENO criteria list for one record. It holds fixed voltage, THD and
 * frequency criteria, one voltage-harmonic criterion per table entry, flicker, delta-voltage and
 * Frequency15MinOver10sDetailed criteria, an extra unbalance criterion for PowerPV instruments,
 * and three event criteria. GetDefault reads the instrument family from the record and passes it
 * to GetDefaultIntervalType only for frequency and harmonics, so only those criteria pick up the
 * PowerPV interval types. The isBaja flag selects which of the two harmonic tables is used. The
 * finished list is wrapped in a ListCriteriaProvider, which matches the criteria against
 * measurements.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
// ReSharper disable UnusedVariable

namespace Elsalix.PowerView.PQ
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class EvmenoDefaultCriteriaProvider : ICriteriaProvider
    {
        /// <summary>
        /// Entry i is the upper bound for harmonic i + 2, so the 39 entries cover harmonics 2
        /// through 40.
        /// </summary>
        private static readonly double[] En50160HarmonicsRange = { 1.5, 1.5, 1.0, 2.0, 0.5, 2.0, 0.2, 1.0, 0.2, 1.5, 0.2, 1.5, 0.2, 0.3, 0.2, 1.0, 0.2, 1.0, 0.2, 0.2, 0.2, 0.7, 0.2, 0.7, 0.2, 0.2, 0.2, 0.2, 0.2, 0.2, 0.2, 0.2, 0.2, 0.2, 0.2, 0.2, 0.2, 0.2, 0.2 };
        /// <summary>
        /// Used instead of the table above when isBaja is true, with the same layout: index 0 is
        /// harmonic 2 and index 38 is harmonic 40.
        /// </summary>
        private static readonly double[] En50160HarmonicsRangeBaja = { 2, 5, 1, 6, 0.5, 5, 0.5, 1.5, 0.5, 3.5, 0.2, 3, 0.2, 0.3, 0.2, 2, 0.2, 1.5, 0.2, 0.2, 0.2, 1.5, 0.2, 1.5, 0.2, 0.2, 0.2, 0.6, 0.2, 0.6, 0.2, 0.2, 0.2, 0.5, 0.2, 0.5, 0.2, 0.2, 0.2 };

        /// <summary>
        /// Maps a quantity, stripped of qualifier and sign, to the interval type its default
        /// criterion is checked against. PowerPV instruments first get their own mapping for
        /// frequency, harmonics and sequence ratios. A quantity not handled there falls through to
        /// the general switch, where any unlisted quantity gives Undefined.
        /// </summary>
        private static IntervalType GetDefaultIntervalType(QuantityType quantity, Family instrumentFamily = Family.Unknown)
        {
            QuantityType quantityWithoutQualifier = PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantity);
            // Example: Frequency with PowerPV returns RmsAvgOn, while with any other family it
            // reaches the general switch and returns RmsAvg.
            if (instrumentFamily == Family.PowerPV)
            {
                switch (quantityWithoutQualifier)
                {
                    case QuantityType.Frequency:
                    case QuantityType.Frequency1MinOver10sDetailed:
                        return IntervalType.RmsAvgOn;
                    case QuantityType.VoltageHarmonic:
                    case QuantityType.VoltageInterHarmonic:
                        return IntervalType.HarmAvgPercPV;
                    case QuantityType.NegativeSequenceVoltageRatio:
                    case QuantityType.ZeroSequenceVoltageRatio:
                        return IntervalType.RmsAvg;
                }
            }

            switch (quantityWithoutQualifier)
            {
                case QuantityType.Frequency:
                case QuantityType.Voltage:
                case QuantityType.FlickerPLT:
                case QuantityType.VoltageUnsymmetry:
                    return IntervalType.RmsAvg;
                case QuantityType.VoltageTHD:
                    return IntervalType.THDpercAvg;
                case QuantityType.VoltageHarmonic:
                case QuantityType.VoltageInterHarmonic:
                    return IntervalType.HarmAvgPerc;
                // Sequence ratios also land here when the family is not PowerPV.
                default:
                    return IntervalType.Undefined;
            }
        }

        public IPQCriteriaProvider GetDefault(AnalysisSettings settings, PQDataSingleRecord rec, float nominalVoltage, float nominalFrequency, bool isBaja)
        {
            IList<PQCriteria> list = new List<PQCriteria>();
            // The family sets the PowerPV interval types below and also decides whether the
            // unbalance criterion is added.
            Family selectedInstrumentFamily = rec.PQRecordProperties.ActualInstrumentUsed.Family;
            // Voltage and THD are resolved with the default Family.Unknown, so they use the
            // general mapping (RmsAvg and THDpercAvg) even on PowerPV instruments.
            list.Add(new PQCriteria(new QuantityInfo(QuantityType.Voltage, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.Voltage)), new UnitInfo(Unit.Percent), nominalVoltage, -5, 5, 100));
            list.Add(new PQCriteria(new QuantityInfo(QuantityType.VoltageTHD, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.VoltageTHD)), new UnitInfo(Unit.Percent), 0, 0, 8, 95));
            list.Add(new PQCriteria(new QuantityInfo(QuantityType.Frequency, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.Frequency, selectedInstrumentFamily)), new UnitInfo(Unit.Percent), nominalFrequency, -1, 1, 100));

            var harmonicsRange = En50160HarmonicsRange;
            if (isBaja)
            {
                harmonicsRange = En50160HarmonicsRangeBaja;
            }

            // harmonicNumber is i + 2, so i = 3 in the default table gives harmonic 5 with upper
            // bound 2.0.
            for (int i = 0; i < harmonicsRange.Length; i++)
            {
                double value = harmonicsRange[i];
                int harmonicNumber = i + 2;
                list.Add(new PQCriteria(new QuantityInfo(QuantityType.VoltageHarmonic, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.VoltageHarmonic, selectedInstrumentFamily), harmonicNumber, false), new UnitInfo(Unit.Percent), 0, 0, value, 95));
            }

            // Flicker, delta-voltage and Frequency15MinOver10sDetailed use phase number 1 and a
            // fixed RmsAvg interval instead of GetDefaultIntervalType.
            list.Add(new PQCriteria(new QuantityInfo(QuantityType.FlickerPST, PhaseType.Undefined, 1, IntervalType.RmsAvg), UnitInfo.Empty, 0, 0, 1, 95));
            list.Add(new PQCriteria(new QuantityInfo(QuantityType.DeltaVoltage, PhaseType.Undefined, 1, IntervalType.RmsAvg), UnitInfo.Empty, 0, -5, 5, 95));
            // Here the lower bound argument is -0.6 and the upper is 0.6, the same order
            // used for the other ranges.
            list.Add(new PQCriteria(new QuantityInfo(QuantityType.Frequency15MinOver10sDetailed, PhaseType.Undefined, 1, IntervalType.RmsAvg), new UnitInfo(Unit.Percent), nominalFrequency, -0.6, 0.6, 99));

            // Only PowerPV records get this criterion. Its interval type is looked up with
            // Family.Unknown, so the general mapping applies to it.
            if (selectedInstrumentFamily == Family.PowerPV)
                list.Add(new PQCriteria(new QuantityInfo(QuantityType.VoltageUnsymmetryNegative, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.VoltageUnsymmetryNegative, Family.Unknown)), new UnitInfo(Unit.Percent), 0, 0, 02, 95));

            // Event criteria use the constructor that takes an EventType, and
            // ListCriteriaProvider.GetCriteriaFor(EventType) finds them by that type.
            list.Add(new PQCriteria(new QuantityInfo(QuantityType.Events, PhaseType.Undefined), UnitInfo.Empty, EventType.Dip, 0, 0, 100, 100));
            list.Add(new PQCriteria(new QuantityInfo(QuantityType.Events, PhaseType.Undefined), UnitInfo.Empty, EventType.ShortInterruption, 0, 0, 10, 100));
            list.Add(new PQCriteria(new QuantityInfo(QuantityType.Events, PhaseType.Undefined), UnitInfo.Empty, EventType.LongInterruption, 0, 0, 10, 100));
            return new ListCriteriaProvider(PQStandard.EVMENO, settings, list);
        }

        /// <summary>
        /// This overload always throws, so callers need the overload that takes the nominal values
        /// and the isBaja flag.
        /// </summary>
        public IPQCriteriaProvider GetDefault(AnalysisSettings settings, PQDataSingleRecord rec)
        {
            throw new System.NotSupportedException();
        }       
    }
}
