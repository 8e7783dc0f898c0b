/*
 * Models the general recorder's settings as change-notifying objects. Plain values raise
 * PropertyChanged under their own name when they differ. The nested parts (the recorded items and
 * four harmonic ranges) are attached through Swap, so an edit inside a part is also reported by
 * the recorder under the part's property name. The constructor fills every part, so none is null
 * unless null is assigned later.
 */
using System.ComponentModel;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.RemoteConfiguration.Data.Recorders
{
    /// <summary>
    /// The "RE" settings of the general (periodic) recorder. StartTimeProgrammed is the user's
    /// choice to start at StartTimeUnix and is not sent.
    /// </summary>
    public class GeneralRecorder : NotifyPropertyChangedBase
    {
        private int _recordType, _memoryType, _ipTimeIdx, _numberOfChannels;
        private uint _startTimeUnix, _numberOfIPs, _maxNumberOfIPs;
        private bool _startTimeProgrammed;
        private GeneralRecorderItems _items;
        private HarmonicRangeSetup _voltageHarmonics, _currentHarmonics, _voltageIHarmonics, _currentIHarmonics;

        public GeneralRecorder()
        {
            // Assigned through the properties rather than the fields, so each part gets a
            // forwarder subscribed and stored. The _forwarders initializer has already run before
            // this body, so the dictionary exists here.
            Items = new GeneralRecorderItems();
            VoltageHarmonics = new HarmonicRangeSetup();
            CurrentHarmonics = new HarmonicRangeSetup();
            VoltageIHarmonics = new HarmonicRangeSetup();
            CurrentIHarmonics = new HarmonicRangeSetup();
        }

        /// <summary>
        /// Each setter raises PropertyChanged only when the value differs, so assigning the current
        /// value again is silent.
        /// </summary>
        public int RecordType { get { return _recordType; } set { if (value != _recordType) { _recordType = value; OnPropertyChanged(); } } }
        public int MemoryType { get { return _memoryType; } set { if (value != _memoryType) { _memoryType = value; OnPropertyChanged(); } } }
        public int IpTimeIdx { get { return _ipTimeIdx; } set { if (value != _ipTimeIdx) { _ipTimeIdx = value; OnPropertyChanged(); } } }
        public uint StartTimeUnix { get { return _startTimeUnix; } set { if (value != _startTimeUnix) { _startTimeUnix = value; OnPropertyChanged(); } } }
        public uint NumberOfIPs { get { return _numberOfIPs; } set { if (value != _numberOfIPs) { _numberOfIPs = value; OnPropertyChanged(); } } }
        public int NumberOfChannels { get { return _numberOfChannels; } set { if (value != _numberOfChannels) { _numberOfChannels = value; OnPropertyChanged(); } } }
        public uint MaxNumberOfIPs { get { return _maxNumberOfIPs; } set { if (value != _maxNumberOfIPs) { _maxNumberOfIPs = value; OnPropertyChanged(); } } }
        public bool StartTimeProgrammed { get { return _startTimeProgrammed; } set { if (value != _startTimeProgrammed) { _startTimeProgrammed = value; OnPropertyChanged(); } } }

        public GeneralRecorderItems Items { get { return _items; } set { Swap(ref _items, value); } }
        public HarmonicRangeSetup VoltageHarmonics { get { return _voltageHarmonics; } set { Swap(ref _voltageHarmonics, value); } }
        public HarmonicRangeSetup CurrentHarmonics { get { return _currentHarmonics; } set { Swap(ref _currentHarmonics, value); } }
        public HarmonicRangeSetup VoltageIHarmonics { get { return _voltageIHarmonics; } set { Swap(ref _voltageIHarmonics, value); } }
        public HarmonicRangeSetup CurrentIHarmonics { get { return _currentIHarmonics; } set { Swap(ref _currentIHarmonics, value); } }

        /// <summary>
        /// Replaces a part and passes its changes on under the part's name.
        /// </summary>
        private void Swap<T>(ref T field, T value, [System.Runtime.CompilerServices.CallerMemberName] string name = null) where T : NotifyPropertyChangedBase
        {
            // Assigning the part that is already held does nothing, so a second forwarder is never
            // attached to the same part.
            if (value == field)
                return;
            // The forwarder passes the part's own name together with the inner property name. For
            // example, changing From on VoltageHarmonics is passed on with "VoltageHarmonics" and
            // "From".
            PropertyChangedEventHandler forward = (s, e) => OnPropertyChanged(name, e.PropertyName);
            // The old forwarder is taken from _forwarders because each lambda is a new delegate,
            // and a fresh one would not match for removal. A field is non-null only after an
            // earlier Swap stored its entry, so the key is present here.
            if (field != null)
                field.PropertyChanged -= (PropertyChangedEventHandler)_forwarders[name];
            field = value;
            // Stored even when value is null, overwriting the previous entry, so the dictionary
            // holds one current forwarder per property name.
            _forwarders[name] = forward;
            if (field != null)
                field.PropertyChanged += forward;
            // The property itself is reported only after the old part is detached and the new one
            // attached.
            OnPropertyChanged(name);
        }

        /// <summary>
        /// Keyed by the calling property's name, supplied by CallerMemberName; each value is the
        /// delegate currently subscribed to that part.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<string, System.Delegate> _forwarders = new System.Collections.Generic.Dictionary<string, System.Delegate>();
    }

    /// <summary>
    /// What the general recorder records. OnlyVoltageHarmonics is shared by the harmonics and
    /// the interharmonics field ("2" in either).
    /// </summary>
    public class GeneralRecorderItems : NotifyPropertyChangedBase
    {
        private bool _events, _alarms, _uif, _power, _flicker, _symmetry, _harmonics, _interHarmonics, _onlyVoltageHarmonics;

        public bool Events { get { return _events; } set { if (value != _events) { _events = value; OnPropertyChanged(); } } }
        public bool Alarms { get { return _alarms; } set { if (value != _alarms) { _alarms = value; OnPropertyChanged(); } } }
        public bool UIF { get { return _uif; } set { if (value != _uif) { _uif = value; OnPropertyChanged(); } } }
        public bool Power { get { return _power; } set { if (value != _power) { _power = value; OnPropertyChanged(); } } }
        public bool Flicker { get { return _flicker; } set { if (value != _flicker) { _flicker = value; OnPropertyChanged(); } } }
        public bool Symmetry { get { return _symmetry; } set { if (value != _symmetry) { _symmetry = value; OnPropertyChanged(); } } }
        public bool Harmonics { get { return _harmonics; } set { if (value != _harmonics) { _harmonics = value; OnPropertyChanged(); } } }
        public bool InterHarmonics { get { return _interHarmonics; } set { if (value != _interHarmonics) { _interHarmonics = value; OnPropertyChanged(); } } }
        public bool OnlyVoltageHarmonics { get { return _onlyVoltageHarmonics; } set { if (value != _onlyVoltageHarmonics) { _onlyVoltageHarmonics = value; OnPropertyChanged(); } } }
    }

    /// <summary>
    /// A range of harmonics, given by number, by order or from DC.
    /// </summary>
    public class HarmonicRangeSetup : NotifyPropertyChangedBase
    {
        private HarmonicRangeType _rangeType;
        /// <summary>
        /// From and To are not checked against each other or against RangeType; any int is stored.
        /// </summary>
        private int _from, _to;

        public HarmonicRangeType RangeType { get { return _rangeType; } set { if (value != _rangeType) { _rangeType = value; OnPropertyChanged(); } } }
        public int From { get { return _from; } set { if (value != _from) { _from = value; OnPropertyChanged(); } } }
        public int To { get { return _to; } set { if (value != _to) { _to = value; OnPropertyChanged(); } } }
    }
}
