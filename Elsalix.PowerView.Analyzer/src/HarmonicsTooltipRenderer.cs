/*
 * Builds a small harmonics chart inside a chart tooltip for the hovered point. Update reads the
 * hovered series' quantity and phase. It gathers every child view of the record whose cached
 * intervals carry the matching harmonic type or its complement type, keeps those of the same
 * phase, and reads each one's value at the hovered point into one measurement plotted on the
 * tooltip chart. HarmonicToggle and TogglePercent events on the event bus rerun Update with the
 * last context. Dispose drops those subscriptions.
 */
namespace Elsalix.PowerView.Analyzer
{
    using Elsalix.PowerView.Analyzer.Properties;
    using Elsalix.PowerView.Analyzer.Views;
    using Elsalix.PowerView.Common;
    using Elsalix.PowerView.Common.Event;
    using Elsalix.PowerView.PQ;
    using Elsalix.PowerView.Presentation;
    using Elsalix.PowerView.Presentation.TreeModel;
    using Elsalix.PowerView.Presentation.TreeModel.ValueMeasurement;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;

    internal class HarmonicsTooltipRenderer : ITooltipRenderer
    {
        private readonly IChartTooltip _toolTip;

        private readonly HarmonicTypeInterval _harmonicTypeInterval = new HarmonicTypeInterval();
        private readonly IToggleChart _toggler;

        readonly List<IDisposable> tokens = new List<IDisposable>();
        /// <summary>
        /// The last context passed to Update, kept so bus events can redraw the tooltip. While it
        /// is null, those redraws return false at once.
        /// </summary>
        private ITooltipContext _currentContext;
        private readonly IHarmonicsPopupSorter _sorter;

        public HarmonicsTooltipRenderer(IChartTooltip toolTip, IToggleChart toggler, IHarmonicsPopupSorter sorter)
        {
            _toolTip = toolTip;
            _toggler = toggler;
            _sorter = sorter;
            this.tokens.Add(EventBus.Instance.Subscribe<HarmonicToggle>(x => {
                this.Update(_currentContext);
            }));
            this.tokens.Add(EventBus.Instance.Subscribe<TogglePercent>(x => {
                this.Update(_currentContext);
            }));
        }

        public virtual bool Update(ITooltipContext ctx)
        {
            _currentContext = ctx;
            if (_currentContext == null) {
                return false;
            }
            ChartTipEventArgs tipInfo = ctx.ChartTipInfo;
            ChannelAxis hoveredChannel = ctx.HoveredChartData.GetChannelBySeriesNo(tipInfo.Series);
            if (hoveredChannel == null) {
                return false;
            }

            // The hovered channel's intervals must be MultipleIntervals; any other type fails the
            // cast here, outside the try block.
            QuantityType origQType = ((MultipleIntervals)hoveredChannel.Intervals).QuantityInfo.QuantityType;
            PhaseType origPType = ((MultipleIntervals)hoveredChannel.Intervals).QuantityInfo.PhaseType;
            
            // A Totals-phase quantity gets a harmonics tooltip only when it is THD.
            if (origPType == PhaseType.Totals && origQType != QuantityType.Thd)
            {
                return false;
            }
            
            int phaseNo = ((MultipleIntervals)hoveredChannel.Intervals).QuantityInfo.PhaseNumber;
            QuantityType forwardQType = _harmonicTypeInterval.GetHarmonicType(origQType);
            // The complement type is derived from the forward type, so both kinds of series are
            // gathered into nodeViews.
            QuantityType complementHarmonicType = _harmonicTypeInterval.GetThdFromHarmonicType(forwardQType);

            List<IDataNodeView> nodeViews = GetNodeViews(ctx.RecordNode, forwardQType).ToList();
            nodeViews.AddRange(GetNodeViews(ctx.RecordNode, complementHarmonicType));
            if (!nodeViews.Any()) {
                return false;
            }
            List<MultipleIntervals> allHarmIntervals = GetMultipleIntervals(nodeViews).ToList();
            // Harmonic numbers are taken before the phase filter, so the x axis covers harmonics
            // found on any phase. Entries whose QuantityInfo is not harmonic add no number.
            IEnumerable<int> harmNumbers = GetHarmonicNumbers(allHarmIntervals);
            try {

                // Only intervals matching both the hovered phase number and the phase type are
                // plotted.
                var selectedIntervals = FilterByPhase(allHarmIntervals, phaseNo, origPType);
                if (selectedIntervals.Count == 0) {
                    return false;
                }
                // From here on, the finally block calls DisplayGatheredData on every exit,
                // including the early return inside the loop and exceptions.
                _toolTip.ChartData.PrepareForNewData();

                
                _toolTip.ChartData.AddToXAxis(new HarmonicThdAxis(harmNumbers));

                // Intervals are read in sorted order, so the single value array below follows the
                // harmonic numbers.
                selectedIntervals = _sorter.SortByHarmonicNumber(selectedIntervals);
                List<ValueMeasurement> valueMeasurements = new List<ValueMeasurement>();
                ValueMeasurement.IMeasurementDetailedInfo info = null;


                QuantityInfo quantityInfo = new QuantityInfo(forwardQType, origPType, phaseNo).SetIsHarmonicListSnapshot(true);
                List<double> harmonicList = new List<double>();
                foreach (var mul in selectedIntervals)
                {                    
                    // The interval type is chosen for each quantity. If an interval of that type
                    // is missing, the whole tooltip returns false.
                    IntervalType intervalType = _harmonicTypeInterval.GetIntervalType(mul, mul.QuantityInfo.QuantityType);
                    var interval = mul.GetInterval(intervalType);
                    if (interval == null) {
                        return false;
                    }
                    // Each interval is indexed by the hovered point. The infinity check runs after
                    // narrowing to float, so a double of 1e40, which overflows float, is stored as
                    // 0.
                    double val = interval.AsSafeArray[tipInfo.Point];
                    if (float.IsInfinity((float)val))
                    {
                        val = 0;
                    }
                        
                    harmonicList.Add(val);
                    // Only the first interval's Info is kept, and it serves as the detailed info
                    // for the combined measurement.
                    if (info == null) {
                        info = interval.Info;
                    } 
                }

                
                ValueMeasurement.MeasurementDetailedInfo measInfo = new ValueMeasurement.MeasurementDetailedInfo(info);
                if (harmonicList.Count > 0) {
                    valueMeasurements.Add(new ValueMeasurement(harmonicList.ConvertAll(d => (float)d).ToArray(), null, measInfo));
                }
                
                // The combined measurement is split into same-axis groups. Each group becomes one
                // y-axis channel coloured by the hovered phase number.
                var mulIntervals = SameAxisMultipleIntervals.GetListOfSameAxisMultipleIntervals(new MultipleIntervals(quantityInfo, valueMeasurements, IntervalType.All));
                
                foreach (var intvl in mulIntervals)
                {
                    ChannelAxis ch = new ChannelAxis(intvl, SettingsHelper<ViewOptions>.Current.Display.TextColorScheme.GetPhaseColor(phaseNo));
                    _toolTip.ChartData.AddToYAxis(ch);
                }
               
            }
            catch (Exception ex) {
                Log.WriteException(this, ex);
                return false;
            }
            finally {
                _toolTip.ChartData.DisplayGatheredData();
            }
            
            


            // When the setting to show the first harmonic is off, the toggler is called on the
            // tooltip chart with 1.
            if (!SettingsHelper<ViewOptions>.Current.Display.ChartShowFirstHarmonic)
            {
                _toggler.Toggle(_toolTip.ChartData.Chart, 1);
            }
            // The tip text and the title both cast the hovered chart's x-axis data to
            // TimeMeasurement. The title shows the hovered point's time with milliseconds.
            _toolTip.TipText = Localization.GetChartTooltip(
                hoveredChannel.Intervals,
                (TimeMeasurement)ctx.HoveredChartData.GetXAxisData(),
                tipInfo.Point, false
                );
            _toolTip.ChartData.Chart.MainPane.Title.Text =
                string.Format(
                    Resources.HarmonicAnalysisAt, 
                    Localization.GetLongDateTimeWithMs(((TimeMeasurement)ctx.HoveredChartData.GetXAxisData()).AsSafeArray[tipInfo.Point]));
            return true;
        }

        private static IEnumerable<int> GetHarmonicNumbers(IEnumerable<MultipleIntervals> allHarmIntervals)
        {
            // Distinct keeps the first-seen order. ToList makes the result a list, so the query is
            // not run again on each enumeration.
            return allHarmIntervals
                .Where(x => x.QuantityInfo.IsHarmonic)
                .Select(i => i.QuantityInfo.HarmonicNumber)
                .Distinct()
                .ToList();
        }

        private static List<MultipleIntervals> FilterByPhase(IEnumerable<MultipleIntervals> allHarmIntervals, int phaseNo, PhaseType phaseType)
        {
            return allHarmIntervals.Where(i => i.QuantityInfo.PhaseNumber == phaseNo && i.QuantityInfo.PhaseType == phaseType).ToList();
        }

        private static IEnumerable<MultipleIntervals> GetMultipleIntervals(IEnumerable<IDataNodeView> harmNodes)
        {
            return harmNodes.Select(view => view.MultipleIntervalsCache);
        }

        private IEnumerable<IDataNodeView> GetNodeViews(IDataNodeView recNode, QuantityType qType)
        {
            // Views without cached intervals are skipped before their quantity type is compared.
            return recNode.GetAllChildViews()
                .Where(view => view.MultipleIntervalsCache != null && view.MultipleIntervalsCache.QuantityInfo.QuantityType == qType);
        }

        public void HideTooltip()
        {
            _toolTip.Hide();
        }

        public void ShowTooltip()
        {
            _toolTip.Show();
        }
        [Conditional("DEBUG")]
        private static void DebuggerBreak() => Debugger.Break();

        #region Dispose pattern implementation
        public void Dispose()
        {
            // Only the two bus subscriptions are released. The tooltip, toggler and sorter passed
            // to the constructor are not disposed here.
            foreach (var t in tokens) {
                t.Dispose();
            }
        }
        #endregion
    }
}
