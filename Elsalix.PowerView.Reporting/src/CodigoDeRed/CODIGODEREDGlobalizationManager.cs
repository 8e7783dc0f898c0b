using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;

namespace Elsalix.PowerView.Reporting.CodigoDeRed
{
    /// <summary>
    /// Translates the texts of the Codigo de Red report template through the resources of the given base name.
    /// </summary>
    public class CODIGODEREDGlobalizationManager : GlobalizationManager
    {
        private readonly string _basename;

        public CODIGODEREDGlobalizationManager(string basename, CultureInfo culture)
            : base(basename, culture)
        {
            _basename = basename;
        }

        /// <summary>
        /// Every string key of the neutral resources.
        /// </summary>
        public override string[] GetTextGlobalizedNames()
        {
            var resourceSet = new ResourceManager(_basename, Assembly.GetExecutingAssembly())
                .GetResourceSet(CultureInfo.InvariantCulture, true, true);
            return resourceSet.Cast<DictionaryEntry>().Where(e => e.Value is string).Select(e => (string)e.Key).ToArray();
        }

        /// <summary>
        /// No images of this report are localized.
        /// </summary>
        public override string[] GetImageGlobalizedNames()
        {
            return new string[] { };
        }
    }
}
