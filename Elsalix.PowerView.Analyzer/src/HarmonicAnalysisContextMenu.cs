/*
 * Builds a new context menu for each chart hit, has BaseChartActionMenuProvider add its items for
 * that hit, and opens the menu where the user clicked.
 */
using System.Windows.Forms;
using DravoTec.WinForms;
using Elsalix.PowerView.Analyzer.Views;

namespace Elsalix.PowerView.Analyzer
{
    internal class HarmonicAnalysisContextMenu : BaseContextMenu
    {
        public HarmonicAnalysisContextMenu(IChartData chartData)
            :base(chartData)
        {
        }

        protected override void ShowContextMenu(HitTestEventArgs e)
        {
            var contextMenu = new ContextMenuStrip();
            var actionMenu = new BaseChartActionMenuProvider(ChartData, e, false);
            actionMenu.AppendMenuItems(contextMenu.Items);

            // The menu is shown only when the provider added items.
            if (contextMenu.Items.Count > 0)
            {
                // The point is taken relative to Chart, so the menu appears at the hit location.
                contextMenu.Show(Chart, e.Location);
            }
        }
    }
}
