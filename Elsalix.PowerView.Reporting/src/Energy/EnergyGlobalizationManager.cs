/*
 * Gives the shared GlobalizationManager base, built from a resource base name and a culture, the
 * text resource keys used by the energy report; the report declares no image resources.
 */
using System.Globalization;
using Elsalix.PowerView.Reporting.Common;

namespace Elsalix.PowerView.Reporting.Energy
{
    public class EnergyGlobalizationManager : GlobalizationManager
    {
        public EnergyGlobalizationManager(string basename, CultureInfo culture)
            : base(basename, culture)
        {
        }

        public override string[] GetTextGlobalizedNames()
        {
            // A new array is built on each call, so callers get their own copy to keep or change.
            return new[]
                {
                    "ConsumptionTot", "ExpenseEptot", "EnergyReport", "Name", "Company", "Address",
                    "Phone", "Email", "Record", "StartTime", "ConsumedEnergyUnit", "CostCurrency",
                    "TotalConsumedEnergyUnit", "ConsumedEnergyUnit", "TotalCostCurrency", "IndexNrShort",
                    "AverageConsumedEnergyUnit", "AverageCostCurrency", "TotalCostCurrency",
                    "Pattern", "TariffName", "Interval", "Client"
                };
        }

        public override string[] GetImageGlobalizedNames()
        {
            // An empty array rather than null, so callers can iterate over it without a null
            // check.
            return new string[] { };
        }
    }
}
