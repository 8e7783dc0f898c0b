using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    /// <summary>
    /// Mutable parse state that the block parsers share; the CRC and remaining length fields are
    /// public so they can be passed by ref.
    /// </summary>
    public class StateData
    {
        public DataProcessing DataProcessing { get; set; }
        /// <summary>
        /// Throws if DataProcessing has not been set.
        /// </summary>
        public BaseScaling Scaling => DataProcessing.Scaling;

        public int MeasurementsPerChannel;   // Number of samples in all sets
        public int TotalNumberOfChannels;     // Number of channels in all sets

        public int RequestedRecordNo;        // Record address
        public int CurrentRecordNo;          // Current record number
        public int CurrentChannelNo;         // Current record channel
        public int CurrentEventNo;           // Number of events in voltage event sections 
        public int CurrentSampleNo;          // Number of data samples in waveform(s) section 
        public int CurrentWaveformNo;        // Number of waveforms in voltage event section 

        public ushort CalculatedCrc;
        public bool CalculateSingleIpCrc;
        public ushort SingleIpCrc;
        /// <summary>
        /// Unsigned, so counting down past zero wraps to a very large number and does not go
        /// negative.
        /// </summary>
        public uint RemainingDataLength;
        public uint TotalExpectedData;
        public int ExpectedNumberOfItems;

        public InstrumentProperties ConnectedInstrument;

        public bool CircularMiddleRecEndParsed;
    }
}
