/*
 * Collects the data for one chart (an X series, channel axes or custom data lists, constant lines
 * and axis regions) and turns it into a DravoTec chart setup. Callers gather data first through
 * Init or PrepareForNewData and the Add methods, then call DisplayGatheredData. That call rebuilds
 * the fields, series, panes or Y axes and styles, then passes the data list to the chart. Zoom
 * state is kept across repaints by two flags. Resize, scroll, zoom and grid changes set those
 * flags, and the ChartPainted handler acts on them. Snapshot changes from the zoom and annotation
 * trackers are forwarded through this object's own SnapshotDataChanged event.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using DravoTec.WinForms;
using DravoTec.WinForms.DataProviders;

using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.Presentation.TreeModel.ValueMeasurement;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Analyzer.ChartAnnotations;
using Elsalix.PowerView.Analyzer.ViewControls;
using Elsalix.PowerView.Analyzer.ViewSnapshots;


namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// Owns the chart it is given: Dispose detaches every handler that AttachHandlers added, then
    /// disposes the context menu, the chart and the events object.
    /// </summary>
    internal class ChartData : IPanesManager, IChartData, IDisposable
    {
        #region Fields
        /// <summary>
        /// Format chosen for the X axis by ApplyTimeAxisFormatting; DisplayGatheredData copies it
        /// onto both the X axis data format and its label format.
        /// </summary>
        internal AxisFormat _xAxisChartFormat;
        internal string _xAxisChartCustomFormat;
        internal List<ChannelAxis> _channelAxisList;
        internal List<IDataToDisplay> _customDataList;
        internal List<SingleLine> _listOfConstantLines;
        internal List<AxisRegionDefinition> _listOfYAxisRegions;
        internal List<AxisRegionDefinition> _listOfXAxisRegions;
        /// <summary>
        /// Highlight ranges supplied from outside; any change to this collection redraws the X axis
        /// sections, but only while channel data is present.
        /// </summary>
        readonly ObservableCollection<AxisHighlightDefinition> _listOfTableHighlightRegions;
        private TimeAxis _xAxisSeriesData;
        internal IList _xAxisActualData;
        /// <summary>
        /// The chart's data source. Index 0 holds the X values and each later entry holds one
        /// series array, in the same order as the Field1, Field2 and following field maps, so
        /// entries must be added in the same order as the fields.
        /// </summary>
        private readonly ListProvider _dataList = new ListProvider() { List = new ArrayList() };
        /// <summary>
        /// Kept in step with the next list: both get one entry for each series added through
        /// AddToYDataCollectionAndSeriesList, and the GetMeasurementBySeriesNo and
        /// GetChannelBySeriesNo lookups read them.
        /// </summary>
        private readonly List<ValueMeasurement> _ySeriesActualDataList = new List<ValueMeasurement>();
        private readonly List<ChannelAxis> _ySeriesActualChannelList = new List<ChannelAxis>();
        private readonly ChartStyles _chartStyles;
        private readonly IChartContextMenu _contextMenu;
        private readonly ChartState _chartState;
        /// <summary>
        /// Tells the next ChartPainted to restore the saved zoom instead of saving the current one;
        /// it starts true so the first paint restores.
        /// </summary>
        private bool _restoreZoomOnNextRepaint = true;
        /// <summary>
        /// Tells the next ChartPainted to store the current zoom; it is set by resize, scroll, user
        /// zoom, grid visibility and zoom manager changes.
        /// </summary>
        private bool _saveZoomOnNextRepaint = true;
        private bool _useZoomManager = true;
        private readonly bool updateDataOnly;

        private bool _disposed;
        #endregion
        #region Properties

        public event EventHandler<TooltipContextArgs> MarkersSet;
        public AxisChannelGroupingManager AxisChannelGroupingManager { get; } = new AxisChannelGroupingManager();

        public List<ChannelAxis> ChannelAxisList 
        { 
            get { return _channelAxisList; } 
        }

        public Chart Chart { get; }

        public AnnotationTracker AnnotationTracker { get; }

        public AxisZoomTracker AxisZoomTracker { get; }

        public string XAxisTitle { get; set; } = string.Empty;

        /// <summary>
        /// Replaces the highlight regions in two steps, Clear and then AddRange, so the
        /// collection-changed handler can run once for each step.
        /// </summary>
        public void SetTableHighlightRegions(IEnumerable<AxisHighlightDefinition> regions)
        {
            _listOfTableHighlightRegions.Clear();
            _listOfTableHighlightRegions.AddRange(regions);
        }

        public ChartProperties Properties { get; internal set; }

        public ChartEvents Events { get; internal set; }

        public IChartZoomManager ChartZoomManager { get; internal set; }

        public IViewSnapshotSource ParentView { get; }
        #endregion

        #region Constructor

        /// <summary>
        /// The trackers and the zoom manager are built from this instance before AttachHandlers
        /// runs. The distance measurement and the context menu exist only when includeContextMenu
        /// is true; otherwise both stay null, and every later use of them checks for null.
        /// </summary>
        public ChartData(IViewSnapshotSource view, Chart chart, ChartProperties properties, bool includeContextMenu = true)
        {
            this.Chart = chart;
            this.ParentView = view;
            this.Properties = properties;
            this.Events = new ChartEvents(this);
            this.ChartZoomManager = CreateZoomManager();
            _chartStyles = new ChartStyles(chart);
            AxisZoomTracker = new AxisZoomTracker(this);
            AnnotationTracker = new AnnotationTracker(this);
            _listOfTableHighlightRegions = new ObservableCollection<AxisHighlightDefinition>();

            chart.SetMessageText("NoData", Analyzer.Properties.Resources.NoDataAvailable);

            if (includeContextMenu)
            {
                ChartDistanceMeasurement = new ChartDistanceMeasurement();
                _contextMenu = CreateChartContextMenu();
            }
            _chartState = CreateChartState(AxisZoomTracker);
            PresentationOptions.ProcessingOptions = new DravoTecProcessingOptions(1E+108);
            this.AttachHandlers();
        }

        /// <summary>
        /// Passes the marker event on to this object's own subscribers, with a new tooltip context
        /// that names this chart and drops the original arguments.
        /// </summary>
        private void ChartDistanceMeasurementOnMarkersSet(object sender, TooltipContextArgs eventArgs)
        {
            this.MarkersSet?.Invoke(sender,new TooltipContextArgs(new TooltipContext(null,this,null)));
        }

        protected virtual ChartState CreateChartState(AxisZoomTracker tracker)
        {
            return new ChartState(tracker);
        }

        protected virtual IChartContextMenu CreateChartContextMenu()
        {
            return new ChartContextMenu(this);
        }

        protected virtual IChartZoomManager CreateZoomManager()
        {
            return new ChartZoomManager(this);
        }

        public Analyzer.ViewControls.IChartState CurrentState { get { return _chartState; } }

        /// <summary>
        /// Subscribes to the shared display settings, the paint event, both snapshot trackers, the
        /// zoom manager, chart resize, zoom and scroll, data grid visibility, markers and the
        /// highlight collection. The same handlers must be removed in DetachHandlers, or the shared
        /// settings keep this object reachable.
        /// </summary>
        protected virtual void AttachHandlers()
        {
            SettingsHelper<ViewOptions>.Current.Display.DataChanged += ViewOptionsDisplay_DataChanged;

            if (this.Events != null)
            {
                this.Events.ChartPainted += Events_ChartPainted;
            }

            if (this.AxisZoomTracker != null)
            {
                this.AxisZoomTracker.SnapshotDataChanged += this.snapshots_SnapshotDataChanged;
            }

            if (this.AnnotationTracker != null)
            {
                this.AnnotationTracker.SnapshotDataChanged += this.snapshots_SnapshotDataChanged;
            }

            if (this.ChartZoomManager != null)
            {
                this.ChartZoomManager.ZoomChanged += this.ZoomManager_ZoomChanged;
            }

            if (this.Chart != null)
            {
                this.Chart.Resize += new EventHandler(_chart_Resize);
                this.Chart.UserZoom += new EventHandler(_chart_UserZoom);
                this.Chart.UserScroll += new AxisEventHandler(_chart_UserScroll);
                this.Chart.DataGrid.VisibleChanged += this.DataGridOnVisibleChanged;

            }
            if (this.ChartDistanceMeasurement != null)
            {
                this.ChartDistanceMeasurement.MarkersSet += this.ChartDistanceMeasurementOnMarkersSet;
            }
            _listOfTableHighlightRegions.CollectionChanged += _listOfTableHighlightRegions_PropertyChanged;
        }

        /// <summary>
        /// Showing or hiding the data grid changes the plot area, so the zoom is saved again on the
        /// next paint and the annotations are laid out again.
        /// </summary>
        private void DataGridOnVisibleChanged(object sender, EventArgs e)
        {
            _saveZoomOnNextRepaint = true;
            AnnotationTracker.Invalidate();
        }

        protected virtual void DetachHandlers()
        {
            SettingsHelper<ViewOptions>.Current.Display.DataChanged -= ViewOptionsDisplay_DataChanged;

            if (this.Events != null)
            {
                this.Events.ChartPainted -= Events_ChartPainted;
            }

            if (this.ChartZoomManager != null)
            {
                this.ChartZoomManager.ZoomChanged -= this.ZoomManager_ZoomChanged;
                this.AxisZoomTracker.SnapshotDataChanged -= this.snapshots_SnapshotDataChanged;
            }

            if (this.AnnotationTracker != null)
            {
                this.AnnotationTracker.SnapshotDataChanged -= this.snapshots_SnapshotDataChanged;
            }

            if (this.Chart != null)
            {
                this.Chart.Resize -= new EventHandler(this._chart_Resize);
                this.Chart.UserZoom -= new EventHandler(this._chart_UserZoom);
                this.Chart.UserScroll -= new AxisEventHandler(this._chart_UserScroll);
                this.Chart.DataGrid.VisibleChanged -= this.DataGridOnVisibleChanged;
            }
            if (this.ChartDistanceMeasurement != null)
            {
                this.ChartDistanceMeasurement.MarkersSet -= this.ChartDistanceMeasurementOnMarkersSet;
            }
            _listOfTableHighlightRegions.CollectionChanged -= _listOfTableHighlightRegions_PropertyChanged;
        }

        /// <summary>
        /// Only the X sections are rebuilt here; the series and Y axes stay unchanged.
        /// </summary>
        private void _listOfTableHighlightRegions_PropertyChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            if (this.ContainsData)
            {
                this.RefreshAxisXRegions();
            }
        }

        /// <summary>
        /// Nothing happens unless the change needs a refresh or a property update, or while the
        /// properties are set to ignore updates. A refresh rebuilds the whole chart before the
        /// properties are applied from the current settings.
        /// </summary>
        private void ViewOptionsDisplay_DataChanged(object sender, DataChangedEventArgs e)
        {
            if (e.Impact.HasFlag(ChangedDataImpact.MustRefreshChart) || e.Impact.HasFlag(ChangedDataImpact.MustUpdateChartProperties))
            {
                if (this.Properties.IgnoreUpdating) return;

                if (e.Impact.HasFlag(ChangedDataImpact.MustRefreshChart))
                {                    
                    this.DisplayGatheredData();                    
                }
                this.Properties.UpdateProperties(SettingsHelper<ViewOptions>.Current);
            }
        }
        #endregion
        #region Public methods

        /// <summary>
        /// Clears all gathered data, then applies the given options; the zoom manager setting read
        /// here decides whether ChartPainted saves and restores zoom at all.
        /// </summary>
        public void Init(ViewOptions viewOptions)
        {
            this.PrepareForNewData();
            this.Properties.UpdateProperties(viewOptions);
            _useZoomManager = viewOptions.Display.UseZoomManager;
        }

        /// <summary>
        /// Drops every gathered input (X data, channel axes, custom data, lines and both region
        /// lists) and then the per-render lists, so the next Add calls start from empty.
        /// </summary>
        public virtual void PrepareForNewData()
        {            
            _xAxisSeriesData = null;
            _xAxisActualData = null;
            _customDataList = new List<IDataToDisplay>();
            _channelAxisList = new List<ChannelAxis>();
            _listOfConstantLines = new List<SingleLine>();
            _listOfYAxisRegions = new List<AxisRegionDefinition>();
            _listOfXAxisRegions = new List<AxisRegionDefinition>();
            this.PrepareForChartUpdating();
        }

        /// <summary>
        /// Clears only the lists that DisplayGatheredData builds from the gathered inputs. Because
        /// of that, the chart can be rebuilt from the same inputs as often as needed without the
        /// series piling up.
        /// </summary>
        internal void PrepareForChartUpdating()
        {
            _dataList.List.Clear();            
            _ySeriesActualDataList.Clear();
            _ySeriesActualChannelList.Clear();
            this.AxisChannelGroupingManager.Clear();
            this.AnnotationTracker.ClearChart();            
        }
      
        /// <summary>
        /// The raw values are always stored as the X data. The time axis and the distance
        /// measurement times are set only when the input is a TimeAxis with data; any other input
        /// clears the X axis title and leaves the earlier time axis in place.
        /// </summary>
        public virtual void AddToXAxis(IDataToDisplay timeAxis)
        {
            IList actualData = timeAxis.DataToDisplay;
            var axisTime = timeAxis as TimeAxis;
            if (actualData != null && axisTime != null)
            {
                _xAxisSeriesData = axisTime;
                this.ChartDistanceMeasurement?.SetDateTimes(axisTime);
            }
            else
            {
                this.XAxisTitle = string.Empty;
            }

            AddToXDataCollection(actualData);
        }

        public void AddToYAxis(ChannelAxis chartAxis)
        {
            _channelAxisList.Add(chartAxis);
        }

        public void AddToYAxis(IDataToDisplay anyDisplayableData)
        {
            _customDataList.Add(anyDisplayableData);
        }

        public void AddHorizontalRegion(AxisRegionDefinition regionDefinition)
        {
            _listOfYAxisRegions.Add(regionDefinition);
        }
        public void AddVerticalRegion(AxisRegionDefinition regionDefinition)
        {
            _listOfXAxisRegions.Add(regionDefinition);
        }

        /// <summary>
        /// Horizontal lines use axis id 0 and vertical lines use -1, so lines with the same value
        /// and text are kept when one is horizontal and the other vertical.
        /// </summary>
        public void AddHorizontalLine(double value, Color color, string text, int width, DashStyle style)
        {
            AddLine(0, value, color, text, width, style);
        }
        public void AddVerticalLine(double value, Color color, string text, int width, DashStyle style)
        {
            AddLine(-1, value, color, text, width, style);
        }

        public void AddVerticalLine(double value, Color color, string text, bool textVisibility, int width, DashStyle style)
        {
            AddLine(-1, value, color, text, textVisibility, width, style);
        }

        /// <summary>
        /// This overload also sets ShowText; the one below leaves ShowText at the default value of
        /// SingleLine.
        /// </summary>
        private void AddLine(int axisId, double value, Color color, string text, bool textVisibility, int width, DashStyle style)
        {
            if (CheckDuplicates(axisId, value, text))
            {
                return;
            }

            SingleLine line = new SingleLine
            {
                Value = value,
                Color = color,
                AxisID = axisId,
                Text = text,
                Alignment = StringAlignment.Far,
                LineAlignment = StringAlignment.Far,
                Width = width,
                Style = style,
                ShowText = textVisibility
            };
            _listOfConstantLines.Add(line);
        }

        private void AddLine(int axisId, double value, Color color, string text, int width, DashStyle style)
        {
            if (CheckDuplicates(axisId, value, text))
            {
                return;
            }
            SingleLine line = new SingleLine
            {
                Value = value,
                Color = color,
                AxisID = axisId,
                Text = text,
                Alignment = StringAlignment.Far,
                LineAlignment = StringAlignment.Far,
                Width = width,
                Style = style
            };
            _listOfConstantLines.Add(line);
        }

        /// <summary>
        /// A line counts as a duplicate only when value, text and axis id all match exactly; the
        /// doubles are compared with ==, so values that differ by any rounding are both kept.
        /// </summary>
        private bool CheckDuplicates(int axisId, double value, string text)
        {
            foreach (SingleLine sl in _listOfConstantLines)
            {
                if (sl.Value == value && sl.Text == text && sl.AxisID == axisId)
                {
                    return true;
                }
            }

            return false;
        }
        #endregion



        #region Implementation of rendering facility

        /// <summary>
        /// Rebuilds the chart from the gathered inputs under SuspendLayout, and the finally block
        /// resumes layout even when an early return or an exception leaves the method. Steps in
        /// order: clear data, reset the per-render lists, apply the properties, add the X data,
        /// format the X axis, add series and styles, configure the fields and axes, format each Y
        /// axis, then pass the data and regions.
        /// </summary>
        public void DisplayGatheredData()
        {
            Chart.SuspendLayout();
            try
            {
                if (!updateDataOnly)
                {
                    Chart.Data.Clear();
                }

                this.PrepareForChartUpdating();
                this.Properties.UpdateProperties(SettingsHelper<ViewOptions>.Current);
                // With no channel axes and no custom data, the chart is left cleared and zoom
                // tracking is switched off.
                if (_channelAxisList == null || (_channelAxisList.Count == 0 && _customDataList.Count == 0))
                {
                    this.AxisZoomTracker.ZoomActive = false;
                    return;
                }

                // The X data must be the first data source entry, to match the Field1 map that
                // ApplyTimeAxisFormatting adds.
                AddToChartSeries(_xAxisActualData);

                //Establish chart view - prepare for data distribution
                var chartData = new ChartDataSetup(Chart);

                // Sorting happens before the series are numbered, so field numbers and series
                // indexes follow display order.
                SortChannelAxisDisplayOrder();
                try
                {
                    // A formatting failure is only logged; the series are still added, but the X
                    // field map may be missing.
                    ApplyTimeAxisFormatting(chartData);
                }
                catch
                {
                    Log.WriteLine("TimeAxis formatting failed.");
                }

                // Y fields start at Field2 because Field1 is always the X field.
                var fieldNumber = 2;

                //adding custom data lists - single axis type...
                if (_customDataList.Count > 0)
                {
                    // Bar colours cycle through phases 1, 2 and 3: with five custom lists the
                    // colours are phase 1, 2, 3, 1, 2.
                    var phaseCounter = 1;
                    foreach (var data in _customDataList)
                    {
                        chartData.Fields.Add(new FieldMap("Field" + fieldNumber, FieldUsage.Value));
                        chartData.Series.Add(new SeriesConfiguration("", Gallery.Bar,
                            SettingsHelper<ViewOptions>.Current.Display.TextColorScheme.GetPhaseColor(phaseCounter)));

                        AddToChartSeries(data.DataToDisplay);
                        fieldNumber++;
                        phaseCounter++;
                        if (phaseCounter == 4)
                        {
                            phaseCounter = 1;
                        }
                    }
                }
                else
                {
                    //adding ChannelAxis data lists - FirstY and LastY axis (regular pq data)..
                    foreach (var chart in _channelAxisList)
                    {
                        // Each channel is assigned to a Y axis before its series are styled, so
                        // the styling can use the axis chosen here.
                        this.AxisChannelGroupingManager.FindBestAxisAndUpdateAxisInfo(chart);
                        foreach (var line in chart.Intervals.OtherIntervals)
                        {
                            UpdateAxisDataAndStyle(fieldNumber++, chart, line, chartData);
                        }

                        // Min/max channels add two more series after their other intervals. When
                        // fill is on, they form a filled band (min then max); otherwise they are
                        // two plain lines. Either way each takes its own field number.
                        if (chart.IsMinMaxRange)
                        {
                            if (SettingsHelper<ViewOptions>.Current.Display.ChartFillMinMaxArea)
                            {
                                SetAsBandMin(fieldNumber++, chart, chart.Intervals.MinInterval, chartData);
                                SetAsBandMax(fieldNumber++, chart.Intervals.MaxInterval, chartData);
                            }
                            else
                            {
                                UpdateAxisDataAndStyle(fieldNumber++, chart, chart.Intervals.MinInterval, chartData);
                                UpdateAxisDataAndStyle(fieldNumber++, chart, chart.Intervals.MaxInterval, chartData);
                            }

                        }


                    }
                }

                // Runs after all series are collected, because it sizes the chart's series count
                // and panes or axes from what was gathered.
                UpdateChartDataConfiguration(chartData);

                Chart.AxisX.DataFormat.Format = _xAxisChartFormat;
                Chart.AxisX.DataFormat.CustomFormat = _xAxisChartCustomFormat;
                Chart.AxisX.LabelsFormat.Format = _xAxisChartFormat;
                Chart.AxisX.LabelsFormat.CustomFormat = _xAxisChartCustomFormat;
                Chart.AxisX.Grids.Major.Color = Color.FromArgb(230, 230, 230);
                Chart.AxisX.Grids.Minor.Color = Color.FromArgb(245, 245, 245);

                Chart.AxisX.Title.Text = this.XAxisTitle;

                // Each grouped axis gets a number format derived from its series minimum and
                // maximum, a localized title, auto scaling and major grids; PassDataToChart later
                // overrides the scale with fixed limits.
                foreach (var axis in AxisChannelGroupingManager.ChannelAxisList)
                {
                    var y = this.GetYAxisByNumber(axis.Properties.ActualAxisID);
                    y.Visible = true;
                    y.Position = AxisPosition.Near;

                    var floatingPoint =
                        new RangeBasedFloatingPoint(axis.Properties.MinimumSeriesValue, axis.Properties.MaximumSeriesValue);
                    y.DataFormat.Format = AxisFormat.Number;
                    y.DataFormat.CustomFormat = floatingPoint.Format;
                    y.DataFormat.Decimals = floatingPoint.Decimals;
                    y.LabelsFormat.Format = AxisFormat.Number;
                    y.LabelsFormat.CustomFormat = floatingPoint.Format;
                    y.LabelsFormat.Decimals = floatingPoint.Decimals;
                    y.Title.Text = AxisChannelGroupingManager.GetLocalizedAxisName(axis);
                    if (axis.Intervals.QuantityInfo.QuantityType == QuantityType.PowerFactor)
                    {
                        y.Title.Text = y.Title.Text.Replace("%", "");
                    }
                    y.AutoScale = true;
                    y.Grids.Major.Visible = true;
                    y.Grids.Major.Color = Color.FromArgb(230, 230, 230);
                    y.ForceZero = false;
                }

                //Give data to chart.
                PassDataToChart();
            }
            finally
            {
                Chart.ResumeLayout();
            }
        }

        /// <summary>
        /// Removes all Y axes and panes, then adds either one pane or one Y axis for each grouped
        /// axis, depending on the multiple-panes setting. For example, with three grouped axes and
        /// one pane left after clearing, two panes are added. Next it replaces the field maps and
        /// copies each series setup onto the chart series with the same index.
        /// </summary>
        private void UpdateChartDataConfiguration(ChartDataSetup setup)
        {
            this.Chart.AxesY.Clear();
            this.Chart.Panes.Clear();
            this.Chart.Panes[0].Axes.Clear();
            if (SettingsHelper<ViewOptions>.Current.Display.ChartShowDataInMultiplePanes)
            {
                if (this.AxisChannelGroupingManager.NumberOfAxes > this.Chart.Panes.Count)
                {
                    var axisCount = this.Chart.Panes.Count;
                    for (int i = 0; i < this.AxisChannelGroupingManager.NumberOfAxes - axisCount; i++)
                    {
                        var pane = new Pane
                        {
                            Proportion = 1.0,
                            Title = {Text = " "}
                        };
                        Chart.Panes.Add(pane);
                    }
                }
            }
            else
            {
                if (this.AxisChannelGroupingManager.NumberOfAxes > this.Chart.AxesY.Count)
                {
                    var axisCount = this.Chart.AxesY.Count;
                    for (int i = 0; i < this.AxisChannelGroupingManager.NumberOfAxes - axisCount; i++)
                    {
                        this.Chart.AxesY.Add(new AxisY());
                    }
                }
            }


            this.Chart.AllSeries.FillMode = DravoTec.WinForms.FillMode.None;
            this.Chart.DataSourceSettings.Fields.Clear();

            // The series count must be set before the loop below, which indexes Chart.Series by
            // the setup order.
            Chart.Data.Series = setup.Series.Count;
            Chart.DataSourceSettings.Fields.AddRange(setup.GetAllFields());


            for (int i = 0; i < setup.Series.Count; i++)
            {
                setup.Series[i].CopyToChartSeries(Chart, Chart.Series[i], SettingsHelper<ViewOptions>.Current.Display.ChartShowDataInMultiplePanes);
            }
        } 

        public ChartDistanceMeasurement ChartDistanceMeasurement { get; }

        /// <summary>
        /// Chooses one of three X formats. Fractional time uses a number format with two decimals
        /// and a range from the first to the last fraction. Numeric or DateTime data with a time
        /// axis uses date/time labels and an OLE date range. Anything else becomes category labels.
        /// </summary>
        protected virtual void ApplyTimeAxisFormatting(ChartDataSetup setup)
        {
            if (_xAxisSeriesData != null && _xAxisSeriesData.Time.ShouldDisplayFractions)
            {                
                _xAxisChartFormat = AxisFormat.Number;
                _xAxisChartCustomFormat = "0.00";
                var timeRange = GetTimeRange(_xAxisSeriesData.Time);
                Chart.AxisX.Min = timeRange.From;
                Chart.AxisX.Max = timeRange.To;
                setup.Fields.Add(new FieldMap("Field1", FieldUsage.XValue));
                return;
            }

            // Reads the first raw X value, so this path expects the X data to be set and not
            // empty.
            var firstData = _xAxisActualData[0];
            if ((firstData is double || firstData is DateTime) && _xAxisSeriesData != null)
            {
                _xAxisChartFormat = AxisFormat.DateTime;
                var time = _xAxisSeriesData.Time;
                var firstValue = time.AsSafeArray[0];
                var lastValue = time.AsSafeArray.LastOrDefault();

                // Different start and end dates show the full date; on a single day, a first step
                // under 50000 ticks (5 ms) adds milliseconds; otherwise only the time is shown.
                if (firstValue.Date != lastValue.Date)
                {
                    _xAxisChartCustomFormat = Localization.LongDateTimeWithoutMs;
                }
                else if (time.AsSafeArray.Length > 1 && time.AsSafeArray[1].Ticks - firstValue.Ticks < 50000L)
                {
                    _xAxisChartCustomFormat = Localization.LongDateTimeWithMs;
                }
                else
                {
                    _xAxisChartCustomFormat = Localization.LongTimeWithoutMs;
                }

                Chart.AxisX.Min = firstValue.ToOADate();
                Chart.AxisX.Max = lastValue.ToOADate();
                setup.Fields.Add(new FieldMap("Field1", FieldUsage.XValue));
                return;
            }

            _xAxisChartFormat = AxisFormat.None;
            _xAxisChartCustomFormat = null;
            // X values that are neither numbers nor times, or that come without a time axis, are
            // shown as category labels, with no axis range set.
            setup.Fields.Add(new FieldMap("Field1", FieldUsage.Label));
        }

        /// <summary>
        /// The range spans the first and last fractional interval, so it expects at least one
        /// value.
        /// </summary>
        private Range<double> GetTimeRange(TimeMeasurement timeMeasurement)
        {
            return new Range<double>(timeMeasurement.AsIntervalsInFractions[0], timeMeasurement.AsIntervalsInFractions[timeMeasurement.AsIntervalsInFractions.Length - 1]);
        }

        /// <summary>
        /// Sorts channelaxes by displaying order
        /// </summary>
        private void SortChannelAxisDisplayOrder()
        {
            Utility.InsertionSort(_channelAxisList, new CompareByAxisDisplayOrder());
        }

        /// <summary>
        /// Appends one entry to the chart data source; callers must add entries in field order.
        /// </summary>
        private void AddToChartSeries(object actualData)
        {
            _dataList.List.Add(actualData);
        }

        internal void AddToXDataCollection(IList actualData)
        {
            _xAxisActualData = actualData;
        }

        /// <summary>
        /// Returns null rather than throwing when the index is past the recorded series.
        /// </summary>
        public ValueMeasurement GetMeasurementBySeriesNo(int no)
        {
            if (_ySeriesActualDataList.Count > no)
            {
                return _ySeriesActualDataList[no];
            }
            return null;
        }

        public ChannelAxis GetChannelBySeriesNo(int no)
        {
            if (_ySeriesActualChannelList.Count > no)
            {
                return _ySeriesActualChannelList[no];
            }
            return null;
        }

        /// <summary>
        /// Returns null when no time axis was supplied.
        /// </summary>
        public virtual object GetXAxisData()
        {
            return _xAxisSeriesData?.Time;
        }

        /// <summary>
        /// Prefers the data of the time axis; it falls back to the raw X list when only non-time
        /// data was added.
        /// </summary>
        public IList GetXAxisRawData()
        {
            if (_xAxisSeriesData != null)
            {
                return _xAxisSeriesData.DataToDisplay;
            }
            return _xAxisActualData;
        }

        /// <summary>
        /// Counts only channel axes, so a chart built only from custom data lists reports no data
        /// here.
        /// </summary>
        public bool ContainsData
        {
            get { return _channelAxisList != null && _channelAxisList.Count > 0; }
        }

        /// <summary>
        /// Sets the restore flag and forces a repaint; the ChartPainted handler does the actual
        /// restore.
        /// </summary>
        public void RestoreZoom()
        {
            _restoreZoomOnNextRepaint = true;
            Chart.Refresh();
        }

        /// <summary>
        /// Adds the series data and records which measurement and channel belong to it, keeping the
        /// three lists in step.
        /// </summary>
        private void AddToYDataCollectionAndSeriesList(ChannelAxis axis, ValueMeasurement measurement)
        {
            AddToChartSeries(measurement.AsSafeArray);
            _ySeriesActualDataList.Add(measurement);
            _ySeriesActualChannelList.Add(axis);
        }

        /// <summary>
        /// The band minimum is recorded as a normal series with its measurement and channel.
        /// </summary>
        private void SetAsBandMin(int itemNo, ChannelAxis channelAxis, ValueMeasurement chartAxis, ChartDataSetup chartData)
        {
            AddToYDataCollectionAndSeriesList(channelAxis, chartAxis);
            if (!updateDataOnly)
            {
                _chartStyles.SetBandAreaMin(itemNo, channelAxis, chartAxis, chartData);
            }
        }

        /// <summary>
        /// The band maximum adds only its data array; no measurement or channel entry is recorded
        /// for it.
        /// </summary>
        private void SetAsBandMax(int itemNo, ValueMeasurement chartAxis, ChartDataSetup chartData)
        {
            AddToChartSeries(chartAxis.AsSafeArray);
            if (!updateDataOnly)
            {
                ChartStyles.SetBandAreaMax(itemNo, chartData);
            }
        }


        private void UpdateAxisDataAndStyle(int itemNo, ChannelAxis channelAxis, ValueMeasurement chartAxis, ChartDataSetup setup)
        {
            AddToYDataCollectionAndSeriesList(channelAxis, chartAxis);
            if (!updateDataOnly)
            {
                _chartStyles.SetSeriesStyle(itemNo, channelAxis, chartAxis, setup);
            }
        }

        #region _PassDataToChart_
        /// <summary>
        /// For each grouped axis, computes fixed Y limits from the series extremes plus one padding
        /// step. Then it sets the data source, adds the constant lines, draws Y regions and X
        /// sections, and asks for a zoom restore when zoom is active.
        /// </summary>
        private void PassDataToChart()
        {

            foreach (var axis in this.AxisChannelGroupingManager.ChannelAxisList.Select(x => x.Properties))
            {
                var axisId = axis.ActualAxisID;
                var axisY = GetYAxisByNumber(axisId);


                double maxInAxis;
                double minInAxis;

                // With multiple panes each axis uses its own extremes; with a shared plot every
                // axis gets the extremes of all grouped axes.
                if (SettingsHelper<ViewOptions>.Current.Display.ChartShowDataInMultiplePanes)
                {
                    maxInAxis = axis.MaximumSeriesValue;
                    minInAxis = axis.MinimumSeriesValue;
                }
                else
                {
                    maxInAxis = AxisChannelGroupingManager.ChannelAxisList.Max(x => x.Properties.MaximumSeriesValue);
                    minInAxis = AxisChannelGroupingManager.ChannelAxisList.Min(x => x.Properties.MinimumSeriesValue);
                }

                // Limits are set only when both extremes are finite, not NaN and not
                // double.MinValue; otherwise the axis keeps the auto scaling set earlier.
                if (double.IsInfinity(maxInAxis) == false && maxInAxis != double.MinValue && double.IsNaN(maxInAxis) == false
                    && double.IsInfinity(minInAxis) == false && minInAxis != double.MinValue && double.IsNaN(minInAxis) == false)
                {
                    // An inverted range collapses to the minimum, which gives a zero step that the
                    // small-step branch below then replaces.
                    if (maxInAxis < minInAxis)
                    {
                        maxInAxis = minInAxis;
                    }

                    // The padding is one fifth of the span. For example, max 230 and min 229.99
                    // give a step of 0.002, which is under 0.01; abs(max) 230 falls in the 50 to
                    // 500 band, so the step becomes 10 and the limits become 219.99 to 240.
                    var step = (maxInAxis - minInAxis) / 5;
                    if (step < 0.01)
                    {
                        var absMax = Math.Abs(maxInAxis);
                        if (absMax > 0)
                        {
                            if (absMax < 0.5)
                            {
                                step = absMax;
                            }
                            else if (absMax < 50)
                            {
                                step = 1;
                            }
                            else if (absMax < 500)
                            {
                                step = 10;
                            }
                            else
                            {
                                step = 50;
                            }
                        }
                        else
                        {
                            step = 1;
                        }
                    }

                    // A zero extreme is not padded by the step; it moves by 0.1 instead, so an
                    // all-zero series gets the limits -0.1 to 0.1.
                    if (maxInAxis == 0)
                    {
                        maxInAxis = 0.1;
                    }
                    else
                    {
                        maxInAxis = maxInAxis + step;
                    }
                    if (minInAxis == 0)
                    {
                        minInAxis = -0.1;
                    }
                    else
                    {
                        minInAxis = minInAxis - step;
                    }

                    // Bar charts always start their Y axis at zero, whatever the padding gave.
                    if (Chart.Gallery == Gallery.Bar)
                    {
                        minInAxis = 0;
                    }
                    
                    // The scale is adjusted before the fixed limits are written, so the limits
                    // below are the values left on the axis.
                    axisY.AdjustScale();
                  
                    axisY.Min = minInAxis;
                    axisY.Max = maxInAxis;
                }
            }
            // Assigning the data source hands the chart the X entry and all series arrays
            // collected above.
            Chart.DataSource = _dataList;

            Properties.AddLines(_listOfConstantLines);

            // Wider regions come first, so they get the lightest shade, and narrower regions drawn
            // later get darker ones.
            _listOfYAxisRegions.Sort(WiderRegionsFirst);
            // Counts the sections added to each axis; it is indexed by axis id, so region axis ids
            // must be below the number of grouped axes.
            var regions = new int[AxisChannelGroupingManager.NumberOfAxes];
            if (SettingsHelper<ViewOptions>.Current.Display.ChartShowEN50160CriteriaRegions)
            {
                for (int i = 0; i < _listOfYAxisRegions.Count; i++)
                {
                    var region = _listOfYAxisRegions[i];
                    var axisId = region.Properties.ActualAxisID;
                    var axisY = GetYAxisByNumber(axisId);
                    var alreadyPresentValue = false;
                    // The first region that reaches an axis removes the sections left from the
                    // last render.
                    if (regions[axisId] == 0)
                    {
                        axisY.Sections.Clear();
                    }

                    // A region with the same From and To as a section already on this axis is
                    // skipped and does not raise the count.
                    if (regions[axisId] > 0)
                        foreach (AxisSection section in axisY.Sections)
                        {
                            if (section.From == region.Min && section.To == region.Max)
                            {
                                alreadyPresentValue = true;
                                break;
                            }
                        }

                    if(!alreadyPresentValue)
                    {
                        // The shade of the section depends on how many sections this axis already
                        // has.
                        var axisSection = new AxisSection
                        {
                            From = region.Min,
                            To = region.Max,
                            BackColor = ColorTranslator.FromHtml("#CFF3BE").GetLighterColor(-60 * regions[axisId], 128),
                        };

                        axisY.Sections.Add(axisSection);

                        // The axis is widened so the region has a margin of 20 percent of its
                        // width on each side. For example, a region from 207 to 253 (width 46)
                        // keeps the axis minimum at or below 197.8 and the maximum at or above
                        // 262.2.
                        var diff = region.Max - region.Min;

                        if (axisY.Min > region.Min - (diff * 0.2))
                            axisY.Min = region.Min - (diff * 0.2);

                        if (axisY.Max < region.Max + (diff * 0.2))
                            axisY.Max = region.Max + (diff * 0.2);

                        regions[axisId]++;
                    }                    
                }
            }
            else if (_listOfYAxisRegions.Any())
            {
                // With the region display switched off, sections from earlier renders are removed
                // from every grouped axis, but only when regions were gathered.
                for (int i = 0; i < AxisChannelGroupingManager.NumberOfAxes; i++)
                {                    
                    var axisY = GetYAxisByNumber(i);                  
                    axisY.Sections.Clear();                    
                }
            }

            RefreshAxisXRegions();

            // The restore waits for the next paint, because the chart applies the new data only
            // when it draws.
            if (AxisZoomTracker.ZoomActive)
            {
                _restoreZoomOnNextRepaint = true;
            }
        }


        #endregion

        /// <summary>
        /// Rebuilds every X section: first the gathered vertical regions with a tooltip showing
        /// their range, then the external highlight regions with their own colour and text.
        /// </summary>
        private void RefreshAxisXRegions()
        {
            Chart.AxisX.Sections.Clear();
            foreach (var region in _listOfXAxisRegions)
            {
                var axisSection = new AxisSection(region.Min, region.Max, Color.FromArgb(64, ColorTranslator.FromHtml("#2e6bd9")))
                {
                    Text = Localization.GetAndFormat("MasterChartSelectedRangeTooltip", region.Min, region.Max)
                };
                Chart.AxisX.Sections.Add(axisSection);
            }
            foreach (var region in _listOfTableHighlightRegions)
            {
                var axisSection = new AxisSection(region.Min, region.Max, region.Format.CellColor)
                {
                    Text = region.Text
                };
                Chart.AxisX.Sections.Add(axisSection);
            }
        }

        /// <summary>
        /// Sorts in descending order of width; regions of equal width keep no particular order.
        /// </summary>
        private static int WiderRegionsFirst(AxisRegionDefinition a, AxisRegionDefinition b)
        {
            return (b.Max - b.Min).CompareTo(a.Max - a.Min);
        }

        /// <summary>
        /// When the zoom manager is in use, a pending restore takes priority. It also cancels a
        /// pending save, restores the zoom and repaints, and this call returns without showing
        /// annotations; the repaint that follows shows them. Without a restore, a pending save
        /// stores the current zoom once.
        /// </summary>
        private void Events_ChartPainted(object sender, EventArgs e)
        {
            if (_useZoomManager)
            {                
                if (_restoreZoomOnNextRepaint)
                {
                    _saveZoomOnNextRepaint = false;
                    AxisZoomTracker.RestoreZoomState();
                    _restoreZoomOnNextRepaint = false;
                    Chart.Refresh();
                    return;
                }
                else if (_saveZoomOnNextRepaint)
                {
                    // The flag is cleared before saving, so one resize or scroll causes exactly
                    // one save.
                    _saveZoomOnNextRepaint = false;
                    AxisZoomTracker.SaveZoomState();
                }
            }
            AnnotationTracker.ShowAnnotations();
        }

        /// <summary>
        /// Resize, scroll and user zoom all change the visible range, so the next paint stores the
        /// zoom state.
        /// </summary>
        private void _chart_Resize(object sender, EventArgs e)
        {
            _saveZoomOnNextRepaint = true;
        }
        private void _chart_UserScroll(object sender, AxisEventArgs e)
        {
            _saveZoomOnNextRepaint = true;
        }
        private void _chart_UserZoom(object sender, EventArgs e)
        {
            _saveZoomOnNextRepaint = true;
        }

        /// <summary>
        /// A zoom manager change is saved on the next paint and cancels any pending restore, so the
        /// new zoom is not overwritten by the old saved one.
        /// </summary>
        private void ZoomManager_ZoomChanged(object sender, EventArgs e)
        {
            _saveZoomOnNextRepaint = true;
            _restoreZoomOnNextRepaint = false;
        }
        #endregion

        #region Hack for providing correct DravoTec channel axis range based on ratio value/pixel



        /// <summary>
        /// Converts the pixel to a value on each axis of every pane and uses it as one end of the
        /// scroll view, keeping the other end as it was read.
        /// </summary>
        public void SetLowerYAxisLimit(int lower)
        {
            for (int i = 0; i < Chart.Panes.Count; i++)
                foreach (var y in GetYAxesByNumber(i).ToList())
                {
                    var upperLimit = y.PixelToValue(lower);

                    double oldMin, oldMax;
                    y.GetScrollView(out oldMax, out oldMin);

                    y.SetScrollView(upperLimit, oldMin);
                }
        }

        /// <summary>
        /// Does the same as SetLowerYAxisLimit for the other end of the scroll view.
        /// </summary>
        public void SetUpperYAxisLimit(int upper)
        {
            for (int i = 0; i < Chart.Panes.Count; i++)
                foreach (var y in GetYAxesByNumber(i).ToList())
                {
                    var lowerLimit = y.PixelToValue(upper);

                    double oldMin, oldMax;
                    y.GetScrollView(out oldMin, out oldMax);

                    y.SetScrollView(oldMin, lowerLimit);
                }
        }

        /// <summary>
        /// Enumerates the axes of one pane lazily; callers take a copy with ToList before changing
        /// any scroll views.
        /// </summary>
        private IEnumerable<Axis> GetYAxesByNumber(int id)
        {
            var axes = Chart.Panes[id].Axes;
            foreach (Axis a in axes)
                yield return a;
        }

        /// <summary>
        /// The id means a pane index when multiple panes are shown and a Y axis index otherwise, so
        /// it must stay below the count created by UpdateChartDataConfiguration.
        /// </summary>
        public Axis GetYAxisByNumber(int id)
        {
            if(SettingsHelper<ViewOptions>.Current.Display.ChartShowDataInMultiplePanes)
                return Chart.Panes[id].AxisY;
            return Chart.AxesY[id];
        }

        public Axis GetYAxisByPixel(int pixel)
        {
            var y = GetPaneIdByPixel(pixel);
            return GetYAxisByNumber(y);
        }

        /// <summary>
        /// Returns the first axis whose current scroll view contains the value under the pixel. It
        /// returns 0 when there is at most one axis or when no view matches.
        /// </summary>
        public int GetPaneIdByPixel(int pixel)
        {
            if (NumberOfPanes <= 1)
            {
                return 0;
            }

            for (int i = 0; i < NumberOfPanes; i++)
            {
                var axis = GetYAxisByNumber(i);
                double beforeMin, beforeMax;
                axis.GetScrollView(out beforeMin, out beforeMax);
                var value = axis.PixelToValue(pixel);

                if (value >= beforeMin && value <= beforeMax)
                {
                    return i;
                }
            }
            return 0;
        }

        public Axis GetXAxis()
        {
            return Chart.AxisX;
        }

        #endregion
        #region Utility

        public event EventHandler<SnapshotPropertyEventArgs> SnapshotDataChanged;

        private void snapshots_SnapshotDataChanged(object sender, SnapshotPropertyEventArgs e)
        {
            this.OnSnapshotDataChanged(sender, e);
        }

        /// <summary>
        /// Sends the event again with this object as the sender, so subscribers do not see which
        /// tracker raised it.
        /// </summary>
        protected virtual void OnSnapshotDataChanged(object sender, SnapshotPropertyEventArgs args)
        {
            EventHandler<SnapshotPropertyEventArgs> handler = this.SnapshotDataChanged;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        /// <summary>
        /// Equals the number of grouped axes, which is the number of panes only in multiple-pane
        /// mode.
        /// </summary>
        public int NumberOfPanes { get { return this.AxisChannelGroupingManager.NumberOfAxes; } }

        /// <summary>
        /// Returns null when the grouping manager gives a negative id, meaning no axis has that
        /// quantity and unit.
        /// </summary>
        public Axis FindAxisByQuantityUnit(ISupportQuantityUnit axisInfo)
        {
            var axisID = this.AxisChannelGroupingManager.GetAxisIdByQuantity(axisInfo);
            if (axisID >= 0)
            {
                return this.GetYAxisByNumber(axisID);
            }
            return null;
        }

        public ISupportQuantityUnit GetQuantityInfoByAxisID(int axisID)
        {
            return this.AxisChannelGroupingManager.GetQuantityInfoForAxisId(axisID);
        }


        #endregion

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs once; later calls return at once. The handlers are detached before the chart is
        /// disposed, so no handler is left on the chart or on the shared settings.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
                return;

            if (disposing)
            {
                DetachHandlers();
                _contextMenu?.Dispose();
                this.Chart?.Dispose();
                this.Events?.Dispose();
            }

            _disposed = true;
        }
    }
}
