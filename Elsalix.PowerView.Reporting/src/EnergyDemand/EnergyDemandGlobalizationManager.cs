/*
 * Lists the resource keys that the energy demand report's text is looked up by, and declares that
 * it has no image keys, for the base GlobalizationManager to resolve against the given resource
 * base name and culture. The generator builds one of these with the current culture and passes it
 * in when it loads the report template.
 */
using System.Globalization;
using Elsalix.PowerView.Reporting.Common;

namespace Elsalix.PowerView.Reporting.EnergyDemand
{
    public class EnergyDemandGlobalizationManager : GlobalizationManager
    {
        public override string[] GetTextGlobalizedNames()
        {
            return new string[]
                       {
                           "EnergyDemandRow",
                           "EnergyDemand",
                           "MaxPowerDemand",
                           "AvgPowerDemand",
                           "TimeStart",
                           "TimeStop",
                           "Description",
                           "Symbol",
                           "Total",
                           "Demand",
                           "TimeStart",
                           "TimeStop",
                           "EnergyDemand",
                           "MaxPowerDemand",
                           "AvgPowerDemand"
                       };
        }

        /// <summary>
        /// An empty array means no images in this report are swapped per culture.
        /// </summary>
        public override string[] GetImageGlobalizedNames()
        {
            return new string[] { };
        }

        public EnergyDemandGlobalizationManager(string basename, CultureInfo culture) : base(basename, culture)
        {
        }
    }
}
