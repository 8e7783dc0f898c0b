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
    }

}
