/*
 * Links table views to chart views. A table's highlight or link request is applied to the first
 * chart view that contains data, and partial delete requests are passed to the record analyzer.
 * Handlers are attached to every table view when the object is built. Synchronize asks each table
 * to send its current highlight request again.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Analyzer.ViewSnapshots;

namespace Elsalix.PowerView.Analyzer.Views
{
    class TableToChartZoomHighlight
    {
        private readonly RecordAnalyzer _parent;
        private readonly IEnumerable<ICanRequestChartZoom> _tableViews;
        private readonly IEnumerable<ICanZoom> _chartViews;

        public TableToChartZoomHighlight(RecordAnalyzer parent,
                                         IEnumerable<ICanRequestChartZoom> tableViews,
                                         IEnumerable<ICanZoom> chartViews)
        {
            _parent = parent;
            _tableViews = tableViews;
            _chartViews = chartViews;

            AttachHandlers();
        }

        private void AttachHandlers()
        {
            foreach (var view in _tableViews)
            {
                view.ChartLinkRequested += _tableView_ChartLinkRequested;
                view.ChartHighlightRequested += tableView_ChartHighlightRequested;
                view.PartialDeleteRequested += tableView_PartialDeleteRequested;
            }
        }

        private void DetachHandlers()
        {
            foreach (var view in _tableViews)
            {
                view.ChartLinkRequested -= _tableView_ChartLinkRequested;
                view.ChartHighlightRequested -= tableView_ChartHighlightRequested;
                view.PartialDeleteRequested -= tableView_PartialDeleteRequested;
            }
        }

        /// <summary>
        /// Only the first chart holding data is highlighted, and when no chart holds data the
        /// request is dropped.
        /// </summary>
        private void tableView_ChartHighlightRequested(object sender, TableSelectionEventArgs e)
        {
            foreach (var chartView in _chartViews)
            {
                if (!chartView.ContainsData) continue;

                Highlight(chartView, e);
                break;
            }
        }

        /// <summary>
        /// Activates the tab of the first chart holding data before zooming it. A chart view that
        /// is not a View reaches SetActiveTab as null.
        /// </summary>
        private void _tableView_ChartLinkRequested(object sender, TableRangeEventArgs e)
        {
            foreach (var chartview in _chartViews)
            {
                if (!chartview.ContainsData) continue;

                _parent.TabbedViews.SetActiveTab(chartview as View);
                ExecuteZoom(chartview, e);
                break;
            }
        }

        private void tableView_PartialDeleteRequested(object sender, TableRangeEventArgs e)
        {
            _parent.OnPartialDeleteRequested(e);
        }

        /// <summary>
        /// Each selected range becomes one highlight definition that carries its From and To
        /// bounds, its cell format and its description, with new default axis properties.
        /// </summary>
        private void Highlight(ICanZoom iCanZoom, TableSelectionEventArgs e)
        {
            var axisFormats = e.Ranges.Select(range => new AxisHighlightDefinition(new AxisProperties(), range.Range.From,
                                                                                    range.Range.To, range.CellFormat,
                                                                                    range.Description)).ToList();
            iCanZoom.SetTableHighlightRegions(axisFormats);
        }

        private void ExecuteZoom(ICanZoom iCanZoom, TableRangeEventArgs tableRange)
        {
            // Zooms to the range returned by Inflate(1) rather than to the raw table selection.
            iCanZoom.SetZoom(tableRange.Inflate(1).Range);
        }

        public void Synchronize()
        {
            foreach (var view in _tableViews)
            {
                view.RequestHighLightNow();
            }
        }
    }
}
