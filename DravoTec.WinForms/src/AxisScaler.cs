/*
 * Works out axis bounds, tick spacing and label positions for a linear axis, or for a logarithmic
 * one when the axis LogBase is non-zero. Style flags on the owning axis turn on forcing zero into
 * the range, automatic minor steps and halving of the top value. Label walking begins in
 * GetFirstLabelPosition, which resets and places the inherited data cursor, and continues through
 * repeated GetNextLogTick calls that share the Step field.
 */
using DravoTec.WinForms.Internal;
#region Imports

using System;

#endregion

namespace DravoTec.WinForms
{
	internal class AxisScaler : ScaleBase, AxisScaleCalculator
	{
		public AxisScaler(Axis axis, IDataArray data, int count) : base(axis, data, count)
		{
		}

		/// <summary>
		/// On a linear axis both bounds snap outward to multiples of a power of ten, trying finer
		/// powers until the span is within 110% of the range: min 3 and max 87 give range 84 and
		/// unit 10, and 0 to 90 spans 90, under 92.4, so the loop stops.
		/// </summary>
		public virtual void AdjustLogRange(ref double min, ref double max)
		{
			bool forceZero = (OwnerAxis.Style & AxisStyles.ForceZero) != 0;
			double logBase = OwnerAxis.LogBase;
			if (logBase == 0.0)
			{
				// Forcing zero widens the range to contain zero, and the lower bound is then kept
				// rather than rounded.
				if (forceZero)
				{
					if (min > 0.0)
					{
						min = 0.0;
					}
					if (max < 0.0)
					{
						max = 0.0;
					}
				}
				double range = Math.Abs(max - min);
				if (range == 0.0)
				{
					// Equal bounds have no span to round and would make Log10 fail, so they are
					// left unchanged.
					return;
				}
				int exponent = (int)GeometryHelper.FloorWithTolerance(Math.Log10(range));
				double low = min;
				double high = max;
				do
				{
					double unit = Math.Pow(10.0, exponent);
					high = GeometryHelper.CeilingWithTolerance(max / unit) * unit;
					if (!forceZero)
					{
						low = GeometryHelper.FloorWithTolerance(min / unit) * unit;
					}
					exponent--;
				}
				while (Math.Abs(high - low) > 1.1 * range);
				min = low;
				max = high;
			}
			else
			{
				if (forceZero)
				{
					min = 0.0;
				}
				else
				{
					// Floor and ceiling of ToLogValue put both bounds on whole powers of LogBase.
					min = Math.Pow(logBase, GeometryHelper.FloorWithTolerance(OwnerAxis.ToLogValue(min)));
				}
				max = Math.Pow(logBase, GeometryHelper.CeilingWithTolerance(OwnerAxis.ToLogValue(max)));
			}
		}

		public virtual void ComputeTickSpacing(double range, ref double max, ref double step)
		{
			AxisFormat format = OwnerAxis.LabelsFormat.Format;
			int decimals = GetEffectiveDecimals(format, OwnerAxis.LabelsFormat.Decimals);
			// Subtracting 0.5 before flooring gives a unit of about a tenth of the range: range
			// 100 gives unit 10, so a max of 23 rounds up to 30.
			int exponent = (int)GeometryHelper.FloorWithTolerance(Math.Log10(range) - 0.5);
			double unit = Math.Pow(10.0, exponent);
			double precision = Math.Pow(10.0, decimals);
			double top = GeometryHelper.CeilingWithTolerance(max / unit) * unit;
			// If rounding overshoots by more than 10% of the range, a unit ten times finer is
			// tried, but only while it is still coarser than the label decimals allow.
			if (top - max > 0.1 * range)
			{
				unit /= 10.0;
				if (unit > Math.Pow(10.0, -decimals))
				{
					top = GeometryHelper.CeilingWithTolerance(max / unit) * unit;
				}
			}
			if ((OwnerAxis.Style & AxisStyles.AutoMinorStep) != 0)
			{
				if (top >= 2.0 * max)
				{
					step = top / 10.0;
				}
				else
				{
					// The leading digit of top selects the minor step: top 30 with unit 10 gives
					// digit 3 and a step of 10. A leading 1 is read as 10 at a tenth of the unit.
					int digit = (int)GeometryHelper.FloorWithTolerance(top / unit);
					if (digit == 1)
					{
						digit = 10;
						unit /= 10.0;
					}
					if (digit <= 5)
					{
						step = 1.0;
					}
					else if (digit == 6 || digit == 8 || digit == 10)
					{
						step = 2.0;
					}
					else if (digit == 7)
					{
						step = 7.0;
					}
					else if (digit == 9)
					{
						step = 3.0;
					}
					step = step * unit;
				}
			}
			else
			{
				step = 0.0;
			}
			if ((OwnerAxis.Style & AxisStyles.AllowHalf) != 0 && top >= max * 2.0 && top > 2.0 / precision)
			{
				top /= 2.0;
			}
			max = GeometryHelper.CeilingWithTolerance(top * precision) / precision;
			step = GeometryHelper.CeilingWithTolerance(step * precision) / precision;
		}

		/// <summary>
		/// Without AutoFirstLabel it returns 0. A log axis only scales Step by LogBase to the power
		/// value minus offset, and a linear axis rounds value up to a multiple of Step and scans
		/// the data from there.
		/// </summary>
		public virtual double GetFirstLabelPosition(double value, double offset, double step, ref bool changed)
		{
			this.Initialize();
			Step = Math.Abs(step);
			value = SeekValue(value, offset);
			if ((OwnerAxis.Style & AxisStyles.AutoFirstLabel) == 0)
			{
				return 0.0;
			}
			if (OwnerAxis.LogBase != 0.0)
			{
				Step *= Math.Pow(OwnerAxis.LogBase, value - offset);
			}
			else
			{
				double first = Math.Ceiling(value / Step) * Step;
				return ScanValues(true, first - value, ref first);
			}
			return 0.0;
		}

		public virtual double GetNextLogTick(double value, double limit, out bool fromData, out bool showLabel, ref double position)
		{
			showLabel = true;
			fromData = IsEnabled();
			value = ResolveValue(value);
			double logBase = OwnerAxis.LogBase;
			if (logBase != 0.0)
			{
				// Step moves up one power once value nears the next power: with base 10 and Step
				// 1, any value above 9.1 raises Step to 10.
				if (value + Step > Step * logBase + Step / logBase)
				{
					Step *= logBase;
					showLabel = true;
				}
				else
				{
					showLabel = value == Step || (OwnerAxis.Style & AxisStyles.ShowIntermediateLogLabels) != 0;
				}
			}
			return ScanValues(false, Step, ref position);
		}

		protected override double Adjust(double value)
		{
			return value + Step;
		}

		/// <summary>
		/// Each interface member forwards to a public virtual method, so overrides also apply
		/// through the interface.
		/// </summary>
		bool AxisScaleCalculator.UseDataRange() { return IsEnabled(); }
		void AxisScaleCalculator.Adjust(ref double min, ref double max) { AdjustLogRange(ref min, ref max); }
		void AxisScaleCalculator.RoundStep(double range, ref double step, ref double minorStep) { ComputeTickSpacing(range, ref step, ref minorStep); }
		double AxisScaleCalculator.GetStep(double value, double offset, double step, ref bool changed) { return GetFirstLabelPosition(value, offset, step, ref changed); }
		double AxisScaleCalculator.AdjustStep(double value, double offset, double step, ref bool changed) { return GetFirstLabelPosition(value, offset, step, ref changed); }
		double AxisScaleCalculator.GetNextStep(double value, double limit, out bool fromData, out bool showLabel, ref double position) { return GetNextLogTick(value, limit, out fromData, out showLabel, ref position); }
		string AxisScaleCalculator.FormatLabel(double value, ValueFormat format) { return FormatValue(value, format); }

		public virtual string FormatValue(double value, ValueFormat format)
		{
			return format.FormatNumber(value);
		}

		private int GetEffectiveDecimals(AxisFormat format, int decimals)
		{
			if (format == AxisFormat.Percentage)
			{
				decimals += 2;
			}
			else if (format == AxisFormat.Scientific)
			{
				// Scientific labels lose one decimal per order of magnitude of the largest bound:
				// 5000 gives ceil(3.7) - 1 = 3.
				double largest = Math.Max(Math.Abs(OwnerAxis.Min), Math.Abs(OwnerAxis.Max));
				int magnitude = (int)(Math.Ceiling(Math.Log10(largest)) - 1.0);
				decimals -= magnitude;
			}
			return decimals;
		}
	}
}
