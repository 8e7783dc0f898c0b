using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using DravoTec.WinForms;
using Elsalix.PowerView.Analyzer.ViewSnapshots;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    ///    Zoom state tracker. Implements persistent (un)zoom logic such that
    ///    currently active zoom state is saved when switching from one to
    ///    another view. Un-zoom state is changed when all axes are un-zoomed.
    /// </summary>
    internal class AxisZoomTracker
    {
        private readonly IChartData _chartData;
        private readonly IViewSnapshotManager _snapshotManager;
        private bool _mustRestoreBeforeSave;
        private bool _restoring;

        /// <summary>
        /// The snapshot manager is read through ParentView, so chartData and its ParentView must
        /// not be null.
        /// </summary>
        public AxisZoomTracker(IChartData chartData)
        {
            _chartData = chartData;
            _chartData.ParentView.SnapshotManager.ActiveSnapshotChanged += Manager_ActiveSnapshotChanged;
            _snapshotManager = chartData.ParentView.SnapshotManager;
        }

        private void Manager_ActiveSnapshotChanged(object sender, EventArgs e)
        {
            // After a snapshot switch the next save restores that snapshot first, so the old chart
            // state is not written over it.
            _mustRestoreBeforeSave = true;
        }

        /// <summary>
        /// Reads the zoom data stored under this view's name in the active snapshot, so a snapshot
        /// switch changes what is read and written.
        /// </summary>
        private FullZoomInfo ActiveZoomInfo
        {
            get
            {
                return _snapshotManager.GetViewProperty<FullZoomInfo>(_chartData.ParentView.Name, "ZoomInfo");
            }
        }

        private AxisZoomList AxisZoomList
        {
            get { return ActiveZoomInfo.AxesInfoList; }
            set { ActiveZoomInfo.AxesInfoList = value; }
        }

        private AxisZoomInfo XAxisZoomInfo
        {
            get { return ActiveZoomInfo.XAxisInfo; }
            set { ActiveZoomInfo.XAxisInfo = value; }
        }

        /// <summary>
        ///    Store active zoom state (x and y axes). This is done by deep
        ///    copies of Zoom and Zoom_scale Array objects.
        ///    
        ///    Note that this method will get called a lot thanks to DravoTec
        ///    GUI updates during chart resize, axis scaling etc.
        /// </summary>
        public void SaveZoomState()
        {
            // Restoring changes the chart axes, which can call back into save; this guard stops
            // that from overwriting the state being restored.
            if (_restoring)
            {
                return;
            }

            if (_mustRestoreBeforeSave)
            {
                RestoreZoomState();
                return;
            }

            // A copy is taken so the loop does not run over the live axis list.
            List<ChannelAxis> channelAxes = new List<ChannelAxis>(_chartData.AxisChannelGroupingManager.ChannelAxisList);

            // The saved state is rebuilt from scratch, so axes with no zoom active drop out of the
            // list.
            ClearZoom();

            if (channelAxes.Count > 0)
            {
                //get zoom information of each axis and store it in AxisZoomList
                foreach (ChannelAxis chartAxis in channelAxes)
                {
                    Axis axis = _chartData.GetYAxisByNumber(chartAxis.Properties.ActualAxisID);
                    AxisZoomInfo axisZoom = new AxisZoomInfo(chartAxis.Intervals.QuantityInfo, chartAxis.Intervals.UnitInfo);
                    axisZoom.SaveZoomState(axis);
                    if (axisZoom.ZoomActive)
                    {
                        AxisZoomList.Add(axisZoom);
                    }
                    Log.DebugWriteLine(this, "  channelAxis: ", chartAxis.Properties.ActualAxisID.ToString(),
                                       ", axisZoom: ", axisZoom.ToString());
                }

                XAxisZoomInfo.SaveZoomState(_chartData.GetXAxis(), true);
                Log.DebugWriteLine(this, "Number of axes in zoom list: ", AxisZoomList.Count.ToString());
            }

            // The view's zoom flag follows the chart's own zoom flag after each save.
            if (_chartData.CurrentState.Zoom != ZoomActive)
            {
                Log.DebugWriteLine(this, "Updating zoom state");
                _chartData.CurrentState.Zoom = ZoomActive;
            }

            OnZoomChanged();
        }

        private void ClearZoom()
        {
            AxisZoomList = new AxisZoomList();
            // The X axis is the chart's date-time axis, whose values are days.
            XAxisZoomInfo = new AxisZoomInfo(new QuantityInfo(QuantityType.Time, PhaseType.Virtual), new UnitInfo(Unit.Days));
        }

        #region ZoomChanged event

        /// <summary>
        ///    Raised when <see cref="ZoomActive"/> changes.
        /// </summary>
        [Description("Raised when ZoomChanged.")]
        public event EventHandler ZoomChanged;

        private void OnZoomChanged()
        {
            EventHandler handler = ZoomChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);

            // Each zoom change also reports the whole active zoom info as changed snapshot data.
            OnSnapshotDataChanged(this, new SnapshotPropertyEventArgs(ActiveZoomInfo));
        }

        #endregion

        #region SnapshotDataChanged event

        /// <summary>
        ///    Raised when <see cref="SnapshotDataChanged"/> is called.
        /// </summary>
        [Description("Raised when SnapshotDataChanged.")]
        public event EventHandler<SnapshotPropertyEventArgs> SnapshotDataChanged;

        private void OnSnapshotDataChanged(object sender, SnapshotPropertyEventArgs args)
        {
            EventHandler<SnapshotPropertyEventArgs> handler = SnapshotDataChanged;
            if (handler != null)
                handler(this, args);
        }

        #endregion

        /// <summary>
        ///    Applies channel (un)zoom to all chart axes. If all axes are
        ///    un-zoomed, set the ViewData.Zoom flag to inactive as well. This
        ///    way, active zoom state is persistent between views.
        /// 
        ///    Note that this method will get called a lot thanks to DravoTec
        ///    GUI updates during chart resize, axis scaling etc.
        /// </summary>
        public void RestoreZoomState()
        {
            // Set before any axis is touched and cleared only at the end, so saves raised during
            // the restore are skipped.
            _restoring = true;
            _mustRestoreBeforeSave = false;

            IEnumerable<ChannelAxis> channelAxes = _chartData.AxisChannelGroupingManager.ChannelAxisList;

            if (AxisZoomList.Count > 0 || XAxisZoomInfo.ZoomActive)
            {
                if (Log.DebuggingEnabled)
                {
                    Log.WriteLine(this, GetZoomInfo("RestoreZoomState"));
                }

                foreach (ChannelAxis chartAxis in channelAxes)
                {
                    var quantityInfo = new QuantityUnitInfo(chartAxis.Intervals.QuantityInfo,
                                                            chartAxis.Intervals.UnitInfo);
                    // Y axes are matched by quantity and unit, not by axis ID, so the saved zoom
                    // still applies when IDs are numbered differently.
                    AxisZoomInfo axisZoom = AxisZoomList.FindZoomInfoByQuantity(quantityInfo);
                    Axis axis = _chartData.GetYAxisByNumber(chartAxis.Properties.ActualAxisID);

                    if (axisZoom == null || !axisZoom.ZoomActive)
                    {
                        axis.ZoomOff();
                        continue;
                    }

                    if (!_chartData.CurrentState.Zoom)
                    {
                        _chartData.CurrentState.Zoom = true;
                    }

                    axisZoom.RestoreZoom(axis);
                }

                // Any saved zoom, even on the X axis only, marks the view as zoomed.
                if (!_chartData.CurrentState.Zoom)
                {
                    _chartData.CurrentState.Zoom = true;
                }

                XAxisZoomInfo.RestoreZoom(_chartData.GetXAxis(), true);
            }
            else
            {
                _chartData.CurrentState.Zoom = false;

                _chartData.GetXAxis().ZoomOff();

                // With nothing saved, every axis from 0 to NumberOfAxes - 1 is unzoomed, which
                // relies on IDs being contiguous.
                for (int i = 0; i < _chartData.AxisChannelGroupingManager.NumberOfAxes; i++)
                {
                    _chartData.GetYAxisByNumber(i).ZoomOff();
                }
            }

            _restoring = false;
        }

        private string GetZoomInfo(string where)
        {
            var sb = new StringBuilder();
            sb.AppendLine();
            sb.Append("Zoom info at ");
            sb.AppendLine(where);
            foreach (AxisZoomInfo info in AxisZoomList)
            {
                sb.Append("    Y - ");
                sb.AppendLine(info.ToString());
            }
            sb.Append("    X - ");
            sb.AppendLine(XAxisZoomInfo.ToString());
            sb.AppendLine();

            return sb.ToString();
        }

        /// <summary>
        ///    Flag if any axis is zoomed.
        /// </summary>
        public bool ZoomActive
        {
            get
            {
                return _chartData.Chart.Zoom;
            }
            set
            {
                if (ZoomActive == value) return;
                
                // Turning zoom off clears the saved state first, so a later restore finds nothing
                // to reapply.
                if (!value)
                {
                    ClearZoom();
                    OnZoomChanged();
                }

                _chartData.ChartZoomManager.Zoom = value;
            }
        }

        public void SetXAxisZoom(Range<double> timeSpan)
        {
            XAxisZoomInfo.ZoomActive = true;
            // The given time span is saved as the X zoom, and then the restore applies it to the
            // chart.
            XAxisZoomInfo.SaveZoomState(_chartData.GetXAxis(), timeSpan.From, timeSpan.To, true);
            ZoomActive = true;
            OnZoomChanged();
            RestoreZoomState();
        }

    }
}
