/*
 * Abstract chart views that plot data nodes through an IChartData wrapper around the panel's
 * chart. SetSupportedGuiControl must run before InitInternal, because it creates the chart data
 * that initialization and every later call use. UpdateNow clears the chart and filters the nodes.
 * It prepares through PrepareForMultipleData and appends each node through AppendMultipleData,
 * which subclasses implement. It then displays the gathered data, caches the X range and raises
 * MarkersSet. ChartSingleView is a separate single-node base that initializes its own ChartData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Windows.Forms;
using DravoTec.WinForms;
using Elsalix.PowerView;
using Elsalix.PowerView.Analyzer.Reports;
using Elsalix.PowerView.Analyzer.ViewControls;
using Elsalix.PowerView.Analyzer.ViewSnapshots;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.TreeModel;
using Range = Elsalix.PowerView.Common.Range<double>;

namespace Elsalix.PowerView.Analyzer.Views
{
	
    abstract class ChartMultipleView : DelayedUpdateView, ICanZoom, ISupportChartData, IViewSnapshotSource, ICanRequestMeasurementUpdate
    {
        protected ChartPanel _chart;
        protected IChartData _chartData;
        /// <summary>
        /// X-axis minimum and maximum as read back by FinishUpdating after the gathered data is
        /// displayed.
        /// </summary>
        protected double _min, _max;

        public IChartData ChartData
        {
            get { return _chartData; }
        }

        public virtual IChartState ChartState
        {
            get { return _chartData?.CurrentState; }
        }

        public override Control Control
        {
            get
            {
                return _chart;
            }
        }

        public ChartPanel Chart
        {
            get { return _chart; }
        }
        /// <summary>
        /// A control that is not a ChartPanel leaves _chart null, and CreateChartData then
        /// dereferences it.
        /// </summary>
        public override void SetSupportedGuiControl(Control control)
        {
            _chart = control as ChartPanel;
            _chartData = CreateChartData(_chart);
        }

        protected virtual IChartData CreateChartData(ChartPanel chart)
        {
            var axController = new ChartProperties(chart.AxChart);
            return new ChartData(this, chart.AxChart, axController, true);
        }

        protected virtual Gallery DefaultChartGallery
        {
            get { return Gallery.Lines; }
        }

        /// <summary>
        /// The gallery is set before chart data initialization, so the default chart type is in
        /// place when the current ViewOptions are applied.
        /// </summary>
        protected override void InitInternal()
        {
            _chart.AxChart.Gallery = DefaultChartGallery;
            _chartData.Init(SettingsHelper<ViewOptions>.Current);
            _chartData.SnapshotDataChanged += new EventHandler<SnapshotPropertyEventArgs>(chartData_SnapshotDataChanged);
            base.InitInternal();
        }

        public event EventHandler<TooltipContextArgs> MarkersSet;

        /// <summary>
        /// The incoming args are ignored; subscribers always receive a fresh context carrying only
        /// this view's chart data.
        /// </summary>
        protected void OnMarkersSet(object sender, TooltipContextArgs e)
        {
            if (MarkersSet != null)
                MarkersSet.Invoke(sender, new TooltipContextArgs(new TooltipContext(null, _chartData, null)));
        }

        void chartData_SnapshotDataChanged(object sender, SnapshotPropertyEventArgs e)
        {
            OnSnapshotDataChanged(e);
        }
      


        public override void Clear()
        {
            _chartData.PrepareForNewData();
        }

        /// <summary>
        /// Subclasses that override this should call it, or the chart is not drawn and _min/_max
        /// stay stale.
        /// </summary>
        protected virtual void FinishUpdating()
        {
            _chartData.DisplayGatheredData();
            _min = Chart.AxChart.AxisX.Min;
            _max = Chart.AxChart.AxisX.Max;
        }

        protected override void Dispose(bool disposing)
        {
            _chartData.Dispose();
            base.Dispose(disposing);
        }

        #region Updating data

        /// <summary>
        /// Flow: clear old data, filter nodes, prepare and append each node, finish, reset
        /// UpdateDataOnly, then notify marker listeners.
        /// </summary>
        protected override void UpdateNow(IEnumerable<IDataNodeView> dataNodes)
        {
            if (Disposed) return;

            try
            {
                Clear();
                // Energy balance quantities (both kinds) are skipped. A node with no
                // MultipleIntervalsCache passes this test because null compares unequal to either
                // type, so IsDataSupported alone decides for it.
                foreach (var dataNode in dataNodes.Where(d => (d.MultipleIntervalsCache?.QuantityInfo.QuantityType != Elsalix.PowerView.PQ.QuantityType.EnergyBalance &&
                                                              d.MultipleIntervalsCache?.QuantityInfo.QuantityType != Elsalix.PowerView.PQ.QuantityType.EnergyBalanceP) && IsDataSupported(d.DataNodeType)))
                {
                     // PrepareForAppend sets multipleUpdateInProgress, so preparation runs before
                     // the first appended node and is skipped while the in-progress state holds.
                     if (!MultipleUpdateInProgress)

                        PrepareForAppend(dataNode);

                    AppendMultipleData(dataNode);
                }

                UpdateGuiControl();
                UpdateDataOnly = false;

                OnMarkersSet(this, null);
            }
            finally
            {
                // Resets the in-progress flag even when an append throws, so the next update
                // starts with a fresh prepare.
                multipleUpdateInProgress = false;
            }
        }
        private void UpdateGuiControl()
        {
                FinishUpdating();

            multipleUpdateInProgress = false;
        }

        private void PrepareForAppend(IDataNodeView dataNode)
        {
            multipleUpdateInProgress = true;

            PrepareForMultipleData(dataNode);
        }

        protected abstract void PrepareForMultipleData(IDataNodeView dataNode);
        protected abstract void AppendMultipleData(IDataNodeView dataNode);

        #endregion

        #region Reporting

        /// <summary>
        /// Gets the report components.
        /// </summary>
        /// <value>The report components.</value>
        public override IEnumerable<ISimpleReportComponent> SimpleReportComponents
        {
            get
            {
                return new ChartPrintReport(_chartData.Chart, this).FromSingleItem<ISimpleReportComponent>();
            }
        }
        public override IRichReportComponent RichReportComponent
        {
            get
            {
                return new ChartRtfReport(_chartData.Chart, this);
            }
        }
        #endregion

        #region ICanZoom implementation

        /// <summary>
        /// The zoom is recorded in the tracker first, and RestoreZoom then applies the tracked
        /// state to the chart.
        /// </summary>
        public void SetZoom(Range zoom)
        {
            _chartData.AxisZoomTracker.SetXAxisZoom(zoom);
            _chartData.RestoreZoom();
        }
        
        #endregion

    /// <summary>
    /// The null-conditional makes this a no-op before a chart control has been assigned.
    /// </summary>
    public void SetTableHighlightRegions(List<AxisHighlightDefinition> regions)
    {
        _chartData?.SetTableHighlightRegions(regions);
    }
}

/// <summary>
/// Single-node chart view whose ContainsData reflects its ChartData, which must be assigned before
/// InitInternal runs.
/// </summary>
abstract class ChartSingleView : SingleView
{
    protected ChartData ChartData;

    protected override void InitInternal()
        {
        ChartData.Init(SettingsHelper<ViewOptions>.Current);
        }

        public override bool ContainsData
        {
            get { return ChartData.ContainsData; }
        }
    }

}
