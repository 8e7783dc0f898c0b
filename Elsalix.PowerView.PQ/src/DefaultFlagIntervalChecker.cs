using System.Linq;
using Itenso.TimePeriod;

namespace Elsalix.PowerView.PQ
{
    public class DefaultFlagIntervalChecker : IFlagIntervalChecker
    {
        public DefaultFlagIntervalChecker()
        {

        }

        /// <summary>
        /// Any set bit flags the interval, including a negative value where only the sign bit is
        /// set.
        /// </summary>
        public bool IsIntervalFlagged(int fullFlag)
        {
            if (fullFlag != 0) { return true; }
            return false;
        }

        /// <summary>
        /// As above for a wrapped flag: any flag code that is set flags the interval.
        /// </summary>
        public bool IsIntervalFlagged(IPQFlag fullFlag)
        {
            return System.Enum.GetValues(typeof(PQFlag.FlagCode)).Cast<PQFlag.FlagCode>().Any(fullFlag.CheckFlag);
        }

        public bool IsIntervalFlagged(IPQFlag fullFlag, TimeRange interval) => IsIntervalFlagged(fullFlag);

        public bool IsAnyIntervalFlagged(params IPQFlag[] fullFlag) => fullFlag.Any(IsIntervalFlagged);
    }

}
