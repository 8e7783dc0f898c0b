/*
 * Overwrites point toggleNumber in every series with 1e108. It then switches each pane's Y axis to
 * auto-scale, resets it, and recalculates the chart scale.
 */
using DravoTec.WinForms;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal class HarmonicNumberToggler : IToggleChart
    {
        public void Toggle(Chart chart, int toggleNumber)
        {
            for (int index = 0; index < chart.Series.Count; index++)
            {
                chart.Data[index, toggleNumber] = 1e108;
            }

            for (int index = 0; index < chart.Panes.Count; index++)
            {
                chart.Panes[index].AxisY.AutoScale = true;
                chart.Panes[index].AxisY.ResetScale();
            }

            chart.RecalculateScale();
        }
    }
}
