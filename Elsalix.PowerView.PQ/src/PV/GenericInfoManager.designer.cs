using System;

namespace Elsalix.PowerView.PQ.PV {
    
    /// <summary>
    /// Supplies all system trigger criteria-specific values from the recording settings.
    /// </summary>
    public enum PVTriggerEnum {
        /// <summary>
        /// No events.
        /// </summary>
        NONE = 0,
        /// <summary>
        /// Manual trigger.
        /// </summary>
        MANUAL,
        /// <summary>
        /// Trigger on events.
        /// </summary>
        EVENTS,
        /// <summary>
        /// Trigger on alarms.
        /// </summary>
        ALARMS,
        /// <summary>
        /// Trigger on events and alarms.
        /// </summary>
        EVENTSALARMS,
        /// <summary>
        /// Voltage level trigger.
        /// </summary>
        LEVELU,
        /// <summary>
        /// Current level trigger.
        /// </summary>
        LEVELI,
        /// <summary>
        /// Envelope trigger.
        /// </summary>
        ENVELOPE,
        /// <summary>
        /// Interval trigger.
        /// </summary>
        INTERVAL,
        /// <summary>
        /// Trigger from the instrument's external input.
        /// </summary>
        ExternalTrig,
        /// <summary>
        /// Mark set on the instrument.
        /// </summary>
        MarkFromInstrument,
        /// <summary>Voltage sag or dip.</summary>
        SipDip,
        /// <summary>Inrush current.</summary>
        IInrush,
        /// <summary>Current ramp-up.</summary>
        IRampUp,
        /// <summary>Voltage level of a transient channel.</summary>
        UC,
        /// <summary>Current envelope of a transient channel.</summary>
        ICE,
        /// <summary>Current level of a transient channel.</summary>
        IC,
    }
    
    public enum StoreModeEnum {
        /// <summary>
        /// None.
        /// </summary>
        NONE,
        /// <summary>
        /// Single recording.
        /// </summary>
        SINGLE = 1,
        /// <summary>
        /// Continuous recording.
        /// </summary>
        CONTINUOUS = 2,

        CONTINUOUS_DYNAMIC = 2,

        NO_LIMIT = 3,
        /// <summary>One capture stored upon each trigger (the value of SINGLE).</summary>
        UPON_TRIGGER = SINGLE,
        /// <summary>Transients stored on trigger without normalising.</summary>
        TriggeredNotNormalized = 4,
        /// <summary>Transients recorded into the instrument database.</summary>
        DbRecording = 5
    }
    
    
    public enum TrigChannel {
        
        None = 1,
        /// <summary>
        /// Trigger on phase 1 respectively U1.
        /// </summary>
        L1 = 2,
        /// <summary>
        /// Trigger on phase 2 respectively U2.
        /// </summary>
        L2 = 3,
        /// <summary>
        /// Trigger on phase 3 respectively U3.
        /// </summary>
        L3 = 4,
        
        L12 = 7,
        
        L23 = 8,
        
        L31 = 9,
        
        Tot = 10,
    }

    public enum TransientTrigChannel
    {
        None = 1,
        /// <summary>
        /// Trigger on input 1 (related to pMemega50.TLE.UType).
        /// </summary>
        U1 = 2,
        /// <summary>
        /// Trigger on input 2.
        /// </summary>
        U2 = 3,
        /// <summary>
        /// Trigger on input 3.
        /// </summary>
        U3 = 4,
        /// <summary>
        /// Trigger on input N.
        /// </summary>
        Un = 5,
        /// <summary>
        /// Trigger on U12.
        /// </summary>
        U12 = 7,
        U23 = 8,
        U31 = 9,

        /// <summary>
        /// Trigger on Tot.
        /// </summary>
        Tot = 10,
        /// <summary>
        /// Trigger on input 1 (related to pMemega50.TLE.IType).
        /// </summary>
        I1 = 11,
        /// <summary>
        /// Trigger on input 2.
        /// </summary>
        I2 = 12,
        /// <summary>
        /// Trigger on input 3.
        /// </summary>
        I3 = 13,
        /// <summary>
        /// Trigger on input N.
        /// </summary>
        In = 14,
    }

    [Flags]
    public enum TrigInlChannel
    {
        /// <summary>
        /// Trigger on input 1 (related to pMemega50.TLE.UType).
        /// </summary>
        L1 = 1,
        /// <summary>
        /// Trigger on input 2.
        /// </summary>
        L2 = 2,
        /// <summary>
        /// Trigger on input 3.
        /// </summary>
        L3 = 4,
        /// <summary>
        /// Trigger on input N.
        /// </summary>
        LN = 8,
    }

    [Flags]
    public enum TransientTriggerChannelAll
    {
        /// <summary>
        /// Level trigger on input 1 (related to pMemega50.TLE.UType).
        /// </summary>
        TrigLevU1 = 1 << 0,
        /// <summary>
        /// Level trigger on input 2.
        /// </summary>
        TrigLevU2 = 1 << 1,
        /// <summary>
        /// Level trigger on input 3.
        /// </summary>
        TrigLevU3 = 1 << 2,
        /// <summary>
        /// Level trigger on input N.
        /// </summary>
        TrigLevUn = 1 << 3,
        /// <summary>
        /// Envelope trigger on input 1 (related to pMemega50.TLE.UType).
        /// </summary>
        TrigEnvU1 = 1 << 4,
        /// <summary>
        /// Envelope trigger on input 2.
        /// </summary>
        TrigEnvU2 = 1 << 5,
        /// <summary>
        /// Envelope trigger on input 3.
        /// </summary>
        TrigEnvU3 = 1 << 6,
        /// <summary>
        /// Envelope trigger on input N.
        /// </summary>
        TrigEnvUn = 1 << 7,
        /// <summary>
        /// Level trigger on input 1 (related to pMemega50.TLE.IType).
        /// </summary>
        TrigLevI1 = 1 << 8,
        /// <summary>
        /// Level trigger on input 2.
        /// </summary>
        TrigLevI2 = 1 << 9,
        /// <summary>
        /// Level trigger on input 3.
        /// </summary>
        TrigLevI3 = 1 << 10,
        /// <summary>
        /// Level trigger on input N.
        /// </summary>
        TrigLevIn = 1 << 11,
        /// <summary>
        /// Envelope trigger on input 1 (related to pMemega50.TLE.IType).
        /// </summary>
        TrigEnvI1 = 1 << 12,
        /// <summary>
        /// Envelope trigger on input 2.
        /// </summary>
        TrigEnvI2 = 1 << 13,
        /// <summary>
        /// Envelope trigger on input 3.
        /// </summary>
        TrigEnvI3 = 1 << 14,
        /// <summary>
        /// Envelope trigger on input N.
        /// </summary>
        TrigEnvIn = 1 << 15,
    }

    public enum TransientTriggerChannel
    {
        TrigNo = 0,

        TrigLevU1,
        TrigLevU2,
        TrigLevU3,
        TrigLevUn,

        TrigEnvU1,
        TrigEnvU2,
        TrigEnvU3,
        TrigEnvUn,

        TrigLevI1,
        TrigLevI2,
        TrigLevI3,
        TrigLevIn,

        TrigEnvI1,
        TrigEnvI2,
        TrigEnvI3,
        TrigEnvIn,

        TrigManual = 99
    }
    
    public enum WaveformSlopeEnum {
        NONE,
        RISE,
        FALL,
        ANY,
    }
    
    public enum InrushSlopeEnum {
        NONE,
        RISE,
        FALL,
        ANY,
    }
    
    public enum IncludeEnum {
        Unknown = 0,
        Off,
        On,
        WithWaveForms,
        Suppressed,
    }

    public enum TransientNGND
    {
        N = 0,
        Gnd = 1,
    }
}
