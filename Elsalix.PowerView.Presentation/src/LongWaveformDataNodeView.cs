/*
 * Presents one disturbance record as a view of a single waveform window, chosen by SelectedWindow,
 * while passing most node members straight through to the wrapped record node. The constructor
 * requires a DataNodeView whose actual data is a PQDataSingleRecord. TimeData cuts the selected
 * window's span out of the record's full time array and caches it until the window changes. Child
 * views are the record's children whose node type hits the window mask, each wrapped so it knows
 * this view as parent. Their measurements feed the scalar calculations and, when stored vectors
 * are not used, the harmonic calculations, all recomputed on every call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Instrument;
using Elsalix.PowerView.Analyzer.Views;

namespace Elsalix.PowerView.Presentation
{
    /// <summary>
    /// This class emulates one disturbance window snapshot record.
    /// </summary>
    public class LongWaveformDataNodeView : IDataNodeView
    {
        /// <summary>
        /// Node types with any bit inside this mask set are treated as waveform windows by both
        /// child-view filters.
        /// </summary>
        private const long WaveformWindowNodeTypeMask = 0x0FFF0000L;

        /// <summary>
        /// The wrapped record node; almost every interface member delegates to it.
        /// </summary>
        private readonly IDataNodeView _recNode;
        /// <summary>
        /// The record taken from the node's actual data at construction; it supplies the
        /// instrument, the settings and the stored scalars, while harmonic vectors are read through
        /// ParentRecord instead.
        /// </summary>
        private readonly PQDataSingleRecord _record;

        /// <summary>
        /// Index of the window this view shows; it selects the time slice and the stored vectors
        /// whose Window matches it.
        /// </summary>
        private int _selectedWindow;
        /// <summary>
        /// Cached time slice for the selected window; null means the next TimeData read rebuilds
        /// it.
        /// </summary>
        private TimeMeasurement _timeData;

        public int SelectedWindow {
            get {
                return _selectedWindow;
            }
            set {
                // Negative indexes are ignored and the previous window stays selected; any other
                // value, even the current one, clears the cached time slice.
                if (value < 0) {
                    return;
                }

                _selectedWindow = value;
                InvalidateCache();
            }
        }

        public LongWaveformDataNodeView(IDataNodeView recordNode)
        {
            // A null node also fails this test, so both null and any IDataNodeView other than
            // DataNodeView throw ArgumentException.
            if (!(recordNode is DataNodeView)) {
                throw new ArgumentException();
            }

            _recNode = recordNode;

            // The as-cast yields null when the actual data is some other type, which the next
            // check turns into ArgumentException.
            _record = (((DataNodeView)_recNode).Internal.ActualData as PQDataSingleRecord);
            if (_record == null) {
                throw new ArgumentException();
            }
        }

        #region IRecordView Members

        public TimeMeasurement TimeData {
            get {
                if (_timeData == null) {
                    DateTime[] timeRecord = _recNode.TimeData.ActualDateTime;

                    IGetWindowProperties wp = new WaveformWindowProperties(ParentRecord);
                    // Example: offset 100 and length 50 copy time entries 100 through 149 into a
                    // new 50-element array; an offset plus length past the end of the record makes
                    // Array.Copy throw.
                    int windowOffset = wp.GetWindowOffset(_selectedWindow);
                    int windowLength = wp.GetWindowLength(_selectedWindow);

                    DateTime[] windowTime = new DateTime[windowLength];
                    Array.Copy(timeRecord, windowOffset, windowTime, 0, windowLength);

                    // The first time of the whole record, not the first time of the window, is
                    // passed alongside the slice.
                    _timeData = new TimeMeasurement(windowTime, timeRecord[0], true);
                }

                return _timeData;
            }
        }

        public MultipleIntervals MultipleIntervalsCache {
            get { return null; }
        }

        public DataNodeType DataNodeType
        {
            get { return _recNode.DataNodeType; }
        }

        public DataNodeType ParentRecordDataNodeType
        {
            get { return _recNode.ParentRecordDataNodeType; }
        }

        public String Text
        {
            get { return _recNode.Text; }
        }

        public Color DisplayColor
        {
            // Fixed colour, independent of the wrapped node.
            get { return Color.Black; }
        }

        public bool IsRecordWaveformSnapshot
        {
            get { return true; }
        }

        public GlobalizedProperties GlobalizedProperties
        {
            get { return _recNode.GlobalizedProperties; }
        }

        public PQRecordProperties RecordProperties
        {
            get { return _recNode.RecordProperties; }
        }

        public IPQSimpleProperties SimpleProperties
        {
            // Returns the same object as RecordProperties, exposed through the simpler interface.
            get { return _recNode.RecordProperties; }
        }

        public RecordInfo RecordInfo
        {
            get { return _recNode.RecordInfo; }
        }

        public void SetEventFilter(EventType eventsToFilter)
        {
            _recNode.SetEventFilter(eventsToFilter);
        }

        public BindingList<LocalizedPQEvent> GetEventList()
        {
            return _recNode.GetEventList();
        }

        public BindingList<LocalizedPQSignallingEvent> GetSignallingEventList()
        {
            return _recNode.GetSignallingEventList();
        }

        public BindingList<LocalizedPQRvc> GetRvcEventList()
        {
            return _recNode.GetRvcEventList();
        }

        public void SetAlarmFilter(AlarmType alarmsToFilter)
        {
            _recNode.SetAlarmFilter(alarmsToFilter);
        }

        public BindingList<LocalizedPQAlarm> GetAlarmList()
        {
            return _recNode.GetAlarmList();
        }

        private List<ISingleMeasurement> GetAllWindowMeasurements()
        {
            List<ISingleMeasurement> measurementData = new List<ISingleMeasurement>();
            // The cast holds because GetAllChildViews builds only WaveformWindowDataNodeView
            // instances; each window contributes one measurement from whichever interval its cache
            // returns, scaled by that window's conversion constants.
            foreach (WaveformWindowDataNodeView window in GetAllChildViews())
            {
                ValueMeasurement vm = window.MultipleIntervalsCache.GetAnyInterval();
                measurementData.Add(new Elsalix.PowerView.Instrument.SingleMeasurement(vm.ToIPQMeasurement(), window.ConversionConstants));
            }

            return measurementData;
        }

        private IDataProcessing GetDataProcessing()
        {
            // Processing is chosen by the instrument recorded in the record's properties, and a
            // fresh object is obtained on each call.
            return SimpleProcessing.From(_record.PQRecordProperties.ActualInstrumentUsed);
        }

        private List<HarmonicCalculation> GetHarmonicsAndVectors()
        {
            int version = _recNode.ParentRecord.PQRecordProperties.FileVersion;

            List<HarmonicCalculation> harmonicsAndVectors = new List<HarmonicCalculation>();

            // Only these version ranges read stored vectors: version 25 takes this branch, while
            // 20, 21 or 40 go straight to the computed path.
            if ((version >= 18 && version < 20) ||
                (version >= 110 && version < 120) ||
                (version >= 22 && version < 30) ||
                (version >= 30 && version < 40)) {
                // Amplitude vectors for the selected window are paired with the harmonic voltage
                // channel of the same phase; FirstOrDefault passes null when no such channel
                // exists.
                foreach (VectorValue hv in _recNode.ParentRecord.PQRecord.PQVectors.Where(x => x.QuantityInfo.QuantityType == QuantityType.HarmonicAmplitude && x.Window == SelectedWindow)) {
                    harmonicsAndVectors.Add(
                        new HarmonicCalculation(
                            _recNode.ParentRecord.PQRecord.PQChannels.FirstOrDefault(x => x.QuantityInfo.QuantityType == QuantityType.HarmonicVoltage && x.QuantityInfo.PhaseNumber == hv.QuantityInfo.PhaseNumber)
                            , null
                            , hv)
                        );
                }

                // No stored amplitude vectors for this window means the stored path is abandoned
                // entirely and everything is computed from the window measurements instead.
                if (harmonicsAndVectors.Count == 0) {
                    harmonicsAndVectors = GetOldHarmonicsAndVectors(harmonicsAndVectors);
                    return harmonicsAndVectors;
                }

                // Phase vectors come after all amplitude entries and are paired with the harmonic
                // current channel of the same phase.
                foreach (VectorValue hv in _recNode.ParentRecord.PQRecord.PQVectors.Where(x => x.QuantityInfo.QuantityType == QuantityType.HarmonicPhase && x.Window == SelectedWindow)) {
                    harmonicsAndVectors.Add(
                        new HarmonicCalculation(
                            _recNode.ParentRecord.PQRecord.PQChannels.FirstOrDefault(x => x.QuantityInfo.QuantityType == QuantityType.HarmonicCurrent && x.QuantityInfo.PhaseNumber == hv.QuantityInfo.PhaseNumber)
                            , null
                            , hv)
                        );
                }

                // Unbalance vectors follow in a fixed order, current then voltage for C2, C0 and
                // C1; each is added only when one exists for the selected window and is paired
                // with the channel of matching kind and phase.
                VectorValue unbalance;

                unbalance = GetUnbalance(QuantityType.UnbalanceHarmonicCurrentC2Vector);
                if (unbalance != null) {
                    harmonicsAndVectors.Add(
                        new HarmonicCalculation(
                            _recNode.ParentRecord.PQRecord.PQChannels.FirstOrDefault(x => x.QuantityInfo.QuantityType == QuantityType.HarmonicCurrent && x.QuantityInfo.PhaseNumber == unbalance.QuantityInfo.PhaseNumber)
                            , null
                            , unbalance)
                        );
                }

                unbalance = GetUnbalance(QuantityType.UnbalanceHarmonicVoltageC2Vector);
                if (unbalance != null) {
                    harmonicsAndVectors.Add(
                        new HarmonicCalculation(
                            _recNode.ParentRecord.PQRecord.PQChannels.FirstOrDefault(x => x.QuantityInfo.QuantityType == QuantityType.HarmonicVoltage && x.QuantityInfo.PhaseNumber == unbalance.QuantityInfo.PhaseNumber)
                            , null
                            , unbalance)
                        );
                }

                unbalance = GetUnbalance(QuantityType.UnbalanceHarmonicCurrentC0Vector);
                if (unbalance != null) {
                    harmonicsAndVectors.Add(
                        new HarmonicCalculation(
                            _recNode.ParentRecord.PQRecord.PQChannels.FirstOrDefault(x => x.QuantityInfo.QuantityType == QuantityType.HarmonicCurrent && x.QuantityInfo.PhaseNumber == unbalance.QuantityInfo.PhaseNumber)
                            , null
                            , unbalance)
                        );
                }

                unbalance = GetUnbalance(QuantityType.UnbalanceHarmonicVoltageC0Vector);
                if (unbalance != null) {
                    harmonicsAndVectors.Add(
                        new HarmonicCalculation(
                            _recNode.ParentRecord.PQRecord.PQChannels.FirstOrDefault(x => x.QuantityInfo.QuantityType == QuantityType.HarmonicVoltage && x.QuantityInfo.PhaseNumber == unbalance.QuantityInfo.PhaseNumber)
                            , null
                            , unbalance)
                        );
                }

                unbalance = GetUnbalance(QuantityType.UnbalanceHarmonicCurrentC1Vector);
                if (unbalance != null) {
                    harmonicsAndVectors.Add(
                        new HarmonicCalculation(
                            _recNode.ParentRecord.PQRecord.PQChannels.FirstOrDefault(x => x.QuantityInfo.QuantityType == QuantityType.HarmonicCurrent && x.QuantityInfo.PhaseNumber == unbalance.QuantityInfo.PhaseNumber)
                            , null
                            , unbalance)
                        );
                }

                unbalance = GetUnbalance(QuantityType.UnbalanceHarmonicVoltageC1Vector);
                if (unbalance != null) {
                    harmonicsAndVectors.Add(
                        new HarmonicCalculation(
                            _recNode.ParentRecord.PQRecord.PQChannels.FirstOrDefault(x => x.QuantityInfo.QuantityType == QuantityType.HarmonicVoltage && x.QuantityInfo.PhaseNumber == unbalance.QuantityInfo.PhaseNumber)
                            , null
                            , unbalance)
                        );
                }
            }
            else {
                // Versions outside the ranges never look at stored vectors.
                harmonicsAndVectors = GetOldHarmonicsAndVectors(harmonicsAndVectors);
            }
            
            return harmonicsAndVectors;
        }

        private List<HarmonicCalculation> GetOldHarmonicsAndVectors(List<HarmonicCalculation> harmonicsAndVectors)
        {
            // The list passed in is replaced, not extended: the result is whatever the processing
            // computes from all window measurements with the record's settings.
            List<ISingleMeasurement> measurementData = GetAllWindowMeasurements();
            harmonicsAndVectors = GetDataProcessing().GetAllHarmonicsAndVectorValues(new MeasurementData(measurementData, _record.PQRecordProperties.ActualSettingsUsed));

            return harmonicsAndVectors;
        }

        private VectorValue GetUnbalance(QuantityType qType)
        {
            // Only the first matching vector for the selected window is used; null when there is
            // none.
            return _recNode.ParentRecord.PQRecord.PQVectors.FirstOrDefault(x => x.QuantityInfo.QuantityType == qType && x.Window == SelectedWindow);
        }

        public BindingList<LocalizedRmsSingleRow> RmsList
        {
            // Rows are built from all scalars, neutral channels included, and recomputed on every
            // read.
            get { return new ViewTransform().GetTableRows(GetScalars(false)); }
        }

        public IEnumerable<VectorValue> GetVectors(bool hideNeutralChannels)
        {
            // This is an iterator, so the harmonic list is built when enumeration starts rather
            // than when GetVectors is called, and it is built again on each enumeration.
            foreach (HarmonicCalculation hac in GetHarmonicsAndVectors()) {
                // Entries with phase number 0 are the ones dropped when neutral channels are
                // hidden; each yielded value is the calculation's FirstHarmonic.
                if (hideNeutralChannels && 0 == hac.FirstHarmonic.QuantityInfo.PhaseNumber) {
                    continue;
                }

                yield return hac.FirstHarmonic;
            }
        }

        public IEnumerable<ScalarValue> GetScalars(bool hideNeutralChannels)
        {
            // Runs on the first MoveNext because this is an iterator; scalars are computed from
            // every window's measurement plus the record's own stored scalars.
            List<ISingleMeasurement> measurementData = GetAllWindowMeasurements();

            IDataProcessing d = GetDataProcessing();
            List<ScalarValue> scalars = d.GetAllScalarValues(new MeasurementData(measurementData, _record.PQRecordProperties.ActualSettingsUsed), _record.PQRecord.GetScalars());
            if (!hideNeutralChannels) {
                foreach (ScalarValue sv in scalars) {
                    yield return sv;
                }
            }
            else {
                foreach (ScalarValue sv in scalars) {
                    // Scalars with phase number 0 are dropped unless their phase type is Three, so
                    // three-phase quantities survive the filter.
                    if (sv.QuantityInfo.PhaseType != PhaseType.Three && 0 == sv.QuantityInfo.PhaseNumber) {
                        continue;
                    }

                    yield return sv;
                }
            }
        }

        public IList<IEventThreshold> ValueThresholds
        {
            // No thresholds are offered for a window snapshot; callers receive null.
            get { return null; }
        }

        public IPQCriteriaProvider PQCriteriaProvider
        {
            get { return null; }
        }

        /// <summary>
        /// Quality analysis is not offered here: results are always null and clearing does nothing.
        /// </summary>
        public IPQAnalysisResults GetVoltageQualityResults(IQualityCalculator calculator)
        {
            return null;
        }

        public void ClearVoltageQualityResults()
        {
        }

        public void InvalidateCache()
        {
            // Both invalidation entry points clear only the time slice; harmonics and scalars are
            // never cached.
            InvalidateCacheFull();
        }

        public void InvalidateCacheFull()
        {
            _timeData = null;
        }

        public IEnumerable<IDataNodeView> GetAllChildViews()
        {
            List<IDataNodeView> result = new List<IDataNodeView>();

            foreach (IDataNodeView v in _recNode.GetAllChildViews()) {
                // The masked value can't be negative, so greater than zero means any masked bit is
                // set; matching children are wrapped with this view as parent, and each call
                // creates new wrappers.
                if (((long)v.DataNodeType & WaveformWindowNodeTypeMask) > 0) {
                    result.Add(new WaveformWindowDataNodeView(this, v));
                }
            }

            return result;
        }

        public IEnumerable<IDataNodeView> GetSelectedChildViews()
        {
            List<IDataNodeView> result = new List<IDataNodeView>();
            // Same filter and wrapping as GetAllChildViews, applied to the node's selected
            // children.
            foreach (IDataNodeView v in _recNode.GetSelectedChildViews()) {
                if (((long)v.DataNodeType & WaveformWindowNodeTypeMask) > 0) {
                    result.Add(new WaveformWindowDataNodeView(this, v));
                }
            }

            return result;
        }

        public IDataNodeView GetParentRecordView()
        {
            // Returns the wrapped node itself, not a wrapper.
            return _recNode;
        }

        public PQDataSingleRecord ParentRecord
        {
            // Taken from the wrapped node rather than from _record.
            get { return _recNode.ParentRecord; }
        }

        public MultipleIntervals LongWaveformRms
        {
            // No long-waveform RMS series or its times are given for a single window.
            get { return null; }
        }
        public TimeMeasurement LongWaveformRmsTimeMeasurement
        {
            get { return null; }
        }

        #endregion

        public String GetTimeFormat()
        {
            // Time formatting follows the wrapped record node.
            return _recNode.GetTimeFormat();
        }
    }
}
