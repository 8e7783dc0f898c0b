// String resources of the report settings and pages; the texts are in CustomReportResources.resx beside this file.
using System.Globalization;
using System.Resources;

namespace Elsalix.PowerView.Reporting.Custom.Resources
{
    internal class CustomReportResources
    {
        private static ResourceManager _resourceManager;

        internal static ResourceManager ResourceManager =>
            _resourceManager ?? (_resourceManager = new ResourceManager("Elsalix.PowerView.Reporting.Custom.Resources.CustomReportResources", typeof(CustomReportResources).Assembly));

        internal static CultureInfo Culture { get; set; }

        internal static string ClientLogo => ResourceManager.GetString("ClientLogo", Culture);

        internal static string CompanyLogo => ResourceManager.GetString("CompanyLogo", Culture);

        internal static string General => ResourceManager.GetString("General", Culture);

        internal static string IncludeEvents => ResourceManager.GetString("IncludeEvents", Culture);

        internal static string ShowEnergyAsCumulative => ResourceManager.GetString("ShowEnergyAsCumulative", Culture);

        internal static string Start => ResourceManager.GetString("Start", Culture);

        internal static string Stop => ResourceManager.GetString("Stop", Culture);
    }
}
