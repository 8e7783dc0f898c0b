/*
 * Declares PQ110 RMS values, which pass the scaling on to PQ100RmsValues.
 */
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    class PQ110RmsValues : PQ100RmsValues
    {
        public PQ110RmsValues(BaseScaling scaling) : base(scaling)
        {

        }
    }
}
