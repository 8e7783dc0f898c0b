namespace Elsalix.PowerView.Analyzer
{
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using Elsalix.PowerView.Common;
    using Elsalix.PowerView.PQ;
    using Elsalix.PowerView.Presentation.TreeModel;

    /// <summary>
    /// Encapsulates options for display views <see cref="DisplayView"/>.
    /// </summary>
    [Serializable]
    public sealed class DisplayViewOptions : ISupportDataChanged, INotifyPropertyChanged
    {
        /// <summary>
        /// Every setter below that raises DataChanged compares first, so assigning the current
        /// value sends nothing. The impact flag tells open views how much work to redo. Members
        /// marked XmlIgnore are session state and are not saved with the settings. LastExportGuid
        /// and DirRecursiveDepth raise no event at all.
        /// </summary>
        private Guid _lastExportGuid;
        /// <summary>
        /// Gets or sets the last export unique ID.
        /// </summary>
        public Guid LastExportGuid
        {
            get { return _lastExportGuid; }
            set
            {
                if (_lastExportGuid != value)
                {
                    _lastExportGuid = value;
                }
            }
        }

        private int _dirRecursiveDepth;
        /// <summary>
        /// Gets or sets the directory recursive depth.
        /// </summary>
        public int DirRecursiveDepth
        {
            get { return _dirRecursiveDepth; }
            set
            {
                if (_dirRecursiveDepth != value)
                {
                    _dirRecursiveDepth = value;
                }
            }
        }

        /// <summary>
        /// Changing the grouping only rebuilds the data explorer, not the chart views.
        /// </summary>
        private GroupCriteria _groupBy = GroupCriteria.Quantity;
        /// <summary>
        /// Gets or sets the group by: only the groupings the data tree builds (Phase, Quantity) are taken.
        /// </summary>
        public GroupCriteria GroupBy
        {
            get { return _groupBy; }
            set
            {
                if (_groupBy != value && (value == GroupCriteria.Phase || value == GroupCriteria.Quantity))
                {
                    _groupBy = value;
                    OnDataChanged(new DataChangedEventArgs(ChangedDataImpact.MustRefreshDataExplorer, "GroupBy"));
                }
            }
        }

        private bool _chartShowFirstHarmonic = true;
        /// <summary>
        /// Gets or sets a value indicating whether to chart show first harmonic.
        /// </summary>
        public bool ChartShowFirstHarmonic
        {
            get { return _chartShowFirstHarmonic; }
            set
            {
                if (_chartShowFirstHarmonic != value)
                {
                    _chartShowFirstHarmonic = value;

                    // The event bus is told before DataChanged, so bus subscribers already hold
                    // the new state when the views refresh.
                    EventBus.Instance.Publish(new Common.Event.HarmonicToggle(this, 1, _chartShowFirstHarmonic));
                    OnDataChanged(new DataChangedEventArgs(ChangedDataImpact.MustRefreshDynamicViews, "ChartShowFirstHarmonic"));
                }
            }
        }

        private bool _chartShowTabularData;
        /// <summary>
        /// Gets or sets a value indicating whether to chart show tabular data.
        /// </summary>
        public bool ChartShowTabularData
        {
            get { return _chartShowTabularData; }
            set
            {
                if (_chartShowTabularData != value)
                {
                    _chartShowTabularData = value;
                    OnDataChanged(new DataChangedEventArgs(ChangedDataImpact.MustUpdateChartProperties, "ChartShowTabularData"));
                }
            }
        }

        private bool _chartFillMinMaxArea = true;
        /// <summary>
        /// Gets or sets a value indicating whether to chart fill min max area.
        /// </summary>
        public bool ChartFillMinMaxArea
        {
            get { return _chartFillMinMaxArea; }
            set
            {
                if (_chartFillMinMaxArea != value)
                {
                    _chartFillMinMaxArea = value;
                    OnDataChanged(new DataChangedEventArgs(ChangedDataImpact.MustRefreshDynamicViews, "ChartFillMinMaxArea"));
                }
            }
        }

        private bool _chartAutoPalette = true;
        /// <summary>
        /// Gets or sets a value indicating whether to chart auto palette.
        /// </summary>
        public bool ChartAutoPalette
        {
            get { return _chartAutoPalette; }
            set
            {
                if (_chartAutoPalette != value)
                {
                    _chartAutoPalette = value;
                    OnDataChanged(new DataChangedEventArgs(ChangedDataImpact.MustRefreshDynamicViews, "ChartAutoPalette"));
                }
            }
        }

        private bool _chartAutoAxis = true;
        /// <summary>
        /// Gets or sets a value indicating whether to chart auto axis.
        /// </summary>
        public bool ChartAutoAxis
        {
            get { return _chartAutoAxis; }
            set
            {
                if (_chartAutoAxis != value)
                {
                    _chartAutoAxis = value;
                    OnDataChanged(new DataChangedEventArgs(ChangedDataImpact.MustRefreshDynamicViews, "ChartAutoAxis"));
                }
            }
        }

        private bool _chartShowDataInMultiplePanes = true;
        /// <summary>
        /// Gets or sets a value indicating whether to chart show data in multiple panes.
        /// </summary>
        public bool ChartShowDataInMultiplePanes
        {
            get { return _chartShowDataInMultiplePanes; }
            set
            {
                if (_chartShowDataInMultiplePanes != value)
                {
                    _chartShowDataInMultiplePanes = value;
                    OnDataChanged(new DataChangedEventArgs(ChangedDataImpact.MustRefreshDynamicViews, "ChartShowDataInMultiplePanes"));
                }
            }
        }

        private bool _chartShowSameQuantityInMultiplePanes = true;
        /// <summary>
        /// Gets or sets a value indicating whether to chart show same quantity in multiple panes.
        /// </summary>
        public bool ChartShowSameQuantityInMultiplePanes
        {
            get { return _chartShowSameQuantityInMultiplePanes; }
            set
            {
                if (_chartShowSameQuantityInMultiplePanes != value)
                {
                    _chartShowSameQuantityInMultiplePanes = value;
                    OnDataChanged(new DataChangedEventArgs(ChangedDataImpact.MustRefreshDynamicViews, "ChartShowSameQuantityInMultiplePanes"));
                }
            }
        }

        private bool _chartShowMarkers = true;
        /// <summary>
        /// Gets or sets a value indicating whether to chart show data markers.
        /// </summary>
        public bool ChartShowMarkers
        {
            get { return _chartShowMarkers; }
            set
            {
                if (_chartShowMarkers != value)
                {
                    _chartShowMarkers = value;
                    OnDataChanged(new DataChangedEventArgs(ChangedDataImpact.MustUpdateChartProperties, "ChartShowMarkers"));
                }
            }
        }

        private bool _chartShowFlagLines = true;
        /// <summary>
        /// Gets or sets a value indicating whether to chart show flag lines.
        /// </summary>
        public bool ChartShowFlagLines
        {
            get { return _chartShowFlagLines; }
            set
            {
                if (_chartShowFlagLines != value)
                {
                    _chartShowFlagLines = value;
                    OnDataChanged(new DataChangedEventArgs(ChangedDataImpact.MustRefreshDynamicViews, "ChartShowFlagLines"));
                }
            }
        }
        
        private bool _chartShowTimeLines = true;
        /// <summary>
        /// Gets or sets a value indicating whether to chart show timeline.
        /// </summary>
        public bool ChartShowTimeLines
        {
            get { return _chartShowTimeLines; }
            set
            {
                if (_chartShowTimeLines != value)
                {
                    _chartShowTimeLines = value;
                    OnDataChanged(new DataChangedEventArgs(ChangedDataImpact.MustRefreshDynamicViews, "ChartShowTimeLines"));
                }
            }
        }

        private bool _includeFlaggedData = true;
        /// <summary>
        /// Gets or sets a value indicating whether to include flagged data.
        /// </summary>
        public bool IncludeFlaggedData
        {
            get
            {
                return this._includeFlaggedData;
            }

            set
            {
                if (_includeFlaggedData != value)
                {
                    _includeFlaggedData = value;
                    OnDataChanged(new DataChangedEventArgs(ChangedDataImpact.MustRefreshDynamicViews | ChangedDataImpact.MustReopenRecord, "IncludeFlaggedData"));
                }
            }
        }

        private bool _includeGlobalInterrupts = true;
        /// <summary>
        /// Gets or sets a value indicating whether to include global interrupts.
        /// </summary>
        public bool IncludeGlobalInterrupts
        {
            get { return _includeGlobalInterrupts; }
            set
            {
                if (_includeGlobalInterrupts != value)
                {
                    _includeGlobalInterrupts = value;
                    OnDataChanged(new DataChangedEventArgs(ChangedDataImpact.MustRefreshDynamicViews | ChangedDataImpact.MustRecalculateEN50160, "IncludeGlobalInterrupts"));
                }
            }
        }

        private bool _chartShowEN50160CriteriaRegions = true;

        /// <summary>
        /// Gets or sets a value indicating whether to show EN50160 criteria regions.
        /// </summary>
        public bool ChartShowEN50160CriteriaRegions
        {
            get => _chartShowEN50160CriteriaRegions;
            set
            {
                if (_chartShowEN50160CriteriaRegions != value)
                {
                    _chartShowEN50160CriteriaRegions = value;
                    // These two options ask for a full chart refresh instead of a dynamic-view
                    // refresh.
                    OnDataChanged(new DataChangedEventArgs(ChangedDataImpact.MustRefreshChart, "ChartShowEN50160CriteriaRegions"));
                }
            }
        }

        private bool _displayPowerAndEnergyUsingStepChart = true;

        /// <summary>
        /// Gets or sets a value indicating whether to show Power And Energy Using Step Chart.
        /// </summary>
        public bool DisplayPowerAndEnergyUsingStepChart
        {
            get => _displayPowerAndEnergyUsingStepChart;
            set
            {
                if (_displayPowerAndEnergyUsingStepChart != value)
                {
                    _displayPowerAndEnergyUsingStepChart = value;
                    OnDataChanged(new DataChangedEventArgs(ChangedDataImpact.MustRefreshChart, "DisplayPowerAndEnergyUsingStepChart"));
                }
            }
        }

        private bool _chartShowLegend;
        /// <summary>
        /// Gets or sets a value indicating whether to chart show legend.
        /// </summary>
        public bool ChartShowLegend
        {
            get { return _chartShowLegend; }
            set
            {
                if (_chartShowLegend != value)
                {
                    _chartShowLegend = value;
                    OnDataChanged(new DataChangedEventArgs(ChangedDataImpact.MustUpdateChartProperties, "ChartShowLegend"));
                }
            }
        }

        private bool _showIticChartForEvents = false;
        /// <summary>
        /// Gets or sets a value indicating whether to show ITIC chart for events.
        /// </summary>
        public bool ShowIticChartForEvents
        {
            get { return _showIticChartForEvents; }
            set
            {
                if (_showIticChartForEvents != value)
                {
                    _showIticChartForEvents = value;
                    // Toggling the ITIC, CBEMA or IEC61000 charts uses MustHideEmptyViews, so
                    // views that become empty can be hidden.
                    OnDataChanged(new DataChangedEventArgs(ChangedDataImpact.MustHideEmptyViews, "ShowIticChartForEvents"));
                }
            }
        }

        private bool _showFlagsView;
        /// <summary>
        /// Gets or sets a value indicating whether to show flags view.
        /// </summary>
        public bool ShowFlagsView
        {
            get { return _showFlagsView; }
            set
            {
                if (_showFlagsView != value)
                {
                    _showFlagsView = value;
                    OnDataChanged(new DataChangedEventArgs(ChangedDataImpact.MustRefreshDynamicViews, "ShowFlagsView"));
                }
            }
        }

        private bool _chartOptionsVisible;
        /// <summary>
        /// Gets or sets a value indicating whether to chart options visible.
        /// </summary>
        [XmlIgnore]
        public bool ChartOptionsVisible
        {
            get { return _chartOptionsVisible; }
            set
            {
                // There is no equality check here, so every assignment raises DataChanged with
                // impact None, even when the value is unchanged.
                _chartOptionsVisible = value;
                // Indicate that no view refresh is required.
                OnDataChanged(new DataChangedEventArgs(ChangedDataImpact.None, "ChartOptionsVisible"));
            }
        }

        private bool _showCbemaChartForEvents;
        /// <summary>
        /// Gets or sets a value indicating whether to show CBEMA chart for events.
        /// </summary>
        public bool ShowCbemaChartForEvents
        {
            get { return _showCbemaChartForEvents; }
            set
            {
                if (_showCbemaChartForEvents != value)
                {
                    _showCbemaChartForEvents = value;
                    OnDataChanged(new DataChangedEventArgs(ChangedDataImpact.MustHideEmptyViews, "ShowCbemaChartForEvents"));
                }
            }
        }

        private bool _showIEC61000ChartForEvents;
        /// <summary>
        /// Gets or sets a value indicating whether to show IEC61000 chart for events.
        /// </summary>
        public bool ShowIEC61000ChartForEvents
        {
            get { return _showIEC61000ChartForEvents; }
            set
            {
                if (_showIEC61000ChartForEvents != value)
                {
                    _showIEC61000ChartForEvents = value;
                    OnDataChanged(new DataChangedEventArgs(ChangedDataImpact.MustHideEmptyViews, "ShowIEC61000ChartForEvents"));
                }
            }
        }

        private bool _chartLockY = true;
        /// <summary>
        /// Gets or sets a value indicating whether to lock Y scroll.
        /// </summary>
        public bool ChartLockY
        {
            get { return _chartLockY; }
            set
            {
                if (_chartLockY != value)
                {
                    _chartLockY = value;
                    // Lock, zoom and pan only toggle chart interaction state. Zoom and pan are not
                    // saved, so each session starts with both off.
                    OnDataChanged(new DataChangedEventArgs(ChangedDataImpact.MustToggleChartState, "ChartLockY"));
                }
            }
        }

        private bool _chartZoomMode;
        /// <summary>
        /// Gets or sets a value indicating whether chart mode is zoom.
        /// </summary>
        [XmlIgnore]
        public bool ChartZoomMode
        {
            get { return _chartZoomMode; }
            set
            {
                if (_chartZoomMode != value)
                {
                    _chartZoomMode = value;
                    OnDataChanged(new DataChangedEventArgs(ChangedDataImpact.MustToggleChartState, "ChartZoomMode"));
                }
            }
        }

        private bool _chartPanMode;
        /// <summary>
        /// Gets or sets a value indicating whether  chart mode is pan.
        /// </summary>
        [XmlIgnore]
        public bool ChartPanMode
        {
            get { return _chartPanMode; }
            set
            {
                if (_chartPanMode != value)
                {
                    _chartPanMode = value;
                    OnDataChanged(new DataChangedEventArgs(ChangedDataImpact.MustToggleChartState, "ChartPanMode"));
                }
            }
        }

        /// <summary>
        /// This setter and the other plain setters below raise no event, so views only see the new
        /// value on their next refresh.
        /// </summary>
        private bool _useZoomManager = true;
        /// <summary>
        /// Gets or sets a value indicating whether to use zoom manager.
        /// </summary>
        [XmlIgnore]
        public bool UseZoomManager
        {
            get { return _useZoomManager; }
            set { _useZoomManager = value; }
        }

        private bool _showHarmonicIntervalTypesInPercent;
        /// <summary>
        /// Gets or sets a value indicating whether to show harmonic interval types in percent.
        /// </summary>
        public bool ShowHarmonicIntervalTypesInPercent
        {
            get { return _showHarmonicIntervalTypesInPercent; }
            set
            {
                if (_showHarmonicIntervalTypesInPercent != value)
                {
                    // This flag also decides which harmonic bits IntervalTypesToFilterExtended
                    // removes.
                    _showHarmonicIntervalTypesInPercent = value;

                    // TogglePercent goes out on the bus before DataChanged, for the same ordering
                    // reason as HarmonicToggle.
                    EventBus.Instance.Publish(new Common.Event.TogglePercent(this, _showHarmonicIntervalTypesInPercent));
                    OnDataChanged(new DataChangedEventArgs(ChangedDataImpact.MustRefreshDynamicViews, "ShowHarmonicIntervalTypesInPercent"));
                }
            }
        }

        private bool _showEnergyAsCumulativeValues;

        /// <summary>
        /// Gets or sets a value indicating whether show energy as cumulative values.
        /// </summary>
        public bool ShowEnergyAsCumulativeValues
        {
            get => _showEnergyAsCumulativeValues;
            set
            {
                if (_showEnergyAsCumulativeValues != value)
                {
                    _showEnergyAsCumulativeValues = value;
                    // Cached data depends on this setting, so the data cache is invalidated
                    // together with the views.
                    OnDataChanged(new DataChangedEventArgs(ChangedDataImpact.MustRefreshDynamicViews
                                                         | ChangedDataImpact.MustRefreshDataCache,
                                                           "ShowEnergyAsCumulativeValues"));
                }
            }
        }

        private bool _showDPFactorInDegrees;

        /// <summary>
        /// Gets or sets a value indicating whether show D/P factor in degrees.
        /// </summary>
        public bool ShowDPFactorInDegrees
        {
            get => _showDPFactorInDegrees;
            set
            {
                if (_showDPFactorInDegrees != value)
                {
                    _showDPFactorInDegrees = value;
                    OnDataChanged(new DataChangedEventArgs(ChangedDataImpact.MustRefreshDynamicViews
                                                         | ChangedDataImpact.MustRefreshDataCache,
                                                           "ShowDPFactorInDegrees"));
                }
            }
        }

        private bool _showHarmonicAnalysis = true;
        /// <summary>
        /// Gets or sets a value indicating whether to show harmonic analysis.
        /// </summary>
        public bool ShowHarmonicAnalysis
        {
            get { return _showHarmonicAnalysis; }
            set { _showHarmonicAnalysis = value; }
        }

        /// <summary>
        /// This is a bit mask of enabled interval types, starting from AllIntervals.
        /// </summary>
        private IntervalType _intervalTypesToFilter = IntervalTypeFilters.AllIntervals;
        /// <summary>
        /// Gets or sets the interval types to filter.
        /// </summary>
        public IntervalType IntervalTypesToFilter
        {
            get { return _intervalTypesToFilter; }
            set
            {
                // A value with none of the RMS bits is silently dropped. The field keeps its old
                // value and no event is raised.
                if ((value & IntervalTypeFilters.RmsIntervals) == 0)
                {
                    // Not alowed.
                    return;
                }

                // The equality test runs on the raw value, before normalisation. A value that
                // normalises back to the current one still raises DataChanged.
                if (_intervalTypesToFilter != value)
                {
                    _intervalTypesToFilter = value;

                    // Each group (avg, avg-on, min, max) is all or nothing. If only part of a
                    // group's bits are set, the whole group is cleared. For example, a group of
                    // bits A|B with only A set ends with neither A nor B.
                    if ((_intervalTypesToFilter & IntervalTypeFilters.AllAvgIntervals) != IntervalTypeFilters.AllAvgIntervals)
                        _intervalTypesToFilter &= ~IntervalTypeFilters.AllAvgIntervals;

                    if ((_intervalTypesToFilter & IntervalTypeFilters.AllAvgOnIntervals) != IntervalTypeFilters.AllAvgOnIntervals)
                        _intervalTypesToFilter &= ~IntervalTypeFilters.AllAvgOnIntervals;

                    if ((_intervalTypesToFilter & IntervalTypeFilters.AllMinIntervals) != IntervalTypeFilters.AllMinIntervals)
                        _intervalTypesToFilter &= ~IntervalTypeFilters.AllMinIntervals;

                    if ((_intervalTypesToFilter & IntervalTypeFilters.AllMaxIntervals) != IntervalTypeFilters.AllMaxIntervals)
                        _intervalTypesToFilter &= ~IntervalTypeFilters.AllMaxIntervals;

                    OnDataChanged(new DataChangedEventArgs(ChangedDataImpact.MustRefreshDynamicViews, "IntervalTypesToFilter"));
                }
            }
        }

        /// <summary>
        /// Gets IntervalTypesToFilter, but in the extended form to include HarmAbsolute/HarmPercentIntervals.
        /// </summary>
        public IntervalType IntervalTypesToFilterExtended
        {
            // In percent mode the absolute harmonic bits are removed, otherwise the percent bits
            // are. The stored mask itself is left as it is.
            get { return ShowHarmonicIntervalTypesInPercent
                                ? _intervalTypesToFilter & ~IntervalTypeFilters.HarmAbsoluteIntervals
                                : _intervalTypesToFilter & ~IntervalTypeFilters.HarmPercentIntervals; }
        }

        /// <summary>
        /// Holds a handler that informs whether a certain interval type can be enabled/disabled in the views.
        /// 
        /// Some instrument models cannot handle turning on certain interval types.
        /// E.g. MI3361 can't handle filtering of THD, but can handle filtering of THD 10min.
        ///      Similarely, THD 10s/3s cannot be turned off.
        /// </summary>
        [XmlIgnore]
        public Func<IntervalType, bool> ShouldEnableFilteringForIntervalType
        {
            get { return _intervalTypeFilteringEnabled; }
            set
            {
                if (_intervalTypeFilteringEnabled != value)
                {
                    // Null is replaced with NoIntervalTypeFiltering, so the getter never returns
                    // null.
                    _intervalTypeFilteringEnabled = value ?? NoIntervalTypeFiltering;
                    // The impact is None, so no view refresh follows a handler change.
                    OnDataChanged(new DataChangedEventArgs(ChangedDataImpact.None, "IntervalTypeFilteringEnabled"));
                }
            }
        }

        private Func<IntervalType, bool> _intervalTypeFilteringEnabled = NoIntervalTypeFiltering;
        /// <summary>
        /// No special support for interval type filtering.
        /// </summary>
        /// <param name="intervalType">Interval type param.</param>
        /// <returns>No filtering.</returns>
        public static bool NoIntervalTypeFiltering(IntervalType intervalType) => false;

        private bool _showEN50160ResultsAsRange = true;
        /// <summary>
        /// Gets or sets a value indicating whether to show EN50160 analysis results as range.
        /// </summary>
        public bool ShowEN50160ResultsAsRange
        {
            get { return _showEN50160ResultsAsRange; }
            set { _showEN50160ResultsAsRange = value; }
        }

        private ColorScheme _textColorScheme = new ColorScheme();
        /// <summary>
        /// Gets or sets the text color scheme.
        /// </summary>
        public ColorScheme TextColorScheme
        {
            get { return _textColorScheme; }
            set
            {
                if (_textColorScheme != value)
                {
                    _textColorScheme = value;
                    // A colour scheme change refreshes both the data explorer and the dynamic
                    // views.
                    OnDataChanged(new DataChangedEventArgs(ChangedDataImpact.MustRefreshDataExplorer | ChangedDataImpact.MustRefreshDynamicViews, "TextColorScheme"));
                }
            }
        }

        private bool _focusRecordAnalyzerOnClick = true;
        /// <summary>
        /// Gets or sets a value indicating whether to focus record analyzer on click - will switch focus to the record view after record double-click in the data viewer.
        /// </summary>
        public bool FocusRecordAnalyzerOnClick
        {
            get { return _focusRecordAnalyzerOnClick; }
            set
            {
                if (_focusRecordAnalyzerOnClick != value)
                {
                    _focusRecordAnalyzerOnClick = value;
                }
            }
        }

        private bool _openRecordAutomaticallyIfOnlyOneInFile = true;
        /// <summary>
        /// Gets or sets a value indicating whether to automatically open a file if it contains exactly 1 record.
        /// </summary>
        public bool OpenRecordAutomaticallyIfOnlyOneInFile
        {
            get { return _openRecordAutomaticallyIfOnlyOneInFile; }
            set { _openRecordAutomaticallyIfOnlyOneInFile = value; }
        }

        private bool _showImportWarning = true;
        /// <summary>
        /// Gets or sets a value indicating whether to show import warning.
        /// </summary>
        public bool ShowImportWarning
        {
            get { return _showImportWarning; }
            set { _showImportWarning = value; }
        }

        private bool _showNativeEventsInRecordAnalyzer = true;
        /// <summary>
        /// Gets or sets a value indicating whether to show native events in record analyzer.
        /// </summary>
        public bool ShowNativeEventsInRecordAnalyzer
        {
            get
            {
                return this._showNativeEventsInRecordAnalyzer;
            }

            set
            {
                if (_showNativeEventsInRecordAnalyzer == value)
                    return;

                _showNativeEventsInRecordAnalyzer = value;

                // Native events also appear in static views, so those are refreshed too.
                OnDataChanged(new DataChangedEventArgs(ChangedDataImpact.MustRefreshDynamicViews | ChangedDataImpact.MustRefreshStaticViews, "ShowNativeEventsInRecordAnalyzer"));
            }
        }

        private bool _showSystemRecordsWhenDownloading;
        /// <summary>
        /// Gets or sets a value indicating whether to show system sessions when downloading records from the intrument.
        /// </summary>
        public bool ShowSystemRecordsWhenDownloading
        {
            get
            {
                return this._showSystemRecordsWhenDownloading;
            }

            set
            {
                _showSystemRecordsWhenDownloading = value;
            }
        }

        private bool _showSystemChannels;

        /// <summary>
        /// Gets or sets a value indicating whether  to show system channels.
        /// </summary>
        public bool ShowSystemChannels
        {
            get => _showSystemChannels;
            set => _showSystemChannels = value;
        }

        private bool _hideNeutralChannelsInPhaseDiagram;

        /// <summary>
        /// Gets or sets a value indicating whether to hide neutral channels in the phase diagram.
        /// </summary>
        public bool HideNeutralChannelsInPhaseDiagram
        {
            get => _hideNeutralChannelsInPhaseDiagram;
            set => _hideNeutralChannelsInPhaseDiagram = value;
        }

        /// <summary>
        /// Create a shallow copy of this instance.
        /// Event sinks are not copied.
        /// View options must be copied in most cases, because any modification could influence data caching and hide view results.
        /// </summary>
        /// <returns>The shallow copy.</returns>
        public DisplayViewOptions GetShallowCopy()
            {
            // MemberwiseClone shares reference members such as TextColorScheme and the filtering
            // handler with the original. The suspend flag and re-entrancy flag are copied as they
            // are.
            DisplayViewOptions shallowCopy = ((DisplayViewOptions)(this.MemberwiseClone()));
            // No hierarchical data to clone.
            shallowCopy.DataChanged = null;
                return shallowCopy;
            }

        /// <summary>
        /// Raises DataChanged once for the named property without changing a setting (a menu
        /// command that asks the views to act, e.g. to redraw).
        /// </summary>
        public void NotifyViewsOneShot(ChangedDataImpact impact, string propertyName)
        {
            OnDataChanged(new DataChangedEventArgs(impact, propertyName));
        }

        /// <summary>
        /// This flag guards NotifyViews against re-entry. A handler that calls NotifyViews again
        /// during a notification returns at once instead of recursing.
        /// </summary>
        private bool _notifying;
        /// <summary>
        /// Notify the views that something has changed.
        /// This is a public method, that exposes the OnDataChanged of this class.
        /// Depending on the impact level, certain events can be raised.
        /// </summary>
        public void NotifyViews(ChangedDataImpact impact)
            {
            if (_notifying)
                return;

            try
                {
                _notifying = true;
                // An empty property name signals a general change rather than one specific
                // property.
                OnDataChanged(new DataChangedEventArgs(impact, string.Empty));
                }
            catch (Exception ex)
                {
                // Exceptions are logged and not rethrown, and the finally block always resets the
                // guard.
                Log.WriteException(this, ex);
                }
            finally
                {
                _notifying = false;
                }
            }

        /// <summary>
        /// Events raised while this is true are dropped, not queued. Raise NotifyViews after
        /// resuming if the views must catch up.
        /// </summary>
        private bool _suspendDataChanged;
        /// <summary>
        /// If true suspends DataChanged events.
        /// </summary>
        [XmlIgnore]
        public bool SuspendDataChanged
        {
            get { return _suspendDataChanged; }
            set { _suspendDataChanged = value; }
        }

        /// <summary>
        /// Event raised when class configuration has changed.
        /// </summary>
        public event EventHandler<DataChangedEventArgs> DataChanged;

        /// <summary>
        /// Raises the <see cref="E:DataChanged" /> event.
        /// </summary>
        /// <param name="e">The <see cref="DataChangedEventArgs"/> instance containing the event data.</param>
        private void OnDataChanged(DataChangedEventArgs e)
        {
            // The suspend flag silences both DataChanged and PropertyChanged.
            if (_suspendDataChanged) return;

            // Each event has its own try block, so a throwing DataChanged handler does not stop
            // PropertyChanged. Within one event, a throwing handler skips the handlers after it in
            // the invocation list.
            try
            {
                if (DataChanged != null)
                    DataChanged(this, e);
            }
            catch (Exception ex)
            {
                Log.WriteException(this, "DataChanged", ex);
            }

            try
            {
                // DataChangedEventArgs is passed as PropertyChangedEventArgs, so bound controls
                // receive the same impact and property name.
                if (PropertyChanged != null)
                    PropertyChanged(this, e);
            }
            catch (Exception ex)
            {
                Log.WriteException(this, "PropertyChanged", ex);
            }
        }

        #region Filtering of interval types, for harmonics.

        internal void IntervalTypeEnable(IntervalType intervalType)
        {

            // This goes through the IntervalTypesToFilter setter, so group normalisation applies.
            // Enabling only part of a group that is otherwise clear gets cleared again.
            IntervalTypesToFilter |= intervalType;
        }

        internal void IntervalTypeDisable(IntervalType intervalType)
        {
            // Disabling one bit of a group clears the whole group in the setter. A result with no
            // RMS bits is ignored, which leaves the mask unchanged.
            IntervalTypesToFilter &= ~intervalType;
        }

        internal bool ShouldFilter(IntervalType intervalType)
        {
            // This is true only when every bit of the argument is set. An empty argument always
            // gives true.
            return ((IntervalTypesToFilter & intervalType) == intervalType);
        }

        internal void IntervalTypeToggle(IntervalType intervalType)
        {
            // The toggle is based on ShouldFilter, so a partially set argument is enabled in full
            // rather than disabled.
            if (this.ShouldFilter(intervalType))
                this.IntervalTypeDisable(intervalType);
            else
                this.IntervalTypeEnable(intervalType);
        }

        #endregion

        /// <summary>
        /// Microsoft Property Changed eventhandler.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
