using DravoTec.WinForms.Internal;
namespace DravoTec.WinForms
{
	/// <summary>
	/// Scale whose ticks follow a custom list of unequal steps.
	/// </summary>
	internal class CustomStepScale : AxisScaler
	{
		/// <summary>
		/// Step lengths cycled in order; when null, every method falls back to the base scale.
		/// </summary>
		double[] firsts		;
		/// <summary>
		/// Index of the next entry of firsts to use; wraps to zero after the last entry.
		/// </summary>
		int		nextStepIndex;

		#region Constructors
		/// <summary>
		/// Constructs a new custom (unequally spaced) step scale object.
		/// </summary>
		/// <param name="axis"></param>
		/// <param name="values"></param>
		public CustomStepScale(Axis axis, double[] values)
			: base(axis, null, 0)
		{
			this.firsts   = values;
		}
		#endregion Constructors

		#region Methods
		/// <summary>
		/// Computes the offset of the first tick at or after the lower limit.
		/// </summary>
		/// <param name="min"></param>
		/// <param name="origin"></param>
		/// <param name="step"></param>
		/// <param name="exceeded"></param>
		/// <returns></returns>
		public override double GetFirstLabelPosition(double min, double origin, double step, ref bool exceeded)
		{
			double tick;

			if (this.firsts != null)
			{
				tick = origin;
				this.nextStepIndex = 0;
				// Walks the custom steps from the origin until reaching min, so the cycle position
				// matches the first tick; with origin 0, min 5 and steps {2,3}, the tick lands on
				// 5 and the offset is 0.
				while (tick < min)
				{
					tick += this.firsts[this.nextStepIndex];
					// An empty array makes the modulo divide by zero.
					this.nextStepIndex = (this.nextStepIndex + 1) % this.firsts.Length;
				}
				return tick - min;
			}
			else
			{
				return base.GetFirstLabelPosition(min, origin, step, ref exceeded);
			}
		}

		/// <summary>
		/// For a given range, return the next step.
		/// </summary>
		/// <param name="min"></param>
		/// <param name="max"></param>
		/// <param name="justFinished"></param>
		/// <param name="exceeded"></param>
		/// <param name="step"></param>
		/// <returns></returns>
		public override double GetNextLogTick(double min, double max, out bool justFinished, out bool exceeded, ref double step)
		{
			exceeded	= true;
			justFinished = true;
			if (this.firsts != null)
			{
				// Offset to the next tick comes from the next custom step, not from the range.
				return this.Adjust(min) - min;
			}
			else
			{
				return base.GetNextLogTick(min, max, out justFinished, out exceeded, ref step);
			}
		}

		/// <summary>
		/// For a given tick, return next tick.
		/// </summary>
		/// <param name="tick"></param>
		/// <returns></returns>
		protected override double Adjust(double tick)
		{
			if (this.firsts != null)
			{
				// Keeps the sign of the current step so a descending scale walks the custom steps
				// backwards.
				this.Step = this.Step < 0 ? -this.firsts[this.nextStepIndex] : this.firsts[this.nextStepIndex];
				this.nextStepIndex = (this.nextStepIndex + 1) % this.firsts.Length;
			}
			return tick + this.Step;
		}
		#endregion
	}
}
