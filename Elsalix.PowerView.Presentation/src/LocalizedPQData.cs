/*
 * Wraps power-quality records in objects whose properties give localized, display-ready values for
 * data grids. Most wrappers copy values from their source record in the constructor and turn
 * phases, event types, units and durations into text through Localization. Each type exposes a
 * DataGridInfo describing its columns, built on first access. Except in LocalizedVoltScannerEvent,
 * that DataGridInfo is cached in a static field shared by all instances of the type. Two derived
 * wrappers start from base.DataGridInfo and replace one column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Data;
using System.Text;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{	
	/// <summary>
	/// Display wrapper for a PQRvc: the constructor copies DuMax, DuSs, start time and duration and
	/// localizes the phase, while Ss1 and Ss2 are plain settable values.
	/// </summary>
	public class LocalizedPQRvc : ISupportDataGridInfo
	{
        /// <summary>
        /// Shared by every instance and filled on the first DataGridInfo access.
        /// </summary>
        private static DataGridInfo _columnInfoList;
		
		private double _ss1Field;
		/// <summary>
		/// Backed by _duSsField, declared further down; in this class, fields sit beside properties
		/// other than their own.
		/// </summary>
		public double DuSs
		{
			get
			{
				return _duSsField;
			}
			set
			{
				_duSsField	= value;
			}
		}

		private double _ss2Field;

        private double _duMaxField;
		public double DuMax
		{
			get
			{
				return _duMaxField;
			}
			set
			{
				_duMaxField	= value;
			}
		}

        private double _duSsField;
		public double Ss2
		{
			get
			{
				return _ss2Field;
			}
			set
			{
				_ss2Field	= value;
			}
		}

        private readonly DateTime _startTimeField;
		public double Ss1
		{
			get
			{
				return _ss1Field;
			}
			set
			{
				_ss1Field	= value;
			}
		}

        private DateTime _endTimeField;
        public virtual DataGridInfo DataGridInfo
        {
            get
            {
                if (_columnInfoList == null)
                {
                    _columnInfoList = GetColumnInfoList();
                }
                return _columnInfoList;
            }
        }

        /// <summary>
        /// StartTime carries DefaultForSorting, so DataGridInfo's constructor picks it and stops
        /// scanning. All five columns are sortable, and only Phase is also filterable.
        /// </summary>
        private static DataGridInfo GetColumnInfoList()
        {
            DataGridInfo columnInfoList;
                columnInfoList = new DataGridInfo(
                    new DataColumnInfo(nameof(StartTime), FieldAlignment.Center, TypeCode.String, new DateConverter(),
                                       ColumnInfoOptions.Sort | ColumnInfoOptions.DefaultForSorting),
                    new DataColumnInfo(nameof(Duration), FieldAlignment.Center, TypeCode.String, new EventDurationConverter(),
                                       ColumnInfoOptions.Sort),
                    new DataColumnInfo(nameof(DuMax), FieldAlignment.Center, "#,##0.000", TypeCode.Double,
                                       ColumnInfoOptions.Sort),
                        new DataColumnInfo(nameof(DuSs), FieldAlignment.Center, "#,##0.000", TypeCode.Double,
                                           ColumnInfoOptions.Sort),
                    new DataColumnInfo(nameof(Phase), FieldAlignment.Center, TypeCode.String,
                                       ColumnInfoOptions.Sort | ColumnInfoOptions.Filter));

            return columnInfoList;
        }

        // Events
        [TypeConverter(typeof(DateConverter))]
        public DateTime StartTime { get { return _startTimeField; } }

        [TypeConverter(typeof(DateConverter))]
        public DateTime EndTime { get { return _endTimeField; } }
		
        
        [TypeConverter(typeof(EventDurationConverter))]
		public TimeSpan Duration
		{
			get
			{
				return _durationField;
			}
		}

		private readonly TimeSpan _durationField;
		public string Phase
		{
			get
			{
				return _phaseField;
			}

		}

		private readonly string _phaseField;
		public string Unit
		{
			get
			{
				return UnitField;
			}

		}

        private string UnitField;
        private readonly PQRvc _pqRvc;

        /// <summary>
        /// Phase is localized as an RMS-log phase. DuMax and DuSs go through their setters, while
        /// start time and duration are readonly and are written to their fields directly.
        /// </summary>
        public LocalizedPQRvc(PQRvc ipRvc)
        {
            _pqRvc = ipRvc;
            _phaseField = Localization.GetPhase(PhaseType.RmsLog, ipRvc.Phase);

            this.DuMax = ipRvc.DuMax;
            this.DuSs = ipRvc.DuSs;
            this._startTimeField = ipRvc.StartTime;
            this._durationField = ipRvc.Duration;
        }
		public override string ToString()
		{
			return Localization.GetRvcEventDescription(_pqRvc);
		}
		public LocalizedPQRvc()
		{
		}
	}

	/// <summary>
	/// Grid row for an event made of sub-events. The phase text lists the sub-event phases, system
	/// events share one event-type string, and the residual voltage is the sub-event value farthest
	/// from nominal.
	/// </summary>
	public class LocalizedPQMultiphaseEvent : LocalizedPQEvent
	{
		private static DataGridInfo _columnInfoList;
		public override DataGridInfo DataGridInfo
		{
			get
			{
				if( _columnInfoList == null )
				{
					_columnInfoList = GetColumnInfoList();
				}
				return _columnInfoList;
			}
		}

		/// <summary>
		/// EventType is first and sortable, so DataGridInfo's constructor first makes it the
		/// default sort column and then replaces it with StartTime, which carries
		/// DefaultForSorting. ResidualVoltage is named by a string literal rather than nameof.
		/// </summary>
		private static DataGridInfo GetColumnInfoList()
		{
			DataGridInfo columnInfoList;
			columnInfoList = new DataGridInfo(
				new DataColumnInfo(nameof(EventType),	FieldAlignment.Left,   TypeCode.String, ColumnInfoOptions.Sort | ColumnInfoOptions.Filter),
				new DataColumnInfo(nameof(StartTime),	FieldAlignment.Center, TypeCode.DateTime, ColumnInfoOptions.Sort|ColumnInfoOptions.DefaultForSorting),
				new DataColumnInfo(nameof(EndTime),	    FieldAlignment.Center, TypeCode.DateTime, ColumnInfoOptions.Sort),
				new DataColumnInfo(nameof(Duration),	FieldAlignment.Center, TypeCode.String, new EventDurationConverter(), ColumnInfoOptions.Sort),

				new DataColumnInfo(nameof(Phase),		            FieldAlignment.Center, TypeCode.String, ColumnInfoOptions.Sort | ColumnInfoOptions.Filter),
				new DataColumnInfo("ResidualVoltage",	        FieldAlignment.Center, TypeCode.Double, ColumnInfoOptions.Sort)
				
                );
			return columnInfoList;

		}
		public LocalizedPQMultiphaseEvent(PQEvent ipEvent)
			: base( ipEvent )
		{
            List<Tuple<PhaseType, int>> phaseInfo = 
                ipEvent.GetSubEventPhases().ToList();

            // With no sub-event phases, the column shows the localized not-applicable text instead
            // of an empty string.
            if (phaseInfo.Count > 0)
            {
                phaseField = GetPhaseText(phaseInfo);
            }
            else
            {
                phaseField = Localization.NotApplicable;
            }

            // For example, a type of 0x1004 masks to 0x1000 and takes the system-events text,
            // while 0x0004 masks to 0 and is localized through GetEventTypeList.
            if (((long)ipEvent.Type & 0xFFFFF000) > 0) // system event is at least 0x00001000
            {
                eventTypeField = Elsalix.PowerView.Presentation.Properties.Resources.EventTypeSystemEvents;
            }
            else
            {
                eventTypeField = Localization.GetEventTypeList(ipEvent.Type);
            }

            
            residualVoltage = getResidualVoltage(ipEvent);	
		}

        /// <summary>
        /// Returns the RecordedValue of the sub-event with the largest relative deviation from
        /// NominalVoltage: below nominal for dips, transients, harmonics and interharmonics, and
        /// above nominal for swells. One running maximum covers all kinds and starts at 0, so only
        /// strictly positive deviations count; with none, including no sub-events, 0 is returned.
        /// Ties keep the first. Example: nominal 230 with a dip at 184 (0.2) and a swell at 253
        /// (0.1) returns 184.
        /// </summary>
        public double getResidualVoltage(PQEvent pqEvt)
        {
            double residual = 0;
            double currResidual = 0; // temp variable for resudual voltage
            double evtComp = pqEvt.NominalVoltage;
            foreach (PQEvent t in pqEvt.SubEvents)
            {
                if (t.Type == EventType.Dip)
                {
                    // 1st pass current = reference
                    // Pass next, compare with current -> replace if higher
                    if ((((evtComp - t.RecordedValue) / evtComp) > currResidual))
                    {
                        currResidual = (evtComp - t.RecordedValue) / evtComp;
                        residual = t.RecordedValue;
                    }
                }
                else if (t.Type == EventType.Swell)
                {
                    // 1st pass current = reference
                    // Pass next, compare with current -> replace if higher
                    if (((t.RecordedValue - evtComp) / evtComp) > currResidual)
                    {
                        currResidual = (t.RecordedValue - evtComp) / evtComp;
                        residual = t.RecordedValue;
                    }
                }
                else if ((t.Type == EventType.Transient) || (t.Type == EventType.Harmonic) ||
                         (t.Type == EventType.Interharmonic))
                {
                    // 1st pass current = reference
                    // Pass next, compare with current -> replace if higher
                    if (((evtComp - t.RecordedValue) / evtComp) > currResidual)
                    {
                        // The test and the stored deviation both use nominal minus value.
                        currResidual = (evtComp - t.RecordedValue) / evtComp;
                        residual = t.RecordedValue;
                    }
                }
            }

            return residual;
        }

        /// <summary>
        /// Joins one localized label per entry with ", " and then trims the trailing separator, so
        /// two entries give "a, b". A Total entry ignores its number.
        /// </summary>
        private string GetPhaseText(IEnumerable<Tuple<PhaseType, int>> phaseInfo)
        {
            StringBuilder builder = new StringBuilder();

            foreach (Tuple<PhaseType, int> t in phaseInfo)
            {
                if (t.Item1 == PhaseType.Total)
                {
                    builder.Append(Localization.GetPhaseDescription(PhaseType.Total, 0));
                }
                else
                {
                    builder.Append(Localization.GetPhase(t.Item1, t.Item2));
                }

                builder.Append(", ");
            }

            // For an empty input, the builder stays empty and an empty string is returned.
            if (builder.Length > 2)
            {
                builder.Length -= 2;
            }

            return builder.ToString();
        }
	}

	/// <summary>
	/// Display wrapper for a PQSignallingEvent. Most values are copied in the constructor, but
	/// MaxVoltage reads the wrapped event's Values on every access.
	/// </summary>
	public class LocalizedPQSignallingEvent: ISupportDataGridInfo
	{
		private static DataGridInfo _columnInfoList;
        public virtual DataGridInfo DataGridInfo
        {
            get
            {
                if (_columnInfoList == null)
                {
                    _columnInfoList = GetColumnInfoList();
                }
                return _columnInfoList;
            }
        }

        /// <summary>
        /// Phase is both the first column and the DefaultForSorting column, so the grid sorts by
        /// phase at first.
        /// </summary>
        private static DataGridInfo GetColumnInfoList()
        {
            DataGridInfo columnInfoList;
            columnInfoList = new DataGridInfo
                (
                    new DataColumnInfo(nameof(Phase),                FieldAlignment.Center,TypeCode.String, ColumnInfoOptions.Sort | ColumnInfoOptions.Filter | ColumnInfoOptions.DefaultForSorting),
                    new DataColumnInfo(nameof(StartTime),             FieldAlignment.Center,TypeCode.String,new DateConverter(), ColumnInfoOptions.Sort),
                    new DataColumnInfo(nameof(EndTime),               FieldAlignment.Center,TypeCode.String,new DateConverter(), ColumnInfoOptions.Sort),
                    new DataColumnInfo(nameof(SigFreq),         FieldAlignment.Center,"0.00", TypeCode.Double,ColumnInfoOptions.Sort),
                    new DataColumnInfo(nameof(Duration),              FieldAlignment.Center,TypeCode.String, new EventDurationConverter(), ColumnInfoOptions.Sort),
					new DataColumnInfo(nameof(MaxVoltage),    FieldAlignment.Center,TypeCode.Double ,ColumnInfoOptions.Sort)
                );

            return columnInfoList;
        }

		private PQTimeAxis _timeAxisField;
        public PQTimeAxis TimeAxis
		{
			get
			{
				return _timeAxisField;
			}
			set
			{
				_timeAxisField	= value;
			}
		}

		protected float FrequencyField;
		public float SigFreq
		{
			get
			{
				return FrequencyField;
			}
		}

		public float MaxVoltage
		{
			get
			{
                // A null array also yields NaN.
                float[] values = ActualEvent.Values;

                if (values == null)
                {
                    return float.NaN;
                }

                // An array that is empty or holds only NaN gives NaN.
                return values.Where(x => !float.IsNaN(x)).DefaultIfEmpty(float.NaN).Max();
			}
		}

		private String _eventTypeCodeField;

		public String EventActualCode
		{
			get
			{
				return _eventTypeCodeField;
			}
		}
		private int _eventNumberField;
        public int Number 
		{
			get
			{
				return _eventNumberField;
			}
		}

        private DateTime _startTimeField;
        [TypeConverter(typeof(DateConverter))]
        public DateTime StartTime { get { return _startTimeField; } }

		private DateTime _endTimeField;

        [TypeConverter(typeof(DateConverter))]
        public DateTime EndTime { get { return _endTimeField; } }

        private TimeSpan _durationField;
        
		[TypeConverter(typeof(EventDurationConverter))]
		public TimeSpan Duration
		{
			get
			{
				return _durationField;
			}
		}

		protected string PhaseField;
		public string Phase
		{
			get
			{
				return PhaseField;
			}
		}
        protected string UnitField;

		private double _recordedValueField;
		public double EventRecordedValue
		{
			get
			{
				return _recordedValueField;
			}
		}
		public string Unit
		{
			get
			{
				return UnitField;
			}
		}


		private readonly PQSignallingEvent _pqEvent;

        public PQSignallingEvent ActualEvent => _pqEvent;

        public LocalizedPQSignallingEvent(PQSignallingEvent ipEvent)
        {
            _pqEvent = ipEvent;
            PhaseField = Localization.GetPhase(ipEvent.PhaseType, (int)ipEvent.PhaseNo);

            
            // A null phase text falls back to the localized not-applicable text.
            if (PhaseField == null)
            {
                PhaseField = Localization.NotApplicable;
            }
            _eventNumberField = (int)ipEvent.Number;
            FrequencyField = ipEvent.SigFreq;
            _endTimeField = ipEvent.EndTime;
            _startTimeField = ipEvent.StartTime;
            _timeAxisField = ipEvent.TimeAxis;
            // Duration is measured only when the end time is neither DateTime.MaxValue nor the
            // Unix minimum and is later than the start; otherwise TimeSpan.MaxValue marks it. A
            // start of 10:00:00 and an end of 10:00:05 give 5 s, while equal times give
            // TimeSpan.MaxValue.
            if (ipEvent.EndTime < DateTime.MaxValue &&
                ipEvent.EndTime > ipEvent.StartTime &&
                ipEvent.EndTime != Common.UnixTime.MinUnixDateTime)
            {
                _durationField = ipEvent.EndTime.Subtract(ipEvent.StartTime);
            }
            else
            {
                _durationField = TimeSpan.MaxValue;
            }
            // Lower-case hex padded to at least four digits: a TypeCode of 26 gives "0x001a".
            _eventTypeCodeField = $"0x{ipEvent.TypeCode:x4}";
            _recordedValueField = ipEvent.RecordedValue;
            UnitField = Localization.GetUnit(ipEvent.Unit, ipEvent.UnitPrefix);

        }
		public LocalizedPQSignallingEvent()
		{
		}
		public override string ToString()
		{
			return Localization.GetSignallingEventDescription(_pqEvent);
		}
        
	}

	/// <summary>
	/// VoltScanner event row whose Duration column shows the VSDuration text, which can describe
	/// transients instead of a time span.
	/// </summary>
	public class LocalizedVoltScannerEvent : LocalizedPQEvent
	{
		/// <summary>
		/// This is an instance field, unlike the static caches elsewhere in the file, so each event
		/// builds its own column list.
		/// </summary>
		private DataGridInfo _columnInfoList;
 
		public override DataGridInfo DataGridInfo
		{
			get
			{
				if (_columnInfoList == null)
				{
					// Copies the base columns in order and swaps only the Duration column for one
					// that also names VSDuration and has ColumnInfoOptions.None. The new
					// DataGridInfo then works out sorting and the default column again from the
					// remaining flags.
					DataGridInfo gridInfo = base.DataGridInfo;
					List<IDataColumnInfo> list = new List<IDataColumnInfo>();
					for (int i = 0; i < gridInfo.Count; ++i)
					{
						IDataColumnInfo item = gridInfo[i];
						if (item.ColumnName == nameof(Duration))
						{
							item = new DataColumnInfo(nameof(Duration), nameof(VSDuration), FieldAlignment.Center,
                                                                 TypeCode.String, ColumnInfoOptions.None);
						}
						list.Add(item);
					}
					_columnInfoList = new DataGridInfo(list);
				}
				return _columnInfoList;
			}
		}

		private readonly string _vsDuration;
		public override string VSDuration
		{
			get
			{
				return _vsDuration;
			}
		}

		public LocalizedVoltScannerEvent(PQEvent ipEvent)
			: base(ipEvent)
		{
            // The transient description needs both the angle and the count to be specified;
            // otherwise the inherited Duration is formatted as an ordinary event duration.
            if (ipEvent.TransientAngleSpecified && ipEvent.NumberOfTransientsSpecified)
            {
                _vsDuration = Localization.GetVsTransientDuration(ipEvent.TransientAngle, ipEvent.NumberOfTransients);
            }
            else
            {
                _vsDuration = new EventDurationConverter().ConvertToEventDurationString(Duration);
            }
        }

		public LocalizedVoltScannerEvent()
		{
		}
	}

    /// <summary>
    /// Inter-harmonic voltage quality criteria whose first grid column is replaced by an editable
    /// harmonic number.
    /// </summary>
    public class LocalizedVoltageQualityInterHarmonicCriteria : LocalizedVoltageQualityCriteria
    {
        private static DataGridInfo _columnInfoList;
        public override DataGridInfo DataGridInfo
        {
            get
            {
                if (_columnInfoList == null)
                {
                    // The indexer initializer runs after the copy and overwrites column 0 with an
                    // editable Int32 column for HarmonicNumber. The base grid must have at least
                    // one column, or the assignment throws ArgumentOutOfRangeException.
                    _columnInfoList = new DataGridInfo(new List<IDataColumnInfo>(base.DataGridInfo) { [0] =  new DataColumnInfo("EN50160InterHarmonicNumber", nameof(HarmonicNumber), FieldAlignment.Right, TypeCode.Int32, ColumnInfoOptions.Editable)});
                }
                return _columnInfoList;
            }
        }

        public int HarmonicNumber
        {
            get{ return _criteria.QuantityInfo.HarmonicNumber; }
            // Zero and negative values are ignored; otherwise the result of SetHarmonicNumber is
            // assigned back to QuantityInfo.
            set{ if (value > 0) _criteria.QuantityInfo = _criteria.QuantityInfo.SetHarmonicNumber(value); }
        }

        public LocalizedVoltageQualityInterHarmonicCriteria(IPQCriteriaProvider provider, PQCriteria criteria)
            : base(provider, criteria)
        {
        }

        public LocalizedVoltageQualityInterHarmonicCriteria()
        {
        }
    }


}
