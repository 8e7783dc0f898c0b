/*
 * Holds a PQInstrument that callers can read or replace, and offers Parse, which returns
 * DeserializationError for every buffer without reading it.
 */
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    public class InstrumentInfoParser
    {
        private PQInstrument _instrument;
        /// <summary>
        /// Has no null or validity check, so any value, including null, is stored as given.
        /// </summary>
        public PQInstrument Instrument
        {
            get { return this._instrument; }
            set { this._instrument = value; }
        }

        public ParserResult Parse(BinaryQueue receiveBuffer)
        {
            return ParserResult.DeserializationError;
        }
    }
}
