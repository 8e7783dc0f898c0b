/*
 * Builds on the signalling-event row by replacing its phase text with a comma-separated list of
 * every phase the event triggered. The base constructor runs first. This constructor then
 * overwrites PhaseField from GetTriggeredPhase and falls back to the not-applicable text when the
 * list is empty. Its own four-column layout is cached in a static field separate from the base
 * classes' caches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    /// <summary>
    /// Localized version of pq signalling event that is multiphase
    /// It overrides phase property to include all triggered phases
    /// </summary>
    public class LocalizedPQMultiphaseSignallingEvent : LocalizedPQSignallingEvent
    {

        #region Fields
        /// <summary>
        /// Null until this class's DataGridInfo is first read; after that it holds the layout for
        /// every multiphase row.
        /// </summary>
        static private DataGridInfo _columnInfoList = null;
        #endregion

        #region Properties
        public override DataGridInfo DataGridInfo
        {
            get
            {
                if (LocalizedPQMultiphaseSignallingEvent._columnInfoList == null)
                    LocalizedPQMultiphaseSignallingEvent._columnInfoList = LocalizedPQMultiphaseSignallingEvent.GetColumnInfoList();
                return LocalizedPQMultiphaseSignallingEvent._columnInfoList;
            }
        }

        private static DataGridInfo GetColumnInfoList()
        {
            // Unlike the other event layouts, the time columns are typed DateTime and get no
            // DateConverter; only Duration uses a converter.
            return new DataGridInfo(
                new DataColumnInfo("StartTime", FieldAlignment.Center,
                    System.TypeCode.DateTime, ColumnInfoOptions.Sort | ColumnInfoOptions.DefaultForSorting),
                new DataColumnInfo("EndTime", FieldAlignment.Center,
                    System.TypeCode.DateTime, ColumnInfoOptions.Sort),
                new DataColumnInfo("Duration", FieldAlignment.Center,
                    System.TypeCode.String, new EventDurationConverter(), ColumnInfoOptions.Sort),
                new DataColumnInfo("Phase", FieldAlignment.Center,
                    System.TypeCode.String,
                    ColumnInfoOptions.Sort | ColumnInfoOptions.Filter)
                );
        }
        #endregion

        #region Constructors

        public LocalizedPQMultiphaseSignallingEvent(PQSignallingEvent ipEvent)
            : base(ipEvent)
        {
            // ToList materializes the sequence once so it can be counted and then enumerated.
            var triggeredPhases = ipEvent.GetTriggeredPhase().ToList(); 

            if (triggeredPhases.Count > 0)
                PhaseField = GetPhaseText(triggeredPhases);
            else
                PhaseField = Localization.NotApplicable;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Each tuple is a phase type and a phase number. Single-phase entries ignore the number
        /// and use the fixed description for phase 0.
        /// </summary>
        private string GetPhaseText(IEnumerable<Tuple<PhaseType, int>> phaseInfo)
        {
            var strBuilder = new StringBuilder();

            foreach (var info in phaseInfo)
            {
                if (info.Item1 == PhaseType.SinglePhase)
                {
                    strBuilder.Append(Localization.GetPhaseDescription(PhaseType.SinglePhase, 0));
                }
                else
                {
                    strBuilder.Append(Localization.GetPhase(info.Item1, info.Item2));
                }

                // Every entry is followed by ", " and the last two characters are cut afterwards,
                // so "A, B, " becomes "A, B".
                strBuilder.Append(", ");
            }

            //Remove trailing separator
            if (strBuilder.Length > 2)
                    strBuilder.Length = strBuilder.Length - 2;

            return strBuilder.ToString();
        }
        #endregion
    }
}
