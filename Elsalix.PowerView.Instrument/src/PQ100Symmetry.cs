/*
 * Declares a PQ100 symmetry step that adds nothing to BaseSymmetry.
 */
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;


namespace Elsalix.PowerView.Instrument
{
    internal class PQ100Symmetry : BaseSymmetry
    {

    }    
}
