// String resources of the report settings and pages; the texts are in CodigoDeRedResources.resx beside this file.
using System.Globalization;
using System.Resources;

namespace Elsalix.PowerView.Reporting.CodigoDeRed.Resources
{
    internal class CodigoDeRedResources
    {
        private static ResourceManager _resourceManager;

        internal static ResourceManager ResourceManager =>
            _resourceManager ?? (_resourceManager = new ResourceManager("Elsalix.PowerView.Reporting.CodigoDeRed.Resources.CodigoDeRedResources", typeof(CodigoDeRedResources).Assembly));

        internal static CultureInfo Culture { get; set; }

        internal static string CodigoDeRed => ResourceManager.GetString("CodigoDeRed", Culture);

        internal static string CodigoTddSection => ResourceManager.GetString("CodigoTddSection", Culture);

        internal static string CurrentUnbalanceCriteria => ResourceManager.GetString("CurrentUnbalanceCriteria", Culture);

        internal static string ReportDuration => ResourceManager.GetString("ReportDuration", Culture);

        internal static string TddSectionNA => ResourceManager.GetString("TddSectionNA", Culture);

        internal static string VoltageUnbalanceCriteria => ResourceManager.GetString("VoltageUnbalanceCriteria", Culture);

        internal static string MaximumDemand => ResourceManager.GetString("MaximumDemand", Culture);
    }
}
