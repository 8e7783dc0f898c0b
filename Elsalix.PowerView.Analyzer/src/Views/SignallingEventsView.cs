using System;
using System.Collections.Generic;
using System.Linq;
using DravoTec.WinForms;
using Elsalix.PowerView.Analyzer.Reports;
using Elsalix.PowerView.Analyzer.ViewControls;
using Elsalix.PowerView.Analyzer.ViewSnapshots;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.ClassLocalization;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
    /// <summary>
    /// Grid of signalling events with a chart of the selected event's voltage; multiphase events
    /// show the grid only.
    /// </summary>
    sealed class SignallingEventsView : SortedFilteredGridView<LocalizedPQSignallingEvent>, ICanRequestChartZoom, IViewSnapshotSource
    {
        private SignallingEventViewer _signallingEventViewer;
        private readonly IDataNodeView _dataNode;

        /// <summary>
        /// Initializes a new instance of the <see cref="SignallingEventsView" /> class.
        /// </summary>
        public SignallingEventsView(IDataNodeView dataNode)
        {
            _dataNode = dataNode;
        }

        /// <summary>
        /// The event currently charted; the tooltip handler reads from it, so it must be set before
        /// tips appear.
        /// </summary>
        private LocalizedPQSignallingEvent _currentLocalizedList;

        private void ChartEvents_TipPoint(object sender, ChartTipEventArgs e)
        {
            // -1 means the pointer is not on a data point, so the default tooltip text is kept.
            if (e.HitType == HitType.Point && e.Point != -1)
            {

                // The point index is used directly on both the time axis and the values, so both
                // must have the same length.
                e.Text = Localization.GetString("XAxisTrend") + ": " + Localization.GetLongDateTimeWithMs(_currentLocalizedList.TimeAxis.ActualDateTime[e.Point]) + "\n"
                    + Localization.GetString("QTypeVoltage") + " = " + _currentLocalizedList.ActualEvent.Values[e.Point].ToString() + Localization.GetUnit(Unit.Volts, UnitPrefix.None);
            }
        }
        /// <summary>
        /// Gets the default GUI control.
        /// </summary>
        /// <returns></returns>
        public override System.Windows.Forms.Control GetDefaultGuiControl()
        {
            SignallingEventViewer signallingEventViewer = new SignallingEventViewer(_dataNode);
            SetSupportedGuiControl(signallingEventViewer);
            // The viewer must be stored by SetSupportedGuiControl before this line, which
            // dereferences it.
            _signallingEventViewer.ChartData = new ChartData(this, _signallingEventViewer.EventChart.AxChart, new ChartProperties(_signallingEventViewer.EventChart.AxChart), false);
            _signallingEventViewer.ChartData.Events.TipPoint += ChartEvents_TipPoint;
            signallingEventViewer.SelectedRowChanged += (s, e) =>
            {
                if (LastDataNode != null && _listOfRows != null && _listOfRows.Count > 0 && _dataGridView.CurrentCell != null)
                    ShowSelectedEvent(_listOfRows);
            };
            return signallingEventViewer;
        }

        /// <summary>
        /// Sets the supported GUI control.
        /// </summary>
        /// <param name="control">The control.</param>
        public override void SetSupportedGuiControl(System.Windows.Forms.Control control)
        {
            _signallingEventViewer = control as SignallingEventViewer;
            if (_signallingEventViewer != null)
                base.SetSupportedGuiControl(_signallingEventViewer.DataGridView);
        }

        public override System.Windows.Forms.Control Control { get { return _signallingEventViewer; } }

        /// <summary>
        /// Updates the specified 
        /// </summary>
        /// <param name="localizedList">The localized list.</param>
        public override void Update(System.ComponentModel.BindingList<LocalizedPQSignallingEvent> localizedList)
        {
            base.Update(localizedList);

            // The base update runs first; charting is skipped without a node or with no rows.
            if (LastDataNode == null || localizedList.Count == 0)
                return;

            // Only the first row is checked, so the whole list is treated as multiphase when the
            // first entry is.
            if (localizedList[0] is LocalizedPQMultiphaseSignallingEvent)
            {
                _signallingEventViewer.ChartVisible = false;
                // The handler is detached so the hidden chart does not react to selection changes.
                _signallingEventViewer.RemoveHandler();
                return;
            }

            _signallingEventViewer.ChartVisible = true;
            _signallingEventViewer.AttachHandler();
            ShowSelectedEvent(localizedList);
        }

        /// <summary>
        /// Charts the signal of the event in the grid's current row (after an update, and whenever
        /// the current row moves).
        /// </summary>
        private void ShowSelectedEvent(System.ComponentModel.BindingList<LocalizedPQSignallingEvent> localizedList)
        {
            IDataNodeView parentRecordView = LastDataNode.GetParentRecordView();

            // Every event group's time axis is pointed at the parent record before any times are
            // read.
            foreach (var pqSignallingEvent in parentRecordView.ParentRecord.PQRecord.PQSignallingEventGroups)
            {
                pqSignallingEvent.TimeAxis.ParentRecord = parentRecordView.ParentRecord;
            }

            // The chart shows the row at the current cell, or the first row when there is no
            // current cell.
            int selected = _dataGridView.CurrentCell != null ? _dataGridView.CurrentCell.RowIndex : 0;

            // The Y range is computed over all rows, so switching the selected event keeps the
            // same scale.
            SetChartAxisRange(localizedList);
            _signallingEventViewer.ChartData.PrepareForNewData();
            localizedList[selected].TimeAxis.ParentRecord = parentRecordView.ParentRecord;
            TimeMeasurement timeAxis = new TimeMeasurement(localizedList[selected].TimeAxis);
            _signallingEventViewer.ChartData.AddToXAxis(new TimeAxis(timeAxis));

            // A very large limit is passed to the chart options.
            ProcessingOptions chartProcessingOptions = new DravoTecProcessingOptions(1e108);

            _signallingEventViewer.ChartData.AddToYAxis(new FloatAxis(localizedList[selected].ActualEvent.Values, chartProcessingOptions));
            _currentLocalizedList = localizedList[selected];

            if (SettingsHelper<ViewOptions>.Current.Display.ChartShowFlagLines)
            {
                for (int i = 0; i < localizedList[selected].ActualEvent.Flags.Count; i++)
                {
                    if (localizedList[selected].ActualEvent.Flags[i] != 0)
                    {
                        // The first event group starting after the selected event is used to label
                        // every flag; with none, no flag lines are drawn.
                        PQEvent pqEvent = _dataNode.ParentRecord.PQRecord.PQEventGroups.FirstOrDefault(x => x.StartTime > localizedList[selected].ActualEvent.StartTime);

                        if (pqEvent == null)
                            break;

                        // The description is filled in lazily and stored on the shared event
                        // group.
                        if (pqEvent.Description == null)
                            pqEvent.Description = Localization.GetEventGroupDescription(pqEvent);

                        string flagText = Localization.GetFlagText(localizedList[selected].ActualEvent.TimeAxis.ActualDateTime[i], pqEvent);

                        // Flag lines are drawn at the flagged sample's time as a translucent
                        // dashed line.
                        _signallingEventViewer.ChartData.AddVerticalLine(localizedList[selected].ActualEvent.TimeAxis.ActualDateTime[i].ToOADate(),
                                                                        System.Drawing.Color.FromArgb(80, 0, 0, 0),
                                                                        flagText.ToString(),
                                                                        false, 1, System.Drawing.Drawing2D.DashStyle.Dash);
                    }
                }
            }

            // Titles and gallery are set after the gathered data is displayed.
            _signallingEventViewer.ChartData.DisplayGatheredData();
            _signallingEventViewer.ChartData.XAxisTitle = Localization.GetString("XAxisTrend");
            _signallingEventViewer.ChartData.Chart.AxisY.Title.Text = Localization.GetString("QTypeSymbolVoltage") + " [" + Localization.GetUnit(Unit.Volts, UnitPrefix.None) + "]";
            _signallingEventViewer.EventChart.AxChart.Gallery = DravoTec.WinForms.Gallery.Lines;
            // This changes the shared display setting, not only this view.
            SettingsHelper<ViewOptions>.Current.Display.ChartOptionsVisible = true;
        }
        private void SetChartAxisRange(System.ComponentModel.BindingList<LocalizedPQSignallingEvent> localizedList)
        {
            // Starting from the float extremes lets the first row's values replace them.
            float min = Single.MaxValue;
            float max = Single.MinValue;
            foreach (var eventList in localizedList)
            {
                // NaN values are skipped; a row whose values are all NaN or empty makes Min throw.
                float tmpMin = eventList.ActualEvent.Values.Where(x => !float.IsNaN(x)).Min();
                float tmpMax = eventList.ActualEvent.Values.Where(x => !float.IsNaN(x)).Max();

                if (tmpMin < min)
                    min = tmpMin;
                if (tmpMax > max)
                    max = tmpMax;
            }

            _signallingEventViewer.EventChart.AxChart.AxisY.LabelsFormat.Format = AxisFormat.Number;
            _signallingEventViewer.EventChart.AxChart.AxisY.LabelsFormat.Decimals = 3;
            _signallingEventViewer.EventChart.AxChart.Gallery = DravoTec.WinForms.Gallery.Lines;
            _signallingEventViewer.EventChart.AxChart.AxisY.AutoScale = true;
            // Five percent margin on each side, e.g. values from 200 to 240 give an axis from 190
            // to 252; for negative values the factors narrow the range instead.
            _signallingEventViewer.EventChart.AxChart.AxisY.Min = min * 0.95;
            _signallingEventViewer.EventChart.AxChart.AxisY.Max = max * 1.05;
        }

        /// <summary>
        /// Gets the grid table schema. Should be overriden in derived classes to provide table schema.
        /// If not overridden the GridTable will be created automatically from LocalizedRowList
        /// </summary>
        /// <returns></returns>
        protected override DataGridInfo GetDataGridInfo(LocalizedPQSignallingEvent instance)
        {
            DataGridInfo info = base.GetDataGridInfo(instance);
            if (SettingsHelper<ViewOptions>.Current.Display.ShowNativeEventsInRecordAnalyzer)
                return info;

            // Native event code and number columns appear only when native events are shown.
            return info.WithoutColumns("EventActualCode", "EventNumber");
        }

        #region IDisposable Members

        protected override void Dispose(bool disposing)
        {
            // The viewer or chart data is null here when GetDefaultGuiControl was never called.
            if (_signallingEventViewer != null && _signallingEventViewer.ChartData != null)
                _signallingEventViewer.ChartData.Events.TipPoint -= ChartEvents_TipPoint;
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Determines whether [is record supported] [the specified record data node].
        /// </summary>
        /// <param name="recordDataNode">The record data node.</param>
        /// <returns>
        ///   <c>true</c> if [is record supported] [the specified record data node]; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsRecordSupported(IDataNodeView recordDataNode)
        {
            // Null-conditional count: a record without signalling groups is not supported.
            return recordDataNode.ParentRecord.PQRecord.PQSignallingEventGroups?.Count > 0;
        }

        /// <summary>
        /// Gets the localized row list. For each instance of view, this list represents a <c>DataSource</c> for DataGridView
        /// </summary>
        /// <param name="dataNode">The data node.</param>
        /// <returns>Localized row list</returns>
        protected override System.ComponentModel.BindingList<LocalizedPQSignallingEvent> GetLocalizedRowList(IDataNodeView dataNode)
        {
            // The event filter set here has to match the native-events columns chosen in
            // GetDataGridInfo.
            if (SettingsHelper<ViewOptions>.Current.Display.ShowNativeEventsInRecordAnalyzer)
                dataNode.SetEventFilter(EventType.Unknown);
            else
                dataNode.SetEventFilter(NativeServiceEvents.EnergyAnalyzerAreas);

            return dataNode.GetSignallingEventList();
        }

        /// <summary>
        /// Gets a value indicating whether [allow sorting].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [allow sorting]; otherwise, <c>false</c>.
        /// </value>
        /// <remarks>
        /// Default implementation of sorting allows you to sort only one column at time.
        /// If you want to sort by multiple columns see <c>SortedFilteredXtraGridView</c>
        /// </remarks>
        protected override bool AllowSorting
        {
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating whether [allow filtering].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [allow filtering]; otherwise, <c>false</c>.
        /// </value>
        /// <remarks>
        /// Default implementation of filtering allows you to filter multiple columns
        /// If you want to filter only one see <c>SortedFilteredGridView</c>
        /// </remarks>
        protected override bool AllowFiltering
        {
            get { return true; }
        }

        /// <summary>
        /// Determines whether [is data supported] [the specified data node type].
        /// </summary>
        /// <param name="dataNodeType">Type of the data node.</param>
        /// <returns>
        /// True if [is data supported] [the specified data node type]; otherwise, false.
        /// </returns>
        public override bool IsDataSupported(DataNodeType dataNodeType)
        {
            return dataNodeType == DataNodeType.SignallingEventsGroup;
        }

        /// <summary>
        /// Gets the text.
        /// </summary>
        /// <value>
        /// The text.
        /// </value>
        public override string Text
        {
            get { return Localization.GetString("ViewNameSignallingEvents"); }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public override string Name
        {
            get { return Localization.GetInvariantString("ViewNameSignallingEvents"); }
        }

        /// <summary>
        /// Gets the sort order.
        /// </summary>
        /// <value>
        /// The sort order.
        /// </value>
        public override int SortOrder
        {
            get { return 500; }
        }

        /// <summary>
        /// Gets the focus priority. If some view is currently active and new node is selected. If this view has higher priority new view will be displayed.
        /// </summary>
        /// <value>
        /// The focus priority.
        /// </value>
        public override int FocusPriority
        {
            get { return 400; }
        }

        /// <summary>
        /// Simple report components.
        /// </summary>
        /// <value>
        /// The simple report components.
        /// </value>
        public override IEnumerable<ISimpleReportComponent> SimpleReportComponents
        {
            get { return new SortedFilteredGridViewReportComponent<LocalizedPQSignallingEvent>(this).FromSingleItem(); }
        }

        /// <summary>
        /// Appends the menu items.
        /// </summary>
        /// <param name="contextMenuStrip">The context menu strip.</param>
        protected override void AppendMenuItems(System.Windows.Forms.ContextMenuStrip contextMenuStrip)
        {
            base.AppendMenuItems(contextMenuStrip);

            // A separator is added only when the base added items.
            if (contextMenuStrip.Items.Count > 0)
                contextMenuStrip.Items.Add(new System.Windows.Forms.ToolStripSeparator());

            IGetTableRange tableRange = new SignallingEventsTableRange(LastDataNode, _signallingEventViewer);

            TableToChartLink tableToChartLink = new TableToChartLink(OnChartLinkRequested, tableRange);
            tableToChartLink.AppendMenuItems(contextMenuStrip.Items);
        }

        /// <summary>
        /// Raised when ChartLinkRequested.
        /// </summary>
        [System.ComponentModel.Description("Raised when ChartLinkRequested.")]
        public event EventHandler<TableRangeEventArgs> ChartLinkRequested;

        #region IViewSnapshotSource Members

        /// <summary>
        /// Requests the high light now.
        /// </summary>
        public void RequestHighLightNow()
        {
        }

        [System.Diagnostics.DebuggerStepThrough]
        private void OnChartLinkRequested(TableRangeEventArgs e)
        {
            // The delegate is copied before the null check, so an unsubscribe between check and
            // call cannot cause a null call.
            var handler = ChartLinkRequested;
            if (null != handler)
            {
                handler.Invoke(this, e);
            }
        }

        /// <summary>
        /// Raised when ChartHighlightRequested.
        /// </summary>
        public event EventHandler<TableSelectionEventArgs> ChartHighlightRequested
        {
            // Highlight subscriptions are accepted and dropped; this view never raises the event.
            add { }
            remove { }
        }

        /// <summary>
        /// Raised when PartialDeleteRequested.
        /// </summary>
        [System.ComponentModel.Description("Raised when PartialDeleteRequested.")]
        public event EventHandler<TableRangeEventArgs> PartialDeleteRequested;

        [System.Diagnostics.DebuggerStepThrough]
        private void OnPartialDeleteRequested(TableRangeEventArgs e)
        {
            var handler = PartialDeleteRequested;
            if (null != handler)
            {
                handler.Invoke(this, e);
            }
        }

        #endregion
    }
}
