/*
 * Version info that adds a rule to the base compatibility check: both version strings must share
 * the same major number.
 */
using System;
using Elsalix.PowerView;

namespace Elsalix.Updater
{
    public class MajorVersionInfo : VersionInfo
    {
        public override bool IsCompatibleWith(IVersionInfo other)
        {
            // An unparsable or null version string throws inside the try and is caught, so the
            // result is false; "2.0.510" against "2.3.1" passes.
            try
            {
                return base.IsCompatibleWith(other) && new Version(Version).Major == new Version(other.Version).Major;
            }
            catch { }
            return false;
        }

        public MajorVersionInfo(string version) : base(version) { }

        public MajorVersionInfo(string version, ICompatibilityInfo vendor, ICompatibilityInfo architecture)
            : base(version, vendor, architecture) { }
    }
}
