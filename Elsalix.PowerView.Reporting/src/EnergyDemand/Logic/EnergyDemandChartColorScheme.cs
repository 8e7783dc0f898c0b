/*
 * Maps quantity types to HTML hex colors for the energy demand charts and rows. The positive and
 * negative forms of each quantity share a color, and the inductive and capacitive reactive types
 * are both red.
 */
using System;
using Elsalix.PowerView.PQ;
namespace Elsalix.PowerView.Reporting.EnergyDemand.Logic
{
    internal class EnergyDemandChartColorScheme
    {
        public static String YellowHtml { get; } = "#f1c40f";
        public static String RedHtml { get; } = "#c0392b";
        public static String BlueHtml { get; } = "#5dade2";
        public static String GreenHtml { get; } = "#52be80";

        public static string GetColor(QuantityType qType)
        {
            switch (qType)
            {
                case QuantityType.FundamentalActivePowerPositive:
                case QuantityType.FundamentalActivePowerNegative:
                    return GreenHtml;

                case QuantityType.FundamentalReactivePowerInductivePositive:
                case QuantityType.FundamentalReactivePowerInductiveNegative:
                case QuantityType.FundamentalReactivePowerCapacitiveNegative:
                case QuantityType.FundamentalReactivePowerCapacitivePositive:
                    return RedHtml;

                case QuantityType.UnbalancedFundamentalApparentPowerPositive:
                case QuantityType.UnbalancedFundamentalApparentPowerNegative:
                    return YellowHtml;

                case QuantityType.ApparentReactivePowerPositive:
                case QuantityType.ApparentReactivePowerNegative:
                    return BlueHtml;

                default:
                    // Any other type gets an empty string, which the row builder passes on as the
                    // row color and as the short name's text color.
                    return "";
            }
        }
    }
}
