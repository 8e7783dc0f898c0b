/*
 * Holds a version whose three parts are fixed when it is constructed and formats it as text.
 */
using System.Globalization;

namespace Elsalix.PowerView.V3.Common.SoftwareUpdate
{
    /// <summary>
    /// A firmware version as the instrument reports it (major.minor.build).
    /// </summary>
    public class Version
    {
        public int Major { get; private set; }
        public int Minor { get; private set; }
        public int Build { get; private set; }

        public Version(int major, int minor, int build)
        {
            Major = major;
            Minor = minor;
            Build = build;
        }

        public override string ToString()
        {
            // InvariantCulture keeps the text independent of the current culture; for 3, 1, 12 the
            // result is 3.1.12.
            return string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}", Major, Minor, Build);
        }
    }
}
