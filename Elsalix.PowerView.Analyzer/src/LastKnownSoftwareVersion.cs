using System;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// The last program version the user was told about, stored in EnvironmentOptions, and
    /// whether the new-version window is shown again (Notify) or at all (AllowNotifications).
    /// </summary>
    [Serializable]
    public class LastKnownSoftwareVersion
    {
        /// <summary>
        /// A fresh record: notifications allowed, no version seen yet.
        /// </summary>
        public static LastKnownSoftwareVersion Empty => new LastKnownSoftwareVersion();

        public string Version { get; set; }

        public bool Notify { get; set; }

        public bool AllowNotifications { get; set; } = true;
    }
}
