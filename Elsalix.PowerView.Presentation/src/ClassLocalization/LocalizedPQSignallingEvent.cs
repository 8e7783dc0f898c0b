/*
 * Wraps a PQSignallingEvent for grids and export. The constructor copies and localizes the event's
 * phase, times, frequency, recorded value and unit into fields, and derives the duration and a hex
 * type code. It keeps the source event for MaxVoltage and ToString. A static DataGridInfo, shared
 * by every instance, lists the six exported columns, and the property is virtual so derived
 * classes can replace it.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Elsalix.PowerView.Presentation.PQProperties;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.ClassLocalization
{
    /// <summary>
    /// Class for presentation of signaling event with localized names
    /// </summary>
    public class LocalizedPQSignallingEvent : ISupportDataGridInfo
    {
        /// <summary>
        /// Filled on the first DataGridInfo read and then shared by all instances of this class.
        /// </summary>
        private static DataGridInfo _columnInfoList = null;
        private string _eventTypeCodeField;
        private int _eventNumberField;
        private DateTime _startTimeField;
        private DateTime _endTimeField;
        private TimeSpan _durationField;
        protected string PhaseField;
        private double _recordedValueField;
        protected string UnitField;
        protected float FrequencyField;
        private PQTimeAxis _timeAxisField;

        /// <summary>
        /// PQ signalling event for presentation (with localized names)
        /// </summary>
        private readonly PQSignallingEvent _pqEvent;

        public virtual DataGridInfo DataGridInfo
        {
            get
            {
                if (_columnInfoList == null)
                {
                    //It is used in GriDataExport and DataGridExport
                    _columnInfoList = GetColumnInfoList();

                }

                return _columnInfoList;
            }
        }

        /// <summary>
        /// Gets the list of columns (pair, excel column name, property name, converter (type, text format)).
        /// </summary>
        /// <returns>List of columns.</returns>
        private static DataGridInfo GetColumnInfoList()
        {
            // Phase is first and carries DefaultForSorting, so the DataGridInfo constructor picks
            // it as the default sort column and stops scanning at once. The time columns are typed
            // String and render through DateConverter. SigFreq has the "0.00" text format, which
            // takes precedence during export, so 50 is written as 50.00 in the current culture.
            return new DataGridInfo
            (
                new DataColumnInfo(nameof(Phase), FieldAlignment.Center, System.TypeCode.String,
                    ColumnInfoOptions.Sort | ColumnInfoOptions.Filter | ColumnInfoOptions.DefaultForSorting),

                new DataColumnInfo(nameof(StartTime), FieldAlignment.Center, System.TypeCode.String,
                    new DateConverter(),
                    ColumnInfoOptions.Sort),

                new DataColumnInfo(nameof(EndTime), FieldAlignment.Center, System.TypeCode.String,
                    new DateConverter(),
                    ColumnInfoOptions.Sort),

                new DataColumnInfo(nameof(SigFreq), FieldAlignment.Center, "0.00", System.TypeCode.Double,
                    ColumnInfoOptions.Sort),

                new DataColumnInfo(nameof(Duration), FieldAlignment.Center, System.TypeCode.String,
                    new EventDurationConverter(), ColumnInfoOptions.Sort),

                new DataColumnInfo(nameof(MaxVoltage), FieldAlignment.Center, System.TypeCode.Double,
                    ColumnInfoOptions.Sort)
            );
        }



        /// <summary>
        /// Time base used for interpretation of values from Values array.
        /// </summary>
        public PQTimeAxis TimeAxis
        {
            get { return _timeAxisField; }
            set { _timeAxisField = value; }
        }

        public float SigFreq => FrequencyField;

        /// <summary>
        /// Largest sample in ActualEvent.Values, ignoring NaN: {1.5, NaN, 2.0} gives 2.0. A null
        /// array, an empty array or all-NaN samples give NaN through DefaultIfEmpty. It reads
        /// ActualEvent, so it needs an instance built from an event.
        /// </summary>
        public float MaxVoltage
        {
            get
            {
                float[] list = ActualEvent.Values;

                if (list == null)
                {
                    return Single.NaN;
                }
                return list
                    .Where(x => !float.IsNaN(x))
                    .DefaultIfEmpty(Single.NaN)
                    .Max();
            }
        }

        /// <summary>
        /// PQ event type code.
        /// </summary>
        public string EventActualCode => _eventTypeCodeField;

        public int Number => _eventNumberField;

        [TypeConverter(typeof(DateConverter))]
        public DateTime StartTime => _startTimeField;

        [TypeConverter(typeof(DateConverter))]
        public DateTime EndTime => _endTimeField;

        [TypeConverter(typeof(EventDurationConverter))]
        public TimeSpan Duration => _durationField;
	    
        public string Phase => PhaseField;
	    public double EventRecordedValue => _recordedValueField;
	    public string Unit => UnitField;

	    public PQSignallingEvent ActualEvent => _pqEvent;

	    /// <summary>
		/// Constructor for creating instances from "Elsalix.PowerView.PQ.PQSignallingEvent"
		/// </summary>
		/// <param name="ipEvent">PQ event.</param>
		public LocalizedPQSignallingEvent(PQSignallingEvent ipEvent)
        {
            _pqEvent = ipEvent;

            // GetPhase may return null, which is replaced by the not-applicable label so Phase
            // always has text.
            PhaseField = Localization.GetPhase(ipEvent.PhaseType, ipEvent.PhaseNo);
			if (PhaseField == null) PhaseField = Localization.NotApplicable;

            _eventNumberField = (int)ipEvent.Number;

            // SigFreq is narrowed to float here, so the exposed and exported value has single
            // precision.
            FrequencyField = (float)ipEvent.SigFreq;

            _endTimeField = ipEvent.EndTime;
            _startTimeField = ipEvent.StartTime;

            _timeAxisField = ipEvent.TimeAxis;

            // A real duration is computed only when the end time is set and lies after the start.
            // An end at DateTime.MaxValue, an end at the Unix minimum, or an end not after the
            // start stores TimeSpan.MaxValue instead. Start 10:00:00 and end 10:00:02.5 give 2.5
            // s, while equal times give TimeSpan.MaxValue.
            if (ipEvent.EndTime < DateTime.MaxValue && ipEvent.EndTime > ipEvent.StartTime && ipEvent.EndTime != Common.UnixTime.MinUnixDateTime)
            {
                _durationField = ipEvent.EndTime.Subtract(ipEvent.StartTime);
            }
            else
            {
                _durationField = TimeSpan.MaxValue;
            }

            // Lowercase hex padded to at least four digits, so a type code of 26 becomes "0x001a".
            _eventTypeCodeField = $"0x{ipEvent.TypeCode:x4}";

            _recordedValueField = ipEvent.RecordedValue;
            UnitField = Localization.GetUnit(ipEvent.Unit, ipEvent.UnitPrefix);
		}

		/// <summary>
		/// Default constructor
		/// </summary>
		public LocalizedPQSignallingEvent() { }


        /// <summary>
        /// Text comes from the localization helper for the stored event, which is null after the
        /// parameterless constructor.
        /// </summary>
        public override string ToString()
        {
            return Localization.GetSignallingEventDescription(_pqEvent);
        }
    }
}
