/*
 * Read-side view of one tree node, covering its type and parent record type, text, colour, timing
 * and interval data, and record properties. It hands out BindingList collections for binding:
 * localized events, signalling events, RVC events, alarms, transients, system alarms and inrush
 * entries. Event and alarm lists each have a matching filter setter. It also reaches child views,
 * the parent record view and voltage quality results, with methods to clear results and invalidate
 * caches.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Elsalix.PowerView.Presentation.ClassLocalization;
using Elsalix.PowerView.Presentation.PQProperties;
using Elsalix.PowerView.Presentation.RecordInfo;

namespace Elsalix.PowerView.Presentation.TreeModel
{
	public interface IDataNodeView
	{
		IWindowProperties WindowProperties { get; }
		TimeMeasurement TimeData { get; }
		MultipleIntervals MultipleIntervalsCache { get; }
		DataNodeType DataNodeType { get; }
		DataNodeType ParentRecordDataNodeType { get; }
		string Text { get; }
		Color DisplayColor { get; }
		bool IsRecordWaveformSnapshot { get; }

		GlobalizedProperties GlobalizedProperties { get; }
        
		PQ.PQRecordProperties RecordProperties { get; }
		RecordInfo.RecordInfo GetRecordInfoData();

		void SetEventFilter(Elsalix.PowerView.PQ.EventType eventsToFilter);
	    BindingList<LocalizedPQEvent> GetEventList();
	    BindingList<LocalizedPQSignallingEvent> GetSignallingEventList();
		BindingList<LocalizedPQRvc> GetRvcEventList();


		void SetAlarmFilter(Elsalix.PowerView.PQ.AlarmType alarmsToFilter);
		BindingList<LocalizedPQAlarm> GetAlarmList();

	    BindingList<LocalizedRmsSingleRow> RmsList { get; }

		/// <summary>
		/// The bool decides whether neutral channels are left out; GetScalars takes the same
		/// switch.
		/// </summary>
		IEnumerable<PQ.VectorValue> GetVectors(bool hideNeutralChannels);
		IEnumerable<PQ.ScalarValue> GetScalars(bool hideNeutralChannels);

		MultipleIntervals LongWaveformRms { get; }
		TimeMeasurement LongWaveformRmsTimeMeasurement { get; }
		IList<PQ.IEventThreshold> ValueThresholds { get; }

		PQ.IPQCriteriaProvider PQCriteriaProvider { get; }
		PQ.IPQAnalysisResults GetVoltageQualityResults(PQ.IQualityCalculator calculator);
		string GetTimeFormat();

		void ClearVoltageQualityResults();

		void InvalidateCache();
		void InvalidateCacheFull();
		/// <summary>
		/// Selected and all child views come from separate methods, so callers pick the subset they
		/// need.
		/// </summary>
		IEnumerable<IDataNodeView> GetSelectedChildViews();
		IEnumerable<IDataNodeView> GetAllChildViews();
		IDataNodeView GetParentRecordView();
		PQ.PQDataSingleRecord ParentRecord { get; }

	    BindingList<LocalizedPQTransient> GetTransientList();

	    BindingList<LocalizedPQSystemAlarm> GetSystemAlarmList();

	    BindingList<LocalizedPQInrush> GetInrushList();
	}

}
