/*
 * Counts how many flag values the provider returns for the stored quantity that a given checker
 * marks as flagged.
 */
using System.Linq;

namespace Elsalix.PowerView.PQ
{
    public class FlaggedIntervalsCounter : IIntervalsCounter
    {
        private readonly IFlagArrayProvider _intervalsProvider;
        private readonly QuantityInfo _qInfo;

        public FlaggedIntervalsCounter(IFlagArrayProvider intervalsProvider, QuantityInfo qInfo)
        {
            _intervalsProvider = intervalsProvider;
            _qInfo = qInfo;
        }

        public int GetCount(IFlagIntervalChecker checker)
        {
            // GetFlags is called again on each call, and each raw value is wrapped in a new
            // PQFlag. An empty sequence gives zero.
            return _intervalsProvider.GetFlags(_qInfo)
                .Count(x => checker.IsIntervalFlagged(new PQFlag(x)));
        }
    }
}
