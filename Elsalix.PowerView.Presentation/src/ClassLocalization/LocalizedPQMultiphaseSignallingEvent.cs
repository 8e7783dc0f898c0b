/*
 * Extends the signalling-event row for events that fire on several phases. After the base
 * constructor has run, it replaces the phase text with a comma-separated list of every triggered
 * phase, or NotApplicable if none were triggered. It also has its own four-column grid layout,
 * cached in a static field separate from the base class's.
 */
namespace Elsalix.PowerView.Presentation.ClassLocalization
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Text;
  using PQ;
  using PQProperties;

  public class LocalizedPQMultiphaseSignallingEvent : LocalizedPQSignallingEvent
  {
    private static DataGridInfo _columnInfoList;

    public override DataGridInfo DataGridInfo
    {
      get
      {
        if (_columnInfoList == null)
          _columnInfoList = GetColumnInfoList();

        return _columnInfoList;
      }
    }

    /// <summary>
    /// Start and end times use TypeCode.DateTime with no date converter, unlike the base event
    /// layout; only Duration keeps its converter.
    /// </summary>
    private static DataGridInfo GetColumnInfoList()
    {
      return new DataGridInfo(new DataColumnInfo("StartTime", FieldAlignment.Center, TypeCode.DateTime,
                                                 ColumnInfoOptions.Sort | ColumnInfoOptions.DefaultForSorting),
                              new DataColumnInfo("EndTime", FieldAlignment.Center, TypeCode.DateTime,
                                                 ColumnInfoOptions.Sort),
                              new DataColumnInfo("Duration", FieldAlignment.Center, TypeCode.String,
                                                 new EventDurationConverter(), ColumnInfoOptions.Sort),
                              new DataColumnInfo("Phase", FieldAlignment.Center, TypeCode.String,
                                                 ColumnInfoOptions.Sort | ColumnInfoOptions.Filter));
    }

    public LocalizedPQMultiphaseSignallingEvent(PQSignallingEvent ipEvent) : base(ipEvent)
    {
      var actualEvent = ipEvent;

      // Materialised once so the count check and the text building read the same sequence without
      // calling GetTriggeredPhase twice.
      var triggeredPhases = actualEvent.GetTriggeredPhase().ToList();

      if (triggeredPhases.Count > 0)
      {
        PhaseField = GetPhaseText(triggeredPhases);
      }
      else
      {
        PhaseField = Localization.NotApplicable;        
      }
    }

    /// <summary>
    /// Totals entries use the phase description with number 0; every other entry uses the phase
    /// type and its number. Each entry is followed by ", ", and the last separator is removed
    /// afterwards.
    /// </summary>
    private static string GetPhaseText(IEnumerable<Tuple<PhaseType, int>> phaseInfo)
    {
      StringBuilder buffer = new StringBuilder();
      foreach (var triggeredPhase in phaseInfo)
      {
        if (triggeredPhase.Item1 == PhaseType.Totals)
          buffer.Append(Localization.GetPhaseDescription(PhaseType.Totals, 0));
        else
          buffer.Append(Localization.GetPhase(triggeredPhase.Item1, triggeredPhase.Item2));

        buffer.Append(", ");
      }
      // Trims the trailing ", " left by the loop. An empty sequence leaves the buffer empty and
      // returns an empty string.
      if (buffer.Length > 2)
        buffer.Length -= 2;
      return buffer.ToString();
    }
  }
}
