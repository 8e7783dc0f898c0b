/*
 * Trigger channel codes start at 1; L12 jumps to 7.
 */
namespace Elsalix.PowerView.PQ.PV
{
    public enum TRIG_CHANNEL
    {
        NONE = 1,
        L1,
        L2,
        L3,
        L12 = 7,
        L23,
        L31,
        TOT
    }
}
