/*
 * Holds the settings of the inrush, transient and waveform recorders and the channel mask they
 * share, as plain change-notifying objects. Every setter raises PropertyChanged only when the
 * value differs. The ChannelSelection parts are not forwarded: a change of Flags inside
 * RecordedChannels or TriggerChannels is raised by that ChannelSelection alone, not by the
 * recorder holding it.
 */
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.RemoteConfiguration.Data.Recorders
{
    /// <summary>
    /// Channels as a bit mask, one bit per channel.
    /// </summary>
    public class ChannelSelection : NotifyPropertyChangedBase
    {
        /// <summary>
        /// A byte holds at most eight channel bits; for example, Flags 0x05 sets bits 0 and 2,
        /// selecting two channels.
        /// </summary>
        private byte _flags;

        public byte Flags { get { return _flags; } set { if (value != _flags) { _flags = value; OnPropertyChanged(); } } }
    }

    /// <summary>
    /// The "IN" settings of the inrush recorder. TriggerMode 0 is manual.
    /// </summary>
    public class InrushRecorder : NotifyPropertyChangedBase
    {
        private int _intervalTime, _triggerMode, _triggerDirection, _bufferLengthIp, _pretriggerLengthIp, _maxBufferLength;
        private float _triggerLevelPercent;
        /// <summary>
        /// Created with the recorder, so each recorder owns its own masks, and they are non-null
        /// unless the setter is given null.
        /// </summary>
        private ChannelSelection _recordedChannels = new ChannelSelection();
        private ChannelSelection _triggerChannels = new ChannelSelection();

        public int IntervalTime { get { return _intervalTime; } set { if (value != _intervalTime) { _intervalTime = value; OnPropertyChanged(); } } }
        public int TriggerMode { get { return _triggerMode; } set { if (value != _triggerMode) { _triggerMode = value; OnPropertyChanged(); } } }
        /// <summary>
        /// The selection is compared by reference, so assigning a different object with equal Flags
        /// still raises the change.
        /// </summary>
        public ChannelSelection RecordedChannels { get { return _recordedChannels; } set { if (value != _recordedChannels) { _recordedChannels = value; OnPropertyChanged(); } } }
        /// <summary>
        /// A float compared with !=, so any difference, however small, raises the change; NaN never
        /// equals itself, so assigning NaN raises the change on every set.
        /// </summary>
        public float TriggerLevelPercent { get { return _triggerLevelPercent; } set { if (value != _triggerLevelPercent) { _triggerLevelPercent = value; OnPropertyChanged(); } } }
        public int TriggerDirection { get { return _triggerDirection; } set { if (value != _triggerDirection) { _triggerDirection = value; OnPropertyChanged(); } } }
        public ChannelSelection TriggerChannels { get { return _triggerChannels; } set { if (value != _triggerChannels) { _triggerChannels = value; OnPropertyChanged(); } } }
        public int BufferLengthIp { get { return _bufferLengthIp; } set { if (value != _bufferLengthIp) { _bufferLengthIp = value; OnPropertyChanged(); } } }
        /// <summary>
        /// No relation between pretrigger length, buffer length and MaxBufferLength is enforced;
        /// any int is stored.
        /// </summary>
        public int PretriggerLengthIp { get { return _pretriggerLengthIp; } set { if (value != _pretriggerLengthIp) { _pretriggerLengthIp = value; OnPropertyChanged(); } } }
        public int MaxBufferLength { get { return _maxBufferLength; } set { if (value != _maxBufferLength) { _maxBufferLength = value; OnPropertyChanged(); } } }
    }

    /// <summary>
    /// The "TR" settings of the transient recorder; TriggerValueDV is the dV level in volts.
    /// </summary>
    public class TransientRecorder : NotifyPropertyChangedBase
    {
        private int _triggerSource, _triggerMode, _storeBufferLen, _pretriggerLen, _maxBufferLength;
        private float _triggerValueDV;

        public int TriggerSource { get { return _triggerSource; } set { if (value != _triggerSource) { _triggerSource = value; OnPropertyChanged(); } } }
        public int TriggerMode { get { return _triggerMode; } set { if (value != _triggerMode) { _triggerMode = value; OnPropertyChanged(); } } }
        /// <summary>
        /// Same float rule as the inrush trigger level: every distinct value, and every NaN, raises
        /// the change.
        /// </summary>
        public float TriggerValueDV { get { return _triggerValueDV; } set { if (value != _triggerValueDV) { _triggerValueDV = value; OnPropertyChanged(); } } }
        public int StoreBufferLen { get { return _storeBufferLen; } set { if (value != _storeBufferLen) { _storeBufferLen = value; OnPropertyChanged(); } } }
        /// <summary>
        /// Like the other recorders, PretriggerLen is not limited by StoreBufferLen or
        /// MaxBufferLength here.
        /// </summary>
        public int PretriggerLen { get { return _pretriggerLen; } set { if (value != _pretriggerLen) { _pretriggerLen = value; OnPropertyChanged(); } } }
        public int MaxBufferLength { get { return _maxBufferLength; } set { if (value != _maxBufferLength) { _maxBufferLength = value; OnPropertyChanged(); } } }
    }

    /// <summary>
    /// The "WF" settings of the waveform recorder.
    /// </summary>
    public class WaveformRecorder : NotifyPropertyChangedBase
    {
        private int _trigger, _triggerMode, _storeBufferLen, _pretriggerLen, _maxBufferLength;
        private ChannelSelection _recordedChannels = new ChannelSelection();

        /// <summary>
        /// Also created with the recorder and compared by reference, so inner Flags changes are
        /// raised only by the ChannelSelection.
        /// </summary>
        public ChannelSelection RecordedChannels { get { return _recordedChannels; } set { if (value != _recordedChannels) { _recordedChannels = value; OnPropertyChanged(); } } }
        public int Trigger { get { return _trigger; } set { if (value != _trigger) { _trigger = value; OnPropertyChanged(); } } }
        public int TriggerMode { get { return _triggerMode; } set { if (value != _triggerMode) { _triggerMode = value; OnPropertyChanged(); } } }
        public int StoreBufferLen { get { return _storeBufferLen; } set { if (value != _storeBufferLen) { _storeBufferLen = value; OnPropertyChanged(); } } }
        public int PretriggerLen { get { return _pretriggerLen; } set { if (value != _pretriggerLen) { _pretriggerLen = value; OnPropertyChanged(); } } }
        public int MaxBufferLength { get { return _maxBufferLength; } set { if (value != _maxBufferLength) { _maxBufferLength = value; OnPropertyChanged(); } } }
    }
}
