/*
 * Static feature checks that look at a FileVersion's InstrumentId, compared against PVInstrument
 * values cast to byte, and often at its FirmwareId too. Each check answers whether a file from
 * that instrument and firmware carries a given feature. Most checks return false for instrument
 * ids they do not list. IsSignallingSupported instead returns true for every instrument except old
 * Hand firmware. SymScalarsSupported first checks the phase wiring and consults the instrument
 * table only for three-wire wiring.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common
{
    public static class SupportedSettingsProvider
    {
        /// <summary>
        /// RVC instrument support
        /// </summary>
        public static bool IsRVCSupported(FileVersion fileVersion)
        {
            // Example: Hand with firmware 8 returns false and firmware 9 returns true. Tablet
            // needs firmware 3 or later. ElectricalMeter, ManufacturingTest and Console return
            // true for any firmware.
            switch (fileVersion.InstrumentId)
            {
                case (byte)PVInstrument.Hand: return fileVersion.FirmwareId >= 9 ? true : false;
                case (byte)PVInstrument.Tablet: return fileVersion.FirmwareId >= 3 ? true : false;
                case (byte)PVInstrument.ElectricalMeter: return true;
                case (byte)PVInstrument.ManufacturingTest: return true;
                case (byte)PVInstrument.Console: return true;
                default: return false;
            }
        }

        /// <summary>
        /// EVT with waveforms instrument support
        /// </summary>
        public static bool IsEvtWithWfSupported(FileVersion fileVersion)
        {
            // ElectricalMeter is not listed here, so it falls to the default and returns false.
            switch (fileVersion.InstrumentId)
            {
                case (byte)PVInstrument.Hand: return fileVersion.FirmwareId >= 7 ? true : false;
                case (byte)PVInstrument.Tablet: return true;
                case (byte)PVInstrument.ManufacturingTest: return true;
                case (byte)PVInstrument.Console: return true;
                default: return false;
            }
        }
        
        /// <summary>
        /// ALM with waveforms instrument support
        /// </summary>
        public static bool IsAlmWithWfSupported(FileVersion fileVersion)
        {
            // This uses the same instrument and firmware table as IsEvtWithWfSupported: Hand from
            // firmware 7, and Tablet, ManufacturingTest and Console for any firmware.
            switch (fileVersion.InstrumentId)
            {
                case (byte)PVInstrument.Hand: return fileVersion.FirmwareId >= 7 ? true : false;
                case (byte)PVInstrument.Tablet: return true;
                case (byte)PVInstrument.ManufacturingTest: return true;
                case (byte)PVInstrument.Console: return true;
                default: return false;
            }
        }

        /// <summary>
        /// Signalling instrument support
        /// </summary>
        public static bool IsSignallingSupported(FileVersion fileVersion)
        {
            // Only Hand below firmware 9 is rejected. Every other InstrumentId returns true,
            // including ids that no switch here lists.
            if (fileVersion.InstrumentId == (byte)PVInstrument.Hand && fileVersion.FirmwareId < 9)
                return false;

            return true;
        }

        /// <summary>
        /// Waveform interval record instrument support
        /// </summary>
        public static bool IsWaveformIntervalSupported(FileVersion fileVersion)
        {
            // This matches IsRVCSupported, except that ElectricalMeter is not listed here and so
            // returns false.
            switch (fileVersion.InstrumentId)
            {
                case (byte)PVInstrument.Hand: return fileVersion.FirmwareId >= 9 ? true : false;
                case (byte)PVInstrument.Tablet: return fileVersion.FirmwareId >= 3 ? true : false;
                case (byte)PVInstrument.ManufacturingTest: return true;
                case (byte)PVInstrument.Console: return true;
                default: return false;
            }
        }

        /// <summary>
        /// Symmetrical scalars
        /// </summary>
        public static bool SymScalarsSupported(PhaseWiring wiring, FileVersion fileVersion)
        {
            // Any wiring other than ThreeWire returns true for any instrument. Only three-wire
            // files reach the firmware table below.
            if (wiring != PhaseWiring.ThreeWire)
                return true;

            switch (fileVersion.InstrumentId)
            {
                // Example: three-wire data from Hand firmware 10 returns false and firmware 11
                // returns true. Tablet and ElectricalMeter need firmware 7 or later.
                case (byte)PVInstrument.Hand: return fileVersion.FirmwareId >= 11 ? true : false;
                case (byte)PVInstrument.Tablet: return fileVersion.FirmwareId >= 7 ? true : false;
                case (byte)PVInstrument.ElectricalMeter: return fileVersion.FirmwareId >= 7 ? true : false;
                case (byte)PVInstrument.ManufacturingTest: return true;
                case (byte)PVInstrument.Console: return true;
                default: return false;
            }
        }
        
        /// <summary>
        /// FV18
        /// </summary>
        public static bool IsFv18Waveform(FileVersion fileVersion)
        {
            // Tablet qualifies from firmware 2, lower than its threshold of 3 in IsRVCSupported.
            switch (fileVersion.InstrumentId)
            {
                case (byte)PVInstrument.Hand: return fileVersion.FirmwareId >= 9 ? true : false;
                case (byte)PVInstrument.Tablet: return fileVersion.FirmwareId >= 2 ? true : false;
                case (byte)PVInstrument.ElectricalMeter: return true;
                case (byte)PVInstrument.ManufacturingTest: return true;
                case (byte)PVInstrument.Console: return true;
                default: return false;
            }
        }
    }
}
