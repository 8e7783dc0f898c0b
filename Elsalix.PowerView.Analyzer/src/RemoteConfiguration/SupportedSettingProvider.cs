/*
 * Answers which recorder settings a given file version supports, using fixed version thresholds;
 * each check is independent and reads only the number.
 */
namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    internal static class SupportedSettingProvider
    {
        public static bool Is2WSupported(int fileVersion)
        {
            if (fileVersion >= 19)
                return true;
            return false;
        }

        public static bool IsEvtWithWfSupported(int fileVersion)
        {
            // Two ranges, with exclusive upper bounds: 17 to 29 and 110 to 199, so 25 and 150 pass
            // while 30 and 200 fail.
            if ((fileVersion >= 17 && fileVersion < 30) ||
                (fileVersion >= 110 && fileVersion < 200))
                return true;
            return false;
        }

        public static bool IsAlmWithWfSupported(int fileVersion)
        {
            if ((fileVersion >= 17 && fileVersion < 30) ||
                (fileVersion >= 110 && fileVersion < 200))
                return true;
            return false;
        }

        public static bool IsSignallingSupported(int fileVersion)
        {
            if (fileVersion >= 19)
                return true;
            return false;
        }

        public static bool IsDurationSupported(int fileVersion)
        {
            // Supported for every version; the argument is ignored.
            return true;
        }

        public static bool IsSignallingDurThreshSupported(int fileVersion)
        {
            // Needs 17 or later, below the 19 that signalling itself needs.
            if (fileVersion >= 17)
                return true;
            return false;
        }

        public static bool IsEventHysteresisSupported(int fileVersion)
        {
            // Hysteresis needs version 23 or later, so 22 fails.
            if (fileVersion >= 23)
                return true;
            return false;
        }
    }
}
