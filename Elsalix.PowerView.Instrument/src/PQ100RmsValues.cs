/*
 * PQ100 RMS step that reuses PQ92RmsValues and passes the scaling through.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    internal class PQ100RmsValues : PQ92RmsValues
    {
        public PQ100RmsValues(BaseScaling scaling) : base(scaling)
        {
        }
    }
}
