/*
 * Builds the view set for a waveform snapshot record from the analyzer's record node. CreateViews
 * makes the waveform chart, tabular, vector, harmonics and RMS grid views. It links the tabular
 * data view to the chart through TableToChartZoom and attaches a measurement request to the chart.
 * Each call makes new view objects and replaces both links.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer.Properties;
using Elsalix.PowerView.Analyzer.ViewSnapshots;
using Elsalix.PowerView.Analyzer.Views.PowerPV;
using Elsalix.PowerView.Analyzer.Views.RecordViews;
using Elsalix.PowerView.Presentation.ClassLocalization;
using Elsalix.PowerView.Presentation.PQProperties;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.Reporting;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal class WaveformSnapshotRecordViewsFactory : ViewsFactoryBase
    {
        private ChartMeasurementRequest _wfMeasTooltip;
        private readonly DataNode _recordDataNode;

        public WaveformSnapshotRecordViewsFactory(RecordAnalyzer recordAnalyzer)
            : base(recordAnalyzer)
            => _recordDataNode = recordAnalyzer.RecordDataNode;

        public override IEnumerable<View> CreateViews()
        {
            var chartWaveformView = new ChartWaveformView(_recordDataNode.DataNodeView);

            var dataViews = new[] { new TabularDataView() }.ToList();
            // ToList<ICanZoom> upcasts the waveform chart so the list fits
            // TableToChartZoomHighlight; it is cast back to View when it is added below.
            var chartViews = new[] { chartWaveformView }.ToList<ICanZoom>();

            var vvView = new VectorDiagramViewFactory(_recordDataNode).Get();

            // The returned order is these five views, then the RMS grid views, then the chart,
            // then the tabular data view.
            var views = new List<View>{
                new RecordInfoView(),
                vvView,
                new CustomTabularView(),
                new ChartHarmonicsView(),
                new ChartIHarmonicsView()
            };

            TableToChartZoom = new TableToChartZoomHighlight(RecordAnalyzer, dataViews, chartViews);

            // Kept in a field, so the factory holds a reference to the request for as long as the
            // factory exists.
            _wfMeasTooltip = new ChartMeasurementRequest(RecordAnalyzer, new[] { chartWaveformView });

            views.AddRange(new RmsValuesViewSelector(_recordDataNode.ActualData).GetGridViews());
            views.AddRange(chartViews.Cast<View>());
            views.AddRange(dataViews);
            return views;
        }
    }
}
