/*
 * Plots channel values against measured frequency for logging data. PrepareForMultipleData takes
 * the first frequency channel's first 3-second-average array as per-sample keys and puts its
 * finite values, sorted, on the X axis. AppendMultipleData handles each node the filter accepts.
 * It pairs every 3-second-average sample with the key at the same index, drops samples whose key
 * is not finite, sorts the pairs by frequency and adds them as a new Y series. FinishUpdating
 * hides the chart behind an info panel that describes the supported cases when no node was
 * accepted in the update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer.Views.PowerPV;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.Presentation.TreeModel.ValueMeasurement;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal class VFDChartView : ChartMultipleViewScatter, ICanRequestExternalTooltip
    {
        /// <summary>
        /// Decides which nodes' 3-second data can be plotted, and supplies the description of
        /// supported cases shown in the info panel.
        /// </summary>
        private readonly IVfdFilter _filter;
        /// <summary>
        /// A copy of the frequency samples in record order, non-finite ones included, so its
        /// indices still line up with other channels' arrays.
        /// </summary>
        private float[] _freqAsKeys;
        private VfdChartTextTipProvider _textTooltipProvider;
        /// <summary>
        /// Holds the nodes the filter accepted in the current update; FinishUpdating uses its count
        /// to choose between the chart and the info panel.
        /// </summary>
        private List<IDataNodeView> _displayedNodes = new List<IDataNodeView>();

        public VFDChartView(IVfdFilter filter)
        {
            _filter = filter;
        }

        public override bool IsRecordSupported(IDataNodeView recordDataNode)
        {
            return recordDataNode.DataNodeType.IsNodeTypeRecordIp() && !recordDataNode.DataNodeType.IsNodeTypeRecordIpInrush();
        }
        protected override void InitInternal()
        {
            _textTooltipProvider = new VfdChartTextTipProvider(_chartData);
            _chartData.XAxisTitle = Localization.GetQuantityTypeUnit(QuantityType.Frequency, Unit.Hertz, UnitPrefix.None);
            base.InitInternal();
            _chart.AxChart.Gallery = DravoTec.WinForms.Gallery.Lines;
        }
        protected override void PrepareForMultipleData(IDataNodeView dataNode)
        {
            _displayedNodes = new List<IDataNodeView>();
            // First() throws when the record has no frequency channel or no 3-second-average
            // measurement on it.
            float[] asIntervals = dataNode.ParentRecord.PQRecord.GetChannels(x => x.QuantityInfo.QuantityType == QuantityType.Frequency).First().GetMeasurements(x => x.IntervalType == IntervalType.Avg3s).First().AsArray;
            _freqAsKeys = new float[asIntervals.Length];
            Array.Copy(asIntervals , _freqAsKeys , _freqAsKeys.Length);
      
            // Non-finite frequencies are left off the axis; for example, keys [50.1, NaN, 49.9]
            // give the axis [49.9, 50.1].
            float[] freqAsAxis = _freqAsKeys.Where(x => x.IsFinite()).ToArray();      
            Array.Sort(freqAsAxis);      
            _chartData.AddToXAxis(new FloatAxis(freqAsAxis, ProcessingOptions.Default));         
        }
        protected override void AppendMultipleData(IDataNodeView dataNode)
        {
            MultipleIntervals data = dataNode.MultipleIntervalsCache.FilterByIntervalType(IntervalType.Avg3s);
            if(!_filter.IsSupported(data))
            {
                return;
            }
            _displayedNodes.Add(dataNode);
            foreach (var item in SameAxisMultipleIntervals.GetListOfSameAxisMultipleIntervals(data))
            {
                ChannelAxis axis = new ChannelAxis(item, dataNode.DisplayColor);
                // This array is read with the same indices as the keys, so it must hold at least
                // as many samples as the frequency array.
                var unsortedVfdYAxis = axis.Intervals.OtherIntervals.FirstOrDefault().Array;

                IList<float> filteredYAxis = new List<float>();
                IList<float> filteredXAxis = new List<float>();
                for (int i = 0; i < _freqAsKeys.Length; i++)
                {
                    if (_freqAsKeys[i].IsFinite())
                    {
                        filteredXAxis.Add(_freqAsKeys[i]);
                        filteredYAxis.Add(unsortedVfdYAxis[i]);
                    }
                }
                float[] toSort = filteredXAxis.ToArray();
                 float[] unsorted = filteredYAxis.ToArray();
                  
              
                // The output keeps the original length, so any positions past the filtered count
                // stay zero.
                float[] sortedData = new float[unsortedVfdYAxis.Length];
                // Sorts the values in step with their frequency keys. Continuing the example,
                // values [3, 7, 5] keep [3, 5] and become [5, 3].
                Array.Sort(toSort, unsorted);
                Array.Copy(unsorted , sortedData , unsorted.Length);
                // Wraps the sorted values in a new channel and measurement tied to the parent
                // record, so they can be charted like any other Y series.
                var newChannel = new PQChannel(axis.Intervals.QuantityInfo);
                newChannel.ParentRecord = dataNode.ParentRecord.PQRecord;
                var newMeasurement = new PQMeasurement(IntervalType.Undefined , item.UnitInfo , sortedData);
                newChannel.AddMeasurement(newMeasurement);
                var newMultipleIntervals = new ValueMeasurement(newMeasurement);
                var newCollection = new ChannelAxis(new SameAxisMultipleIntervals(new MultipleIntervals(item.QuantityInfo, newMultipleIntervals.FromSingleItem(), IntervalType.Undefined), EnumerableHelper.From(new[] { newMultipleIntervals }), UnitInfo.Empty), dataNode.DisplayColor);
                _chartData.AddToYAxis(newCollection);      
            }
        }
        protected override void FinishUpdating()
        {
            if (_displayedNodes.Count == 0)
            {
                _chart.AxChart.Visible = false;
                _chart.ShowInfoPanel(Localization.GetString("VfdUnavailableWarning"), string.Format(Localization.GetString("VfdUnavailableHint"), this._filter.GetDescriptionSupported()));
            }
            else
            {
                _chart.AxChart.Visible = true;
                _chart.HideInfoPanel();
            }
            base.FinishUpdating();
        }
        public override bool IsDataSupported(DataNodeType dataNodeType)
        {
            return dataNodeType == DataNodeType.LoggingData;
        }
        public override Control GetDefaultGuiControl()
        {
            var result = new ChartPanel("Trend view");
            SetSupportedGuiControl(result);
            return result;
        }
        public override string Text { get { return Localization.GetString("ViewNameVfdChart"); } }
        public override string Name { get { return Localization.GetInvariantString("ViewNameVfdChart"); } }
        public override int SortOrder { get { return 305; } }

        public override int FocusPriority { get { return 105; } }
#pragma warning disable 67
        public event EventHandler<TooltipContextArgs> GetTip;
#pragma warning restore 67
        protected virtual void OnGetTip(TooltipContextArgs e)
        {
            GetTip?.Invoke(this, e);
        }

    }
}
