/*
 * Adds no behaviour of its own: the constructor forwards every argument to FullIntervalsProvider,
 * and flagged data stays included unless false is passed.
 */
namespace Elsalix.PowerView.PQ
{
    public class CodigoDeRedIntervalsProvider : FullIntervalsProvider
    {
        public CodigoDeRedIntervalsProvider(PQDataSingleRecord singleRec, IPQCriteriaProvider criteriaProvider, IFlagIntervalChecker flagIntervalChecker, ITargetPhaseType targetPhaseType, bool includeFlaggedData = true)
            :
            base(singleRec, criteriaProvider, flagIntervalChecker, targetPhaseType, includeFlaggedData)
        {
        }
    }
}
