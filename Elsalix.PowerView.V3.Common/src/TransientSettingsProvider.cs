/*
 * Answers, for one file version and one instrument given at construction, whether two transient
 * settings (trigger type and store mode) are available. The two fields are set once and never
 * change.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common
{
    public class TransientSettingsProvider
    {
        private readonly FileVersion _fileVersion;
        private readonly PVInstrument _instrument;

        public TransientSettingsProvider(FileVersion fileVersion, PVInstrument instrument)
        {
            _fileVersion = fileVersion;
            _instrument = instrument;
        }

        /// <summary>
        /// Detects if the trigger overview setting is supported in the V3 firmware
        /// </summary>
        public bool IsTriggerTypeSupported()
        {
            // The instrument passed to the constructor is checked before the file version. A
            // Transient instrument is accepted whatever InstrumentId the file holds.
            if (_instrument == PVInstrument.Transient)
            {
                return true;
            }

            // Example: Hand needs firmware 10 or later and Tablet needs firmware 2 or later.
            // Instruments not listed return false.
            switch (_fileVersion.InstrumentId)
            {
                case (byte)PVInstrument.Hand: return _fileVersion.FirmwareId >= 10 ? true : false;
                case (byte)PVInstrument.Tablet: return _fileVersion.FirmwareId >= 2 ? true : false;
                case (byte)PVInstrument.ManufacturingTest: return true;
                case (byte)PVInstrument.Console: return true;
                default: return false;
            }
        }

        /// <summary>
        /// Detects if the store mode (snippet/continuos) is supported in V3
        /// </summary>
        public bool IsStoreModeSupported()
        {
            // Only a Console file qualifies, and only from firmware 5: firmware 4 returns false
            // and firmware 5 returns true.
            return _fileVersion.InstrumentId == (byte)PVInstrument.Console
                && !(_fileVersion.FirmwareId < 5);
        }
    }
}
