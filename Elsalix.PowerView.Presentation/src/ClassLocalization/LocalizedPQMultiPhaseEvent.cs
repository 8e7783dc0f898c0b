/*
 * Turns a PQEvent with sub-events into a grid row. The constructor localizes the phases, event
 * type and unit, and computes the residual voltage against a supplied nominal voltage. A static
 * DataGridInfo, shared by every instance, describes the six exported columns that grid and export
 * code read property by property from each row.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Elsalix.PowerView.Presentation.PQProperties;
using Elsalix.PowerView.Presentation.Properties;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.ClassLocalization
{
	public class LocalizedPQMultiphaseEvent : LocalizedPQEvent
	{
		protected double residualVoltage;

		public double ResidualVoltage => residualVoltage;

        /// <summary>
        /// Static, so the column list is built on the first DataGridInfo read and then reused by
        /// all instances of this class.
        /// </summary>
        private static DataGridInfo _columnInfoList = null;
        public override DataGridInfo DataGridInfo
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
            // The DataGridInfo constructor walks these in order. EventType has Sort, so sorting is
            // enabled and it becomes the provisional default. StartTime carries DefaultForSorting,
            // so it replaces EventType as the default sort column and the scan stops there.
            return new DataGridInfo
            (
                new DataColumnInfo(nameof(EventType), FieldAlignment.Left, System.TypeCode.String,
                    ColumnInfoOptions.Sort | ColumnInfoOptions.Filter),

                new DataColumnInfo(nameof(StartTime), FieldAlignment.Center, System.TypeCode.DateTime,
                    ColumnInfoOptions.Sort | ColumnInfoOptions.DefaultForSorting),

                new DataColumnInfo(nameof(EndTime), FieldAlignment.Center, System.TypeCode.DateTime,
                    ColumnInfoOptions.Sort),

                new DataColumnInfo(nameof(Duration), FieldAlignment.Center, System.TypeCode.String,
                    new EventDurationConverter(), ColumnInfoOptions.Sort),

				new DataColumnInfo(nameof(Phase), FieldAlignment.Center, System.TypeCode.String,
                    ColumnInfoOptions.Sort | ColumnInfoOptions.Filter),

                new DataColumnInfo(nameof(ResidualVoltage), FieldAlignment.Center, System.TypeCode.Double,
                    ColumnInfoOptions.Sort)
            );
        }

        public LocalizedPQMultiphaseEvent(PQEvent ipEvent, double nominalVoltage)
            : base(ipEvent)
        {
            var ph = ipEvent.GetSubEventPhases();

            // Each tuple pairs a PhaseType with an integer, and PhaseList receives only the
            // integers.
            PhaseList.AddRange(ph.Select(x => x.Item2));

            // With no tuples at all, the phase text is the not-applicable label rather than an
            // empty string.
            phaseField = ph.Any() ? GetPhaseText(ph) : Localization.NotApplicable; 

            //Set Event type
		    if (((long) ipEvent.Type & 0xFFFFF000) > 0)
		    {
		        // Any event-type bit inside the mask tested above selects the single system-events
		        // label; otherwise the type goes to the per-type localization lookup.
		        EventTypeField = Resources.EventTypeSystemEvents;
		    }
		    else
		    {
		        EventTypeField = Localization.GetEventTypeList(ipEvent.Type);
		    }


			//Set unit
			residualVoltage = ipEvent.GetResidualVoltage(nominalVoltage);
			// The unit comes from the first sub-event only; First throws InvalidOperationException
			// if SubEvents is empty.
			unitField = Localization.GetUnit(ipEvent.SubEvents.First().Unit, ipEvent.SubEvents.First().UnitPrefix);
		}

		/// <summary>
		/// Joins each phase's localized text with ", ", using the neutral description with number 0
		/// for Neutral entries. For two entries with texts A and B the builder holds "A, B, ", and
		/// cutting two characters gives "A, B". An empty sequence returns an empty string.
		/// </summary>
		private static string GetPhaseText(IEnumerable<System.Tuple<PhaseType, int>> phaseInfo)
		{
			var result = new StringBuilder();
			foreach (var phaseInfoElement in phaseInfo)
			{
				if (phaseInfoElement.Item1 == PhaseType.Neutral)
				{
					result.Append(Localization.GetPhaseDescription(PhaseType.Neutral, 0));
				}
				else
				{
					result.Append(Localization.GetPhase(phaseInfoElement.Item1, phaseInfoElement.Item2));
				}

				result.Append(", ");
			}

			if (result.Length > 2)
			{
				result.Length -= 2; //remove trailing ", "
			}

			return result.ToString();
		}
	}
}
