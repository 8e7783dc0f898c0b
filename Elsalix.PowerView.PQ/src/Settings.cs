/*
 * Holds process-wide event settings in one static instance made by the field initializer; Current
 * is never reassigned here, and the protected constructor still allows subclasses.
 */
namespace Elsalix.PowerView.PQ
{
    /// <summary>
    ///     Singleton wrapper
    /// </summary>
    public class Settings
    {
        private static Settings _current = new Settings();

        protected Settings()
        {
        }

        public static Settings Current => _current;

        public EN50160EventOptions EN50160EventCalculationMode
        {
            get => _en50160EventCalculationMode;
            set => _en50160EventCalculationMode = value;
        }

        public bool SaveSystemEvents
        {
            get => _saveSystemEvents;
            set => _saveSystemEvents = value;
        }

        /// <summary>
        /// By default dips, surges, interruptions and residual voltage are all enabled as combined
        /// flags.
        /// </summary>
        private EN50160EventOptions _en50160EventCalculationMode =
            EN50160EventOptions.VoltageDips |
            EN50160EventOptions.VoltageSurges |
            EN50160EventOptions.Interruptions |
            EN50160EventOptions.ResidualVoltage;

        /// <summary>
        /// System events are saved unless a caller turns this off.
        /// </summary>
        private bool _saveSystemEvents = true;
    }
}
