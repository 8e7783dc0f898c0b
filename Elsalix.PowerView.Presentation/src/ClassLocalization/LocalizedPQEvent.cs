/*
 * Turns one PQEvent into a data-grid row of display values and keeps a reference to the event
 * itself for ToString. The constructor works out the phase text and the phase numbers in
 * PhaseList, then fills in the event type, number, times, duration, hex type code, recorded value
 * and unit. Phase, unit and event type text sit in protected fields, and DataGridInfo and
 * VsDuration are virtual, so derived rows can replace the text and the column layout. The base
 * column layout is built once and cached statically.
 */
namespace Elsalix.PowerView.Presentation.ClassLocalization
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using Elsalix.PowerView.Common;
  using Elsalix.PowerView.PQ;
  using Elsalix.PowerView.Presentation.ClassLocalization;
  using Elsalix.PowerView.Presentation.PQProperties;

  #region LocalizedPQEvent class

  public class LocalizedPQEvent : ISupportDataGridInfo, ISupportStartEndTime
  {
    /// <summary>
    /// Private to this class, so a subclass that overrides DataGridInfo keeps its own layout apart
    /// from this one.
    /// </summary>
    private static DataGridInfo _columnInfoList;
    protected string EventTypeField;
    protected string phaseField;
    protected string unitField;

    public LocalizedPQEvent()
    {
    }

    public virtual DataGridInfo DataGridInfo
    {
      // Builds the layout on first access and returns the cached instance after that.
      get { return _columnInfoList ?? (_columnInfoList = GetColumnInfoList()); }
    }

    private DataGridInfo GetColumnInfoList()
    {
      return new DataGridInfo(new DataColumnInfo("Number", FieldAlignment.Right, TypeCode.Int32, ColumnInfoOptions.Sort),
                              new DataColumnInfo("EventType", FieldAlignment.Left, TypeCode.String,
                                                 ColumnInfoOptions.Sort | ColumnInfoOptions.Filter),
                              new DataColumnInfo("EventActualCode", FieldAlignment.Center, TypeCode.String,
                                                 ColumnInfoOptions.Sort),
                              new DataColumnInfo("StartTime", FieldAlignment.Center, TypeCode.String,
                                                 new DateConverter(),
                                                 ColumnInfoOptions.Sort | ColumnInfoOptions.DefaultForSorting),
                              new DataColumnInfo("EndTime", FieldAlignment.Center, TypeCode.String,
                                                 new DateConverter(), ColumnInfoOptions.Sort),
                              new DataColumnInfo("Duration", FieldAlignment.Center, TypeCode.String,
                                                 new EventDurationConverter(), ColumnInfoOptions.Sort),
                              new DataColumnInfo("EventRecordedValue", FieldAlignment.Right, TypeCode.Double,
                                                 ColumnInfoOptions.Sort),
                              new DataColumnInfo("Unit", FieldAlignment.Left, TypeCode.String, ColumnInfoOptions.Sort),
                              new DataColumnInfo("Phase", FieldAlignment.Center, TypeCode.String,
                                                 ColumnInfoOptions.Sort | ColumnInfoOptions.Filter));
    }

    public List<int> PhaseList { get; }

    public PQEvent ActualEvent { get; }

    public string EventType
    {
      get { return EventTypeField; }
    }

    public string EventActualCode { get; }

    /// <summary>
    /// Starts as the event number cast to int and can be changed after construction.
    /// </summary>
    public int Number { get; set; }

    [TypeConverter(typeof(DateConverter))]
    public DateTime StartTime { get; }

    [TypeConverter(typeof(DateConverter))]
    public DateTime EndTime { get; }
    [TypeConverter(typeof(EventDurationConverter))]
    public TimeSpan Duration { get; }

    public string Phase
    {
      get { return phaseField; }
    }

    public double EventRecordedValue { get; }

    public string Unit
    {
      get { return unitField; }
    }

    /// <summary>
    /// Empty in the base row; derived rows override it to supply their own text.
    /// </summary>
    public virtual string VsDuration
    {
      get { return ""; }
    }

    /// <summary>
    /// PhaseList is filled alongside the phase text and holds the phase numbers that the text
    /// names.
    /// </summary>
    public LocalizedPQEvent(PQEvent ipEvent)
    {
      PhaseList = new List<int>();

      ActualEvent = ipEvent;

      // Phase-type events name their single phase. PhaseNo 4 means all three phases, so the text
      // lists phases 1, 2 and 3 and PhaseList gets all three numbers. Any other event shows
      // NotApplicable and leaves PhaseList empty.
      if (ipEvent.IsEventTypePhase)
      {
        phaseField = Localization.GetPhase(ipEvent.PhaseType, ipEvent.PhaseNo);
        PhaseList.Add(ipEvent.PhaseNo);
      }
      else if (ipEvent.PhaseNo == 4)
      {
        phaseField = Localization.GetPhase(1) + ", " + Localization.GetPhase(2) + ", " + Localization.GetPhase(3);
        PhaseList.Add(1);
        PhaseList.Add(2);
        PhaseList.Add(3);
      }
      else
        phaseField = Localization.NotApplicable;

      EventTypeField = Localization.GetEventType(ipEvent.Type);
      Number = (int)ipEvent.Number;
      EndTime = ipEvent.EndTime;
      StartTime = ipEvent.StartTime;

      // Unlike the alarm row, this also requires EndTime to be strictly after StartTime. Equal
      // times, an open end (MaxValue) or the Unix minimum all give TimeSpan.MaxValue.
      if (ipEvent.EndTime < DateTime.MaxValue && ipEvent.EndTime > ipEvent.StartTime && ipEvent.EndTime != UnixTime.MinUnixDateTime)
        Duration = ipEvent.EndTime.Subtract(ipEvent.StartTime);
      else
        Duration = TimeSpan.MaxValue;

      // The x4 format gives lowercase hex padded to at least four digits: a code of 26 becomes
      // "0x001a", and longer codes are shown in full.
      EventActualCode = string.Format("0x{0:x4}", ipEvent.TypeCode);

      EventRecordedValue = ipEvent.RecordedValue;

      unitField = Localization.GetUnit(ipEvent.Unit, ipEvent.UnitPrefix);
      ActualEvent = ipEvent;
    }

    public override string ToString()
    {
      // Delegates to the localized description of the wrapped event. It needs ActualEvent, which
      // is null when the parameterless constructor was used.
      return Localization.GetEventDescription(ActualEvent);
    }
  }

  #endregion
}
