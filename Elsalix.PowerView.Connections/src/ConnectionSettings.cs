/*
 * Holds process-wide connection options in a single shared GlobalSettings instance; the protected
 * constructor lets only subclasses create others.
 */
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Connections
{
    public class ConnectionSettings
    {
        public static ConnectionSettings GlobalSettings { get; } = new ConnectionSettings();

        public bool DisableWatchdogTimeouts { get; set; }

        protected ConnectionSettings()
        {
        }
    }
}
