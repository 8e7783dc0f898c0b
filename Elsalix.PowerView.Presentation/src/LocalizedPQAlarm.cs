/*
 * Wraps a PQAlarm as a read-only row for a data grid and turns its raw values into display strings
 * once, in the constructor, through the Localization helpers. System alarms and user alarms take
 * different paths. A system alarm gets placeholder entries for quantity, unit and phase and no
 * threshold text. A user alarm gets a composed quantity label, its phase, its unit and a
 * comparison threshold. The column layout is built lazily into a static DataGridInfo shared by
 * every instance, and its column names match the property names the grid reads.
 */
using System;
using System.ComponentModel;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public class LocalizedPQAlarm : ISupportDataGridInfo
    {
        #region Fields
        /// <summary>
        /// Shared column layout for all alarm rows; null until DataGridInfo is first read.
        /// </summary>
        static private DataGridInfo _columnInfoList = null;

        private string eventTypeField;

        private string eventTypeCodeField;

        private int eventNumberField;

        private string quantityTypeField;

        private System.DateTime startTimeField;

        private System.DateTime endTimeField;

        private System.TimeSpan durationField;

        private string phaseField;

        private string recordedValueField;

        private string triggeredDelayField;

        private string thresholdValueField;

        private string unitField;
        #endregion

        #region Properties
        /// <summary>
        /// Builds the layout on first access and returns the same instance afterwards, so every row
        /// hands the grid an identical column set.
        /// </summary>
        public DataGridInfo DataGridInfo
        {
            get 
            {
                if (LocalizedPQAlarm._columnInfoList == null)
                    LocalizedPQAlarm._columnInfoList = LocalizedPQAlarm.GetColumnInfoList();
                return LocalizedPQAlarm._columnInfoList;
            }
        }
        private static DataGridInfo GetColumnInfoList()
        {
            // Columns appear in this order, with StartTime marked as the default sort.
            // AlarmTypeCode and AlarmNumber have properties but no column here, so the grid does
            // not show them.
            return new DataGridInfo
            (
                new DataColumnInfo("AlarmType", FieldAlignment.Left,
                            System.TypeCode.String, ColumnInfoOptions.Sort | ColumnInfoOptions.Filter),
                new DataColumnInfo("AlarmQuantityType", FieldAlignment.Left,
                            System.TypeCode.String, ColumnInfoOptions.Sort | ColumnInfoOptions.Filter),
                new DataColumnInfo("StartTime", FieldAlignment.Center,
                            System.TypeCode.String, new DateConverter(), ColumnInfoOptions.Sort | ColumnInfoOptions.DefaultForSorting),
                new DataColumnInfo("EndTime", FieldAlignment.Center,
                            System.TypeCode.String, new DateConverter(), ColumnInfoOptions.Sort),
                new DataColumnInfo("Duration", FieldAlignment.Center,
                            System.TypeCode.String, new EventDurationConverter(), ColumnInfoOptions.Sort),
                new DataColumnInfo("AlarmThresholdValue", FieldAlignment.Right,
                            System.TypeCode.String, ColumnInfoOptions.None),
                new DataColumnInfo("AlarmTriggerDelay", FieldAlignment.Right,
                            System.TypeCode.String, ColumnInfoOptions.None),
                new DataColumnInfo("AlarmRecordedValue", FieldAlignment.Right,
                            "#,##0.00", System.TypeCode.Double, ColumnInfoOptions.None),
                new DataColumnInfo("Unit", FieldAlignment.Left,
                            System.TypeCode.String, ColumnInfoOptions.Sort),
                new DataColumnInfo("Phase", FieldAlignment.Center,
                            System.TypeCode.String, ColumnInfoOptions.Sort | ColumnInfoOptions.Filter)
            );
        }

        public string AlarmType
        {
            get { return this.eventTypeField; }
        }

        /// <summary>
        /// Hex text built in the constructor, e.g. a type code of 26 becomes "0x001a".
        /// </summary>
        public string AlarmTypeCode
        {
            get { return this.eventTypeCodeField; }
        }

        public string AlarmQuantityType
        {
            get { return this.quantityTypeField; }
        }
        
        public int AlarmNumber 
        {
            get { return this.eventNumberField; }
        }

        /// <summary>
        /// The attribute lets component-model consumers convert the value through DateConverter,
        /// which matches the converter given to the StartTime column.
        /// </summary>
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

        /// <summary>
        /// Holds TimeSpan.MaxValue when the alarm has no usable end time or is a system alarm; see
        /// the constructor.
        /// </summary>
        [TypeConverter(typeof(EventDurationConverter))]
        public System.TimeSpan Duration
        {
            get { return this.durationField; }
        }

        public string Phase
        {
            get { return this.phaseField; }
        }

        public string AlarmRecordedValue
        {
            get { return this.recordedValueField; }
        }

        /// <summary>
        /// Null for system alarms, because only the user-alarm branch sets it.
        /// </summary>
        public string AlarmThresholdValue
        {
            get { return this.thresholdValueField; }
        }

        public string AlarmTriggerDelay
        {
            get { return this.triggeredDelayField; }
        }

        public string Unit
        { 
            get { return this.unitField; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Every display string is fixed here, and the properties have no setters, so a row never
        /// changes after construction.
        /// </summary>
        public LocalizedPQAlarm(PQAlarm alarm)
        {
            // System alarms carry no measured quantity, so quantity, unit and phase get the
            // empty-table placeholder and the label comes from the alarm's own type.
            if (alarm.IsSystemAlarm)
            {
                this.quantityTypeField = Localization.EmptyRmsTableEntry;
                this.unitField = Localization.EmptyRmsTableEntry;
                this.phaseField = Localization.EmptyRmsTableEntry;
                this.eventTypeField = Localization.GetAlarmType(alarm.Type);
            }
            else
            {
                /* type */
                string signStr = string.Empty;
                // Single-phase quantities use the totals symbol lookup, and any other phase type
                // uses the plain symbol.
                if (alarm.QuantityInfo.PhaseType == PhaseType.SinglePhase)
                {
                    signStr = Localization.TryGetTotalsSymbolOnly(alarm.QuantityInfo.QuantityType);
                }
                else
                {
                    signStr = Localization.GetSymbolOnly(alarm.QuantityInfo.QuantityType);
                }

                // Only single-harmonic quantities get the harmonic number appended to the symbol.
                if (PQConversion.IsSingleHarmonic(alarm.QuantityInfo.QuantityType))
                {
                    signStr += Localization.GetHarmonicNumber(alarm.QuantityInfo.HarmonicNumber);
                }
                // The label is the symbol, qualifier and sign, followed by the quantity type in
                // parentheses and a trailing space.
                this.quantityTypeField = signStr + Localization.GetQualifier(alarm) + Localization.GetQuantitySign(alarm) +
                                         " (" + Localization.GetQuantityType(alarm) + ") ";

                this.phaseField = Localization.GetPhase(alarm);

                this.unitField = Localization.GetUnit(alarm.UnitInfo);

                // Every non-system alarm is labelled as a user alarm whatever alarm.Type holds.
                this.eventTypeField = Localization.GetAlarmType(Elsalix.PowerView.PQ.AlarmType.UserAlarm);

                // The sign shows which side of the threshold the extreme lay on: above gives "> ",
                // and below or equal gives "< ". The formatted threshold and its unit follow.
                this.thresholdValueField = (alarm.RecordedExtremeValue > alarm.ThresholdValue ? "> " : "< ") +
                                            Localization.GetRmsTableEntry(alarm.QuantityInfo, alarm.UnitInfo,
                                                alarm.ThresholdValue, alarm.QuantityInfo.PhaseNumber) + " " +
                                            Localization.GetUnit(alarm.UnitInfo);
            }
            // Runs for both kinds of alarm, so system alarms also show a formatted recorded value.
            this.recordedValueField = Localization.GetRmsTableEntry(alarm.QuantityInfo, alarm.UnitInfo, alarm.RecordedExtremeValue, alarm.QuantityInfo.PhaseNumber);

            // Lower-case hex padded to four digits.
            this.eventTypeCodeField = string.Format("0x{0:x4}", alarm.TypeCode);

            this.eventNumberField = (int)alarm.Number;
            this.endTimeField = alarm.EndTime;
            this.startTimeField = alarm.StartTime;

            // Delays above 1000 ms are shown in seconds, so 2500 becomes 2.5 s. Delays above 0 up
            // to 1000 stay in milliseconds, so exactly 1000 still shows as milliseconds. Zero or
            // negative gives the not-available text, and positive delays are prefixed with "> ".
            double delay = alarm.TriggerDelayInMs;
            triggeredDelayField = (delay > 0) ? 
                "> " + ((delay > 1000) ? 
                    Localization.GetValueWithUnit((delay / 1000), Elsalix.PowerView.PQ.Unit.Seconds) : 
                    Localization.GetValueWithUnit(delay, new UnitInfo(Elsalix.PowerView.PQ.Unit.Seconds, UnitPrefix.Milli))) : Localization.NotAvailable;

            // A duration is computed only for user alarms whose end time is neither
            // DateTime.MaxValue nor the Unix minimum. Otherwise TimeSpan.MaxValue marks that there
            // is no duration.
            if (alarm.EndTime < System.DateTime.MaxValue && 
                alarm.EndTime != UnixTime.MinUnixDateTime && 
                !alarm.IsSystemAlarm)
                this.durationField = alarm.EndTime.Subtract(alarm.StartTime);
            else
                this.durationField = System.TimeSpan.MaxValue;
        }
        /// <summary>
        /// Leaves every field at its default: null strings, a zero number, DateTime.MinValue times
        /// and a zero duration.
        /// </summary>
        public LocalizedPQAlarm()
        {}
        #endregion
    }
}
