/*
 * Decides whether a nominal frequency can be selected for the instrument described by the stored
 * FileVersion: 400 and 55 are checked against instrument id and firmware id, and every other value
 * is accepted.
 */
using Elsalix.PowerView.Common.Interfaces;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    public class FrequencySupported : IFrequencySupported, ISettingSupported<int>
    {
        private readonly FileVersion _fileVersion;

        public FrequencySupported(FileVersion fileVersion)
        {
            _fileVersion = fileVersion;
        }

        public bool IsSupported(int frequency)
        {
            if (frequency == 400)
            {
                return Is400HzSupported();
            }
            if (frequency != 55)
            {
                return true;
            }
            return IsVfdSupported();
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so instrument ids 4 and 5 pass at any firmware, while
        /// id 2 needs firmware 5 or higher.
        /// </summary>
        private bool IsVfdSupported() =>
            IsMavo500() && _fileVersion.FirmwareId >= 5 || IsCataMotorSolar();

        private bool Is400HzSupported() =>
            IsMavo500() && _fileVersion.FirmwareId >= 7 || IsCataMotorSolar();

        private bool IsMavo500() => _fileVersion.InstrumentId == 2;

        private bool IsCataMotorSolar() => _fileVersion.InstrumentId == 4 || _fileVersion.InstrumentId == 5;
    }
}
