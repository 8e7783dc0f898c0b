/*
 * Adds nothing to BaseSymmetry and takes all its behavior from it.
 */
namespace Elsalix.PowerView.Instrument
{
    class PQ92Symmetry: BaseSymmetry
    {
    }
}
