/*
 * Turns one PQAlarm into a read-only row of display strings for a data grid, doing all the
 * formatting once in the constructor so the property getters only return stored values. System
 * alarms get placeholder text for quantity, unit and phase, and their threshold text is not set.
 * Other alarms get a composed quantity label, phase, unit and a threshold prefixed with the
 * direction of the crossing. Duration is computed only for closed alarms and otherwise set to
 * TimeSpan.MaxValue. The grid column layout is static, built on the first read of DataGridInfo and
 * shared by every instance.
 */
namespace Elsalix.PowerView.Presentation.ClassLocalization
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using PQ;
  using PQProperties;

  public class LocalizedPQAlarm : ISupportDataGridInfo
  {
    /// <summary>
    /// Column layout shared by all instances; it stays null until DataGridInfo is first read.
    /// </summary>
    private static DataGridInfo _columnInfoList;
    private readonly string _eventTypeField;
    private readonly string _quantityTypeField;
    private readonly DateTime _startTimeField;
    private readonly DateTime _endTimeField;
    private readonly TimeSpan _durationField;
    private readonly string _phaseField;
    private readonly string _recordedValueField;
    private readonly string _triggeredDelayField;
    private readonly string _thresholdValueField;
    private readonly string _unitField;

    public DataGridInfo DataGridInfo
    {
      get
      {
        if (_columnInfoList == null)
          _columnInfoList = GetColumnInfoList();

        return _columnInfoList;
      }
    }

    /// <summary>
    /// Each column's first argument matches a public property name of this class. StartTime is the
    /// only column flagged DefaultForSorting, and the date and duration columns carry the same
    /// converters as the matching properties.
    /// </summary>
    private static DataGridInfo GetColumnInfoList()
    {
      return new DataGridInfo(new DataColumnInfo("AlarmType", FieldAlignment.Left, TypeCode.String,
                                                 ColumnInfoOptions.Sort | ColumnInfoOptions.Filter),
                              new DataColumnInfo("AlarmQuantityType", FieldAlignment.Left, TypeCode.String,
                                                 ColumnInfoOptions.Sort | ColumnInfoOptions.Filter),
                              new DataColumnInfo("StartTime", FieldAlignment.Center, TypeCode.String,
                                                 new DateConverter(),
                                                 ColumnInfoOptions.Sort | ColumnInfoOptions.DefaultForSorting),
                              new DataColumnInfo("EndTime", FieldAlignment.Center, TypeCode.String,
                                                 new DateConverter(), ColumnInfoOptions.Sort),
                              new DataColumnInfo("Duration", FieldAlignment.Center, TypeCode.String,
                                                 new EventDurationConverter(), ColumnInfoOptions.Sort),
                              new DataColumnInfo("AlarmThresholdValue", FieldAlignment.Right, TypeCode.String,
                                                 ColumnInfoOptions.None),
                              new DataColumnInfo("AlarmTriggerDelay", FieldAlignment.Right, TypeCode.String,
                                                 ColumnInfoOptions.None),
                              new DataColumnInfo("AlarmRecordedValue", FieldAlignment.Right, "#,##0.00",
                                                 TypeCode.Double, ColumnInfoOptions.None),
                              new DataColumnInfo("Unit", FieldAlignment.Left, TypeCode.String, ColumnInfoOptions.Sort),
                              new DataColumnInfo("Phase", FieldAlignment.Center, TypeCode.String,
                                                 ColumnInfoOptions.Sort | ColumnInfoOptions.Filter));
    }

    /// <summary>
    /// Holds one phase number for a non-system alarm and stays empty for a system alarm. It is null
    /// on an instance made with the parameterless constructor.
    /// </summary>
    public List<int> PhaseList { get; }

    public string AlarmType
    {
      get { return _eventTypeField; }
    }

    public string AlarmQuantityType
    {
      get { return _quantityTypeField; }
    }

    [TypeConverter(typeof(DateConverter))]
    public DateTime StartTime
    {
      get { return _startTimeField; }
    }

    [TypeConverter(typeof(DateConverter))]
    public DateTime EndTime
    {
      get { return _endTimeField; }
    }

    [TypeConverter(typeof(EventDurationConverter))]
    public TimeSpan Duration
    {
      get { return _durationField; }
    }

    public string Phase
    {
      get { return _phaseField; }
    }

    public string AlarmRecordedValue
    {
      get { return _recordedValueField; }
    }

    public string AlarmThresholdValue
    {
      get { return _thresholdValueField; }
    }

    public string AlarmTriggerDelay
    {
      get { return _triggeredDelayField; }
    }

    public string Unit
    {
      get { return _unitField; }
    }

    /// <summary>
    /// Fields are filled in two parts: the branch sets the text that depends on whether this is a
    /// system alarm, and the steps after it set the recorded value, times, trigger delay and
    /// duration for both kinds.
    /// </summary>
    public LocalizedPQAlarm(PQAlarm alarm)
    {
      PhaseList = new List<int>();

      if (alarm.IsSystemAlarm)
      {
        _quantityTypeField = Localization.EmptyRmsTableEntry;
        _unitField = Localization.EmptyRmsTableEntry;
        _phaseField = Localization.EmptyRmsTableEntry;
        _eventTypeField = Localization.GetAlarmType(alarm.Type);
      }
      else
      {
        // Totals quantities use the totals-specific symbol lookup; all other phase types use the
        // plain symbol.
        var symbol = alarm.QuantityInfo.PhaseType == PhaseType.Totals
                     ? Localization.TryGetTotalsSymbolOnly(alarm.QuantityInfo.QuantityType)
                     : Localization.GetSymbolOnly(alarm.QuantityInfo.QuantityType);

        // A single-harmonic quantity gets its harmonic number appended to the symbol, so two
        // harmonics of the same quantity show different labels.
        if (PQConversion.IsSingleHarmonic(alarm.QuantityInfo.QuantityType))
          symbol += Localization.GetHarmonicNumber(alarm.QuantityInfo.HarmonicNumber);

        // The label is symbol, qualifier and sign run together, then the quantity type name in
        // parentheses, ending with a trailing space.
        _quantityTypeField = symbol
                             + Localization.GetQualifier(alarm)
                             + Localization.GetQuantitySign(alarm)
                             + " (" + Localization.GetQuantityType(alarm) + ") ";
        _phaseField = Localization.GetPhase(alarm);

        PhaseList.Add(alarm.QuantityInfo.PhaseNumber);

        _unitField = Localization.GetUnit(alarm.UnitInfo);

        // Non-system alarms always show the Normal alarm type; alarm.Type is read only for system
        // alarms.
        _eventTypeField = Localization.GetAlarmType(PQ.AlarmType.Normal);
        // The prefix records the direction of the crossing. With threshold 253 and recorded
        // extreme 260 the text starts with "> ". A recorded value equal to or below the threshold
        // gets "< ". The formatted threshold and the unit follow, separated by a space.
        _thresholdValueField = (alarm.RecordedExtremeValue > alarm.ThresholdValue ? "> " : "< ") +
                               Localization.GetRmsTableEntry(alarm.QuantityInfo, alarm.ThresholdValue,
                                                             alarm.QuantityInfo.PhaseNumber) + " "
                               + Localization.GetUnit(alarm.UnitInfo);
      }
      // Formatted with the same quantity info and phase number as the threshold, so both columns
      // use the same number format.
      _recordedValueField = Localization.GetRmsTableEntry(alarm.QuantityInfo, alarm.RecordedExtremeValue,
                                                          alarm.QuantityInfo.PhaseNumber);
      _endTimeField = alarm.EndTime;
      _startTimeField = alarm.StartTime;
      var triggerDelayMilliseconds = alarm.TriggerDelayInMs;

      // Zero or negative delays show NotAvailable. Delays above 1000 ms are divided by 1000 and
      // shown in seconds: 1500 ms goes through the seconds branch. Delays from 1 to 1000 ms,
      // including exactly 1000, are shown in milliseconds. Every available delay gets a "> "
      // prefix.
      _triggeredDelayField = triggerDelayMilliseconds > 0
                               ? "> " + (triggerDelayMilliseconds > 1000
                                           ? Localization.GetValueWithUnit(triggerDelayMilliseconds / 1000, PQ.Unit.Seconds)
                                           : Localization.GetValueWithUnit(triggerDelayMilliseconds,
                                                                           new UnitInfo(PQ.Unit.Seconds, UnitPrefix.Milli)))
                               : Localization.NotAvailable;
      // An end time of DateTime.MaxValue or the Unix minimum means the alarm has no end yet. In
      // that case, and for every system alarm, Duration is set to TimeSpan.MaxValue instead of a
      // computed span.
      if (alarm.EndTime < DateTime.MaxValue && alarm.EndTime != Common.UnixTime.MinUnixDateTime && !alarm.IsSystemAlarm)
        _durationField = alarm.EndTime.Subtract(alarm.StartTime);
      else
        _durationField = TimeSpan.MaxValue;
    }

    /// <summary>
    /// Leaves every field at its default and PhaseList null, so it gives an empty row.
    /// </summary>
    public LocalizedPQAlarm()
    {
    }
  }
}
