/*
 * PQ92 line values: BaseLineValues with nothing overridden or added.
 */
namespace Elsalix.PowerView.Instrument
{
    internal class PQ92LineValues : BaseLineValues
    {
    }
}
