/*
 * Turns a record's dip, swell and interruption events into report variables. For each event type,
 * in the order swell, dip, interruption, it counts events into a residual-voltage by duration
 * table and emits one variable per cell. Interruptions also get threshold variables, and a final
 * variable holds the longest interruption in seconds. Every step is lazy, so EventCount is filled
 * in only as the returned sequence is enumerated.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Stimulsoft.Report.Dictionary;
using static Elsalix.PowerView.PQ.EventType;
using static Elsalix.PowerView.Presentation.Localization;

namespace Elsalix.PowerView.Reporting.EN50160
{
	public class En50160EventsGenerator
	{
		/// <summary>
		/// Per-type totals, starting at zero. Each type's entry is overwritten, not added to, when
		/// that type's table is computed, so enumerating the variables twice leaves the same
		/// totals.
		/// </summary>
		public readonly IDictionary<EventType, int> EventCount = new Dictionary<EventType, int>
		{
			{ EventType.Dip, 0},
			{ EventType.Swell, 0},
			{ EventType.Interruption, 0},
		};

		public IEnumerable<StiVariable> GetEventPlaceholderValues(PQDataSingleRecord rec,
			IIntervalsProvider intervalsProvider, IPQCriteriaProvider criteriaProvider)
		{
			var variablePairs = new[]
			{
				Tuple.Create(Swell, "SwellC{0}{1}"),
				Tuple.Create(Dip, "DipC{0}{1}"),
				Tuple.Create(EventType.Interruption, "IntC{0}{1}")
			};

			foreach (var (type, tableName) in variablePairs)
			{
				foreach (var placeholder in GetEventPlaceholderValues(rec, type, tableName, intervalsProvider, criteriaProvider))
				{
					yield return placeholder;
				}
			}

			// DefaultIfEmpty makes the maximum 0 when there are no interruption sub-events.
			// Dividing by 1000d gives seconds, so 2500 ms is written as "2.5".
			var maxDuration = rec.PQRecord.GetAllSubEvents().Where(e => e.Type == EventType.Interruption).Select(e => e.DurationMs).DefaultIfEmpty().Max() / 1000d;
			var variable = new StiVariable("T11IntDurMax", maxDuration.ToString("0.0"));
			yield return variable;
		}

		private IEnumerable<StiVariable> GetEventPlaceholderValues(PQDataSingleRecord rec, EventType type,
			string tableName, IIntervalsProvider intervalsProvider, IPQCriteriaProvider criteriaProvider)
		{
			var scaler = new BasicScaler();
			// First throws if the criteria list has no voltage entry, so a voltage criterion is a
			// precondition for every event type.
			var criteria = criteriaProvider.List.First(x => x.QuantityInfo.QuantityType == QuantityType.Voltage);
			// Removes the unit prefix from the reference value, so the counter receives the
			// criterion in base units.
			var criteriaValueInVolts = scaler.ChangePrefix(criteria.UnitInfo.UnitPrefix, (float)criteria.ReferenceValue, UnitPrefix.None);

			var durations = GetDurations(type, criteriaProvider);
			var classes = EN50160DefaultCriteriaProvider.GetEventResidualVoltageClassesInPercent(type);
			var counter = new VoltageQualityEventCounter(criteriaValueInVolts, durations, classes);
			var table = counter.GetEventCountsForType(intervalsProvider.GetEvents(), type);
			// Sums every cell of the two-dimensional table, giving the type's total event count.
			EventCount[type] = table.Cast<int>().Select(val => val).Sum();

			for (int i = 0; i <= table.GetUpperBound(0); i++)
			{
				for (int j = 0; j <= table.GetUpperBound(1); j++)
				{
					// Row and column numbers in the name are 1-based, so cell [0,2] of the dip
					// table becomes DipC13.
					yield return new StiVariable((tableName).FormatWith(i + 1, j + 1), table[i, j]);
				}
			}

			if (type == Interruption)
			{
				var isA3Device = rec.PQRecordProperties.ActualInstrumentUsed.Family == Family.A3;
				// For the A3 family the stored threshold is multiplied by 100, so 0.05 becomes 5.
				// Other families use InterruptPercentage as it is.
				var threshold = isA3Device
					? rec.PQRecordProperties.ActualSettingsUsed.InterruptTreshold * 100
					: rec.PQRecordProperties.ActualSettingsUsed.InterruptPercentage;
				yield return new StiVariable("Interruptions_Threshold", GetValueWithUnit(threshold, Unit.Percent));
				// The upper bound of the first duration class is the long-interruption threshold
				// built by GetDurations.
				var timeString = GetDurationShort(TimeSpan.FromMilliseconds(durations.First().To));
				yield return new StiVariable("Interruptions_LongTimeThreshold", timeString);
				yield return new StiVariable("Duration_Interruption", GetString("Duration"));
			}
		}

		private static IEnumerable<Range<int>> GetDurations(EventType type, IPQCriteriaProvider criteriaProvider)
		{
			IEnumerable<Range<int>> GetInterruptDurations(TimeSpan span)
			{
				return new ReadOnlyCollection<Range<int>>(new[]
				{
					new Range<int>(0, (int)span.TotalMilliseconds),
					new Range<int>((int)span.TotalMilliseconds, int.MaxValue)
				});
			}

			// Interruptions use two classes split at the configured long-interruption threshold,
			// so a 180 s threshold gives 0 to 180000 ms and 180000 ms to int.MaxValue. Casting to
			// int drops fractional milliseconds. Dips and swells use the default EN50160 duration
			// classes.
			return type == EventType.Interruption ? GetInterruptDurations(criteriaProvider.Settings.LongInterruptionTimeThreshold) :
				EN50160DefaultCriteriaProvider.GetEventDurationClassesInMs(type);
		}
	}
}
