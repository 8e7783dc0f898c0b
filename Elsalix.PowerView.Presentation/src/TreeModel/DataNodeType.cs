/*
 * Flag values that classify tree nodes as roots, sites, records, data, groups and views. The enum
 * is backed by a 64-bit long so that bits above 31 fit. A node kind is tested with a bitwise AND,
 * either against a single bit or against one of the mask members.
 */
using System;

namespace Elsalix.PowerView.Presentation.TreeModel
{
	[Flags]
	public enum DataNodeType : long
    {
        None 	                = 0,
        Root 	                = 1 << 0,
        Site 	                = 1 << 1,
        SubSite                 = 1 << 2,
        Instrument              = 1 << 3,
        #region Records
        /// <summary>
        /// Mask over bits 4 through 15, which hold the record bits below, so any record kind ANDed
        /// with it gives a nonzero result.
        /// </summary>
        RecordFilter            = 0xFFF0,
        RecordGeneral           = 1 << 4,
        RecordIp                = 1 << 5,
        RecordInrush            = 1 << 6,
        RecordVoltageQuality    = 1 << 7,
        RecordWaveform          = 1 << 8,
        RecordLongWaveform      = 1 << 9,
        RecordTransient         = 1 << 10,
        /// <summary>
        /// Combination of two bits, not a bit of its own: HasFlag(RecordTriggered) needs both bits
        /// set, while a nonzero AND with it matches either one.
        /// </summary>
        RecordTriggered         = RecordLongWaveform | RecordTransient,
        RecordEventTable        = 1 << 12,
        RecordAlarmTable        = 1 << 13,
        RecordInrushXt          = 1 << 14,
        RecordEmeter            = 1 << 15,
        #endregion
        #region Data
        WaveformData        = 1 << 16,
        LoggingData         = 1 << 17,
        HarmonicsData       = 1 << 18,
        InterHarmonicsData  = 1 << 19,
        InrushData          = 1 << 20,
        LongWaveformData    = 1 << 21,
        TransientData       = 1 << 22,
        /// <summary>
        /// Like RecordTriggered, this joins the LongWaveformData and TransientData bits.
        /// </summary>
        TriggeredData       = LongWaveformData | TransientData,
		EnergyData          = 1 << 27,
		#endregion
		#region Groups
		/// <summary>
		/// Mask over bits 16 through 27, which hold the data bits above, so EnergyData at bit 27
		/// falls inside it.
		/// </summary>
		DataFilter              = 0x0FFF0000,
        #region Group by Vq events
        VoltageEventsGroup  	  = 1 << 28,                    
        VoltageEvent  	          = 1 << 29,
		#endregion
		#region Group by alarms
		AlarmsGroup               = 1 << 30,
		/// <summary>
		/// 1u keeps bit 31 positive; an int 1 &lt;&lt; 31 would be negative and would sign-extend
		/// into every high bit of the long.
		/// </summary>
		Alarm                     = 1u << 31,
		#endregion
		#region Group by Vq events (Vq events / Native)
		/// <summary>
		/// From here on 1L is required, because an int shift by 32 wraps to a shift by 0 and would
		/// give 1.
		/// </summary>
		VoltageEventsGroupNative  = 1L << 32,
		#endregion

		TabularData   = 1L << 33,
		#endregion
		PhaseDiagram = 1L << 34,

		ViewSnapshot	       = 1L << 36,
		ViewSnapshotUnsaved	   = 1L << 37,

		PowerGroup = 1L << 40,

        Group   = 1L << 41,
        
		#region Group management
		SystemGroup           = 1L << 42,
		/// <summary>
		/// Mask joining bits 40, 41 and 42.
		/// </summary>
		GroupFilter           = PowerGroup | Group | SystemGroup,
		#endregion

		SystemAlarmsGroup = 1L << 44,

		SignallingEventsGroup = 1L << 48,
		SignallingEvent = 1L << 49,

		RvcEvent = 1L << 50,
		RvcEventsGroup          = 1L << 51,
		
		SystemAdvancedAlarmsGroup = 1L << 52,
		TransientGroup          = 1L<<53,
		InrushGroup          = 1L<<54,
    }
}
