/*
 * Adds nothing to PQ92Events, so PQ100 reuses its event handling unchanged.
 */
namespace Elsalix.PowerView.Instrument
{
    class PQ100Events : PQ92Events
    {
    }
}
