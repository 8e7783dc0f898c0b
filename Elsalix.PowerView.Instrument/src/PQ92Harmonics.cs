/*
 * PQ92 harmonics: BaseHarmonics with nothing overridden or added.
 */
namespace Elsalix.PowerView.Instrument
{
    internal class PQ92Harmonics : BaseHarmonics
    {
    }
}
