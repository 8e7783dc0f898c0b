/*
 * Identifies the PowerView package and turns release names and archive file names into version
 * information. Release names go through Remove with the product words before parsing. File names
 * go through Remove with the vendor prefixes and the zip extension, and the rest is split on dots.
 * The first four parts form the version, and an optional fifth part can supply a compatibility
 * tag.
 */
using System;
using System.Linq;

using Elsalix.PowerView;
using Elsalix.PowerView.PQ;

namespace Elsalix.Updater
{
    public class PowerViewPackageInfo : BasePackageInfo
    {
        #region public properties 

        /// <summary>
        /// PowerView ID
        /// </summary>
        public override int ID 
        {
            get { return 82; }
        }

        #endregion

        #region public methods 

        /// <summary>
        /// Returns release version information parsed from release name string
        /// </summary>
        /// <param name="releaseName"></param>
        public override IVersionInfo ParseReleaseVersion(string releaseName)
        {
            return new VersionInfo(Remove(releaseName, new string[] { "Elsalix", "PowerView" }));
        }

        /// <summary>
        /// Returns file version information parsed from file name string
        /// </summary>
        /// <param name="fileName"></param>
        public override IVersionInfo ParseFileVersion(string fileName)
        {
            string version = Remove(fileName, new string[] { VendorInfo.AssemblyAppNamePrefix, VendorInfo.AssemblyCompanyNamePrefix, ".zip" });
            string[] parsed = version.Split(new char[] { '.' });

            if (parsed.Length <= 4)
            {
                return new VersionInfo(version);
            }

            // Compatibility
            ICompatibilityInfo compatibility = CompatibilityInfo.Neutral;
            // Only a fifth part other than light or full, as in 1.2.3.4.abc, becomes the
            // compatibility. Six or more parts keep it neutral.
            if (parsed.Length == 5 &&
                parsed[4] != "light" && parsed[4] != "full")
            {
                compatibility = new CompatibilityInfo(parsed[4]);
            }

            // Only the first four parts survive, so both 1.2.3.4.light and 1.2.3.4.abc yield
            // version 1.2.3.4.
            return new VersionInfo(string.Join(".", parsed, 0, 4), CompatibilityInfo.Neutral, compatibility, null);
        }
        #endregion
    }
}
