/*
 * Builds the export label for a quantity type. It joins the localized symbol, formatted as plain
 * text with no phase or harmonic, and the localized quantity name. Symbol S and name N give "[S] -
 * N".
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.Export
{
    static class ExportQuantityNameProvider
    {
        public static string GetExportName(QuantityType quantityType)
        {
            var quantityName = Localization.GetQuantityType(quantityType);
            var symbolName = Localization.GetSymbolPhaseNonHarmonic(quantityType, PhaseType.Undefined, -1, DisplayFormatting.PlainText, null);

            return "[" + symbolName + "] - " + quantityName;
        }
    }
}
