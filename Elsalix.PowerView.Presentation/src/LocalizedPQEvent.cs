/*
 * Wraps a PQEvent as a read-only row for an event data grid. The constructor converts the event's
 * type, phase, times and unit into display strings and keeps the source event for ActualEvent and
 * ToString. The column layout is created lazily into a static DataGridInfo. The property is
 * virtual and some fields are protected, so subclasses can supply their own layout and overwrite
 * the type, phase, unit or residual voltage values. Number is the only value with a public setter.
 */
using System;
using System.ComponentModel;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public class LocalizedPQEvent : ISupportDataGridInfo
    {
        #region Fields
        private int eventIndex;

        /// <summary>
        /// Layout for this class only; a subclass that overrides DataGridInfo keeps its own cache,
        /// since static fields belong to the declaring class.
        /// </summary>
        static private DataGridInfo _columnInfoList = null;

        protected string eventTypeField;

        private string eventTypeCodeField;

        private int eventNumberField;

        private System.DateTime startTimeField;

        private System.DateTime endTimeField;

        private TimeSpan durationField;

        protected string phaseField;

        private double recordedValueField;

        protected string unitField;

        /// <summary>
        /// Never set by this class, so ResidualVoltage reads 0 unless a subclass assigns it.
        /// </summary>
        protected double residualVoltage = 0;

        /// <summary>
        /// Set only by the PQEvent constructor; the parameterless constructor leaves it null.
        /// </summary>
        private readonly PQEvent _pqEvent = null;
        #endregion

        #region Properties
        public virtual DataGridInfo DataGridInfo
        {
            get 
            {
                if (LocalizedPQEvent._columnInfoList == null)
                    LocalizedPQEvent._columnInfoList = LocalizedPQEvent.GetColumnInfoList();
                return LocalizedPQEvent._columnInfoList;
            }
        }
        private static DataGridInfo GetColumnInfoList()
        {
            // StartTime is the default sort column. ResidualVoltage, VSDuration and ActualEvent
            // are not listed, so the grid does not show them.
            return new DataGridInfo
            (
                new DataColumnInfo("Number", FieldAlignment.Right,
                            System.TypeCode.Int32, ColumnInfoOptions.Sort),
                new DataColumnInfo("EventType", FieldAlignment.Left,
                            System.TypeCode.String, ColumnInfoOptions.Sort | ColumnInfoOptions.Filter),
                new DataColumnInfo("EventActualCode", FieldAlignment.Center,
                            System.TypeCode.String, ColumnInfoOptions.Sort),
                new DataColumnInfo("StartTime", FieldAlignment.Center,
                            System.TypeCode.String, new DateConverter(), ColumnInfoOptions.Sort | ColumnInfoOptions.DefaultForSorting),
                new DataColumnInfo("EndTime", FieldAlignment.Center,
                            System.TypeCode.String, new DateConverter(), ColumnInfoOptions.Sort),
                new DataColumnInfo("Duration", FieldAlignment.Center,
                            System.TypeCode.String, new EventDurationConverter(), ColumnInfoOptions.Sort),
                new DataColumnInfo("EventRecordedValue", FieldAlignment.Right,
                            System.TypeCode.Double, ColumnInfoOptions.Sort),
                new DataColumnInfo("Unit", FieldAlignment.Left,
                            System.TypeCode.String, ColumnInfoOptions.Sort),
                new DataColumnInfo("Phase", FieldAlignment.Center,
                            System.TypeCode.String, ColumnInfoOptions.Sort | ColumnInfoOptions.Filter)
            );
        }

        public double ResidualVoltage
        {
            get { return this.residualVoltage; }
        }

        public string EventType
        {
            get { return this.eventTypeField; }
        }

        public string EventActualCode
        {
            get { return this.eventTypeCodeField; }
        }

        /// <summary>
        /// Unlike the other values, the number can be reassigned after construction.
        /// </summary>
        public int Number 
        {
            get { return this.eventNumberField; }
            set { this.eventNumberField = value; }
        }

        [TypeConverter(typeof(DateConverter))]
        public System.DateTime StartTime
        {
            get { return this.startTimeField; }
        }

        [TypeConverter(typeof(DateConverter))]
        public System.DateTime EndTime
        {
            get { return this.endTimeField; }
        }

        [TypeConverter(typeof(EventDurationConverter))]
        public System.TimeSpan Duration
        {
            get { return this.durationField; }
        }

        public string Phase
        {
            get { return this.phaseField; }
        }

        public double EventRecordedValue
        {
            get { return this.recordedValueField; }
        }

        public string Unit
        { 
            get { return this.unitField; }
        }

        /// <summary>
        /// Returns empty text unless a subclass overrides it.
        /// </summary>
        public virtual string VSDuration
        {
            get { return ""; }
        }

        public PQEvent ActualEvent 
        {
            get { return this._pqEvent; }        
        }
        #endregion

        #region Constructors
        public LocalizedPQEvent(PQEvent ipEvent)
        {
            _pqEvent = ipEvent;
            // Phase-type events name their own phase. Otherwise a phase number of 4 lists phases
            // 1, 2 and 3 joined by commas, and any other number gives the not-applicable text.
            if (ipEvent.IsEventTypePhase)
                this.phaseField = Localization.GetPhase(ipEvent.PhaseType, (int)ipEvent.PhaseNo);
            else {
                if (ipEvent.PhaseNo == 4)
                    this.phaseField = Localization.GetPhase(1) + ", " +
                                        Localization.GetPhase(2) + ", " +
                                        Localization.GetPhase(3);
                else
                    this.phaseField = Localization.NotApplicable;
            }

            this.eventTypeField = Localization.GetEventType(ipEvent.Type);
            this.eventNumberField = (int)ipEvent.Number;
            this.endTimeField = ipEvent.EndTime;
            this.startTimeField = ipEvent.StartTime;

            // Duration is measured only when the end time is after the start and is neither
            // DateTime.MaxValue nor the Unix minimum. For example, equal start and end times give
            // TimeSpan.MaxValue rather than zero.
            if (ipEvent.EndTime < System.DateTime.MaxValue && 
                ipEvent.EndTime > ipEvent.StartTime && 
                ipEvent.EndTime != UnixTime.MinUnixDateTime)
                this.durationField = ipEvent.EndTime.Subtract(ipEvent.StartTime);
            else
                this.durationField = System.TimeSpan.MaxValue;

            // Lower-case hex padded to four digits, e.g. 255 becomes "0x00ff".
            this.eventTypeCodeField = string.Format("0x{0:x4}", ipEvent.TypeCode);
            this.recordedValueField = ipEvent.RecordedValue;
            // The unit text combines the unit with its prefix.
            this.unitField = Localization.GetUnit(ipEvent.Unit, ipEvent.UnitPrefix);
        }
        /// <summary>
        /// Leaves the event reference null and all other fields at their defaults.
        /// </summary>
        public LocalizedPQEvent()
        {}
        #endregion

        #region Methods
        public override string ToString()
        {
            // Describes the wrapped event rather than this row's localized fields; for a row built
            // with the parameterless constructor the event is null.
            return Localization.GetEventDescription(this._pqEvent);
        }
        #endregion
    }
}
