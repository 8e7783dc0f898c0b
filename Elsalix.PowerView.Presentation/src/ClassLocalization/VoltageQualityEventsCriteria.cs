/*
 * Presents a PQCriteria as an editable grid row with two columns: an event type picked from a
 * drop-down and a maximum number of events. Only Dip, Swell and Interruption are offered. The
 * constructor changes any other event type in the criteria to the first of these. The setter turns
 * a localized name back into an event type through a dictionary built on first use. The drop-down
 * items, the dictionary and the column layout are static and built once. A second class adds a
 * harmonic number to a criteria row.
 */
namespace Elsalix.PowerView.Presentation.ClassLocalization
{
  using System;
  using System.Collections.Generic;
  using PQ;
  using PQProperties;

  public class LocalizedVoltageQualityEventsCriteria : ISupportDataGridInfo
  {
    /// <summary>
    /// The order matters: the first entry is the fallback the constructor assigns.
    /// </summary>
    private static readonly List<EventType> supportedEventTypes = new List<EventType>
                                                                 {
                                                                   PQ.EventType.Dip,
                                                                   PQ.EventType.Swell,
                                                                   PQ.EventType.Interruption
                                                                 };

    protected readonly PQCriteria _criteria;
    private static DataGridInfo _columnInfoList;
    /// <summary>
    /// Drop-down items for the EventType column, filled on the first call to
    /// GetEN50160SupportedEvents.
    /// </summary>
    private static List<object> _EN50160SupportedEvents;
    private static IDictionary<string, EventType> _eventTypesByLocalizedName;

    public LocalizedVoltageQualityEventsCriteria(PQCriteria criteria)
    {
      _criteria = criteria;      
      // Modifies the passed criteria object in place. The argument must not be null.
      if (!supportedEventTypes.Contains(_criteria.EventType))
      {
        _criteria.EventType = supportedEventTypes[0];
      }
    }

    /// <summary>
    /// Leaves _criteria null, so EventType and NumberOfEvents must not be used on such an instance.
    /// </summary>
    public LocalizedVoltageQualityEventsCriteria() {}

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
    /// Event types whose localized name is null are left out of the drop-down.
    /// </summary>
    private static void GetEN50160SupportedEvents()
    {
      if (_EN50160SupportedEvents != null)
        return;
      _EN50160SupportedEvents = new List<object>();
      foreach (var supportedEvent in supportedEventTypes)
      {
        var eventType = Localization.GetEventType(supportedEvent);
        if (eventType != null)
          _EN50160SupportedEvents.Add(eventType);
      }
    }

    /// <summary>
    /// Fills the drop-down items first, because the list is passed to the EventType column.
    /// </summary>
    private static DataGridInfo GetColumnInfoList()
    {
      GetEN50160SupportedEvents();
      return new DataGridInfo(new DataColumnInfo("EventType", "EventType", FieldAlignment.Left, TypeCode.String,
                                                 ColumnInfoOptions.Editable | ColumnInfoOptions.DropDownList,
                                                 _EN50160SupportedEvents),
                              new DataColumnInfo("RecordPropertiesNumberOfEvents", "NumberOfEvents", FieldAlignment.Right,
                                                 TypeCode.Int32, ColumnInfoOptions.Editable));
    }

    public PQCriteria Criteria
    {
      get { return _criteria; }
    }

    protected static IDictionary<string, EventType> EventTypesByLocalizedName
    {
      get
      {
        if (_eventTypesByLocalizedName == null)
          GenerateEventTypesDictionary();

        return _eventTypesByLocalizedName;
      }
    }

    /// <summary>
    /// If two event types localize to the same name, the first one in supportedEventTypes keeps the
    /// key.
    /// </summary>
    private static void GenerateEventTypesDictionary()
    {
      _eventTypesByLocalizedName = new Dictionary<string, EventType>();

      foreach (var supportedEvent in supportedEventTypes)
      {
        var eventType = Localization.GetEventType(supportedEvent);
        if (eventType != null && !_eventTypesByLocalizedName.ContainsKey(eventType))
          _eventTypesByLocalizedName.Add(eventType, supportedEvent);
      }
    }

    public string EventType
    {
      get { return Localization.GetEventType(_criteria.EventType); }
      // Null or empty input leaves the criteria unchanged. A name not in the dictionary sets
      // EventType.Unknown. Any exception is written to the log and not rethrown.
      set
      {
        try
        {
          if (!string.IsNullOrEmpty(value))
          {
            EventType eventType;
            if (EventTypesByLocalizedName.TryGetValue(value, out eventType))
              _criteria.EventType = eventType;
            else
              _criteria.EventType = Elsalix.PowerView.PQ.EventType.Unknown;
          }
        }
        catch (Exception ex)
        {
          Common.Log.WriteException(this, ex);
        }
      }
    }

    /// <summary>
    /// Reads and writes the criteria's MaxThreshold; the getter casts it to int.
    /// </summary>
    public int NumberOfEvents
    {
      get { return (int) _criteria.MaxThreshold; }

      set { _criteria.MaxThreshold = value; }
    }
  }

  public class LocalizedVoltageQualityHarmonicCriteria : LocalizedVoltageQualityCriteria
  {
    public int HarmonicNumber
    {
      get { return _criteria.QuantityInfo.HarmonicNumber; }

      // Zero and negative values are ignored. Otherwise the value returned by SetHarmonicNumber is
      // assigned back to the criteria's QuantityInfo.
      set
      {
        if (value > 0)
          _criteria.QuantityInfo = _criteria.QuantityInfo.SetHarmonicNumber(value);
      }
    }

    public LocalizedVoltageQualityHarmonicCriteria(PQCriteria criteria)
      : base(criteria)
    {}

    public LocalizedVoltageQualityHarmonicCriteria()
    {}
  }
}
