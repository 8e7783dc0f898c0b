using System;
using Elsalix.PowerView.PQ;

namespace Elsalix.Updater
{
    /// <summary>
    /// A dotted version such as "2.1.0.5". Two versions are compatible when their vendors and
    /// architectures are. Text that does not parse as a version is never newer than another.
    /// </summary>
    public class VersionInfo : IVersionInfo
    {
        private readonly string _version;
        private readonly ICompatibilityInfo _vendor;
        private readonly ICompatibilityInfo _architecture;
        private readonly PQInstrument _instrument;

        /// <summary>
        /// What a manager returns when no released, compatible version is found.
        /// </summary>
        public static VersionInfo Unknown { get; } = new VersionInfo("0.0.0.0");

        public VersionInfo(string version) : this(version, CompatibilityInfo.Neutral, CompatibilityInfo.Neutral) { }

        /// <summary>
        /// The firmware version of the given instrument.
        /// </summary>
        public VersionInfo(string version, PQInstrument instrument)
            : this(version, CompatibilityInfo.Neutral, CompatibilityInfo.Neutral, instrument) { }

        public VersionInfo(string version, ICompatibilityInfo vendor, ICompatibilityInfo architecture)
            : this(version, vendor, architecture, null) { }

        public VersionInfo(string version, ICompatibilityInfo vendor, ICompatibilityInfo architecture, PQInstrument instrument)
        {
            _version = version;
            _vendor = vendor ?? CompatibilityInfo.Neutral;
            _architecture = architecture ?? CompatibilityInfo.Neutral;
            _instrument = instrument;
        }

        public string Version
        {
            get { return _version; }
        }

        public ICompatibilityInfo Vendor
        {
            get { return _vendor; }
        }

        public ICompatibilityInfo Architecture
        {
            get { return _architecture; }
        }

        /// <summary>
        /// The instrument whose firmware this version is, or null for the program.
        /// </summary>
        public PQInstrument Instrument
        {
            get { return _instrument; }
        }

        public virtual bool IsNewerThan(IVersionInfo other)
        {
            Version mine, theirs;
            if (other == null || !System.Version.TryParse(_version, out mine) || !System.Version.TryParse(other.Version, out theirs))
            {
                return false;
            }

            return mine > theirs;
        }

        public virtual bool IsCompatibleWith(IVersionInfo other)
        {
            return other != null && Vendor.IsCompatibleWith(other.Vendor) && Architecture.IsCompatibleWith(other.Architecture);
        }

        public override string ToString()
        {
            return _version;
        }
    }
}
