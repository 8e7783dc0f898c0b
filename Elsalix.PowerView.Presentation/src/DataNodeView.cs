/*
 * Wraps one tree DataNode and lazily builds the data that presentation views read from it: time
 * axes, a channel's MultipleIntervals, RMS values per long-waveform window, event, signalling, RVC
 * and alarm lists, RMS table rows, thresholds and property sheets. Most data lives at record
 * level: a child node forwards the request to the view of its parent record node, so that view
 * holds the shared caches. Results stay in private fields until InvalidateCache or
 * InvalidateCacheFull clears them, and the event and alarm lists are also rebuilt when their
 * filter mask changes. Voltage quality results are computed on a background task guarded by
 * _asyncLock, and callers poll GetVoltageQualityResults until it returns something other than
 * null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using Elsalix.PowerView.Analyzer.Views;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Instrument;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public class DataNodeView : IDataNodeView
    {
        /// <summary>
        /// Every lookup goes through this node, including GetParentRecordNode, which most
        /// forwarding members depend on.
        /// </summary>
        private readonly DataNode _dataNode;
        /// <summary>
        /// Lazily built caches. Null means the value was never built, could not be built for this
        /// node type, or was cleared by InvalidateCache.
        /// </summary>
        private TimeMeasurement _timeData;
        private MultipleIntervals _multipleIntervals;
        private MultipleIntervals _longWaveformSignals;

        private TimeMeasurement _longWfTimeMeasurement;
        private TimeMeasurement _singleWindowTime;
        
        private BindingList<LocalizedPQSignallingEvent> _signallingEventList;
        private BindingList<LocalizedPQRvc> _rvcEventList;
        private BindingList<LocalizedPQEvent> _eventList;
        /// <summary>
        /// _eventTypesToFilter is the mask of event types to hide, set by SetEventFilter.
        /// _lastEventFilter is the mask the cached _eventList was built with, so a different mask
        /// forces a rebuild.
        /// </summary>
        private EventType _lastEventFilter;
        private EventType _eventTypesToFilter;

        private BindingList<LocalizedPQAlarm> _alarmList;
        /// <summary>
        /// The alarm counterparts of the event filter fields, used the same way by SetAlarmFilter
        /// and GetAlarmList.
        /// </summary>
        private AlarmType _lastAlarmFilter;
        private AlarmType _alarmTypesToFilter;

        private BindingList<LocalizedRmsSingleRow> _rmsList;

        private IList<IEventThreshold> _valueThresholds;
        /// <summary>
        /// Voltage quality state, shared with the background task. _calculating is true while a
        /// calculation is pending, and _calculated is true once _results holds its outcome.
        /// </summary>
        private bool _calculating;
        private bool _calculated;
        private IQualityCalculator _voltageQualityCalculator;
        private IPQAnalysisResults _results;

        /// <summary>
        /// Serialises access to the voltage quality fields between callers of
        /// GetVoltageQualityResults and the task it starts.
        /// </summary>
        private readonly object _asyncLock = new object();

        public DataNodeView(DataNode dataNode)
        {
            _dataNode = dataNode;
            // Internal lets code in the same assembly reach the node's ActualData without exposing
            // the node itself.
            Internal = new InternalData(this);
        }

        #region Properties
        /// <summary>
        /// Null when the node has no parent record node or when that node's data is not a
        /// PQDataSingleRecord.
        /// </summary>
        public PQDataSingleRecord ParentRecord => 
            _dataNode.GetParentRecordNode()?.ActualData as PQDataSingleRecord;

        public DataNodeType DataNodeType => _dataNode.DataNodeType;
        /// <summary>
        /// Falls back to DataNodeType.None when there is no parent record node.
        /// </summary>
        public DataNodeType ParentRecordDataNodeType => _dataNode.GetParentRecordNode()?.DataNodeType ?? DataNodeType.None;
       
        public Color DisplayColor => _dataNode.DisplayColor;
        
        /// <summary>
        /// Built on first read. Record nodes build it from their own time axis; other nodes share
        /// the parent record's instance.
        /// </summary>
        public TimeMeasurement TimeData
        {
            get
            {
                if (_timeData == null)
                {
                    GetTimeDataCache();
                }
                return _timeData;
            }
        }

        /// <summary>
        /// Stays null for nodes whose data is not a PQChannel. In that case every read calls
        /// GetMultipleIntervalsCache again.
        /// </summary>
        public MultipleIntervals MultipleIntervalsCache
        {
            get
            {
                if (_multipleIntervals == null)
                {
                    GetMultipleIntervalsCache();
                }
                return _multipleIntervals;
            }
        }

        /// <summary>
        /// Rebuilds without checking the cache, replacing the cached instance. For non-channel
        /// nodes the current value is left as it is.
        /// </summary>
        public void ResetMultipleIntervalsCache()
        {
            GetMultipleIntervalsCache();
        }

        private void GetMultipleIntervalsCache()
        {
            Log.WriteLine(this, "Creating MultipleIntervals Cache here");

            if (!(_dataNode.ActualData is PQChannel pqChannel))
            {
                return;
            }

            // The default covers all measurements of the channel. The presentation model's handler
            // may replace it through the args, and whatever the args hold afterwards is cached. If
            // the model is not a PresentationModel, the default is kept.
            var args = new MultipleIntervalsEventArgs(new MultipleIntervals(pqChannel, IntervalType.AllMeasurements));
            (_dataNode.Model as PresentationModel)?.OnMultipleIntervalsRequested(args);

            _multipleIntervals = args.MultipleIntervals;
        }

        private void GetTimeDataCache()
        {
            if (NodeType.IsNodeTypeRecord(_dataNode.DataNodeType))
            {
                var rec = _dataNode.ActualData as PQDataSingleRecord;
                _timeData = new TimeMeasurement(rec.PQTimeAxis);
            }
            else
            {
                // Non-record nodes reuse the parent record's TimeMeasurement object, so every
                // channel of a record shares one time axis. This branch needs a parent record
                // node.
                _timeData = _dataNode.GetParentRecordNode().DataNodeView.TimeData;
            }
        }

        /// <summary>
        /// Lazy evaluated cached values of Root Mean Squares of all long waveform signals (every 1024 samples)
        /// </summary>
        public MultipleIntervals LongWaveformRms
        {
            get
            {
                if (_longWaveformSignals == null)
                {
                    GenerateLongWaveformSignals();
                }
                return _longWaveformSignals;
            }
        }

        /// <summary>
        /// Used only for channels of triggered records. It cuts the waveform samples into the
        /// windows described by WaveformWindowProperties and stores one RMS value per window. The
        /// series is then closed with one extra point, so its length matches the windowCount + 1
        /// timestamps of LongWaveformRmsTimeMeasurement.
        /// </summary>
        private void GenerateLongWaveformSignals()
        {
            PQChannel ch = _dataNode.ActualData as PQChannel;

            // Leaves the cache null, so every read of LongWaveformRms tries again.
            if (ch == null || !ch.ParentRecord.ParentPQDataSingleRecord.IsRecordTriggered)
            {
                return;
            }

            PQMeasurement meas = ch.FindMeasurement(IntervalType.Waveform);
            var samples = meas.AsArray;

            IGetWindowProperties windowProps =
                new WaveformWindowProperties(ch.ParentRecord.ParentPQDataSingleRecord);
            int windowNo = windowProps.GetNumberOfWindows(samples);
            // One slot more than the number of windows: with 3 windows the array has 4 entries,
            // and entry 3 repeats entry 2.
            float[] measRmsData = new float[windowNo + 1];

            // The RMS routine is chosen by the instrument the record was taken with.
            IDataProcessing dataProc =
                SimpleProcessing.From(
                    ch.ParentRecord.ParentPQDataSingleRecord.PQRecordProperties.ActualInstrumentUsed);

            for (int j = 0; j < windowNo; j++)
            {
                // Each window is copied into its own array because window lengths and offsets can
                // differ from one window to the next.
                var sourceWindow = new float[windowProps.GetWindowLength(j)];
                int offs = windowProps.GetWindowOffset(j);
                Array.Copy(samples,
                    offs,
                    sourceWindow,
                    0,
                    windowProps.GetWindowLength(j));

                // The noise correction from the waveform's conversion constants is passed into
                // every RMS computation.
                measRmsData[j] = (float)dataProc.GetRms(sourceWindow, meas.ConversionConstants.NoiseCorrection);
            }

            // Repeats the last window's RMS so the step series reaches the final timestamp, which
            // is the record's stop time.
            measRmsData[measRmsData.Length - 1] = measRmsData[measRmsData.Length - 2];

            // Wraps the RMS values as a raw measurement in the source waveform's unit. It is
            // placed on the long-waveform time axis and carries the source measurement's info.
            var valMeas = new ValueMeasurement(
                new PQMeasurement(IntervalType.Raw, meas.UnitInfo, measRmsData),
                LongWaveformRmsTimeMeasurement.ActualDateTime,
                new ValueMeasurement.PQMeasurementInfo(meas));

            // A MultipleIntervals holding this single RMS measurement for the channel.
            _longWaveformSignals = new MultipleIntervals(ch, new List<ValueMeasurement>(EnumerableHelper.FromSingleItem(valMeas)), IntervalType.AllMeasurements);
        }

        /// <summary>
        /// Uses the per-window sample counts when the record has them, giving one window per entry.
        /// Otherwise it counts whole windows of singleLength samples, and integer division drops
        /// any partial tail: 5000 samples at 1024 per window give 4.
        /// </summary>
        private static int GetNumberOfWindows(PQDataSingleRecord rec, float[] source, int singleLength)
        {
            int numberOfWindows;
            if (rec.PQRecordProperties.SamplesPerWfRecord != null)
            {
                numberOfWindows = rec.PQRecordProperties.SamplesPerWfRecord.Length;
            }
            else
            {
                numberOfWindows = source.Length / singleLength;
            }
            return numberOfWindows;
        }


        /// <summary>
        /// The TimeMeasurement container that holds time axis for the LongWaveformRms
        /// Time axis doesn't relate to the longWaveformSignals but to the single value that will be displayed in a result view.
        /// There is exactly one value available for every 10 ms of the record.
        /// </summary>
        public TimeMeasurement LongWaveformRmsTimeMeasurement
        {
            get
            {
                if (_longWfTimeMeasurement == null)
                {
                    GenerateLongWaveformTime();
                }
                return _longWfTimeMeasurement;
            }
        }

        /// <summary>
        /// Record nodes compute the window start times; other nodes share the parent record's
        /// instance.
        /// </summary>
        private void GenerateLongWaveformTime()
        {
            if (NodeType.IsNodeTypeRecord(_dataNode.DataNodeType))
            {
                var rec = _dataNode.ActualData as PQDataSingleRecord;

                // Untriggered records leave the cache null.
                if (!rec.IsRecordTriggered)
                {
                    return;
                }

                DateTime[] timeAxis = TimeData.ActualDateTime;

                // Integer division, for example 4096 intervals over 4 consecutive waveforms gives
                // 1024 samples per window. Only the transient branches below use it.
                int samplesPerWindow = (int)rec.PQRecordProperties.NumberOfIntervals /
                                       (int)rec.PQRecordProperties.NumberOfConsecutiveWf;

                int numberOfWindows = 0;

                // Transient records take the window count from the time axis length; other records
                // take it from the number of consecutive waveforms.
                if (rec.PQRecordProperties.IsRecordTransient)
                {
                    numberOfWindows = timeAxis.Length / samplesPerWindow;
                }
                else
                {
                    numberOfWindows = (int)rec.PQRecordProperties.NumberOfConsecutiveWf;
                }

                // The extra slot holds the record's stop time as the end of the last window.
                DateTime[] longWfTime = new DateTime[numberOfWindows + 1];

                for (int i = 0; i < numberOfWindows; i++)
                {
                    int offs;
                    if (rec.PQRecordProperties.IsRecordTransient)
                    {
                        offs = i * samplesPerWindow;
                    }
                    else
                    {
                        // The offset is the sum of the sample counts of the preceding windows, or
                        // fixed 1024-sample windows when no counts are given. Counts of [1000,
                        // 1200, 800] give offsets 0, 1000 and 2200.
                        offs = rec.PQRecordProperties.SamplesPerWfRecord != null
                            ? rec.PQRecordProperties.SamplesPerWfRecord.Take(i).Sum()
                            : i * 1024;
                    }

                    // A window's time is the timestamp of its first sample on the record's time
                    // axis.
                    longWfTime[i] = timeAxis[offs];
                }

                longWfTime[longWfTime.Length - 1] = rec.PQRecordProperties.ActualStopTime;

                _longWfTimeMeasurement = new TimeMeasurement(longWfTime, true);
            }
            else
            {
                _longWfTimeMeasurement = _dataNode.GetParentRecordNode().DataNodeView.LongWaveformRmsTimeMeasurement;
            }
        }

        /// <summary>
        /// Returns the timestamps of one fixed 1024-sample window: windowNo 2 copies samples 2048
        /// to 3071, and the first time of the record is passed along with them. Untriggered records
        /// give null, and non-record nodes ask their parent record's view.
        /// </summary>
        private TimeMeasurement GenerateSingleLongWfWindowTime(int windowNo)
        {
            if (NodeType.IsNodeTypeRecord(_dataNode.DataNodeType))
            {
                var rec = _dataNode.ActualData as PQDataSingleRecord;

                if (!rec.IsRecordTriggered)
                {
                    return null;
                }

                DateTime[] timeAxis = TimeData.ActualDateTime;
                var snapshotSamples = 1024;

                var retVal = new DateTime[snapshotSamples];

                int offs = windowNo * snapshotSamples;

                Array.Copy(timeAxis,
                    offs,
                    retVal,
                    0,
                    snapshotSamples);
                var dateTimeRetVal = new TimeMeasurement(retVal, timeAxis[0], true);
                return dateTimeRetVal;
            }

            return    _dataNode.GetParentRecordNode().DataNodeView.GenerateSingleLongWfWindowTime(windowNo);
        }

        /// <summary>
        /// Creates a new property sheet on every read, chosen by the element's PQType. Nodes whose
        /// data is not ITypeInfo use their parent record's sheet. Unsupported types, and sheets
        /// whose data fails IsValidData, give null.
        /// </summary>
        public GlobalizedProperties GlobalizedProperties
        {
            get
            {
                if (_dataNode == null)
                {
                    return null;
                }


                if (!(_dataNode.ActualData is ITypeInfo element))
                {
                    return _dataNode.GetParentRecordNode()?.DataNodeView.GlobalizedProperties;
                }

                GlobalizedProperties props = null;

                switch (element.PQType)
                {
                    case PQType.Site:
                        props = new SiteProperties(element);
                        break;
                    case PQType.SubSite:
                        props = new SubSiteProperties(element);
                        break;
                    case PQType.Record:
                        props = new RecordProperties(element);
                        break;
                    case PQType.Channel:
                        // Channels measuring current get CurrentChannelProperties and all other
                        // channels get ChannelProperties. An element typed Channel that is not a
                        // PQChannel leaves props null, so null is returned.
                        if (element is PQChannel ch)
                        {
                            props = ch.QuantityInfo.QuantityType == QuantityType.Current
                                ? (GlobalizedProperties) new CurrentChannelProperties(element)
                                : new ChannelProperties(element);
                        }
                        break;
                    case PQType.EventGroup:
                        props = new EventGroupProperties(element);
                        break;
                    case PQType.Instrument:
                        props = new InstrumentProperties(element);
                        break;
                    case PQType.ViewSnapshot:
                        props = new ViewSnapshotProperties(element as ViewSnapshot);
                        break;
                    case PQType.SignallingEventGroup:
                        props = new SignallingEventGroupProperties(element);
                        break;
                    default:
                        return null;
                }
                if (props == null)
                {
                    return null;
                }
                return props.IsValidData() ? props : null;
            }
        }

        #endregion Properties

        public BindingList<LocalizedPQSignallingEvent> GetSignallingEventList()
        {
            // _lastEventFilter is updated only by GetEventList. After SetEventFilter changes the
            // mask, this list is therefore rebuilt on each call until GetEventList has run.
            if (_signallingEventList != null && _lastEventFilter == _eventTypesToFilter)
            {
                return _signallingEventList;
            }

            // A signalling event node lists its own sub-events. A record lists its signalling
            // event groups as multiphase entries. Other nodes return their parent record's list.
            if (_dataNode.ActualData is PQSignallingEvent)
            {
                _signallingEventList = new BindingList<LocalizedPQSignallingEvent>();
                foreach (PQSignallingEvent ev in ((PQSignallingEvent)_dataNode.ActualData).SubEvents)
                {
                    _signallingEventList.Add(new LocalizedPQSignallingEvent(ev));
                }

                return _signallingEventList;
            }
            if (NodeType.IsNodeTypeRecord(_dataNode.DataNodeType))
            {
                _signallingEventList = new BindingList<LocalizedPQSignallingEvent>();
                foreach (PQSignallingEvent ev in (_dataNode.ActualData as PQDataSingleRecord).PQRecord.PQSignallingEventGroups)
                {
                    _signallingEventList.Add(new LocalizedPQMultiphaseSignallingEvent(ev));
                }

                return _signallingEventList;
            }
            return _dataNode.GetParentRecordNode()?.DataNodeView.GetSignallingEventList();
        }

        /// <summary>
        /// Cached until InvalidateCache; no filter applies. An RVC node gets an empty list, a
        /// record lists its RVC groups, and other nodes return their parent record's list.
        /// </summary>
        public BindingList<LocalizedPQRvc> GetRvcEventList()
        {
            if (_rvcEventList != null)
            {
                return _rvcEventList;
            }

            if (_dataNode.ActualData is PQRvc)
            {
                _rvcEventList = new BindingList<LocalizedPQRvc>();
                return _rvcEventList;
            }
            if (NodeType.IsNodeTypeRecord(_dataNode.DataNodeType))
            {
                _rvcEventList = new BindingList<LocalizedPQRvc>();
                foreach (PQRvc ev in (_dataNode.ActualData as PQDataSingleRecord).PQRecord.PQRvcGroups)
                {
                    _rvcEventList.Add(new LocalizedPQRvc(ev));
                }

                return _rvcEventList;
            }
            return _dataNode.GetParentRecordNode()?.DataNodeView.GetRvcEventList();
        }

        /// <summary>
        /// The mask is stored on this view and, for non-record nodes, also on the parent record's
        /// view, because that view builds the list that child nodes return.
        /// </summary>
        public void SetEventFilter(EventType eventTypesToFilter)
        {
            _eventTypesToFilter = eventTypesToFilter;

            if (NodeType.IsNodeTypeRecord(_dataNode.DataNodeType))
            {
                return; 
            }

            _dataNode.GetParentRecordNode()?.DataNodeView.SetEventFilter(eventTypesToFilter);
        }

        public BindingList<LocalizedPQEvent> GetEventList()
        {
            if (_eventList != null && _lastEventFilter == _eventTypesToFilter)
            {
                return _eventList;
            }

            _lastEventFilter = _eventTypesToFilter;

            // True only when the parent record's instrument family is Pe418x. Those events are
            // added as LocalizedVoltScannerEvent and are not renumbered.
            bool isVs = ParentRecord?.PQRecordProperties.ActualInstrumentUsed.Family == Family.Pe418x;
            ulong eventIndex = 0;
            // An event node lists its sub-events that pass the mask and numbers them from 0 in
            // list order.
            if (_dataNode.ActualData is PQEvent)
            {
                _eventList = new BindingList<LocalizedPQEvent>();
                PQEvent ev = (PQEvent)_dataNode.ActualData;
                foreach (PQEvent pqEvent in ev.SubEvents)
                {
                    // An event is hidden when its type overlaps the filter mask, that is, when the
                    // AND gives anything other than NotDefined.
                    if ((_eventTypesToFilter & pqEvent.Type) != EventType.NotDefined)
                    {
                        continue; // skip this one...
                    }

                    if (isVs)
                    {
                        _eventList.Add(new LocalizedVoltScannerEvent(pqEvent));
                        continue;
                    }
                    
                    // Number is written onto the PQEvent itself, so numbering follows the current
                    // filter and changes the model object.
                    pqEvent.Number = eventIndex++;
                    _eventList.Add(new LocalizedPQEvent(pqEvent));
                }

                // For wirings other than Wiring1W, the multiphase events built for the record's
                // wiring are scanned as well.
                if (ParentRecord.PQRecordProperties.ActualSettingsUsed.PhaseWiring != PhaseWiring.Wiring1W)
                {
                    var multiphaseEvents = ev.GetMultiphaseEvents(ParentRecord.PQRecordProperties.ActualSettingsUsed.PhaseWiring);
                    if (multiphaseEvents == null)
                    {
                        return _eventList;
                    }
                    foreach (PQEvent pqEvent in multiphaseEvents)
                    {
                        // Only entries whose Type equals Interrupt with 4 added in the upper 32
                        // bits are kept. Each one is relabelled MultiChange with PhaseNo 4 and
                        // continues the numbering.
                        if ((long)pqEvent.Type != (4L << 32) + (long)EventType.Interrupt) continue;
                        pqEvent.PhaseNo = 4;
                        pqEvent.Number = eventIndex++;
                        pqEvent.Type = EventType.MultiChange;
                        _eventList.Add(new LocalizedPQEvent(pqEvent));
                    }
                }
                return _eventList;
            }
            // A record node lists its event groups that pass the mask as multiphase entries. It
            // stamps the record's nominal voltage on every group first, including groups that are
            // filtered out.
            if (NodeType.IsNodeTypeRecord(_dataNode.DataNodeType))
            {
                if (_dataNode != null)
                {
                    PQDataSingleRecord rec = (PQDataSingleRecord)_dataNode.ActualData;
                    if (rec.PQRecord == null)
                    {
                        return null;
                    }
                    _eventList = new BindingList<LocalizedPQEvent>();
                    foreach (PQEvent pqEvent in rec.PQRecord.PQEventGroups)
                    {
                        pqEvent.NominalVoltage = rec.GetNominalVoltage();
                        if ((_eventTypesToFilter & pqEvent.Type) == EventType.NotDefined)
                        {
                            _eventList.Add(new LocalizedPQMultiphaseEvent(pqEvent));
                        }
                    }
                    return _eventList;
                }
            }
            else
            {
                // Other nodes return their parent record's list, which that view filters with the
                // mask it received through SetEventFilter.
                return _dataNode.GetParentRecordNode()?.DataNodeView.GetEventList();
            }
            return null;
        }

        /// <summary>
        /// Like SetEventFilter, this also sets the mask on the parent record's view, which builds
        /// the list that children return.
        /// </summary>
        public void SetAlarmFilter(AlarmType alarmTypesToFilter)
        {
            _alarmTypesToFilter = alarmTypesToFilter;

            if (NodeType.IsNodeTypeRecord(_dataNode.DataNodeType))
            {
                return; 
            }

            _dataNode.GetParentRecordNode()?.DataNodeView.SetAlarmFilter(alarmTypesToFilter);       
        }

        /// <summary>
        /// Rebuilt when the alarm mask changes. A record lists the alarms whose type does not
        /// overlap the mask, and other nodes return their parent record's list.
        /// </summary>
        public BindingList<LocalizedPQAlarm> GetAlarmList()
        {
            if (_alarmList != null && _lastAlarmFilter == _alarmTypesToFilter)
            {
                return _alarmList;
            }

            _lastAlarmFilter = _alarmTypesToFilter;

            _alarmList = new BindingList<LocalizedPQAlarm>();
            if (NodeType.IsNodeTypeRecord(_dataNode.DataNodeType))
            {
                PQDataSingleRecord rec = (PQDataSingleRecord)_dataNode.ActualData;
                if (rec.PQRecord == null)
                {
                    return null;
                }
                foreach (PQAlarm pqAlarm in rec.PQRecord.PQAlarms)
                {
                    if ((_alarmTypesToFilter & pqAlarm.Type) == AlarmType.NotDefined)
                    {
                        _alarmList.Add(new LocalizedPQAlarm(pqAlarm));
                    }
                }
                return _alarmList;
            }
            return _dataNode.GetParentRecordNode()?.DataNodeView.GetAlarmList();
        }

        /// <summary>
        /// Record nodes turn the record's scalars into table rows through ViewTransform. Child
        /// nodes return the record's rows only when that record is a waveform record, and otherwise
        /// get null.
        /// </summary>
        public BindingList<LocalizedRmsSingleRow> RmsList
        {
            get
            {
                if (_rmsList != null)
                {
                    return _rmsList;
                }

                if (NodeType.IsNodeTypeRecord(_dataNode.DataNodeType))
                {
                    _rmsList = new BindingList<LocalizedRmsSingleRow>();
                    PQDataSingleRecord rec = _dataNode.ActualData as PQDataSingleRecord;
                    if (rec.PQRecord == null)
                    {
                        return null;
                    }

                    _rmsList = new ViewTransform().GetTableRows(rec.PQRecord.GetScalars());

                    return _rmsList;
                }
                DataNode parent = _dataNode.GetParentRecordNode();
                if (parent != null && NodeType.IsNodeTypeRecordWf(parent.DataNodeType))
                {
                    return parent.DataNodeView.RmsList;
                }

                return null;
            }
        }

        /// <summary>
        /// Not cached here. Every read asks CriteriaProviderFactory for the provider of the parent
        /// record, and only IP records have one.
        /// </summary>
        public IPQCriteriaProvider PQCriteriaProvider
        {
            get
            {
                var parent = _dataNode.GetParentRecordNode();
                if (parent == null || !NodeType.IsNodeTypeRecordIp(parent.DataNodeType))
                {
                    return null;
                }

                var rec = parent.ActualData as PQDataSingleRecord;
                return CriteriaProviderFactory.GetOrCreateCriteriaProvider(rec);
            }
        }

        /// <summary>
        /// Cached after the first read even when empty. Thresholds exist only for RMS nodes whose
        /// parent record is not a waveform record and has event groups.
        /// </summary>
        public IList<IEventThreshold> ValueThresholds
        {
            get
            {
                if (_valueThresholds != null)
                {
                    return _valueThresholds;
                }

                _valueThresholds = new List<IEventThreshold>();
                
                var parent = _dataNode.GetParentRecordNode();

                //only root channel nodes can contain value thresholds
                if (_dataNode.QuantityType != QuantityType.Rms || parent == null || NodeType.IsNodeTypeRecordWf(parent.DataNodeType))
                {
                    return _valueThresholds;
                }

                var rec = parent.ActualData as PQDataSingleRecord;
                if (rec.PQRecord.PQEventGroups.Count == 0)
                {
                    return _valueThresholds;
                }

                double nominalVoltage = rec.PQRecordProperties.ActualSettingsUsed.NominalVoltage;
                // With a nominal voltage of 230, dip 10 %, swell 10 % and interrupt 5 %, the
                // thresholds are 207, 253 and 11.5.
                double dip = (100 - rec.PQRecordProperties.ActualSettingsUsed.DipPercentage) / 100.0 * nominalVoltage;
                double swell = (100 + rec.PQRecordProperties.ActualSettingsUsed.SwellPercentage) / 100.0 * nominalVoltage;
                double overdev = rec.PQRecordProperties.ActualSettingsUsed.InterruptPercentage / 100.0 * nominalVoltage;

                // A zero nominal voltage, a zero dip percentage, or dip and swell thresholds that
                // coincide leave the list empty.
                if (rec.PQRecordProperties.ActualSettingsUsed.NominalVoltage == 0 || 
                    rec.PQRecordProperties.ActualSettingsUsed.DipPercentage == 0 || 
                    dip == swell
                    )
                {
                    return _valueThresholds;
                }
                _valueThresholds.Add(new LocalizedEventThreshold(QuantityType.Rms, EventType.Dip, dip));
                _valueThresholds.Add(new LocalizedEventThreshold(QuantityType.Rms, EventType.Swell, swell));
                _valueThresholds.Add(new LocalizedEventThreshold(QuantityType.Rms, EventType.Interrupt, overdev));

                return _valueThresholds;
            }
        }

        /// <summary>
        /// Clearing _calculating also makes a task that is still running throw its result away when
        /// it finishes.
        /// </summary>
        public void ClearVoltageQualityResults()
        {
            if (!NodeType.IsNodeTypeRecord(_dataNode.DataNodeType))
            {
                _dataNode.GetParentRecordNode()?.DataNodeView.ClearVoltageQualityResults();
                return;
            }

            lock (_asyncLock)
            {
                _calculating = false;
                _calculated = false;
                _results = null;
            }
        }

        /// <summary>
        /// Returns cached results when present. Otherwise it starts one background calculation with
        /// the given calculator and returns null, so callers poll. A calculator passed while a
        /// calculation is pending is ignored.
        /// </summary>
        public IPQAnalysisResults GetVoltageQualityResults(IQualityCalculator calculator)
        {
            if (!NodeType.IsNodeTypeRecord(_dataNode.DataNodeType))
            {
                return _dataNode.GetParentRecordNode()?.DataNodeView.GetVoltageQualityResults(calculator);
            }

            lock (_asyncLock)
            {
                if (_calculated)
                {
                    if (_results != null)
                    {
                        return _results;
                    }
                    else
                    {
                        // Finished but with no results: clear the flag so a new calculation is
                        // started below.
                        _calculated = false;
                    }
                }

                if (!_calculating)
                {
                    _voltageQualityCalculator = calculator;
                    _calculating = true;
                    _calculated = false;

                    // start calculation...
                    Task.Factory.StartNew(() => CalculateVoltageQualityResults());
                }
            }

            return null;
        }

        public RecordInfo RecordInfo
        {
            get
            {
                var parent = _dataNode.GetParentRecordNode();
                return parent == null ? null : RecordInfo.From(parent.ActualData as PQDataSingleRecord);
            }
        }

        /// <summary>
        /// Runs on a pool thread. The calculator runs outside the lock so callers are not blocked.
        /// A failure is logged and clears _calculating, so the next GetVoltageQualityResults call
        /// starts a new attempt.
        /// </summary>
        private void CalculateVoltageQualityResults()
        {
            lock (_asyncLock)
            {
                _calculating = true;
                _calculated = false;
                _results = null;
            }

            if (!NodeType.IsNodeTypeRecord(_dataNode.DataNodeType))
            {
                // only calculate if this is a record...
                _calculating = false;
                return;
            }

            IPQAnalysisResults res;
            try
            {
                res = _voltageQualityCalculator.CalculateResults();
            }
            catch (Exception ex)
            {
                Log.WriteLine(this, ex.ToString());
                lock (_asyncLock)
                {
                    _calculating = false;
                }
                return;
            }

            lock (_asyncLock)
            {
                // The result is stored only if ClearVoltageQualityResults has not reset
                // _calculating in the meantime.
                if (_calculating)
                {
                    _calculating = false;
                    _calculated = true;
                    _results = res;
                }
            }
        }

        /// <summary>
        /// Null unless the DataNode itself implements IPQSimpleProperties.
        /// </summary>
        public IPQSimpleProperties SimpleProperties => _dataNode as IPQSimpleProperties;

        public void InvalidateCache()
        {
            InvalidateCache(false);
        }

        /// <summary>
        /// This node's MultipleIntervals drops its internal cache, and every child is cleared fully
        /// and recursively. The lists are dropped at every level. This node's intervals, time axes
        /// and RMS data are dropped only when setToNull is true, so InvalidateCache keeps the
        /// intervals object and InvalidateCacheFull discards it.
        /// </summary>
        private void InvalidateCache(bool setToNull)
        {
            _multipleIntervals?.InvalidateCache();

            foreach (DataNode child in _dataNode.GetAllChildren())
            {
                child.DataNodeView.InvalidateCache(true);
            }

            if (setToNull)
            {
                _multipleIntervals = null;
                _timeData = null;

                _longWfTimeMeasurement = null;
                _longWaveformSignals = null;
                _singleWindowTime = null;
            }

            _eventList = null;
            _signallingEventList = null;
            _rvcEventList = null;
            _alarmList = null;
            _rmsList = null;
        }
        
        public void InvalidateCacheFull()
        {
            InvalidateCache(true);
        }

        /// <summary>
        /// Reads the parent record's properties and needs a parent record node whose data is a
        /// PQDataSingleRecord.
        /// </summary>
        public PQRecordProperties RecordProperties
        {
            get
            {
                var parentRec = _dataNode.GetParentRecordNode();
                var rec = (PQDataSingleRecord)parentRec.ActualData;
                
                return rec.PQRecordProperties;
            }
        }


        /// <summary>
        /// GetVectors and GetScalars read from the parent record, so every node of a record gets
        /// the same data. Hiding neutral channels passes the record a predicate on phase type and
        /// phase number.
        /// </summary>
        public IEnumerable<VectorValue> GetVectors(bool hideNeutralChannels)
        {
            var rec = (PQDataSingleRecord)_dataNode.GetParentRecordNode().ActualData;
            if (!hideNeutralChannels)
            {
                return rec.PQRecord.GetVectors();
            }
            return  rec.PQRecord.GetVectorsByCriteria(q => q.PhaseType == PhaseType.Neutral || q.PhaseNumber != 0);
        }

        public IEnumerable<ScalarValue> GetScalars(bool hideNeutralChannels)
        {
            var rec = (PQDataSingleRecord)_dataNode.GetParentRecordNode().ActualData;
            if (!hideNeutralChannels)
            {
                return rec.PQRecord.GetScalars();
            }

            return rec.PQRecord.GetScalarsByCriteria(q => q.PhaseType == PhaseType.Neutral || q.PhaseNumber != 0);
        }

        /// <summary>
        /// Views of the nodes GetCheckedNodes reports, produced lazily as the sequence is
        /// enumerated.
        /// </summary>
        public IEnumerable<IDataNodeView> GetSelectedChildViews()
        {
            var nodes = _dataNode.GetCheckedNodes();
            return nodes.Select(node => node.DataNodeView);
        }

        public IDataNodeView GetParentRecordView()
        {
            DataNode parent = _dataNode?.GetParentRecordNode();
            return parent?.DataNodeView;
        }

        /// <summary>
        /// True when the parent record node is a waveform record.
        /// </summary>
        public bool IsRecordWaveformSnapshot
        {
            get
            {
                DataNode parent = _dataNode.GetParentRecordNode();
                return parent != null && NodeType.IsNodeTypeRecordWf(parent.DataNodeType);
            }
        }

        public string Text => _dataNode.Text;
        internal InternalData Internal { get; }

        public IEnumerable<IDataNodeView> GetAllChildViews()
        {
            var nodes = _dataNode.GetAllChildren();
            return nodes.Select(node => node.DataNodeView);
         
        }

        /// <summary>
        /// Gives same-assembly code read access to the wrapped node's ActualData.
        /// </summary>
        internal class InternalData
        {
            private readonly DataNodeView _parent;

            public InternalData(DataNodeView parent)
            {
                _parent = parent;
            }

            internal object ActualData => _parent._dataNode.ActualData;
        
        }

        /// <summary>
        /// Node types matching the 1536 bit mask, or any of the listed waveform and transient
        /// types, get the localized template with "fff" widened to "ffffff", so times show six
        /// fractional digits instead of three.
        /// </summary>
        public string GetTimeFormat()
        {
            if (((long)DataNodeType & 1536L) > 0 ||
                DataNodeType == DataNodeType.RecordWaveform
                || DataNodeType == DataNodeType.LongWaveformData || DataNodeType == DataNodeType.RecordTransient || DataNodeType == DataNodeType.TransientData)
            {
                return Localization.GetIpTimeDataTemplate().Replace("fff", "ffffff");
            }
            return Localization.GetIpTimeDataTemplate();
        }
    }
}
