// String resources of the report settings and pages; the texts are in CUSTOM_SUBREPORTResources.resx beside this file.
using System.Globalization;
using System.Resources;

namespace Elsalix.PowerView.Reporting.Custom.Resources
{
    internal class CUSTOM_SUBREPORTResources
    {
        private static ResourceManager _resourceManager;

        internal static ResourceManager ResourceManager =>
            _resourceManager ?? (_resourceManager = new ResourceManager("Elsalix.PowerView.Reporting.Custom.Resources.CUSTOM_SUBREPORTResources", typeof(CUSTOM_SUBREPORTResources).Assembly));

        internal static CultureInfo Culture { get; set; }
    }
}
