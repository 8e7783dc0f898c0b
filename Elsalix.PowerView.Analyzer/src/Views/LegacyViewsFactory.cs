/*
 * Builds the full view set for records on the legacy path, putting trend, inrush, waveform,
 * master-detail and transient charts into one list. Five table views and five charts are created
 * first and linked with TableToChartZoom, and each chart gets its own request held in a field.
 * Harmonics, vector and tolerance curve views come next. After them come views chosen by nominal
 * frequency, record type, RMS values and display options.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Analyzer.Views.PowerPV;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal class LegacyViewsFactory : ViewsFactoryBase
    {
        /// <summary>
        /// Requests made in CreateViews, one per chart, so each stays referenced with the factory;
        /// the trend chart has two, a tip request and a measurement request.
        /// </summary>
        private ChartTipRequest _chartHarmonicTooltip;
        private ChartMeasurementRequest _chartMeasTooltip;
        private ChartMeasurementRequest _wfMeasTooltip;
        private ChartMeasurementRequest _inrushTooltip;
        private ChartMeasurementRequest _transientTooltip;
        private ChartMeasurementRequest _masterDetailVievTooltip;

        private readonly DataNode _recordDataNode;

        public LegacyViewsFactory(RecordAnalyzer recordAnalyzer)
            : base(recordAnalyzer)
        {
            _recordDataNode = recordAnalyzer.RecordDataNode;
        }

        public override IEnumerable<View> CreateViews()
        {
            var chartSignallingEvents = new SignallingEventsView(_recordDataNode.DataNodeView);
            var chartTrend = new ChartTrendView();

            ICanRequestChartZoom eventsView = new EventsViewFactory().Get(RecordAnalyzer, _recordDataNode);

            ICanRequestChartZoom alarmsView = new AlarmsViewFactory().Get(RecordAnalyzer, _recordDataNode);

            // Five table views here, without the transient and inrush tables that the general
            // factory adds.
            var tableViews = new List<ICanRequestChartZoom>
            {
                new TabularDataView(),
                eventsView,
                chartSignallingEvents,
                new RvcEventsView(),
                alarmsView
            }.ToList();

            var chartWaveform = new ChartWaveformView(_recordDataNode.DataNodeView);
            var chartInrush = new ChartInrushView();

            var chartTransient = new TransientView(_recordDataNode.DataNodeView);
            var chartMasterDetailView = new MasterDetailView(_recordDataNode.DataNodeView);

            // Each chart is a zoom target and, below, the subject of its own measurement request;
            // all must be View instances for the Cast<View>() further down.
            var chartViews = new List<ICanZoom>
            {
                chartTrend,
                chartInrush,
                chartWaveform,
                chartMasterDetailView,
                chartTransient
            }.ToList();

            TableToChartZoom = new TableToChartZoomHighlight(RecordAnalyzer, tableViews,
                chartViews);

            _chartHarmonicTooltip = new ChartTipRequest(RecordAnalyzer,
                new List<ICanRequestExternalTooltip> { chartTrend });
            _chartMeasTooltip =
                new ChartMeasurementRequest(RecordAnalyzer, new List<ICanRequestMeasurementUpdate> { chartTrend });
            _wfMeasTooltip =
                new ChartMeasurementRequest(RecordAnalyzer, new List<ICanRequestMeasurementUpdate> { chartWaveform });
            _inrushTooltip =
                new ChartMeasurementRequest(RecordAnalyzer, new List<ICanRequestMeasurementUpdate> { chartInrush });
            _transientTooltip =
                new ChartMeasurementRequest(RecordAnalyzer, new List<ICanRequestMeasurementUpdate> { chartTransient });
            _masterDetailVievTooltip =
                new ChartMeasurementRequest(RecordAnalyzer, new List<ICanRequestMeasurementUpdate> { chartMasterDetailView });

            // This list starts with the harmonics, current harmonics and symmetry vector views
            // before the tolerance curves.
            var views = new List<View>
            {
                new RecordInfoView(),
                new ChartHarmonicsView(),
                new ChartIHarmonicsView(),
                new VectorDiagramView<VectorSymmetryDiagram>(),
                new CurveCBEMAView(_recordDataNode.DataNodeView),
                new CurveITICView(_recordDataNode.DataNodeView),
                new CurveIEC61000Class2View(_recordDataNode.DataNodeView),
                new CurveIEC61000Class3View(_recordDataNode.DataNodeView),
            };

            // Same VFD rule as the general factory: the filter follows the phase wiring of the
            // settings used.
            if (IsVfdViewSupported())
            {
                var filter = new VfdPhaseWiringFactory().Get(((PQDataSingleRecord)_recordDataNode.ActualData).PQRecordProperties
                    .ActualSettingsUsed.PhaseWiring);
                var viewVfd = new VFDChartView(filter);
                views.Add(viewVfd);
            }

            // Every main type except Transient gets the voltage quality chart and the two
            // harmonics charts.
            if (_recordDataNode.DataNodeView.RecordProperties.MainType != RecordMainType.Transient)
            {
                views.Add(new ChartVoltageQualityView());
                views.Add(new ChartVoltageQualityHarmonicsView(QuantityType.VoltageHarmonic, 95d));
                views.Add(new ChartVoltageQualityHarmonicsView(QuantityType.VoltageHarmonic, 100d));
            }

            views.AddRange(tableViews.Cast<View>());
            views.AddRange(chartViews.Cast<View>());

            // The RMS grids are added only when the record has RMS values.
            if (_recordDataNode.DataNodeView.RmsList != null && _recordDataNode.DataNodeView.RmsList.Count > 0)
            {

                views.AddRange(
                    new RmsValuesViewSelector(
                        _recordDataNode.ActualData).GetGridViews());
            }


            // The system alarms view depends on the display option current when views are created.
            if (SettingsHelper<ViewOptions>.Current.Display.ShowNativeEventsInRecordAnalyzer)
            {
                views.Add(new SystemAlarmsView());
            }

            // Advanced alarms and the custom tabular view are always the last two entries.
            views.Add(new SystemAdvancedAlarmsView());
            views.Add(new CustomTabularView());

            return views;
        }

        /// <summary>
        /// True only when the nominal frequency equals 55 exactly; the data must be a
        /// PQDataSingleRecord, or the as-cast yields null and the access throws
        /// NullReferenceException.
        /// </summary>
        private bool IsVfdViewSupported()
        {
            if ((_recordDataNode.ActualData as PQDataSingleRecord).PQRecordProperties.ActualSettingsUsed.NominalFrequency == 55d)
            {
                return true;
            }

            return false;
        }
    }
}
