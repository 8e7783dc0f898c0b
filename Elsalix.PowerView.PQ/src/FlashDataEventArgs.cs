/*
 * Event arguments carrying a raw byte buffer and the PQInstrument it came with, passing null as
 * the base PQDataEventArgs argument.
 */
namespace Elsalix.PowerView.PQ
{
    public class FlashDataEventArgs : PQDataEventArgs
    {
        private readonly PQInstrument _instrument;
        private byte[] _rawData;

        public PQInstrument Instrument { get { return _instrument; } }

        public byte[] RawData { get { return _rawData; } }

        public FlashDataEventArgs(byte[] rawData, PQInstrument inst)
            : base(null)
        {
            _rawData = rawData;
            _instrument = inst;
        }
    }
}
