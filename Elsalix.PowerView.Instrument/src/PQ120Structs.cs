using Elsalix.PowerView.PQ;
using System.Linq;

namespace Elsalix.PowerView.Instrument
{
    /// <summary>
    /// Contains every binary structure that we can receive from PQ120. 
    /// </summary>
    internal class PQ120Structs : PQ110_690Structs
    {

    }
}
