using DravoTec.WinForms.Internal;
namespace DravoTec.WinForms
{
using System;
using System.Globalization;
	/// <summary>
	/// Handles the ticks and labels of a date time axis.
	/// </summary>
	internal class DateTimeScale : ScaleBase, AxisScaleCalculator
	{
		#region Fields

		private bool			alignToMonthEnd		;
		private bool			monthStep			;
		private bool			yearStep			;
		private bool			halfMonthStep		;
		private bool			weekStep			;
		private bool			quarterStep			;
		private int				lastYear			;
		private string			format				;
		private string			formatAfter			;
		/// <summary>
		/// Rows of three: threshold, step and minor step, ordered by falling threshold so the first
		/// threshold below the requested step wins.
		/// </summary>
		private static double[]	scaleFactors		= new double[]
		{
			180d, 365d, 30d,
			90d, 180d, 30d,
			60d, 90d, 30d,
			30d, 60d, 15d,
			14d, 30d, 7d,
			7d, 15d, 7d,
			1d, 7d, 1d,
			0.5, 1d, 1d,
			0.25, 0.5, 0.041666666666666664,
			0.125, 0.25, 0.041666666666666664,
			0.08333333333333333, 0.125, 0.041666666666666664,
			0.041666666666666664, 0.08333333333333333, 0.041666666666666664,
			0.020833333333333332, 0.041666666666666664, 0.010416666666666666,
			0.010416666666666666, 0.020833333333333332, 0.003472222222222222,
			0.006944444444444444, 0.010416666666666666, 0.003472222222222222,
			0.003472222222222222, 0.006944444444444444, 0.003472222222222222,
			0.0006944444444444445, 0.003472222222222222, 0.0006944444444444445,
			0.00034722222222222224, 0.0006944444444444445, 0.00017361111111111112,
			0.00017361111111111112, 0.00034722222222222224, 5.787037037037037e-05,
			0.00011574074074074075, 0.00017361111111111112, 5.787037037037037e-05,
			5.787037037037037e-05, 0.00011574074074074075, 5.787037037037037e-05,
			1.1574074074074073e-05, 5.787037037037037e-05, 1.1574074074074073e-05,
			5.787037037037037e-06, 1.1574074074074073e-05, 1.1574074074074073e-05
		};
		#endregion Fields

		#region Constructors

		/// <summary>
		/// Constructs a <see cref="DateTimeScale"/> object.
		/// </summary>
		/// <param name="axis">The axis to which the scale applies.</param>
		/// <param name="values">Data values.</param>
		/// <param name="index">The data index that the values belong to.</param>
		public DateTimeScale(Axis axis, IDataArray values, int index)
			: base(axis, values, index)
		{
		}
		#endregion Constructors

		#region Methods

		/// <summary>
		/// Leaves the range unchanged.
		/// </summary>
		/// <param name="min">Lower limit.</param>
		/// <param name="max">Upper limit.</param>
		public void ClampRange(ref double min, ref double max)
		{
		}

		/// <summary>
		/// Rounds a requested step to one of the known time steps and computes the minor step.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="step"></param>
		/// <param name="minorStep"></param>
		public void ComputeStep(double value, ref double step, ref double minorStep)
		{
			double years;
			double newStep;
			double newMinorStep;
			AxisFormat axisFormat;

			if (step > 365)
			{
				// Steps over a year are rounded up to whole years; 400 days becomes 2 years (730),
				// with a minor step of 1 year (365).
				years = Math.Ceiling(step / 365);
				step = years * 365;
				minorStep = Math.Ceiling(years / 10) * 365;
				return;
			}

			newStep = 0;
			newMinorStep = 0;
			axisFormat = this.OwnerAxis.LabelsFormat.Format;

			// Axes that show neither time nor date-time never get steps under one day.
			if (axisFormat != AxisFormat.Time && axisFormat != AxisFormat.DateTime && step < 1)
			{
				step = 1;
			}
			else
			{
				for (int i = 0; i < scaleFactors.Length; i += 3)
				{
					if (step > scaleFactors[i])
					{
						newStep = scaleFactors[i + 1];
						newMinorStep = scaleFactors[i + 2];
						break;
					}
				}
			}

			// No row matched, which happens only for steps at or below the smallest threshold; the
			// step stays as is and doubles as the minor step.
			if (newStep == 0)
			{
				minorStep = step;
				return;
			}

			step = newStep;
			// Without the automatic minor step style, the minor step is cleared.
			if ((this.OwnerAxis.Style & AxisStyles.AutoMinorStep) == 0)
				minorStep = 0;
			else
				minorStep = newMinorStep;
		}

		/// <summary>
		/// Computes the offset of the first tick and prepares the label formats.
		/// </summary>
		/// <param name="min">The lower limit of the range.</param>
		/// <param name="origin">The origin of the step sequence.</param>
		/// <param name="step">The requested step.</param>
		/// <param name="refreshFormat">Whether the label formats are recomputed.</param>
		/// <returns>The offset of the first tick.</returns>
		public double ComputeNextTick(double min, double origin, double step, ref bool refreshFormat)
		{
			bool centered = false;
			DateTime dt;
			double tick;

			this.Initialize();
			this.Step = Math.Abs(step);
			min = base.SeekValue(min, origin);
			this.monthStep = this.yearStep = this.halfMonthStep = this.weekStep = this.alignToMonthEnd = this.quarterStep = false;
			this.lastYear = -1;

			if (this.Step >= 365)
			{
				this.yearStep = true;
				// Only single-year steps, under 730 days, count as centered.
				centered = this.Step < 730;
			}
			else
			{
				int months = (int)this.Step / 30;

				// Any whole multiple of 30 days is treated as a month step; 90 also marks
				// quarters.
				if (months * 30 == this.Step)
				{
					this.monthStep = true;
					if (months == 3)
					{
						this.quarterStep = true;
						centered = true;
					}
					else
						centered = months == 1;
				}
				else
				if (this.Step == 15)
					this.halfMonthStep = true;
				else
				if (this.Step == 7)
					this.weekStep = true;
			}

			this.format = null;
			this.formatAfter = null;

			// Without automatic first label the offset is 0 and format stays null, so labels are
			// formatted as plain numbers.
			if ((this.OwnerAxis.Style & AxisStyles.AutoFirstLabel) == 0)
				return 0;

			if ((this.OwnerAxis.Style & AxisStyles.AutoCenter) != 0 && centered)
				refreshFormat = true;

			// Ticks snap to month ends from here on, so Adjust keeps landing on the last day of
			// each month.
			this.alignToMonthEnd = true;

			if (refreshFormat)
			{
				this.format = this.OwnerAxis.LabelsFormat.CustomFormat;
				this.formatAfter = null;

				if (!string.IsNullOrEmpty(this.format))
				{
					// Custom format fields split by ';': 0 for other steps, 1 months, 2 text
					// appended on a year change, 3 quarters, 4 years.
					string[] formats = this.format.Split(new char[] { ';' });

					if (this.monthStep)
					{
						if (this.quarterStep)
							this.format = formats.Length < 4 ? null : formats[3];
						else
							this.format = formats.Length < 2 ? null : formats[1];
						this.formatAfter = formats.Length < 3 ? null : formats[2];
					}
					else
					if (this.yearStep)
						this.format = formats.Length < 5 ? null : formats[4];
					else
						this.format = formats[0];
				}

				// Default suffix added to a month label where the year changes.
				if (this.formatAfter == null)
					this.formatAfter = " `yy";

				if (this.format == null || this.format.Length == 0)
				{
					if (this.monthStep)
					{
						if (this.quarterStep)
							this.format = "Q{q}";
						else
							this.format = this.OwnerAxis.LabelsFormat.Format != AxisFormat.LongDate ? "MMM" : "MMMM";
					}
					else
					if (this.yearStep)
						this.format = "yyyy";
					else
						this.format = null;
				}
			}

			dt = PersistenceHelper.ToDateTime(min);
			if (this.monthStep)
			{
				if (this.quarterStep)
				{
					// Moves to the last month of the quarter; May gives (5+2)/3*3 = 6, so June 30.
					int quarterEnd = (dt.Month + 2) / 3 * 3;
					dt = new DateTime(dt.Year, quarterEnd, DateTime.DaysInMonth(dt.Year, quarterEnd));
				}
				else
				{
					int days = DateTime.DaysInMonth(dt.Year, dt.Month);
					if (dt.Day != days)
						dt = new DateTime(dt.Year, dt.Month, days);
				}
			}
			else
			if (this.halfMonthStep)
			{
				if (dt.Day <= 15)
					dt = new DateTime(dt.Year, dt.Month, 15);
				else
					dt = new DateTime(dt.Year, dt.Month, DateTime.DaysInMonth(dt.Year, dt.Month));
			}
			else
			if (this.weekStep)
				dt = dt.AddDays(7 - (int)dt.DayOfWeek);
			else
			if (this.yearStep)
				dt = new DateTime(dt.Year, 12, DateTime.DaysInMonth(dt.Year, 12));
			else
				dt = PersistenceHelper.ToDateTime(Math.Ceiling(min / this.Step) * this.Step);

			tick = PersistenceHelper.DateToDouble(dt);
			return this.ScanValues(true, tick - min, ref tick);
		}

		/// <summary>
		/// Returns the next step of the step sequence.
		/// </summary>
		/// <param name="min">The lower limit of the range to which the step applies.</param>
		/// <param name="max">The upper limit of the range to which the step applies.</param>
		/// <param name="justFinished">Set when the scale is enabled.</param>
		/// <param name="exceeded">Always set to true.</param>
		/// <param name="step">The resolved step value.</param>
		/// <returns>The proposed step.</returns>
		public double GetScaledTick(double min, double max, out bool justFinished, out bool exceeded, ref double step)
		{
			double next;

			exceeded = true;
			justFinished = this.IsEnabled();
			// An empty or reversed range returns a step of 1 and does no scanning.
			if (min >= max)
			{
				if (this.IsEnabled())
					step = this.ResolveValue(min);
				return 1;
			}

			min = this.ResolveValue(min);
			next = this.Adjust(min);
			return this.ScanValues(false, next - min, ref step);
		}

		/// <summary>
		/// Returns the next tick.
		/// </summary>
		/// <param name="tick">The last tick.</param>
		/// <returns>The next tick.</returns>
		protected override double Adjust(double tick)
		{
			DateTime dt;

			dt = PersistenceHelper.ToDateTime(tick);
			if (this.monthStep)
			{
				// Month count comes from the step in 30-day units, so 90 adds three months.
				dt = dt.AddMonths((int)(this.Step / 30));
				if (this.alignToMonthEnd)
				{
					int days = DateTime.DaysInMonth(dt.Year, dt.Month);
					// Adding months can land before month end (Jan 31 plus 1 month is Feb 28, plus
					// 1 more is Mar 28), so the day is pushed back to month end.
					if (dt.Day < days)
						dt = dt.AddDays(days - dt.Day);
				}
			}
			else
			if (this.yearStep)
			{
				dt = dt.AddYears((int)(this.Step / 365));
			}
			else
			if (this.halfMonthStep)
			{
				int days = DateTime.DaysInMonth(dt.Year, dt.Month);

				// Half month ticks alternate between the 15th and the last day of the month.
				if (dt.Day < 15)
					dt = new DateTime(dt.Year, dt.Month, 15);
				else
				if (dt.Day == days)
				{
					dt = new DateTime(dt.Year, dt.Month, 15);
					dt = dt.AddMonths(1);
				}
				else
					dt = new DateTime(dt.Year, dt.Month, days);
			}
			else
			{
				return tick + this.Step;
			}

			return PersistenceHelper.DateToDouble(dt);
		}

		/// <summary>
		/// Formats the label of a tick.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="format"></param>
		/// <returns></returns>
		bool AxisScaleCalculator.UseDataRange() { return IsEnabled(); }
		void AxisScaleCalculator.Adjust(ref double min, ref double max) { ClampRange(ref min, ref max); }
		void AxisScaleCalculator.RoundStep(double range, ref double step, ref double minorStep) { ComputeStep(range, ref step, ref minorStep); }
		double AxisScaleCalculator.GetStep(double value, double offset, double step, ref bool changed) { return ComputeNextTick(value, offset, step, ref changed); }
		double AxisScaleCalculator.AdjustStep(double value, double offset, double step, ref bool changed) { return ComputeNextTick(value, offset, step, ref changed); }
		double AxisScaleCalculator.GetNextStep(double value, double limit, out bool fromData, out bool showLabel, ref double position) { return GetScaledTick(value, limit, out fromData, out showLabel, ref position); }
		string AxisScaleCalculator.FormatLabel(double value, ValueFormat format) { return FormatLabel(value, format); }

		public string FormatLabel(double value, ValueFormat format)
		{
			DateTime dt;
			int year;
			CultureInfo culture;
			string text;

			if (this.format == null)
			{
				return format.FormatNumber(value);
			}

			dt = PersistenceHelper.ToDateTime(value);
			year = dt.Year;
			culture = format.Culture;

			if (this.quarterStep)
			{
				// Quarter from month: 1 to 3 give 1, 10 to 12 give 4.
				int quarter = (dt.Month - 1) / 3 + 1;
				text = this.format.Replace("{q}", quarter.ToString(culture));
			}
			else
				text = this.format;

			// The year suffix is added only on the first label of each year, which depends on
			// labels being formatted in order after lastYear is reset to -1.
			if (this.monthStep && this.lastYear != year)
			{
				this.lastYear = year;
				return dt.ToString(text + this.formatAfter, culture);
			}

			return dt.ToString(text, culture);
		}
		#endregion Methods
	}
}
