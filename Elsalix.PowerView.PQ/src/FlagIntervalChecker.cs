/*
 * Tells whether PQ flags mark an interval by testing each flag against a list of applicable flag
 * codes. The list is fetched from IApplicableFlagCodes on the first check and then kept for the
 * lifetime of this instance.
 */
using System.Collections.Generic;
using System.Linq;
using Itenso.TimePeriod;

namespace Elsalix.PowerView.PQ
{
    public class FlagIntervalChecker : IFlagIntervalChecker
    {
        private readonly IApplicableFlagCodes _applicableFlagCodes;

        private IList<PQFlag.FlagCode> _cache;

        public FlagIntervalChecker(IApplicableFlagCodes applicableFlagCodes)
        {
            _applicableFlagCodes = applicableFlagCodes;
        }

        public bool IsIntervalFlagged(IPQFlag fullFlag)
        {
            if (_cache == null)
            {
                _cache = _applicableFlagCodes.GetApplicableCodes().ToList();
            }

            // True when CheckFlag accepts at least one cached code; an empty code list gives
            // false.
            return _cache.Any(fullFlag.CheckFlag);
        }

        public bool IsIntervalFlagged(IPQFlag fullFlag, TimeRange range)
        {
            //range is ignored because it should have already been filtered by the caller
            return IsIntervalFlagged(fullFlag);
        }

        public bool IsAnyIntervalFlagged(params IPQFlag[] fullFlag)
        {
            // No flags gives false, and checking stops at the first flagged one.
            return fullFlag.Any(IsIntervalFlagged);
        }
    }
}
