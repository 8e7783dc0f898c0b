/*
 * Derives a tan phi channel at totals level from phase-1, 30-minute power measurements. The
 * consumed direction pairs positive active power with positive inductive reactive power, and the
 * generated direction pairs the negative counterparts. The result is the point-by-point ratio of
 * reactive to active power. It is null when either input measurement is missing.
 */
using System;
using System.Linq;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using static Elsalix.PowerView.PQ.En50160ReportParameters;
using static Elsalix.PowerView.PQ.QuantityType;

namespace Elsalix.PowerView.Reporting.EN50160
{
	
	public class En50160TangensChannelCalculator
	{
		private readonly PQDataSingleRecord _record;

		public En50160TangensChannelCalculator(PQDataSingleRecord record)
		{
			_record = record;
		}

		/// <summary>
		/// Any direction other than Consumed or Generated throws ArgumentOutOfRangeException.
		/// </summary>
		public PQChannel GetTangensChannel(Direction direction)
		{
			switch (direction)
			{
				case Direction.Consumed:
					return GetTangensChannel(ActivePowerPositive, ReactivePowerInductivePositive);
				case Direction.Generated:
					return GetTangensChannel(ActivePowerNegative, ReactivePowerInductiveNegative);
			}

			throw new ArgumentOutOfRangeException();
		}

		private PQChannel GetTangensChannel(QuantityType first, QuantityType second)
		{
			var bestTanChannel = new PQChannel(new QuantityInfo(Tangens, PhaseType.Totals));
			var firstChannel = GetFirstPhaseChannel(first);
			var secondChannel = GetFirstPhaseChannel(second);
			
			if (firstChannel == null || secondChannel == null)
			{
				return null;
			}

			// The output has one slot per sample of the active power series. The loop below also
			// runs over that series' length.
			var tans = new float[firstChannel.AsArray.Length];

			for (int i = 0; i < firstChannel.Length; i++)
			{
				// tan phi is the reactive power over the active power; a gap in either series, or
				// no active power, leaves no value in that slot.
				var firstVal = firstChannel.AsArray[i];
				var secondVal = secondChannel.AsArray[i];
				tans[i] = firstVal.IsFinite() && secondVal.IsFinite() && firstVal != 0 ? secondVal / firstVal : float.NaN;
			}

			// The result is stored as a 30-minute measurement that reuses the active power
			// measurement's unit info.
			var measurement = new PQMeasurement(IntervalType.Interval30Min, firstChannel.UnitInfo,
				tans);
			bestTanChannel.AddMeasurement(measurement);

			return bestTanChannel;
		}

		private PQMeasurement GetFirstPhaseChannel(QuantityType qType)
		{
			// Filters to 30-minute measurements of the requested quantity, keeps phase 1, and
			// returns null if none match.
			return _record.PQRecord.GetMeasurements
				(x => x.QuantityType == qType, type => type == IntervalType.Interval30Min).FilterByPhase(1).FirstOrDefault();
		}
	}
}
