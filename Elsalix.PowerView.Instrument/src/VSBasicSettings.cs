/*
 * Holds the four VoltScanner basic settings that VoltScannerNativeMethods decodes from, and
 * encodes into, bits 0 to 3 of a settings word; each property reads or writes its field with no
 * checks.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    /// <summary>
    /// Voltage defaults to Line; the other settings start at their enum defaults.
    /// </summary>
    public class VSBasicSettings
    {
        #region Fields

        private VSMode _mode;
        private VSFrequency _freq;
        /// <summary>
        /// Starting at Volt120 means a fresh instance encodes to 0x04, with only bit 2 set.
        /// </summary>
        private VSVoltage _volt = VSVoltage.Volt120;
        private VSMemory _mem;

        #endregion

        #region Public Properties

        public VSMode Mode
        {
            get { return _mode; }
            set { _mode = value; }
        }

        public VSFrequency Frequency
        {
            get { return _freq; }
            set { _freq = value; }
        }

        public VSVoltage Voltage
        {
            get { return _volt; }
            set { _volt = value; }
        }

        public VSMemory Memory
        {
            get { return _mem; }
            set { _mem = value; }
        }

        #endregion
    }
}
