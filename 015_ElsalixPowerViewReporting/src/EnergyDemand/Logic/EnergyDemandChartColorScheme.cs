using System;
using Elsalix.PowerView.PQ;
namespace Elsalix.PowerView.Reporting.EnergyDemand.Logic
{
    /// <summary>
    /// Fixes a single colour per quantity family so tables and charts match: green for P, red for
    /// Q, yellow for S_Active and blue for Sen.
    /// </summary>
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
                case QuantityType.P_For_Demand:
                case QuantityType.P_Generated_For_Demand:
                    return GreenHtml;

                case QuantityType.Q_Pos_For_Demand:
                case QuantityType.Q_Pos_Generated_For_Demand:
                case QuantityType.Q_Neg_Generated_For_Demand:
                case QuantityType.Q_Neg_For_Demand:
                    return RedHtml;

                case QuantityType.S_Active:
                case QuantityType.S_Active_Generated:
                    return YellowHtml;

                case QuantityType.Sen_Apparent_Power:
                case QuantityType.Sen_Apparent_Power_Generated:
                    return BlueHtml;

                // Unmapped types get an empty string, which leaves the table text and the colour
                // cell uncoloured.
                default:
                    return "";
            }
        }
    }
}
