/*
 * Holds the connection settings as change-notifying values, each raising PropertyChanged only when
 * set to a different value. Nothing here checks whether a value is one the instrument accepts.
 */
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.RemoteConfiguration.Data.Settings
{
    /// <summary>
    /// The "CO" settings: synchronisation channel, wiring, current range, voltage range (2 is the
    /// range read with two decimals) and system frequency.
    /// </summary>
    public class ConnectionSetup : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Defaults are Demodulated for the sync channel and four-wire for the wiring; the three
        /// int settings start at 0.
        /// </summary>
        private QuantityType _syncChannel = QuantityType.Demodulated;
        private PhaseWiring _phaseWiring = PhaseWiring.FourWire;
        private int _currentPercentRange, _voltageRange, _systemFrequency;

        public QuantityType SyncChannel { get { return _syncChannel; } set { if (value != _syncChannel) { _syncChannel = value; OnPropertyChanged(); } } }
        public PhaseWiring PhaseWiring { get { return _phaseWiring; } set { if (value != _phaseWiring) { _phaseWiring = value; OnPropertyChanged(); } } }
        public int CurrentPercentRange { get { return _currentPercentRange; } set { if (value != _currentPercentRange) { _currentPercentRange = value; OnPropertyChanged(); } } }
        /// <summary>
        /// Stored as the plain int code; no scaling is applied here.
        /// </summary>
        public int VoltageRange { get { return _voltageRange; } set { if (value != _voltageRange) { _voltageRange = value; OnPropertyChanged(); } } }
        public int SystemFrequency { get { return _systemFrequency; } set { if (value != _systemFrequency) { _systemFrequency = value; OnPropertyChanged(); } } }
    }
}
