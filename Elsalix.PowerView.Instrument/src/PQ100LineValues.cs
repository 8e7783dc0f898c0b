/*
 * Adds nothing to BaseLineValues, so its line value handling is inherited unchanged.
 */
namespace Elsalix.PowerView.Instrument
{
    class PQ100LineValues : BaseLineValues
    {
    }
}
