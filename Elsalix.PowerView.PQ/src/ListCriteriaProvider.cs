/*
 * Holds a list of criteria for one standard and one settings object, and matches criteria to
 * measurements in both directions. GetCriteriaFor and GetMeasurementsForCriteria share
 * MeasurementMatches, which checks quantity type, interval flags, harmonic number, phase and tag
 * in that order. Event criteria are looked up separately by event type. Equality compares the
 * criteria, the standard and two settings fields.
 */
using System.Collections.Generic;
using System.Linq;

namespace Elsalix.PowerView.PQ
{
    public class ListCriteriaProvider : IPQCriteriaProvider, ITypeInfo
    {
        public AnalysisSettings Settings { get; private set; }
        public PQStandard Standard { get; private set; }
        /// <summary>
        /// Replacing the list changes what later lookups return. The lazy sequences from
        /// GetCriteriaFor read the list only when they are enumerated.
        /// </summary>
        public IList<PQCriteria> List { get; set; }

        public ListCriteriaProvider(PQStandard standard, AnalysisSettings settings, IList<PQCriteria> criteriaList)
        {
            List = criteriaList;
            Standard = standard;
            Settings = settings;
        }

        /// <summary>
        /// Phase-specific measurements with phase number 0 get no criteria. Delta-voltage
        /// measurements get every DeltaVoltage criterion without the interval, harmonic or tag
        /// checks. Every other measurement goes through MeasurementMatches.
        /// </summary>
        public IEnumerable<PQCriteria> GetCriteriaFor(IPQMeasurementInfo measurement)
        {
            if (measurement.QuantityInfo.PhaseType != PhaseType.Totals && measurement.QuantityInfo.PhaseNumber == 0)
                return Enumerable.Empty<PQCriteria>();

            if (measurement.QuantityInfo.QuantityType == QuantityType.DeltaVoltage)
                return List.Where(c => c.QuantityInfo.QuantityType == QuantityType.DeltaVoltage);

            return List.Where(c => MeasurementMatches(measurement, c));
        }

        private static bool MeasurementMatches(IPQMeasurementInfo m, ISupportQuantityInfo c)
        {
            if (m == null)
                return false;

            // A criterion for a base quantity also matches qualified or signed variants, because
            // the measurement's stripped type is accepted too.
            if (!(c.QuantityInfo.QuantityType == m.QuantityInfo.QuantityType || c.QuantityInfo.QuantityType == m.QuantityInfo.QuantityTypeWithoutQualifierAndSign))
                return false; // QuantityType must match

            // A criterion interval of 0 accepts any measurement; otherwise the two must share at
            // least one flag bit. Example: a RmsAvg criterion matches a measurement whose
            // IntervalType has the RmsAvg bit set among other bits.
            if (!(c.QuantityInfo.IntervalType == 0 || (c.QuantityInfo.IntervalType & m.IntervalType) > 0))
                return false; // IntervalType must match

            // Example: a harmonic criterion for harmonic 5 rejects a single harmonic 7 but accepts
            // a measurement that is not a single harmonic. Non-harmonic criteria apply the same
            // rule to single interharmonics.
            bool harmonicSinterharmonicMatches = c.QuantityInfo.IsHarmonic ?
                !m.QuantityInfo.IsSingleHarmonic || m.QuantityInfo.HarmonicNumber == c.QuantityInfo.HarmonicNumber :
                !m.QuantityInfo.IsSingleInterHarmonic || m.QuantityInfo.HarmonicNumber == c.QuantityInfo.HarmonicNumber;
            if (!harmonicSinterharmonicMatches)
                return false; // Harmonic must match if the sources has a harmonic number assigned

            // Repeats the guard in GetCriteriaFor, so GetMeasurementsForCriteria also drops
            // phase-specific measurements with phase number 0.
            if ((!(m.QuantityInfo.PhaseType == PhaseType.Totals || m.QuantityInfo.PhaseNumber != 0)))
                return false; // Matching phase or Totals

            // The tags are compared with ==, so the criterion and the measurement must carry equal
            // AdditionalInfo.
            if (!(c.QuantityInfo.AdditionalInfo == m.QuantityInfo.AdditionalInfo))
                return false; // match to Tag if defined

            return true;
        }


        /// <summary>
        /// Unlike GetCriteriaFor, this result is materialized with ToList, so it is fixed at call
        /// time. Null measurements are dropped by MeasurementMatches.
        /// </summary>
        public IEnumerable<IPQMeasurementInfo> GetMeasurementsForCriteria(PQCriteria criteria, IEnumerable<IPQMeasurementInfo> measurements)
        {
            return measurements.Where(m => MeasurementMatches(m, criteria)).ToList();
        }

        /// <summary>
        /// Returns only Events criteria with exactly this event type, for example the single Dip
        /// criterion built by EvmenoDefaultCriteriaProvider.
        /// </summary>
        public IEnumerable<PQCriteria> GetCriteriaFor(EventType eType)
        {
            return List.Where(c => c.QuantityInfo.QuantityType == QuantityType.Events && c.EventType == eType);
        }

        /// <summary>
        /// Criteria are compared position by position, so the same criteria in a different order
        /// are unequal. From Settings only LongInterruptionTimeThreshold and
        /// ShouldIgnoreFlaggedIntervals take part.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;
            if (obj == null || !obj.GetType().Equals(GetType()))         // This also checks that obj is of the right type
                return base.Equals(obj);
            if (obj is ListCriteriaProvider)
            {
                var other = (ListCriteriaProvider)obj;
                if (List != null)
                {
                    if (List.Count != other.List.Count)
                        return false;
                    for (int i = 0, len = List.Count; i < len; i++)
                        if (!ReferenceEquals(List[i], other.List[i]))
                            if (List[i] != null && !List[i].Equals(other.List[i]))
                                return false;
                }

                if (Standard != other.Standard)
                    return false;
                if (Settings.LongInterruptionTimeThreshold != other.Settings.LongInterruptionTimeThreshold)
                    return false;
                if (Settings.ShouldIgnoreFlaggedIntervals != other.Settings.ShouldIgnoreFlaggedIntervals)
                    return false;

                return true;
            }

            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #region ITypeInfo<PQType> Members

        [System.Xml.Serialization.XmlIgnore]
        public PQType PQType => PQType.ListCriteriaProvider;
        #endregion
    }
}
