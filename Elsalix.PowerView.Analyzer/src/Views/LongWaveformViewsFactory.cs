/*
 * Builds the views for a long waveform record: record info, harmonics, a vector diagram, one
 * tabular data view, the trend and master-detail charts, RMS grids and a custom tabular view. The
 * trend and master-detail charts each get a measurement request kept in a field.
 * VectorDiagramViewFactory picks the vector diagram from the data node.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Analyzer.Views.PowerPV;
using Elsalix.PowerView.Analyzer.Views.RecordViews;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal class LongWaveformViewsFactory : ViewsFactoryBase
    {
        private ChartMeasurementRequest _chartMeasTooltip;
        private ChartMeasurementRequest _masterDetailViewTooltip;
        /// <summary>
        /// Taken from the analyzer at construction; the master-detail chart, vector factory and RMS
        /// selector all read from it.
        /// </summary>
        private readonly DataNode _recordDataNode;

        public LongWaveformViewsFactory(RecordAnalyzer recordAnalyzer)
            : base(recordAnalyzer)
        {
            _recordDataNode = recordAnalyzer.RecordDataNode;
        }

        public override IEnumerable<View> CreateViews()
        {   
            var chartTrend = new ChartTrendView();

            var tableViews = new List<TabularDataView>
            {
                new TabularDataView()
            }.ToList();
            var masterDetailView = new MasterDetailView(_recordDataNode.DataNodeView);

            // Both charts must be View instances for the Cast<View>() below, which throws
            // InvalidCastException otherwise.
            var chartViews = new List<ICanZoom>
            {
                chartTrend,                
                masterDetailView
            }.ToList();

            // Held in fields so both requests stay referenced as long as the factory is.
            _chartMeasTooltip =
                new ChartMeasurementRequest(RecordAnalyzer, new List<ICanRequestMeasurementUpdate> { chartTrend });
            _masterDetailViewTooltip =
                new ChartMeasurementRequest(RecordAnalyzer, new List<ICanRequestMeasurementUpdate> { masterDetailView });
            // Typed only as View, so whichever vector view the factory returns fits the list.
            View vector = new VectorDiagramViewFactory(_recordDataNode).Get();

            var views = new List<View>
            {
                new RecordInfoView(),
                new ChartHarmonicsView(),
                new ChartIHarmonicsView(),
                vector
            };

            views.AddRange(tableViews.Cast<View>());
            views.AddRange(chartViews.Cast<View>());

            // RMS grid views are added with no check on the record's RMS list.
            views.AddRange(
                new RmsValuesViewSelector(
                    _recordDataNode.ActualData).GetGridViews());

            CustomTabularView _customTabularView = new CustomTabularView();
            views.Add(_customTabularView);

            return views;

        }

    }
}
