/*
 * Presents one window of a long waveform channel as its own data node. The constructor records the
 * window selected on the parent at that moment and copies that window's samples out of the
 * channel's Standard waveform into a fresh measurement. It also limits the record's current
 * scalars to that window and wraps the slice as a single-interval MultipleIntervals. Time data
 * comes from the parent long-waveform node. The RMS and long-waveform RMS members return null and
 * the child listings are empty; every other member forwards to the channel node.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Elsalix.PowerView.Analyzer.Views;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Instrument;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    /// <summary>
    /// Data node view that represents a single window of a long waveform channel.
    /// </summary>
    public class WaveformWindowDataNodeView : IDataNodeView
    {
        /// <summary>
        /// The source of the time data and of the window number.
        /// </summary>
        private readonly LongWaveformDataNodeView _parentNodeView;
        /// <summary>
        /// The node whose channel is sliced and to which most members delegate.
        /// </summary>
        private readonly IDataNodeView _channelNode;

        public int WindowNo { get; }
        public ConversionConstants ConversionConstants { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="WaveformWindowDataNodeView" /> class.
        /// </summary>
        /// <param name="parentLongDataNodeView">The parent long waveform node view.</param>
        /// <param name="channelDataNode">The channel data node.</param>
        public WaveformWindowDataNodeView(LongWaveformDataNodeView parentLongDataNodeView, IDataNodeView channelDataNode)
        {
            _parentNodeView = parentLongDataNodeView;
            _channelNode = channelDataNode;
            // Read only once, so a later change of the parent's selected window does not change
            // this view.
            WindowNo = parentLongDataNodeView.SelectedWindow;

            Init();
        }

        private void Init()
        {
            PQChannel channelData = ((DataNodeView)_channelNode).Internal.ActualData as PQChannel;
            // The Standard-interval measurement holds the full waveform that the window is cut
            // from.
            PQMeasurement loadedWaveform = channelData.FindMeasurement(IntervalType.Standard);
            ConversionConstants = loadedWaveform.ConversionConstants;
            SimpleProcessing conversion = SimpleProcessing.From(channelData.ParentRecord.ParentPQDataSingleRecord.PQRecordProperties.ActualInstrumentUsed);
            var allValues = loadedWaveform.AsArray;
            var windowProperties = new WaveformWindowProperties(ParentRecord);
            // Both values index into the AsArray samples used by the copy below.
            int windowLength = ((IGetWindowProperties)windowProperties).GetWindowLength(WindowNo);
            int windowOffset = ((IGetWindowProperties)windowProperties).GetWindowOffset(WindowNo);
            var onlyWindowValues = new float[windowLength];

            // Replaces the shared record's current scalar list with the scalars tagged with this
            // window. Any other reader of PQScalars then sees only this window's scalars.
            ParentRecord.PQRecord.PQScalars.Clear();
            ParentRecord.PQRecord.PQScalars.AddRange(ParentRecord.PQRecord.PQAllScalars.Where(x => x.Window == WindowNo));

            // Guards the copy. For example, an offset of 1000 and a length of 500 over a
            // 1200-sample waveform throws instead of reading past the end.
            if (windowOffset + windowLength > allValues.Length)
                throw new InvalidOperationException("Window number out of range");

            Array.Copy(allValues, windowOffset, onlyWindowValues, 0, windowLength);
            // The slice becomes a Standard measurement in the source unit, stamped with the
            // parent's actual start time and carrying the source measurement's info.
            var meas = new ValueMeasurement(
                new PQMeasurement(IntervalType.Standard, loadedWaveform.UnitInfo, onlyWindowValues),
                TimeData.ActualDateTime,
                new ValueMeasurement.PQMeasurementInfo(loadedWaveform)
            );

            // With only a Standard interval and no minimum or maximum, the slice ends up in
            // OtherIntervals and supplies the whole value range.
            MultipleIntervalsCache = new MultipleIntervals(channelData, new List<ValueMeasurement> {meas}, IntervalType.ALL);
        }

        public TimeMeasurement TimeData         => _parentNodeView.TimeData;

        public MultipleIntervals MultipleIntervalsCache { get; private set; }

        public DataNodeType DataNodeType                { get { return _channelNode.DataNodeType; } }
        public DataNodeType ParentRecordDataNodeType    { get { return _channelNode.ParentRecordDataNodeType; } }
        public string Text                              { get { return _channelNode.Text; } }
        public Color DisplayColor                       { get { return _channelNode.DisplayColor; } }
        public bool IsRecordWaveformSnapshot            { get { return _channelNode.IsRecordWaveformSnapshot; } }
        public GlobalizedProperties GlobalizedProperties { get { return _channelNode.GlobalizedProperties; } }

        public PQRecordProperties RecordProperties      { get { return _channelNode.RecordProperties; } }
        public IPQSimpleProperties SimpleProperties     { get { return _channelNode.SimpleProperties; } }
        public RecordInfo RecordInfo                    { get { return _channelNode.RecordInfo; } }

        public void SetEventFilter(EventType eventsToFilter)
        {
            _channelNode.SetEventFilter(eventsToFilter);
        }

        public BindingList<LocalizedPQEvent> GetEventList()
        {
            return _channelNode.GetEventList();
        }

        public BindingList<LocalizedPQSignallingEvent> GetSignallingEventList()
        {
            return _channelNode.GetSignallingEventList();
        }

        public BindingList<LocalizedPQRvc> GetRvcEventList()
        {
            return _channelNode.GetRvcEventList();
        }

        public void SetAlarmFilter(AlarmType alarmsToFilter)
        {
            _channelNode.SetAlarmFilter(alarmsToFilter);
        }

        public BindingList<LocalizedPQAlarm> GetAlarmList()
        {
            return _channelNode.GetAlarmList();
        }

        /// <summary>
        /// No per-window RMS list is offered.
        /// </summary>
        public BindingList<LocalizedRmsSingleRow> RmsList => null;

        public IEnumerable<VectorValue> GetVectors(bool hideNeutralChannels)
        {
            return _channelNode.GetVectors(hideNeutralChannels);
        }

        public IEnumerable<ScalarValue> GetScalars(bool hideNeutralChannels)
        {
            return _channelNode.GetScalars(hideNeutralChannels);
        }

        public MultipleIntervals LongWaveformRms                 { get { return null; } }
        public TimeMeasurement LongWaveformRmsTimeMeasurement   { get { return null; } }

        public IList<IEventThreshold> ValueThresholds            => _channelNode.ValueThresholds;

        public IPQCriteriaProvider PQCriteriaProvider            { get { return _channelNode.PQCriteriaProvider; } }

        public IPQAnalysisResults GetVoltageQualityResults(IQualityCalculator calculator)
        {
            return _channelNode.GetVoltageQualityResults(calculator);
        }

        public void ClearVoltageQualityResults()
        {
            _channelNode.ClearVoltageQualityResults();
        }

        /// <summary>
        /// Drops the window's interval set and passes the invalidation on to the channel node. The
        /// constructor, through Init, is the only place this class fills that set.
        /// </summary>
        public void InvalidateCache()
        {
            MultipleIntervalsCache = null;
            _channelNode.InvalidateCache();
        }
        public void InvalidateCacheFull()
        {
            MultipleIntervalsCache = null;
            _channelNode.InvalidateCacheFull();
        }

        /// <summary>
        /// A window node has no child views.
        /// </summary>
        public IEnumerable<IDataNodeView> GetSelectedChildViews()
        {
            yield break;
        }

        public IEnumerable<IDataNodeView> GetAllChildViews()
        {
            yield break;
        }

        public IDataNodeView GetParentRecordView()
        {
            return _channelNode.GetParentRecordView();
        }

        /// <summary>
        /// The record is reached through the channel node; Init edits its scalar list.
        /// </summary>
        public PQDataSingleRecord ParentRecord { get { return _channelNode.ParentRecord; } }
        public string GetTimeFormat()
        {
            return _channelNode.GetTimeFormat();
        }
    }
}
