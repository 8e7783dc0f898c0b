using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.RemoteConnection;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// The instruments the program has met, kept in the connection settings and keyed by serial
    /// number; the settings are written when the program closes.
    /// </summary>
    internal class KnownInstrumentsManager
    {
        private readonly IList<KnownInstrument> _instruments;

        public KnownInstrumentsManager(IList<KnownInstrument> instruments)
        {
            _instruments = instruments;
        }

        /// <summary>
        /// The stored entry of the instrument, or null for an instrument not met before.
        /// </summary>
        public KnownInstrument GetInstrument(string serialNumber)
        {
            return _instruments.FirstOrDefault(instrument => instrument.SerialNumber == serialNumber);
        }

        /// <summary>
        /// Stores the instrument, in place of the entry with the same serial number if there is one.
        /// </summary>
        public void UpdateInstrument(KnownInstrument instrument)
        {
            for (int i = 0; i < _instruments.Count; i++)
            {
                if (_instruments[i].SerialNumber == instrument.SerialNumber)
                {
                    _instruments[i] = instrument;
                    return;
                }
            }
            _instruments.Add(instrument);
        }
    }
}
