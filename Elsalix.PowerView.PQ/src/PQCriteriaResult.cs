namespace Elsalix.PowerView.PQ
{
    using System;

    /// <summary>
    /// The outcome of checking one criterion against one measurement or event count: pass or
    /// fail, the largest errors and how many intervals were considered and out of limits.
    /// </summary>
    public class PQCriteriaResult : ISupportQuantityUnit
    {
        public PQCriteria PQCriteria { get; set; }

        public bool Passed { get; set; }

        public double MaxPositiveError { get; set; }

        public double MaxNegativeError { get; set; }

        /// <summary>
        /// The largest error in percent of the allowed limit.
        /// </summary>
        public double MaxRelativeError { get; set; }

        public double MaxPositiveErrorStandard { get; set; }

        public double MaxNegativeErrorStandard { get; set; }

        public int NumberOfIntervalsConsidered { get; set; }

        public int NumberOfIntervalsOutsideLimits { get; set; }

        public int NumberOfFlaggedIntervalsConsidered { get; set; }

        public DeltaInfo[] AllDeltas { get; set; } = new DeltaInfo[0];

        public DeltaInfo[] AllOutOfLimitDeltas { get; set; } = new DeltaInfo[0];

        public DeltaInfo[] OutOfLimitDeltasNotPercentZero { get; set; } = new DeltaInfo[0];

        public QuantityInfo QuantityInfo => PQCriteria?.QuantityInfo ?? QuantityInfo.Empty;

        public UnitInfo UnitInfo => PQCriteria?.UnitInfo ?? UnitInfo.Empty;

        /// <summary>
        /// The unit the criterion's limits are given in.
        /// </summary>
        public UnitInfo CriteriaUnit => PQCriteria?.CriteriaUnit ?? UnitInfo.Empty;

        public EventType EventType => PQCriteria?.EventType ?? EventType.Unknown;

        public double MaxThreshold => PQCriteria?.MaxThreshold ?? double.NaN;

        public double MinThreshold => PQCriteria?.MinThreshold ?? double.NaN;

        /// <summary>
        /// A copy with its own copy of the criterion, so the copy can be retagged.
        /// </summary>
        public PQCriteriaResult GetUniqueDeepCopy()
        {
            var copy = (PQCriteriaResult)MemberwiseClone();
            copy.PQCriteria = PQCriteria?.GetUniqueDeepCopy();
            return copy;
        }

        public override string ToString()
        {
            return String.Format("{0}: {1}, max +{2} / {3}, {4} of {5} intervals out of limits", QuantityInfo, Passed ? "passed" : "failed",
                MaxPositiveError, MaxNegativeError, NumberOfIntervalsOutsideLimits, NumberOfIntervalsConsidered);
        }
    }
}
