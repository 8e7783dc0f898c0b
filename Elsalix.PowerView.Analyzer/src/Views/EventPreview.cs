/*
 * Shows inrush and long-waveform charts for both ends of a selected time range, side by side on
 * two tab pages. UpdatePreview stores the range and the phase list, then fetches the dependent
 * inrush and waveform records at the start time and at the end time. For each record it keeps only
 * voltage and current children whose phase is in the list, and hands them to the matching chart.
 * When a chart raises its DataNodeRequest, that chart's node and the current phase list are
 * relayed through DataNodeRequested. Refresh repeats the last update and does nothing before the
 * first one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common;
using LongWaveformNodeView = Elsalix.PowerView.Presentation.TreeModel.LongWaveformNodeView;

namespace Elsalix.PowerView.Analyzer.Views
{
    public class EventPreview : IUpdatePreview, IDisposable
    {
        // Inrush and Waveform collections contain dependant records for a single record in master
        // view in Analyzer
        private readonly IDependentRecordProvider _inrush;
        private readonly IDependentRecordProvider _waveform;

        /// <summary>
        /// The two Start charts show records found at the range start time, and the two Stop charts
        /// show records found at the end time.
        /// </summary>
        private readonly LongWaveFormChartPreview _longWaveformChartDetailViewStart;
        private readonly ChartInrushPreview _chartInrushViewStart;
        private readonly LongWaveFormChartPreview _longWaveformChartDetailViewStop;
        private readonly ChartInrushPreview _chartInrushViewStop;
        private DateTime _startTime;
        private DateTime _endTime;
        /// <summary>
        /// Phase numbers used to filter chart series; it stays null until UpdatePreview first runs,
        /// and the stored reference is passed on with every relayed request.
        /// </summary>
        private List<int> _list;
        private bool _disposed = false;

        public event EventHandler<DataNodeWithPhasesEventArgs> DataNodeRequested;

        public EventPreview(IDependentRecordProvider inrush,
                            IDependentRecordProvider waveform)
        {
            TabPages = new List<TabPage>();

            _inrush = inrush;
            _waveform = waveform;

            _longWaveformChartDetailViewStart = new LongWaveFormChartPreview();
            // Each chart gets its own handler, so the relayed event carries the node of the chart
            // that raised it.
            _longWaveformChartDetailViewStart.DataNodeRequest +=LongWaveformChart1DetailViewStopOnDataNodeRequest;

            _chartInrushViewStart = new ChartInrushPreview();
            _chartInrushViewStart.DataNodeRequest += InrushChart1DetailViewStopOnDataNodeRequest;

            _longWaveformChartDetailViewStop = new LongWaveFormChartPreview();
            _longWaveformChartDetailViewStop.DataNodeRequest +=LongWaveformChart2DetailViewStopOnDataNodeRequest;

            _chartInrushViewStop = new ChartInrushPreview();
            _chartInrushViewStop.DataNodeRequest +=InrushChart2DetailViewStopOnDataNodeRequest;

            // Calls run in this order, so the inrush tab comes before the long-waveform tab; each
            // tab holds a start chart and a stop chart.
            AddSplittedControls(_chartInrushViewStart, _chartInrushViewStop);
            AddSplittedControls(_longWaveformChartDetailViewStart, _longWaveformChartDetailViewStop);
        }


        private void LongWaveformChart1DetailViewStopOnDataNodeRequest(object sender, EventArgs dataNodeEventArgs)
        {
            OnDataNodeRequested(new DataNodeWithPhasesEventArgs(_longWaveformChartDetailViewStart.DataNode, _list));
        }

        private void LongWaveformChart2DetailViewStopOnDataNodeRequest(object sender, EventArgs dataNodeEventArgs)
        {
            OnDataNodeRequested(new DataNodeWithPhasesEventArgs(_longWaveformChartDetailViewStop.DataNode, _list));
        }

        private void InrushChart1DetailViewStopOnDataNodeRequest(object sender, EventArgs dataNodeEventArgs)
        {
            OnDataNodeRequested(new DataNodeWithPhasesEventArgs(_chartInrushViewStart.DataNode, _list));
        }

        private void InrushChart2DetailViewStopOnDataNodeRequest(object sender, EventArgs dataNodeEventArgs)
        {
            OnDataNodeRequested(new DataNodeWithPhasesEventArgs(_chartInrushViewStop.DataNode, _list));
        }

        /// <summary>
        /// DataNode is assigned even when the lookup returns null, so the chart never keeps a node
        /// from an earlier record.
        /// </summary>
        private void UpdateWaveform(DateTime startTime, LongWaveFormChartPreview view)
        {
            List<IDataNodeView> dataNodeViews = new List<IDataNodeView>();

            var waveform = _waveform.GetRecord(startTime);
            view.DataNode = waveform;

            if (waveform != null)
            {
                // The window and offset both come from the first index below the parent record's
                // inrush trigger time, searched in the RMS time measurement and in the raw time
                // data.
                var windowNumber = waveform.GetParentRecordNode().DataNodeView.LongWaveformRmsTimeMeasurement
                    .FindFirstLowerIndex(waveform.GetParentRecordNode().DataNodeView
                        .RecordProperties.InrushTriggerTime);

                var timeIndex = waveform.GetParentRecordNode().DataNodeView.TimeData
                    .FindFirstLowerIndex(waveform.GetParentRecordNode().DataNodeView.RecordProperties.InrushTriggerTime);

                var dataWindowProperties = new LongWaveformNodeView.SimpleWaveformWindowProperties(
                    waveform.GetParentRecordNode().ActualData as PQDataSingleRecord);

                LongWaveformNodeView.LongWaveformDataNodePreview longWaveformDataNodePreview = new LongWaveformNodeView.LongWaveformDataNodePreview(waveform.GetParentRecordNode().DataNodeView, dataWindowProperties)
                {
                    SelectedWindow = windowNumber,
                    ManualWindowOffset = timeIndex,
                };

                // Contains is called on _list here, so the phase list must not be null whenever a
                // waveform record is found.
                dataNodeViews = longWaveformDataNodePreview.GetAllChildViews().Where(x => (x.MultipleIntervalsCache.QuantityInfo.QuantityType == QuantityType.Voltage ||
                            x.MultipleIntervalsCache.QuantityInfo.QuantityType == QuantityType.Current)
                            && _list.Contains(x.MultipleIntervalsCache.QuantityInfo.PhaseNumber)).ToList();
            }

            // With no record or no matching series, the list stays empty: the button is hidden and
            // the chart is updated with nothing.
            if (dataNodeViews.Any())
            {
                view.SetButtonVisible();
            }
            else
            {
                view.SetButtonInvisible();
            }

            view.UpdateMultiple(dataNodeViews);
        }

        private void UpdateInrush(DateTime startTime, ChartInrushPreview view)
        {
            var inrush = _inrush.GetRecord(startTime);
            List<DataNodeView> dataNodeViews = new List<DataNodeView>();

            view.DataNode = inrush;

            if (inrush != null)
            {
                // Only leaf nodes can pass the filter; a branch node always yields false.
                dataNodeViews = inrush
                    .GetAllChildren(x =>
                        (x.IsLeaf)
                            ? (x.QuantityType == QuantityType.Voltage || x.QuantityType == QuantityType.Current) &&
                              _list.Contains(x.PhaseNo)
                            : false).Select(x => x.DataNodeView).ToList();
            }

            if (dataNodeViews.Any())
            {
                view.SetButtonVisible();
            }
            else
            {
                view.SetButtonInvisible();
            }

            view.UpdateMultiple(dataNodeViews);
        }

        public List<TabPage> TabPages { get; }



        /// <summary>
        /// The tab is titled from leftView.Text, and each view's GUI control is fetched before Init
        /// is called on that view.
        /// </summary>
        private void AddSplittedControls(View leftView, View rightView)
        {
            var page = new TabPage(leftView.Text);

            var leftControl = leftView.GetDefaultGuiControl();
            leftView.Init();
            var rightControl = rightView.GetDefaultGuiControl();
            rightView.Init();

            var splitContainer = new SplitContainer()
            {
                Dock = DockStyle.Fill,
            };
            // The distance comes from the container's width at this point, before it is parented
            // to the page and fills it.
            splitContainer.SplitterDistance = splitContainer.Width / 2;
            splitContainer.Parent = page;

            // The leftView control is placed in Panel2 and the rightView control in Panel1.
            var leftPanel = splitContainer.Panel2;
            var rightPanel = splitContainer.Panel1;

            leftPanel.Dock = DockStyle.Left;
            rightPanel.Dock = DockStyle.Left;


            leftPanel.Controls.Add(leftControl);
            rightPanel.Controls.Add(rightControl);

            leftControl.Dock = DockStyle.Fill;
            rightControl.Dock = DockStyle.Fill;

            page.Controls.Add(splitContainer);
            TabPages.Add(page);
        }

        /// <summary>
        /// Replays the last stored range and phases, so the charts reload for the same selection.
        /// </summary>
        public void Refresh()
        {
            if (_list == null)
            {
                return;
            }
            UpdatePreview(_startTime, _endTime, _list);
        }

        /// <summary>
        /// The fields are stored before any chart is updated, so Refresh and the relayed requests
        /// see the current list. endTime only drives the stop charts.
        /// </summary>
        public void UpdatePreview(DateTime startTime, DateTime endTime, List<int> list)
        {
            _list = list;
            _startTime = startTime;
            _endTime = endTime;
            UpdateInrush(startTime, _chartInrushViewStart);
            UpdateInrush(endTime, _chartInrushViewStop);

            UpdateWaveform(startTime, _longWaveformChartDetailViewStart);
            UpdateWaveform(endTime, _longWaveformChartDetailViewStop);
        }

        protected virtual void OnDataNodeRequested(DataNodeWithPhasesEventArgs e)
        {
            // With no subscribers, the request is dropped.
            DataNodeRequested?.Invoke(this, e);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing false, the method only sets the flag. Once the flag is set, later calls
        /// do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if(!_disposed)
            {
                if(disposing)
                {
                    // Handlers are removed before the charts are disposed, so a disposed chart
                    // holds no reference back to this object.
                    _longWaveformChartDetailViewStart.DataNodeRequest -= LongWaveformChart1DetailViewStopOnDataNodeRequest;
                    _chartInrushViewStart.DataNodeRequest -= InrushChart1DetailViewStopOnDataNodeRequest;
                    _longWaveformChartDetailViewStop.DataNodeRequest -= LongWaveformChart2DetailViewStopOnDataNodeRequest;
                    _chartInrushViewStop.DataNodeRequest -= InrushChart2DetailViewStopOnDataNodeRequest;

                    _longWaveformChartDetailViewStart?.Dispose();
                    _chartInrushViewStart?.Dispose();
                    _longWaveformChartDetailViewStop?.Dispose();
                    _chartInrushViewStop?.Dispose();
                }
            }
            _disposed = true;
        }
    }
}
