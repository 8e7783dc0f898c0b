/*
 * Builds two rows of a harmonic results table from one set of measurements: a line-to-line voltage
 * row and a total-current row. Each row first finds the largest aggregated value of its quantity
 * and the position where it occurs. That position is then used to read THD and the relative
 * harmonic values for orders 3 to 13 from other measurement series. Limits come from the voltage
 * distortion criteria at the nominal voltage and from the TDD calculator.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.PQ.Calculator;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.V3.Common.Mean;
using Elsalix.PowerView.Reporting.IEEE519;

namespace Elsalix.PowerView.Reporting.LANRIMEX
{
	class HarmonicMeasurementResultTable
	{
		private readonly VoltageDistortionCriteria _voltageDistortion;
		private readonly Ieee519TddCalculator _tddCalculator;
		private readonly IRecordIntervalAggregator _aggregator;
		private readonly float _nominalVoltage;
		private readonly IPhaseLogic _phaseLogic;
		/// <summary>
		/// Handed to the aggregator each time a measurement series is reduced to interval values.
		/// </summary>
		private readonly ICalculator _calculator = new DummyCalc();

		/// <summary>
		/// Each order becomes a result key, from "H3" to "H13".
		/// </summary>
		private static readonly int[] SupportedHarmonics = { 3, 5, 7, 9, 11, 13 };

		public HarmonicMeasurementResultTable(
			VoltageDistortionCriteria voltageDistortion,
			Ieee519TddCalculator tddCalculator,
			IRecordIntervalAggregator aggregator,
			float nominalVoltage,
			IPhaseLogic phaseLogic)
		{
			_voltageDistortion = voltageDistortion;
			_tddCalculator = tddCalculator;
			_aggregator = aggregator;
			_nominalVoltage = nominalVoltage;
			_phaseLogic = phaseLogic;
		}

		/// <summary>
		/// The enumerable is lazy: the voltage row is built first, and the current row only when
		/// enumeration continues.
		/// </summary>
		public IEnumerable<HarmonicMeasurementResult> GetResults(IEnumerable<IMeasurementInfo> phase)
		{
			yield return GetResultsVoltage(phase, _nominalVoltage);
			yield return GetResultsCurrent(phase);
		}

		private HarmonicMeasurementResult GetResultsCurrent(IEnumerable<IMeasurementInfo> phase)
		{
			HarmonicMeasurementResult result = new HarmonicMeasurementResult();
			result.SetString("Measurement", Localization.GetQuantityType(QuantityType.CurrentHarmonic) + " ");
			// The current row uses the position of its own maximum for both THD and the harmonic
			// lookups.
			var max = GetMaxMeasurementValue(phase, QuantityType.CurrentHarmonic, PhaseType.Totals);
			int index = max.Item1;
			float current = max.Item2;
			result.SetString("Max", current.ToString("0.00 [" + Localization.GetUnit(Unit.Amps) + "]"));
			current = GetThd(phase, QuantityType.ThdiThdC, _phaseLogic.GetPhase(QuantityType.ThdiThdC), index);
			result.Set("Thd", current);
			// For current, the limit is the IEEE 519 TDD limit rather than a THD limit, yet it is
			// stored under the same "ThdLimit" key as the voltage row.
			current = (float)_tddCalculator.GetTddLimits().GetLimit();
			result.Set("ThdLimit", current);
			foreach (int harmonicNo in SupportedHarmonics)
			{
				current = GetHarmonicValue(phase, QuantityType.HarmCurrRelative, _phaseLogic.GetPhase(QuantityType.HarmCurrRelative), harmonicNo, index);
				result.Set("H" + harmonicNo, current);
			}
			return result;
		}

        private HarmonicMeasurementResult GetResultsVoltage(IEnumerable<IMeasurementInfo> phase, double nominalVoltage)
		{
			HarmonicMeasurementResult result = new HarmonicMeasurementResult();
			result.SetString("Measurement", Localization.GetQuantityType(QuantityType.VoltageHarmonic) + " (" + Localization.GetString("VoltagePhaseLL") + ")");
			var max = GetMaxMeasurementValue(phase, QuantityType.VoltageHarmonic, PhaseType.Line);
			int index = max.Item1;
			float current = max.Item2;
			result.SetString("Max", current.ToString("0.00 [" + Localization.GetUnit(Unit.Volts) + "]"));
			current = GetThd(phase, QuantityType.ThdfThdR, _phaseLogic.GetPhase(QuantityType.ThdfThdR), index);
			result.Set("Thd", current);
			current = (float)_voltageDistortion.GetApplicableDistortion(nominalVoltage).Thd;
			result.Set("ThdLimit", current);
			foreach (int harmonicNo in SupportedHarmonics)
			{
				current = GetHarmonicValue(phase, QuantityType.HarmVoltRelative, _phaseLogic.GetPhase(QuantityType.HarmVoltRelative), harmonicNo, index);
				result.Set("H" + harmonicNo, current);
			}
			return result;
		}

		/// <summary>
		/// Returns the value at the given position of the first Cycle1 series matching the
		/// quantity, phase and harmonic order, or NaN when no series matches.
		/// </summary>
		private float GetHarmonicValue(IEnumerable<IMeasurementInfo> phase, QuantityType qType, PhaseType pType, int harmonicNo, int index)
		{
            IEnumerable<IMeasurementInfo> measurements = phase.Where(x => x.QuantityInfo.QuantityType == qType
                && x.QuantityInfo.PhaseType == pType
                && x.IntervalType == IntervalType.Cycle1
                && x.QuantityInfo.HarmonicNumber == harmonicNo
                && x.QuantityInfo.PhaseNumber != PhaseNo.Invalid);

			if (measurements.Any())
			{
                return measurements.First().Data[index];
            }
			return float.NaN;
		}

        /// <summary>
        /// Reads THD from the Avg200Ms series, not from the Cycle1 or Normal series that the other
        /// lookups use.
        /// </summary>
        private float GetThd(IEnumerable<IMeasurementInfo> phase, QuantityType qType, PhaseType pType, int index)
		{
			IEnumerable<IMeasurementInfo> measurements = phase.Where(x => x.QuantityInfo.QuantityType == qType
                && x.IntervalType == IntervalType.Avg200Ms
				&& x.QuantityInfo.PhaseType == pType
				&& x.QuantityInfo.PhaseNumber != PhaseNo.Invalid);

			if (measurements.Any())
			{
				return measurements.First().Data[index];
			}
			return float.NaN;
		}

        private (int Index, float Value) GetMaxMeasurementValue(IEnumerable<IMeasurementInfo> phase, QuantityType qType, PhaseType pType)
		{
            IEnumerable<IMeasurementInfo> measurements = phase.Where(x => x.QuantityInfo.QuantityType == qType
				&& x.QuantityInfo.PhaseType == pType
				&& x.IntervalType == IntervalType.Normal
				&& x.QuantityInfo.PhaseNumber > PhaseNo.Invalid
				&& x.QuantityInfo.PhaseNumber != PhaseNo.Invalid);

			return GetMaximumValue(measurements);
        }

        /// <summary>
        /// A candidate replaces the running maximum only when it is strictly greater, so on a tie
        /// the earlier series keeps its position. With no series, or with no maximum above zero,
        /// the result is (0, 0). For example, maxima of 4.5 at position 1 and then 3.0 give (1,
        /// 4.5).
        /// </summary>
        private (int Index, float Value) GetMaximumValue(IEnumerable<IMeasurementInfo> measurements)
		{
			float max = 0;
			int index = 0;
			foreach (IMeasurementInfo meas in measurements)
			{
                float[] value = _aggregator.GetInterval(meas.Data, _calculator);
                float current = value.MaxFinite();
                if (current > max)
				{
					max = current;
                    // The position refers to the aggregated array and not to the raw Data array.
                    index = EnumerableHelper.IndexOf(value, current);
				}
            }
            return (index, max);
		}

	}
}
