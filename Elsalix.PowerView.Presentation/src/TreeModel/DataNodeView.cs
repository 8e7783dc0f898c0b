/*
 * Presents one tree node's data to the views by deriving display lists, cached signals, time axes,
 * thresholds and property sheets from the node's DataNode and from the record node above it. Many
 * members first check whether the node is itself a record; if not, they forward the call to the
 * parent record node's view, so record-level lists and caches live on the record view and its
 * child nodes share them. Results stay in fields until InvalidateCache or InvalidateCacheFull
 * clears them, walking down through all child views. Event and alarm filters set on any node are
 * pushed up to the record view, whose Get methods rebuild their lists when the filter differs from
 * the one last used.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Instrument;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.ClassLocalization;
using Elsalix.PowerView.Presentation.PQProperties;
using Elsalix.PowerView.Presentation.RecordInfo;
using Elsalix.PowerView.Presentation.TreeModel.ValueMeasurement;
using Elsalix.PowerView.Presentation.ViewHelpers;

namespace Elsalix.PowerView.Presentation.TreeModel
{
	/// <summary>
	/// View wrapper around a single DataNode; it holds no data of its own beyond lazily built
	/// caches, and every value is computed from _dataNode or from the view of its parent record
	/// node.
	/// </summary>
	public class DataNodeView : IDataNodeView
	{
		private readonly DataNode _dataNode;
		private readonly IWindowPropertiesFactory _windowPropertiesFactory;
		private TimeMeasurement _timeData;
		private IWindowProperties _windowProperties;
		private MultipleIntervals _multipleIntervals;

		/// <summary>
		/// Current var is rescaled (negated) so it is negative for capacitive loads. 
		/// Key is phase
		/// </summary>
		private IDictionary<int, float[]> _presentCurrentAsNegative;

		/// <summary>
		/// Wraps the per-phase sign table computation set up in the constructor;
		/// GetMultipleIntervalsCache calls Run on it before it reads _presentCurrentAsNegative.
		/// </summary>
		private readonly Lazy<IOnlyOnce> _onceExecutor;
		private MultipleIntervals _longWaveformSignals;
		private TimeMeasurement _longWfTimeMeasurement;
		private BindingList<LocalizedPQSignallingEvent> _signallingEventList;
		private BindingList<LocalizedPQRvc> _rvcEventList;
		private BindingList<LocalizedPQEvent> _eventList;
		/// <summary>
		/// The event filter value that GetEventList last built _eventList with; comparing it with
		/// _eventTypesToFilter tells whether the cached list is still valid.
		/// </summary>
		private EventType _lastEventFilter;
		private EventType _eventTypesToFilter;
		private BindingList<LocalizedPQAlarm> _alarmList;
		private AlarmType _lastAlarmFilter;
		private AlarmType _alarmTypesToFilter;
		private BindingList<LocalizedRmsSingleRow> _rmsList;
		/// <summary>
		/// Built on first read of ValueThresholds and kept from then on, including when it stays
		/// empty; InvalidateCache does not reset this field.
		/// </summary>
		private IList<IEventThreshold> _valueThresholds;

		public DataNodeView(DataNode dataNode, IWindowPropertiesFactory windowPropertiesFactory)
		{
			this._dataNode = dataNode;
			this._windowPropertiesFactory = windowPropertiesFactory;
			// The lambda fills _presentCurrentAsNegative with one sign per sample for each
			// non-neutral phase, pairing the inductive (positive) and capacitive (negative)
			// reactive power RmsAvg measurements of the parent record.
			this._onceExecutor = new Lazy<IOnlyOnce>(() => new OnlyOnce(() =>
			{
				this._presentCurrentAsNegative = new Dictionary<int, float[]>();
				IntervalType intervalType = IntervalType.RmsAvg;

				SmartPQMList positiveList = this.ParentRecord.PQRecord.GetMeasurements(
					x => x.QuantityType == QuantityType.ReactivePowerInductive && x.PhaseType != PhaseType.Neutral,
					x => x == intervalType);
				SmartPQMList negativeList = this.ParentRecord.PQRecord.GetMeasurements(
					x => x.QuantityType == QuantityType.ReactivePowerCapacitive && x.PhaseType != PhaseType.Neutral,
					x => x == intervalType);

				foreach (PQMeasurement positive in positiveList)
				{
					// Dictionary.Add throws if two inductive measurements report the same phase
					// number.
					this._presentCurrentAsNegative.Add(positive.QuantityInfo.PhaseNumber, new float[positive.Length]);
					// SingleOrDefault yields null when the phase has no capacitive measurement and
					// throws if it has more than one.
					PQMeasurement negative = negativeList.FilterByPhase(positive.QuantityInfo.PhaseNumber).SingleOrDefault();
					for (int m = 0; m < positive.Length; m++)
					{
						// With no capacitive measurement every sample is compared against NaN, so
						// GetDirectionSign returns 1 for each sample that has a number and keeps
						// those samples positive.
						this._presentCurrentAsNegative[positive.QuantityInfo.PhaseNumber][m] = GetDirectionSign(positive[m], negative != null ? negative[m] : float.NaN);
					}
				}
			}));
		}

		/// <summary>
		/// Goes up to the record node and casts its data; the result is null when that data is not
		/// a PQDataSingleRecord, and callers that dereference it then fail.
		/// </summary>
		public PQDataSingleRecord ParentRecord => this._dataNode.GetParentRecordNode().ActualData as PQDataSingleRecord;

		/// <summary>
		/// Builds a new list on every call from the parent record's transients, copying the time
		/// stamps, phase, trigger channel and level; nothing is cached.
		/// </summary>
		public BindingList<LocalizedPQTransient> GetTransientList()
		{
			BindingList<LocalizedPQTransient> transientList = new BindingList<LocalizedPQTransient>();
			foreach (PQTransient item in (this._dataNode.GetParentRecordNode().ActualData as PQDataSingleRecord).PQRecord.PQTransients)
			{
				LocalizedPQTransient localizedPQTransient = new LocalizedPQTransient()
				{
					StartTime = item.StartTime,
					EndTime = item.EndTime,
					TriggerTime = item.TriggerTime,
					PhaseNo = item.PhaseNo,
					TriggerChannel = item.TransientTriggerChannel,
					TriggerLevel = item.Level
				};
				transientList.Add(localizedPQTransient);
			}
			return transientList;
		}

		public BindingList<LocalizedPQSystemAlarm> GetSystemAlarmList()
		{
			BindingList<LocalizedPQSystemAlarm> systemAlarmList = new BindingList<LocalizedPQSystemAlarm>();
			foreach (PQSystemAlarm systemEvent in ((PQDataSingleRecord)this._dataNode.GetParentRecordNode().ActualData).PQRecord.PQSystemAlarms.SystemEvents)
			{
				LocalizedPQSystemAlarm localizedPQTransient = new LocalizedPQSystemAlarm()
				{
					Description = systemEvent.Description,
					Id = systemEvent.Id,
					Message = systemEvent.Message,
					TimeStamp = systemEvent.TimeStamp
				};
				systemAlarmList.Add(localizedPQTransient);
			}
			return systemAlarmList;
		}

		public BindingList<LocalizedPQInrush> GetInrushList()
		{
			BindingList<LocalizedPQInrush> InrushList = new BindingList<LocalizedPQInrush>();
			foreach (PQInrush inrush in ((PQDataSingleRecord)this._dataNode.GetParentRecordNode().ActualData).PQRecord.PQInrushList)
			{
				LocalizedPQInrush localized = new LocalizedPQInrush()
				{
					StartTime = inrush.StartTime,
					TriggerChannel = inrush.TrigChannel,
					CurrentMax = inrush.CurrentMax,
					UnitInfo = inrush.UnitInfo
				};
				InrushList.Add(localized);
			}
			return InrushList;
		}

		/// <summary>
		/// Lists the record's starting conditions as name/value rows by reflecting over the public
		/// properties of the StartingConditions object.
		/// </summary>
		public BindingList<LocalizedStartingCondition> GetInstrumentSystemAlarmInfo()
		{
			BindingList<LocalizedStartingCondition> list = new BindingList<LocalizedStartingCondition>();
			StartingConditions systemAlarm = ((PQDataSingleRecord)this._dataNode.GetParentRecordNode().ActualData).PQRecord.PQSystemAlarms.StartingConditions;
			// Returns an empty list rather than null when the record has no starting conditions.
			if (systemAlarm == null)
			{
				return new BindingList<LocalizedStartingCondition>();
			}
			PropertyInfo[] obj = systemAlarm.GetType().GetProperties();
			foreach (PropertyInfo p in obj)
			{
				object value = p.GetValue(systemAlarm, null);
				if (value != null)
				{
					// Properties whose value is null or whose text is empty are left out, so the
					// row count can be smaller than the property count.
					if (!value.ToString().IsEmpty())
					{
						list.Add(new LocalizedStartingCondition(p.Name, value.ToString()));
					}
				}
			}
			return list;
		}

		public DataNodeType DataNodeType => this._dataNode.DataNodeType;

		/// <summary>
		/// Falls back to DataNodeType.None when the node has no parent record node.
		/// </summary>
		public DataNodeType ParentRecordDataNodeType => this._dataNode.GetParentRecordNode()?.DataNodeType ?? DataNodeType.None;

		public Color DisplayColor => this._dataNode.DisplayColor;

		public IWindowProperties WindowProperties
		{
			get
			{
				if (this._windowProperties == null)
				{
					// Created once per view by the factory from the parent record and then reused
					// until the view itself is discarded.
					this._windowProperties = this._windowPropertiesFactory.GetWindowProperties(this.ParentRecord);
				}
				return this._windowProperties;
			}
		}

		public TimeMeasurement TimeData
		{
			get
			{
				// A record node builds its own time axis; any other node takes the parent record's
				// TimeData object, so all nodes under one record share a single instance.
				if (this._timeData == null)
				{
					this.GetTimeDataCache();
				}
				return this._timeData;
			}
		}

		public MultipleIntervals MultipleIntervalsCache
		{
			get
			{
				// Stays null for nodes whose data is not a PQChannel, because
				// GetMultipleIntervalsCache then returns without assigning.
				if (this._multipleIntervals == null)
				{
					this.GetMultipleIntervalsCache();
				}
				return this._multipleIntervals;
			}
		}

		/// <summary>
		/// Rebuilds the intervals at once even if a cached value exists, for example after the
		/// current direction setting changed.
		/// </summary>
		public void ResetMultipleIntervalsCache()
		{
			this.GetMultipleIntervalsCache();
		}

		private void GetMultipleIntervalsCache()
		{
			if (!(this._dataNode.ActualData is PQChannel pqChannel))
			{
				return;
			}

			// Current direction presentation only touches current channels and only when the
			// record enables it; every other channel is wrapped as it is.
			if (this.ParentRecord.PQRecordProperties.EnableCurrentDirectionPresentation && pqChannel.QuantityInfo.QuantityType == QuantityType.Current)
			{
				this._onceExecutor.Value.Run();

				// The signs are applied to a deep copy, keeping the parent record link, so the
				// channel stored in the record keeps its unsigned values and rebuilding does not
				// apply the signs twice.
				PQChannel currentClone = pqChannel.GetUniqueDeepCopy();
				currentClone.ParentRecord = pqChannel.ParentRecord;
				pqChannel = currentClone;

				foreach (PQMeasurement measurment in pqChannel.PQMeasurements)
				{
					// Phases without an inductive reactive power measurement have no entry, and
					// their measurements are left unchanged.
					if (this._presentCurrentAsNegative.TryGetValue(pqChannel.QuantityInfo.PhaseNumber, out float[] valuesToMultiple))
					{
						measurment.Rescale(valuesToMultiple);
					}
				}
			}

			// The model's MultipleIntervalsRequested handlers receive the wrapped channel and may
			// replace it; the field takes whatever value the event args hold after the call, or
			// the original wrapper when the model is not a PresentationModel.
			MultipleIntervalsEventArgs requestEventArgs = new MultipleIntervalsEventArgs(new MultipleIntervals(pqChannel, IntervalType.All));
			(this._dataNode.Model as PresentationModel)?.OnMultipleIntervalsRequested(requestEventArgs);
			this._multipleIntervals = requestEventArgs.MultipleIntervals;
		}

		private void GetTimeDataCache()
		{
			if (NodeTypeExtensions.IsNodeTypeRecord(this._dataNode.DataNodeType))
			{
				PQDataSingleRecord pqRecord = this._dataNode.ActualData as PQDataSingleRecord;
				this._timeData = new TimeMeasurement(pqRecord.PQTimeAxis);
				return;
			}
			this._timeData = this._dataNode.GetParentRecordNode().DataNodeView.TimeData;
		}

		public MultipleIntervals LongWaveformRms
		{
			get
			{
				if (this._longWaveformSignals == null)
				{
					this.GenerateLongWaveformSignals();
				}
				return this._longWaveformSignals;
			}
		}

		/// <summary>
		/// Builds one RMS value per record window of a triggered waveform record, for a channel
		/// node, and pairs the series with the time axis from LongWaveformRmsTimeMeasurement.
		/// </summary>
		private void GenerateLongWaveformSignals()
		{
			object actualData = this._dataNode.ActualData;
			PQChannel pqChannel = actualData as PQChannel;

			// Non-channel nodes and untriggered records leave _longWaveformSignals null, so
			// LongWaveformRms returns null for them.
			if (pqChannel == null || !pqChannel.ParentRecord.ParentPQDataSingleRecord.IsRecordTriggered)
			{
				return;
			}

			// The window samples, as the window views read them (the record parsers keep them undefined in kind).
			PQMeasurement sourceMeasurment = pqChannel.FindMeasurement(IntervalType.Undefined);
			float[] sourceData = sourceMeasurment.AsArray;
			IWindowProperties wp = this._dataNode.DataNodeView.WindowProperties;
			// The window properties decide how the sample array is split; each window i has its
			// own offset and length, and the windows need not be equal in length.
			int numberOfWindows = wp.GetNumberOfWindows(sourceData);

			float[] result = new float[numberOfWindows + 1]; //artificial last position

			IDataProcessing ldp = SimpleProcessing.From(pqChannel.ParentRecord.ParentPQDataSingleRecord.PQRecordProperties.ActualInstrumentUsed);

			for (int i = 0; i < numberOfWindows; i++)
			{
				float[] tempsource = new float[wp.GetWindowLength(i)];
				int tempsourceinx = wp.GetWindowOffset(i);
				int tempsourcelength = wp.GetWindowLength(i);

				// Looks for a scalar stored in the record for the same quantity type, phase type,
				// phase number and window index; SingleOrDefault throws if the record holds more
				// than one such scalar.
				ScalarValue scalarForRecordWindow = pqChannel.ParentRecord.PQAllScalars.SingleOrDefault(x => x.QuantityInfo.QuantityType == pqChannel.QuantityInfo.QuantityType &&
																															x.QuantityInfo.PhaseType == pqChannel.QuantityInfo.PhaseType &&
																															x.QuantityInfo.PhaseNumber == pqChannel.QuantityInfo.PhaseNumber &&
																															x.Window == i);

				//this adjustment is due to big difference of first rms in long record, after 20 seconds becomes correct rms
				if (scalarForRecordWindow == null)
				{
					// Without a stored scalar the window's samples are copied out and the RMS is
					// computed by the instrument-specific processing, applying the measurement's
					// noise correction.
					Array.Copy(sourceData, tempsourceinx, tempsource, 0, tempsourcelength);
					result[i] = (float)ldp.GetRms(tempsource, sourceMeasurment.ConversionConstants.NoiseCorrection);
				}
				else
				{
					result[i] = (float)scalarForRecordWindow.Value;
				}
			}

			// The extra slot repeats the last window's value so the series has one point more than
			// there are windows; with 3 windows the array has 4 entries and result[3] equals
			// result[2], matching the extra time stamp added in GenerateLongWaveformTime.
			result[result.Length - 1] = result[result.Length - 2];
			PQMeasurement pqrecordwindowsignal = new PQMeasurement(IntervalType.RmsAvg, sourceMeasurment.UnitInfo, result);

			// The flags come from the record's flags provider for the source channel's quantity,
			// and the timestamps come from the long waveform time axis, which must hold one entry
			// per value in result.
			ValueMeasurement.ValueMeasurement pqmeas = new ValueMeasurement.ValueMeasurement(pqrecordwindowsignal,
														   sourceMeasurment,
														   pqChannel.ParentRecord.ParentPQDataSingleRecord.FlagsProvider.GetFlags(sourceMeasurment.ParentChannel.QuantityInfo),
														   this.LongWaveformRmsTimeMeasurement.ActualDateTime,
														   new ValueMeasurement.ValueMeasurement.PQMeasurementInfo(sourceMeasurment));

			this._longWaveformSignals = new MultipleIntervals(pqChannel, new List<ValueMeasurement.ValueMeasurement>(EnumerableHelper.FromSingleItem(pqmeas)), IntervalType.All);
		}

		public TimeMeasurement LongWaveformRmsTimeMeasurement
		{
			get
			{
				if (this._longWfTimeMeasurement == null)
				{
					this.GenerateLongWaveformTime();
				}

				return this._longWfTimeMeasurement;
			}
		}

		/// <summary>
		/// Builds one timestamp per waveform record at the start index of that record in the full
		/// time axis; non-record nodes share the parent record's axis.
		/// </summary>
		private void GenerateLongWaveformTime()
		{
			if (NodeTypeExtensions.IsNodeTypeRecord(this._dataNode.DataNodeType))
			{
				PQDataSingleRecord pqRecord = this._dataNode.ActualData as PQDataSingleRecord;

				// For an untriggered record the field stays null, and the property returns null on
				// each read.
				if (!pqRecord.IsRecordTriggered)
				{
					return;
				}

				DateTime[] sourceDateTime = this.TimeData.ActualDateTime;

				// Intervals per waveform record is an integer division; for example, 10000
				// intervals over 10 consecutive waveforms gives 1000.
				int numberOfIntervalsPerWfRecord = pqRecord.PQRecordProperties.NumberOfIntervals / pqRecord.PQRecordProperties.NumberOfConsecutiveWf;
				int noOfIterations;

				if (pqRecord.PQRecordProperties.IsRecordTransient)
				{
					// Transient records take as many start points as fit whole in the time axis; a
					// 4500-point axis with 1000 per record gives 4, and the leftover 500 points
					// get no start stamp.
					noOfIterations = sourceDateTime.Length / numberOfIntervalsPerWfRecord;
				}
				else
				{
					noOfIterations = pqRecord.PQRecordProperties.NumberOfConsecutiveWf;
				}

				DateTime[] result = new DateTime[noOfIterations + 1]; //artificial last position

				for (int i = 0; i < noOfIterations; i++)
				{
					int startIndex;

					if (pqRecord.PQRecordProperties.IsRecordTransient)
					{
						startIndex = i * numberOfIntervalsPerWfRecord;
					}
					else
					{
						if (pqRecord.PQRecordProperties.ActualSamplesPerWfRecord != null)
						{
							// The start of waveform record i is the sum of the sample counts of
							// the records before it; with counts 1000, 1200 and 900, record 2
							// starts at index 2200.
							startIndex = pqRecord.PQRecordProperties.ActualSamplesPerWfRecord.Take(i).Sum();
						}
						else
						{
							startIndex = i * 1024;
						}
					}

					result[i] = sourceDateTime[startIndex];
				}

				// The extra last entry is the final timestamp of the whole axis, so the time
				// series closes at the end of the record.
				result[result.Length - 1] = sourceDateTime.Last();
				this._longWfTimeMeasurement = new TimeMeasurement(result, true);
			}
			else
			{
				this._longWfTimeMeasurement = this._dataNode.GetParentRecordNode().DataNodeView.LongWaveformRmsTimeMeasurement;
			}
		}

		/// <summary>
		/// Chooses the property sheet type from the PQType of the node's data and returns it only
		/// when it reports valid data; otherwise null.
		/// </summary>
		public GlobalizedProperties GlobalizedProperties
		{
			get
			{
				if (this._dataNode == null)
				{
					return null;
				}

				ITypeInfo typeInfo = this._dataNode.ActualData as ITypeInfo;

				if (typeInfo == null)
				{
					// Nodes whose data carries no type info show the property sheet of their
					// parent record instead.
					return this._dataNode.GetParentRecordNode()?.DataNodeView.GlobalizedProperties;
				}

				GlobalizedProperties rval = null;

				switch (typeInfo.PQType)
				{
					case PQType.Site:
						rval = new SiteProperties(typeInfo);
						break;

					case PQType.SubSite:
						rval = new SubSiteProperties(typeInfo);
						break;

					case PQType.Record:
						rval = new RecordProperties(typeInfo);
						break;

					case PQType.Channel:
						PQChannel channel = typeInfo as PQChannel;
						if (channel != null)
						{
							// Current channels get a property sheet of their own; all other
							// channel quantities share ChannelProperties.
							if (channel.QuantityInfo.QuantityType == QuantityType.Current)
							{
								rval = new CurrentChannelProperties(typeInfo);
							}
							else
							{
								rval = new ChannelProperties(typeInfo);
							}
						}

						break;

					case PQType.EventGroup:
						rval = new EventGroupProperties(typeInfo);
						break;

					case PQType.Instrument:
						rval = new PQProperties.InstrumentProperties(typeInfo);
						break;

					case PQType.ViewSnapshot:
						rval = new ViewSnapshotProperties(typeInfo as ViewSnapshot);
						break;

					case PQType.SignallingEventGroup:
						rval = new SignallingEventGroupProperties(typeInfo);
						break;

					default: return null;
				}

				if (rval == null)
				{
					return null;
				}

				if (rval.IsValidData())
				{
					return rval;
				}

				return null;
			}
		}

		/// <summary>
		/// Sub-event nodes list their own sub-events, record nodes list the record's signalling
		/// event groups, and any other node asks its parent record view.
		/// </summary>
		public BindingList<LocalizedPQSignallingEvent> GetSignallingEventList()
		{
			// The cache check compares the same event filter fields that GetEventList updates;
			// this method itself neither filters by type nor records the filter.
			if (this._signallingEventList != null && this._lastEventFilter == this._eventTypesToFilter)
				return this._signallingEventList;

			if (this._dataNode.ActualData is PQSignallingEvent pqSignallEvent)
			{
				this._signallingEventList = new BindingList<LocalizedPQSignallingEvent>();
				foreach (PQSignallingEvent item in pqSignallEvent.SubEvents)
				{
					this._signallingEventList.Add(new LocalizedPQSignallingEvent(item));
				}

				return this._signallingEventList;
			}

			if (NodeTypeExtensions.IsNodeTypeRecord(this._dataNode.DataNodeType))
			{
				this._signallingEventList = new BindingList<LocalizedPQSignallingEvent>();

				PQDataSingleRecord pqRecord = this._dataNode.ActualData as PQDataSingleRecord;
				foreach (PQSignallingEvent item in pqRecord.PQRecord.PQSignallingEventGroups)
				{
					this._signallingEventList.Add(new LocalizedPQMultiphaseSignallingEvent(item));
				}

				return this._signallingEventList;
			}

			// go to the top, get the child
			return this._dataNode.GetParentRecordNode()?.DataNodeView.GetSignallingEventList();
		}

		/// <summary>
		/// Cached until InvalidateCache; the event filter plays no part here.
		/// </summary>
		public BindingList<LocalizedPQRvc> GetRvcEventList()
		{
			if (this._rvcEventList != null)
				return this._rvcEventList;

			if (this._dataNode.ActualData is PQRvc pqRvc)
			{
				// A node whose data is a single RVC event gets an empty list.
				this._rvcEventList = new BindingList<LocalizedPQRvc>();
				return this._rvcEventList;
			}

			if (NodeTypeExtensions.IsNodeTypeRecord(this._dataNode.DataNodeType))
			{
				this._rvcEventList = new BindingList<LocalizedPQRvc>();

				PQDataSingleRecord pqRecord = this._dataNode.ActualData as PQDataSingleRecord;
				PhaseType phaseType = pqRecord.PQRecordProperties.ActualSettingsUsed.PhaseType;

				// The decoder is chosen by the record's normalised file version, and every RVC row
				// of the record is decoded with it and with the record's phase type.
				ILocalizedPQRvcDecoder decoder = new LocalizedPQRvcDecoderFactory().GetDecoder(pqRecord.PQRecordProperties.FileVersionNormalized);

				foreach (PQRvc item in pqRecord.PQRecord.PQRvcGroups)
				{
					this._rvcEventList.Add(new LocalizedPQRvc(decoder, phaseType, item));
				}

				return this._rvcEventList;
			}

			// go to the top, get the child
			return this._dataNode.GetParentRecordNode()?.DataNodeView.GetRvcEventList();
		}

		/// <summary>
		/// Stores the filter on this view and, for a non-record node, on the parent record view
		/// too, since that is where GetEventList builds and caches the list.
		/// </summary>
		public void SetEventFilter(EventType eventTypesToFilter)
		{
			this._eventTypesToFilter = eventTypesToFilter;

			if (NodeTypeExtensions.IsNodeTypeRecord(this._dataNode.DataNodeType))
				return;

			// go to the top, set the child
			this._dataNode.GetParentRecordNode()?.DataNodeView.SetEventFilter(eventTypesToFilter);
		}

		/// <summary>
		/// A set bit in _eventTypesToFilter hides events of that type; an event is listed only when
		/// (filter &amp; type) is zero, so with the Dip flag set in the filter, dip events are
		/// dropped.
		/// </summary>
		public BindingList<LocalizedPQEvent> GetEventList()
		{
			if (this._eventList != null && this._lastEventFilter == this._eventTypesToFilter)
			{
				return this._eventList;
			}

			this._lastEventFilter = this._eventTypesToFilter;

			// ParentRecord is read here for every node type, so a node without a record above it
			// fails at this line.
			bool isScanner = this.ParentRecord.PQRecordProperties.ActualInstrumentUsed.Family == Family.VoltageScanner;
			ulong eventNumber = 0;
			if (this._dataNode.ActualData is PQEvent pqEvent)
			{
				// multiphase event subEvents,
				this._eventList = new BindingList<LocalizedPQEvent>();
				foreach (PQEvent item in pqEvent.SubEvents)
				{
					if ((this._eventTypesToFilter & item.Type) == 0)
					{
						// Voltage scanner events are listed without changing their Number; for
						// other instruments each listed sub-event is renumbered from 0 in the
						// order listed.
						if (isScanner)
						{
							this._eventList.Add(new LocalizedVoltScannerEvent(item));
						}
						else
						{
							item.Number = eventNumber++;
							this._eventList.Add(new LocalizedPQEvent(item));
						}
					}
				}

				// Generate N ms transient events (threshold level based)

				if (this.ParentRecord.PQRecordProperties.ActualSettingsUsed.PhaseWiring != PhaseWiring.ThreeWire)
				{
					var multiphaseEvents = pqEvent.GetMultiphaseEvents(this.ParentRecord.GetPhaseCount());
					if (multiphaseEvents != null)
					{
						foreach (PQEvent subEvent in multiphaseEvents)
						{
							// Events with this exact type code are changed in place to
							// TransientLow with phase number 4 before being listed; events with
							// other codes are not added.
							if ((long)subEvent.Type == 17179869200L)
							{
								subEvent.PhaseNo = 4;
								subEvent.Number = eventNumber++;
								subEvent.Type = EventType.TransientLow;
								this._eventList.Add(new LocalizedPQEvent(subEvent));
							}
						}
					}
				}

				return this._eventList;
			}
			if (NodeTypeExtensions.IsNodeTypeRecord(this._dataNode.DataNodeType))
			{
				if (this._dataNode != null)
				{
					PQDataSingleRecord record = (PQDataSingleRecord)this._dataNode.ActualData;
					// A record whose PQRecord is null yields null instead of an empty list.
					if (record.PQRecord == null)
					{
						return null;
					}

					this._eventList = new BindingList<LocalizedPQEvent>();
					foreach (PQEvent item in record.PQRecord.PQEventGroups)
					{
						if ((this._eventTypesToFilter & item.Type) == 0)
						{
							// Record-level rows are built from the record's event groups with the
							// record's nominal voltage, using the same filter rule as for
							// sub-events.
							this._eventList.Add(new LocalizedPQMultiphaseEvent(item, record.GetNominalVoltage()));
						}
					}

					return this._eventList;
				}
			}
			else
			{
				// go to the top, get the child
				DataNode parent = this._dataNode.GetParentRecordNode();
				if (parent != null)
				{
					return parent.DataNodeView.GetEventList();
				}
			}

			return null;
		}

		/// <summary>
		/// Same forwarding as SetEventFilter, so the record view holds the filter that GetAlarmList
		/// reads.
		/// </summary>
		public void SetAlarmFilter(AlarmType alarmTypesToFilter)
		{
			this._alarmTypesToFilter = alarmTypesToFilter;

			if (NodeTypeExtensions.IsNodeTypeRecord(this._dataNode.DataNodeType))
				return;

			// go to the top, set the child
			this._dataNode.GetParentRecordNode()?.DataNodeView.SetAlarmFilter(alarmTypesToFilter);
		}

		public BindingList<LocalizedPQAlarm> GetAlarmList()
		{
			if (this._alarmList != null && this._lastAlarmFilter == this._alarmTypesToFilter)
			{
				return this._alarmList;
			}

			this._lastAlarmFilter = this._alarmTypesToFilter;

			// The list is replaced before the node type is known, so a non-record node caches an
			// empty list here while returning the parent's list.
			this._alarmList = new BindingList<LocalizedPQAlarm>();

			if (NodeTypeExtensions.IsNodeTypeRecord(this._dataNode.DataNodeType))
			{
				PQDataSingleRecord record = (PQDataSingleRecord)this._dataNode.ActualData;
				if (record.PQRecord != null)
				{
					foreach (var item in record.PQRecord.PQAlarms)
					{
						// An alarm is kept only when none of its type bits are set in the filter.
						if ((this._alarmTypesToFilter & item.Type) == 0)
						{
							this._alarmList.Add(new LocalizedPQAlarm(item));
						}
					}

					return this._alarmList;
				}
			}
			else
			{
				// go to the top, get the child
				DataNode node = this._dataNode.GetParentRecordNode();
				if (node != null)
				{
					return node.DataNodeView.GetAlarmList();
				}
			}

			return null;
		}

		public BindingList<LocalizedRmsSingleRow> RmsList
		{
			get
			{
				if (this._rmsList != null)
				{
					return this._rmsList;
				}

				// Record nodes build the table rows from all scalars of the record through
				// ViewTransform and keep them until InvalidateCache.
				if (NodeTypeExtensions.IsNodeTypeRecord(this._dataNode.DataNodeType))
				{
					this._rmsList = new BindingList<LocalizedRmsSingleRow>();

					PQDataSingleRecord record = this._dataNode.ActualData as PQDataSingleRecord;
					if (record.PQRecord == null)
					{
						return null;
					}

					this._rmsList = new ViewTransform().GetTableRows(record.PQRecord.GetScalars());
					return this._rmsList;
				}
				DataNode dataNode = this._dataNode.GetParentRecordNode();
				// Non-record nodes get the parent's rows only when the parent is a waveform
				// record; otherwise null.
				if (dataNode != null && dataNode.DataNodeType.IsNodeTypeRecordWf())
				{
					return dataNode.DataNodeView.RmsList;
				}

				return null;
			}
		}

		public IPQCriteriaProvider PQCriteriaProvider
		{
			get
			{
				DataNode parentRecord = this._dataNode.GetParentRecordNode();
				// Only nodes under a record of the RecordIp kind get a criteria provider; the
				// factory is asked for it on each read.
				if (parentRecord == null || !parentRecord.DataNodeType.IsNodeTypeRecordIp())
				{
					return null;
				}

				return CriteriaProviderFactory.GetOrCreateCriteriaProvider(parentRecord.ActualData as PQDataSingleRecord);
			}
		}

		public IList<IEventThreshold> ValueThresholds
		{
			get
			{
				if (this._valueThresholds != null)
				{
					return this._valueThresholds;
				}

				this._valueThresholds = new List<IEventThreshold>();

				DataNode parentRecord = this._dataNode.GetParentRecordNode();
				// Thresholds apply only to voltage nodes under a parent record that is not a
				// waveform record, and the record must contain event groups.
				if (this._dataNode.QuantityType != QuantityType.Voltage || parentRecord == null || parentRecord.DataNodeType.IsNodeTypeRecordWf())
				{
					return this._valueThresholds;
				}

				PQDataSingleRecord record = parentRecord.ActualData as PQDataSingleRecord;
				if (record.PQRecord.PQEventGroups.Count == 0)
				{
					return this._valueThresholds;
				}

				double nominalVoltage = record.PQRecordProperties.ActualSettingsUsed.NominalVoltage;
				double dipPercentage = record.PQRecordProperties.ActualSettingsUsed.DipPercentage;
				double swellPercentage = record.PQRecordProperties.ActualSettingsUsed.SwellPercentage;
				double interruptVoltagePercentage = record.PQRecordProperties.ActualSettingsUsed.InterruptPercentage;

				// A zero nominal voltage or dip percentage leaves the list empty, since no
				// meaningful limits follow.
				if (record.PQRecordProperties.ActualSettingsUsed.NominalVoltage.Equals(0) || record.PQRecordProperties.ActualSettingsUsed.DipPercentage.Equals(0))
				{
					return this._valueThresholds;
				}

				// Percentages are turned into absolute levels; with 230 V nominal, 10 % dip and 10
				// % swell, the dip limit is 207 V and the swell limit 253 V, and a 5 % interrupt
				// setting gives 11.5 V.
				double dipThresh = (100 - dipPercentage) / 100 * nominalVoltage;
				double swellThresh = (100 + swellPercentage) / 100 * nominalVoltage;
				// Equal dip and swell levels, for example a dip of 10 with a swell of -10, produce
				// no thresholds.
				if (dipThresh.Equals(swellThresh))
				{
					return this._valueThresholds;
				}

				double interruptThresh = (interruptVoltagePercentage / 100) * nominalVoltage;

				this._valueThresholds.Add(new LocalizedEventThreshold(QuantityType.Voltage, EventType.Dip, dipThresh));
				this._valueThresholds.Add(new LocalizedEventThreshold(QuantityType.Voltage, EventType.Swell, swellThresh));
				this._valueThresholds.Add(new LocalizedEventThreshold(QuantityType.Voltage, EventType.Interruption, interruptThresh));

				return this._valueThresholds;
			}
		}


		/// <summary>
		/// Non-record nodes pass the call on to their parent record view; a record node itself
		/// returns without doing anything else here.
		/// </summary>
		public void ClearVoltageQualityResults()
		{
			if (!NodeTypeExtensions.IsNodeTypeRecord(this._dataNode.DataNodeType))
			{
				this._dataNode.GetParentRecordNode()?.DataNodeView.ClearVoltageQualityResults();
				return;
			}

		}

		/// <summary>
		/// Non-record nodes delegate to the parent record view, or return null without one; the
		/// record node asks the calculator for fresh results on each call, caching nothing.
		/// </summary>
		public IPQAnalysisResults GetVoltageQualityResults(IQualityCalculator calculator)
		{
			if (!NodeTypeExtensions.IsNodeTypeRecord(this._dataNode.DataNodeType))
			{
				return this._dataNode.GetParentRecordNode()?.DataNodeView.GetVoltageQualityResults(calculator);
			}

			return calculator.CalculateResults();
		}

		/// <summary>
		/// Works from any node in the tree by going up to the record node first.
		/// </summary>
		public RecordInfo.RecordInfo GetRecordInfoData()
		{
			// Ascend to root record
			DataNode parentRecord = this._dataNode.GetParentRecordNode();
			if (parentRecord == null)
			{
				return null;
			}

			// Get record info data
			return RecordInfo.RecordInfo.From(parentRecord.ActualData as PQDataSingleRecord);
		}

		/// <summary>
		/// The node the call starts on keeps its interval, time and long waveform objects (its
		/// intervals are only told to invalidate), while all of its descendants drop theirs; the
		/// list caches are cleared on every node.
		/// </summary>
		public void InvalidateCache()
		{
			this.InvalidateCache(false);
		}

		private void InvalidateCache(bool setToNull)
		{
			this._multipleIntervals?.InvalidateCache();
			// Each child view is cleared with setToNull true, so the recursion drops the cached
			// objects throughout the subtree below the starting node.
			foreach (DataNode item in this._dataNode.GetAllChildren())
			{
				item.DataNodeView.InvalidateCache(true);
			}
			if (setToNull)
			{
				this._multipleIntervals = null;
				this._timeData = null;
				this._longWfTimeMeasurement = null;
				this._longWaveformSignals = null;
			}
			this._eventList = null;
			this._signallingEventList = null;
			this._rvcEventList = null;
			this._alarmList = null;
			this._rmsList = null;
		}

		public void InvalidateCacheFull()
		{
			this.InvalidateCache(true);
		}

		/// <summary>
		/// Casts the parent record's data directly, so it throws when there is no parent record or
		/// its data has another type.
		/// </summary>
		public PQRecordProperties RecordProperties => ((PQDataSingleRecord)this._dataNode.GetParentRecordNode().ActualData).PQRecordProperties;

		public IEnumerable<VectorValue> GetVectors(bool hideNeutralChannels)
		{
			PQRecord recordData = ((PQDataSingleRecord)this._dataNode.GetParentRecordNode().ActualData).PQRecord;
			if (hideNeutralChannels)
			{
				// The predicate is true for neutral-phase quantities and for any quantity with a
				// non-zero phase number; GetVectorsByCriteria decides whether matching items are
				// kept or removed.
				return recordData.GetVectorsByCriteria(q => (q.PhaseType == PhaseType.Neutral) || q.PhaseNumber != 0);
			}
			return recordData.GetVectors();
		}

		public IEnumerable<ScalarValue> GetScalars(bool hideNeutralChannels)
		{
			PQRecord recordData = ((PQDataSingleRecord)this._dataNode.GetParentRecordNode().ActualData).PQRecord;
			if (hideNeutralChannels)
			{
				// Uses the same predicate as GetVectors, applied to the record's scalars.
				return recordData.GetScalarsByCriteria(q => (q.PhaseType == PhaseType.Neutral) || q.PhaseNumber != 0);
			}
			return recordData.GetScalars();
		}

		public IEnumerable<IDataNodeView> GetSelectedChildViews()
		{
			// Returns only the views of checked nodes, as DataNode.GetCheckedNodes reports them.
			return from node in this._dataNode.GetCheckedNodes() select node.DataNodeView;
		}

		public IDataNodeView GetParentRecordView()
		{
			DataNode parent = this._dataNode?.GetParentRecordNode();
			if (parent == null)
			{
				return null;
			}

			return parent.DataNodeView;
		}

		public bool IsRecordWaveformSnapshot
		{
			get
			{
				DataNode record = this._dataNode.GetParentRecordNode();
				if (record == null)
				{
					return false;
				}
				return record.DataNodeType.IsNodeTypeRecordWf();
			}
		}

		public string Text => this._dataNode.Text;

		internal object ActualData => this._dataNode.ActualData;

		public IEnumerable<IDataNodeView> GetAllChildViews()
		{
			return from node in this._dataNode.GetAllChildren() select node.DataNodeView;
		}

		/// <summary>
		/// Waveform and transient node types get seven fractional second digits in place of three
		/// by widening each "fff" in the localized template; all other types use the template
		/// unchanged.
		/// </summary>
		public string GetTimeFormat()
		{
			if((this.DataNodeType & DataNodeType.WaveformData) > 0 || this.DataNodeType == DataNodeType.RecordWaveform || this.DataNodeType == DataNodeType.LongWaveformData || this.DataNodeType == DataNodeType.RecordTransient || this.DataNodeType == DataNodeType.TransientData)
			{
				return Localization.GetIpTimeDataTemplate().Replace("fff", "fffffff");
			}
			return Localization.GetIpTimeDataTemplate();
		}

		/// <summary>
		/// Returns the sign for one sample from the inductive (positive) and capacitive (negative)
		/// reactive power values: 5 against 3 gives a positive sign and 2 against 4 a negative one.
		/// </summary>
		internal static float GetDirectionSign(float positive, float negative)
		{
			// When both values are missing the sample keeps a factor of 1, and when only the
			// inductive value is missing the capacitive side wins with -1.
			if (float.IsNaN(positive) && float.IsNaN(negative))
			{
				return 1;
			}
			if (float.IsNaN(positive))
			{
				return -1;
			}
			if (float.IsNaN(negative))
			{
				return 1;
			}

			// float.CompareTo returns a negative, zero or positive value; equal values give 0,
			// which the sign table then stores for that sample.
			return positive.CompareTo(negative);
		}
	}
}
