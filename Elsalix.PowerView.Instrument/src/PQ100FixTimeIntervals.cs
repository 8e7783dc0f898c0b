/*
 * Adds nothing to PQ92FixTimeIntervals, so its interval handling is inherited unchanged.
 */
namespace Elsalix.PowerView.Instrument
{
    class PQ100FixTimeIntervals : PQ92FixTimeIntervals
    {
    }
}
