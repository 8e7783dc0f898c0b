/*
 * Abstract base that turns right-clicks on a chart into context-menu requests. The constructor
 * subscribes to the chart's MouseDown, and the handler drops everything except a right-click
 * without Control held. Subclasses build the actual menu in ShowContextMenu. Dispose unsubscribes,
 * so an instance keeps reacting to the chart until it is disposed.
 */
using System;
using System.Windows.Forms;
using DravoTec.WinForms;
using Elsalix.PowerView.Analyzer.Views;

namespace Elsalix.PowerView.Analyzer
{
    internal abstract class BaseContextMenu : IChartContextMenu, IDisposable
    {
        protected readonly IChartData ChartData;
        protected readonly Chart Chart;

        protected BaseContextMenu(IChartData chartData)
        {
            ChartData = chartData;
            // Cached so that DetachHandlers unsubscribes from the same chart instance that
            // AttachHandlers subscribed to.
            Chart = chartData.Chart;
            AttachHandlers();
        }

        private void AttachHandlers()
        {
            Chart.MouseDown += _chart_MouseDown;
        }

        private void DetachHandlers()
        {
            Chart.MouseDown -= _chart_MouseDown;
        }

        private void _chart_MouseDown(object sender, HitTestEventArgs e)
        {
            if (e.Button != MouseButtons.Right || Control.ModifierKeys == Keys.Control)
            {
                return;
            }

            ShowContextMenu(e);
        }

        protected abstract void ShowContextMenu(HitTestEventArgs e);

        #region IDisposable implemetation

        public void Dispose()
        {
            DetachHandlers();
        }

        #endregion
    }
}
