using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common
{
    /// <summary>
    /// What a command needs to know of the instrument it talks to: its model, which decides the
    /// reply format.
    /// </summary>
    public class Instrument
    {
        public PVInstrument PVInstrument { get; set; }
    }
}
