/*
 * Defines bit flags for the kinds of node in the data tree, grouped by bit range: tree levels,
 * record kinds, data kinds, event and alarm groups, views and groups. A separate enum lists export
 * formats. Some members are masks that combine others, so test them with a bitwise AND rather than
 * with equality.
 */
using System;


namespace Elsalix.PowerView.Presentation
{
    [Flags]
    public enum DataNodeType : long
    {
        None = 0,
        Root = 0x01,
        Site = 0x02,
        SubSite = 0x04,
        Instrument = 0x08,

        /// <summary>
        /// Mask over bits 4 to 15, covering every Record member from 0x10 up to 0x2000.
        /// </summary>
        RecordFilter = 0xFFF0,
        RecordGeneral = 0x10,
        RecordIp = 0x20,
        RecordInrush = 0x40,
        RecordVoltageQuality = 0x80,
        RecordWaveform = 0x100,
        RecordLongWaveform = 0x200,
        RecordTransient = 0x400,
        /// <summary>
        /// Equals RecordLongWaveform | RecordTransient (0x200 | 0x400).
        /// </summary>
        RecordTriggered = 0x600,
		RecordEventTable = 0x1000,
		RecordAlarmTable = 0x2000,

        WaveformData = 0x10000,
        LoggingData = 0x20000,
        HarmonicsData = 0x40000,
        InterHarmonicsData = 0x80000,
        InrushData = 0x100000,
        LongWaveformData = 0x200000,
        TransientData = 0x400000,
        TriggeredData = 0x600000,
        EnergyData = 0x8000000,
        /// <summary>
        /// Mask over bits 16 to 27, covering every Data member from WaveformData to EnergyData.
        /// </summary>
        DataFilter = 0xFFF0000,
        
        VoltageEventsGroup = 0x10000000,
        VoltageEvent = 0x20000000,
        AlarmsGroup = 0x40000000,
        Alarm = 0x80000000,

        VoltageEventsGroupNative = 0x100000000,
        TabularData = 0x200000000,
        PhaseDiagram = 0x400000000,

        ViewSnapshot = 0x1000000000,
        ViewSnapshotUnsaved = 0x2000000000,

        PowerGroup = 0x10000000000,
        Group = 0x20000000000,
        SystemGroup = 0x40000000000,
        /// <summary>
        /// Equals PowerGroup | Group | SystemGroup.
        /// </summary>
        GroupFilter = 0x70000000000,
        SystemAlarmsGroup = 0x100000000000,

		SignallingEventsGroup =	0x1000000000000,
		SignallingEvent = 0x2000000000000,
		RvcEvent = 0x4000000000000,
		RvcEventsGroup = 0x8000000000000,

    }

	public enum ExportType
	{
		None,
		ExcelXml,
		Csv,
		TabDelimited
	}
}
