/*
 * Reports which general-recorder settings the connected instrument supports. It decides from the
 * instrument id and firmware id in the FileVersion it is given.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    internal class GeneralRecorderSupportedSettings
    {
        private readonly FileVersion _fileVersion;
        public GeneralRecorderSupportedSettings(FileVersion fileVersion)
        {
            _fileVersion = fileVersion;
        }

        /// <summary>
        /// Returns true for every instrument and firmware; the stored version is not consulted.
        /// </summary>
        public bool IsDurationSupported()
        {
            return true;
        }

        /// <summary>
        /// For example, SmartPowerAnalyzer with firmware 10 gives false and with 11 gives true. G2
        /// and PowerQamp pass at any firmware, and unlisted instruments get false.
        /// </summary>
        public bool IsProfileSettingSupported()
        {
            switch (_fileVersion.InstrumentId)
            {
                case (int)PVInstrument.SmartPowerAnalyzer:
                    return _fileVersion.FirmwareId >= 11;

                case (int)PVInstrument.PowerMaster:
                    return _fileVersion.FirmwareId >= 7;

                case (int)PVInstrument.SmartPowerAnalyzer3000:
                    return _fileVersion.FirmwareId >= 7;

                case (int)PVInstrument.G2:
                case (int)PVInstrument.PowerQamp:
                    return true;

                default:
                    return false;
            }
        }
    }
}
