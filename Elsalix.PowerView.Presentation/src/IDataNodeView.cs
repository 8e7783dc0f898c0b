/*
 * Describes what presentation code can read from one node of the measurement data tree. This
 * covers the event, signalling, Rvc and alarm lists beside their event and alarm filter setters,
 * RMS rows, vector and scalar values, long-waveform RMS data, thresholds, a PQ criteria provider
 * and voltage-quality results. It also offers two levels of cache invalidation, plus navigation to
 * selected or all child views and to the record view at or above this node.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public interface IDataNodeView
    {
        #region Public Methods

        #region Filter & Cursor-handling

        void SetEventFilter(EventType eventsToFilter);
        BindingList<LocalizedPQEvent> GetEventList();
        BindingList<LocalizedPQSignallingEvent> GetSignallingEventList();
        BindingList<LocalizedPQRvc> GetRvcEventList();
        void SetAlarmFilter(AlarmType alarmsToFilter);
        BindingList<LocalizedPQAlarm> GetAlarmList();

        #endregion

        #region GetRms

        BindingList<LocalizedRmsSingleRow> RmsList { get; }

        #endregion

        /// <summary>
        /// Passing true asks for neutral-channel values to be left out of the result; GetScalars
        /// takes the same flag.
        /// </summary>
        IEnumerable<VectorValue> GetVectors(bool hideNeutralChannels);
        IEnumerable<ScalarValue> GetScalars (bool hideNeutralChannels);

        MultipleIntervals LongWaveformRms { get; }
        TimeMeasurement   LongWaveformRmsTimeMeasurement { get; }

        #region GetThresholds


        IList<IEventThreshold> ValueThresholds { get; }

        #endregion

        IPQCriteriaProvider PQCriteriaProvider { get; }

        /// <summary>
        /// Results come from whichever calculator the caller passes in, and
        /// ClearVoltageQualityResults discards them.
        /// </summary>
        IPQAnalysisResults GetVoltageQualityResults(IQualityCalculator calculator);
        string GetTimeFormat();
        void ClearVoltageQualityResults();

        /// <summary>
        /// Counterpart of InvalidateCacheFull, which is marked below as the forced, full form.
        /// </summary>
        void InvalidateCache();

        // Forced, full cache invalidation
        void InvalidateCacheFull();

        // Gets all selected nodes considering also the child nodes
        IEnumerable<IDataNodeView> GetSelectedChildViews();

        // Gets all child nodes
        IEnumerable<IDataNodeView> GetAllChildViews();

        // Gets the node of type record regardles if it is in this node or is the parent record
        IDataNodeView GetParentRecordView();

        #endregion

        #region Public Properties

        #region Elements
        TimeMeasurement TimeData { get; }
        MultipleIntervals MultipleIntervalsCache { get; }
        PQDataSingleRecord ParentRecord { get; }

        DataNodeType DataNodeType { get; }
        DataNodeType ParentRecordDataNodeType { get; }
        string Text { get; }
        Color  DisplayColor { get; }
        bool IsRecordWaveformSnapshot { get; }
        #endregion

        GlobalizedProperties GlobalizedProperties { get; }

        PQRecordProperties   RecordProperties { get; }
        IPQSimpleProperties  SimpleProperties { get; }

        RecordInfo RecordInfo { get; }

        #endregion
    }
}
