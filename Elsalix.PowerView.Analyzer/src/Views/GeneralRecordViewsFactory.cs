/*
 * Builds the list of analyzer views for a general record from the record's data node, its main
 * type, its nominal frequency and the current view options. Table views and the trend chart are
 * made first, linked through TableToChartZoom and given tooltip and measurement requests. They are
 * then appended to the returned list after the fixed views. The remaining views follow in a fixed
 * order, some added only when the record type, RMS values or settings call for them.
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
    internal class GeneralRecordViewsFactory : ViewsFactoryBase
    {
        /// <summary>
        /// Tip and measurement requests for the trend chart, built in CreateViews and held in
        /// fields so they stay referenced as long as the factory is.
        /// </summary>
        private ChartTipRequest _chartHarmonicTooltip;
        private ChartMeasurementRequest _chartMeasTooltip;

        /// <summary>
        /// Taken from the analyzer at construction; every view decision in CreateViews reads from
        /// this node.
        /// </summary>
        private readonly DataNode _recordDataNode;

        public GeneralRecordViewsFactory(RecordAnalyzer recordAnalyzer)
            : base(recordAnalyzer)
        {
            _recordDataNode = recordAnalyzer.RecordDataNode;
        }

        public override IEnumerable<View> CreateViews()
        {
            var chartSignallingEvents = new SignallingEventsView(_recordDataNode.DataNodeView);
            var chartTrend = new ChartTrendView();

            // The events and alarms views come from their own factories and are typed here only by
            // the zoom-request interface.
            ICanRequestChartZoom eventsView = new EventsViewFactory().Get(RecordAnalyzer, _recordDataNode);

            ICanRequestChartZoom alarmsView = new AlarmsViewFactory().Get(RecordAnalyzer, _recordDataNode);

            var transientTableView = new TransientTableView(RecordAnalyzer, _recordDataNode);

            var inrushTableView = new InrushTableView(RecordAnalyzer, _recordDataNode);

            // Each of these seven entries must also be a View, because they are later added
            // through Cast<View>(), which throws InvalidCastException on any element that is not.
            var tableViews = new List<ICanRequestChartZoom>
            {
                new TabularDataView(),
                eventsView,
                chartSignallingEvents,
                new RvcEventsView(),
                alarmsView,
                transientTableView,
                inrushTableView
            }.ToList();

            var chartViews = new List<ICanZoom>
            {
                chartTrend
            }.ToList();

            // Links the table views to the chart views; the same objects go into the returned
            // list, so the link acts on the views that are shown.
            TableToChartZoom = new TableToChartZoomHighlight(RecordAnalyzer, tableViews,
                chartViews);

            _chartHarmonicTooltip = new ChartTipRequest(RecordAnalyzer,
                new List<ICanRequestExternalTooltip> { chartTrend });

            _chartMeasTooltip =
                new ChartMeasurementRequest(RecordAnalyzer, new List<ICanRequestMeasurementUpdate> { chartTrend });


            var views = new List<View>
            {
                new RecordInfoView(),
                new CurveCBEMAView(_recordDataNode.DataNodeView),
                new CurveITICView(_recordDataNode.DataNodeView),
                new CurveIEC61000Class2View(_recordDataNode.DataNodeView),
                new CurveIEC61000Class3View(_recordDataNode.DataNodeView),
            };

            // The VFD chart gets a filter built from the phase wiring in the settings the record
            // was taken with.
            if (IsVfdViewSupported())
            {
                var filter = new VfdPhaseWiringFactory().Get(((PQDataSingleRecord)_recordDataNode.ActualData).PQRecordProperties
                    .ActualSettingsUsed.PhaseWiring);
                var viewVfd = new VFDChartView(filter);
                views.Add(viewVfd);
            }

            // Every main type except Transient gets the voltage quality chart and two harmonics
            // charts, built with 95 and 100 as their second argument.
            if (_recordDataNode.DataNodeView.RecordProperties.MainType != RecordMainType.Transient)
            {
                views.Add(new ChartVoltageQualityView());
                views.Add(new ChartVoltageQualityHarmonicsView(QuantityType.VoltageHarmonic, 95d));
                views.Add(new ChartVoltageQualityHarmonicsView(QuantityType.VoltageHarmonic, 100d));
            }

            // GOST power quality records also get the voltage deviation view, on top of the
            // quality charts added above because they are not Transient.
            if(_recordDataNode.DataNodeView.RecordProperties.MainType == RecordMainType.PowerQualityGOST)
            {
                views.Add(new GostVoltageDeviationView());
            }
            views.AddRange(tableViews.Cast<View>());
            views.AddRange(chartViews.Cast<View>());

            // The RMS grid views come only with RMS values in the record.
            if (_recordDataNode.DataNodeView.RmsList != null && _recordDataNode.DataNodeView.RmsList.Count > 0)
            {

                views.AddRange(
                    new RmsValuesViewSelector(
                        _recordDataNode.ActualData).GetGridViews());
            }


            // The option is read each time views are created, so a changed setting takes effect on
            // the next call.
            if (SettingsHelper<ViewOptions>.Current.Display.ShowNativeEventsInRecordAnalyzer)
            {
                views.Add(new SystemAlarmsView());
            }

            views.Add(new SystemAdvancedAlarmsView());
            CustomTabularView _customTabularView = new CustomTabularView();

            // The flags view needs both the debug option and a record IP node type.
            if (SettingsHelper<ViewOptions>.Current.Debug.ShowLcdSimulatorInSettings && _recordDataNode.DataNodeType.IsNodeTypeRecordIp())
            {
                views.Add(new FlagsView());
            }

            views.Add(new FlaggedDataView());
            views.Add(_customTabularView);
            // The Evmeno command marks its record NA10MinCopy and reads these two views' tables.
            if (_recordDataNode.DataNodeView.RecordProperties.MainType == RecordMainType.NA10MinCopy)
            {
                views.Add(new CustomTabularView10Min());
                views.Add(new CustomTabularView15Min());
            }

            return views;
        }

        /// <summary>
        /// True only when the record's nominal frequency equals 55 exactly, by double equality. The
        /// data must be a PQDataSingleRecord, because with any other type the as-cast yields null
        /// and the property access throws NullReferenceException.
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
