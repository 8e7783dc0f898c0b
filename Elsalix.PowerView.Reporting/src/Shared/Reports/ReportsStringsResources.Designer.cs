// String resources of the report settings and pages; the texts are in ReportsStringsResources.resx beside this file.
using System.Globalization;
using System.Resources;

namespace Elsalix.PowerView.Shared.Reports
{
    internal class ReportsStringsResources
    {
        private static ResourceManager _resourceManager;

        internal static ResourceManager ResourceManager =>
            _resourceManager ?? (_resourceManager = new ResourceManager("Elsalix.PowerView.Shared.Reports.ReportsStringsResources", typeof(ReportsStringsResources).Assembly));

        internal static CultureInfo Culture { get; set; }

        internal static string BusVoltage => ResourceManager.GetString("BusVoltage", Culture);

        internal static string ClientLogo => ResourceManager.GetString("ClientLogo", Culture);

        internal static string CompanyLogo => ResourceManager.GetString("CompanyLogo", Culture);

        internal static string ContractedDemand => ResourceManager.GetString("ContractedDemand", Culture);

        internal static string ExcludeAll => ResourceManager.GetString("ExcludeAll", Culture);

        internal static string ExcludeInterrupts => ResourceManager.GetString("ExcludeInterrupts", Culture);

        internal static string FlagData => ResourceManager.GetString("FlagData", Culture);

        internal static string GreatherThanOneMwAndHighVoltage => ResourceManager.GetString("GreatherThanOneMwAndHighVoltage", Culture);

        internal static string IncludeAll => ResourceManager.GetString("IncludeAll", Culture);

        internal static string IncludeCurrentDemand => ResourceManager.GetString("IncludeCurrentDemand", Culture);

        internal static string IncludeCurrentUnbalance => ResourceManager.GetString("IncludeCurrentUnbalance", Culture);

        internal static string IncludeFlicker => ResourceManager.GetString("IncludeFlicker", Culture);

        internal static string IncludeFrequency => ResourceManager.GetString("IncludeFrequency", Culture);

        internal static string IncludeGeneral => ResourceManager.GetString("IncludeGeneral", Culture);

        internal static string IncludeHarmonicsAndTdd => ResourceManager.GetString("IncludeHarmonicsAndTdd", Culture);

        internal static string IncludePowerFactor => ResourceManager.GetString("IncludePowerFactor", Culture);

        internal static string IncludeRequirements => ResourceManager.GetString("IncludeRequirements", Culture);

        internal static string IncludeVoltage => ResourceManager.GetString("IncludeVoltage", Culture);

        internal static string IncludeVoltageUnbalance => ResourceManager.GetString("IncludeVoltageUnbalance", Culture);

        internal static string LessThanOneMw => ResourceManager.GetString("LessThanOneMw", Culture);

        internal static string ManualIsc => ResourceManager.GetString("ManualIsc", Culture);

        internal static string MaxDemandLoadCurr => ResourceManager.GetString("MaxDemandLoadCurr", Culture);

        internal static string NominalVoltageLine => ResourceManager.GetString("NominalVoltageLine", Culture);

        internal static string ShortCurrentTypeString => ResourceManager.GetString("ShortCurrentTypeString", Culture);

        internal static string Start => ResourceManager.GetString("Start", Culture);

        internal static string Stop => ResourceManager.GetString("Stop", Culture);

        internal static string TrafoCapac => ResourceManager.GetString("TrafoCapac", Culture);

        internal static string TrafoImpedancePerc => ResourceManager.GetString("TrafoImpedancePerc", Culture);

        internal static string u115 => ResourceManager.GetString("u115", Culture);

        internal static string u138 => ResourceManager.GetString("u138", Culture);

        internal static string u13_8 => ResourceManager.GetString("u13_8", Culture);

        internal static string u161 => ResourceManager.GetString("u161", Culture);

        internal static string u23 => ResourceManager.GetString("u23", Culture);

        internal static string u230 => ResourceManager.GetString("u230", Culture);

        internal static string u34_5 => ResourceManager.GetString("u34_5", Culture);

        internal static string u400 => ResourceManager.GetString("u400", Culture);

        internal static string u5 => ResourceManager.GetString("u5", Culture);

        internal static string u69 => ResourceManager.GetString("u69", Culture);

        internal static string u85 => ResourceManager.GetString("u85", Culture);
    }
}
