/*
 * Bundles the event, periodic and basic settings that SimpleVoltScannerParser.SendSettings hands
 * to the parser together. Each part is created once with this object and its reference cannot be
 * replaced. Its contents stay mutable, so callers fill them in place.
 */
namespace Elsalix.PowerView.Instrument
{
    public class VSUploadSettings
    {
        #region Fields

        private readonly VoltScannerEventSettings _events = new VoltScannerEventSettings();
        private readonly VoltScannerPeriodicsSettings _periodics = new VoltScannerPeriodicsSettings();
        private readonly VSBasicSettings _settings = new VSBasicSettings();

        #endregion

        #region Public Properties

        public VoltScannerEventSettings Events
        {
            get { return _events; }
        }

        public VoltScannerPeriodicsSettings Periodics
        {
            get { return _periodics; }
        }

        public VSBasicSettings Settings
        {
            get { return _settings; }
        }

        #endregion
    }
}
