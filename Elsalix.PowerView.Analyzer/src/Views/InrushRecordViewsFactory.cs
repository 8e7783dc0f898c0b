/*
 * Builds the small view set for an inrush record: record info, one tabular data view and the
 * inrush chart. The table and chart are linked through TableToChartZoom, and the chart also feeds
 * a measurement request kept in _inrushTooltip.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Analyzer.Views.PowerPV;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal class InrushRecordViewsFactory : ViewsFactoryBase
    {
        private ChartMeasurementRequest _inrushTooltip;

        public InrushRecordViewsFactory(RecordAnalyzer recordAnalyzer)
            : base(recordAnalyzer)
        {
        }

        public override IEnumerable<View> CreateViews()
        {
            var chartInrush = new ChartInrushView();

            var chartViews = new List<ICanZoom>
            {
                chartInrush
            }.ToList();

            var tableViews = new List<TabularDataView> { new TabularDataView() }.ToList();

            TableToChartZoom = new TableToChartZoomHighlight(RecordAnalyzer, tableViews, chartViews);
            _inrushTooltip =
                new ChartMeasurementRequest(RecordAnalyzer, new List<ICanRequestMeasurementUpdate> { chartInrush });
            // Record info comes first, then the table, then the chart.
            var views = new List<View> { new RecordInfoView() };

            views.AddRange(tableViews);
            views.AddRange(chartViews.Cast<View>());

            return views;
        }
    }
}
