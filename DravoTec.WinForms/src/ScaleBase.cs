/*
 * Keeps a cursor over a data array so that axis ticks follow the real data values, skipping
 * entries that DataValues treats as hidden. Initialize resets the cursor, SeekValue positions it,
 * and ScanValues then moves it on by one step per call, with subclasses supplying Adjust.
 */
using DravoTec.WinForms.Internal;
#region Imports

using System;

#endregion

namespace DravoTec.WinForms
{
	internal abstract class ScaleBase
	{
		protected double Step;
		protected Axis OwnerAxis;
		private IDataArray data;
		private double lastValue;
		private int index;
		private double currentValue;
		private bool hasData;
		private int count;

		protected abstract double Adjust(double value);

		public ScaleBase(Axis axis, IDataArray data, int count)
		{
			this.data = data;
			OwnerAxis = axis;
			this.count = count;
			Initialize();
		}

		/// <summary>
		/// Moves the running value on by step and counts the entries it passes, stopping before the
		/// first visible value beyond it: for data 0,1,2,5 with step 1, position becomes 0 and the
		/// scan passes 0 and 1, stops at 2 and returns 2, or 1 when first is true.
		/// </summary>
		protected double ScanValues(bool first, double step, ref double position)
		{
			if (!hasData)
			{
				return step;
			}
			int total = count;
			if (index >= total)
			{
				position = currentValue;
				lastValue = currentValue;
				return step;
			}
			double lastVisible = currentValue;
			int found = 0;
			position = currentValue;
			currentValue += step;
			// The tolerance scales with the step so that rounding noise never counts as passing a
			// value.
			double tolerance = step / 1000000.0;
			bool reachedEnd = false;
			while (true)
			{
				double value = data[index + found];
				if (!DataValues.IsHiddenValue(value))
				{
					lastVisible = value;
					if (lastVisible > currentValue + tolerance)
					{
						if (found != 0)
						{
							break;
						}
						while (lastVisible > currentValue + tolerance)
						{
							currentValue = Adjust(currentValue);
						}
					}
				}
				found++;
				if (index + found >= total)
				{
					reachedEnd = true;
					break;
				}
			}
			if (reachedEnd)
			{
				if (Math.Abs(lastVisible - currentValue) > tolerance)
				{
					found++;
				}
				else
				{
					index++;
				}
				currentValue = lastVisible;
			}
			index += found;
			lastValue = currentValue;
			if (first)
			{
				return found - 1;
			}
			return found;
		}

		protected void Initialize()
		{
			index = 0;
			hasData = data != null && data.HasData;
		}

		protected double SeekValue(double value, double offset)
		{
			if (!hasData)
			{
				return value;
			}
			// Value minus offset must truncate to a valid index. If only hidden values follow, the
			// data path is switched off and the axis minimum is returned.
			index = (int)(value - offset);
			currentValue = data[index];
			int total = count;
			while (DataValues.IsHiddenValue(currentValue))
			{
				index++;
				if (index >= total)
				{
					hasData = false;
					Step = 1.0;
					return OwnerAxis.Min;
				}
				currentValue = data[index];
			}
			return currentValue;
		}

		protected double ResolveValue(double value)
		{
			if (!hasData)
			{
				return value;
			}
			return lastValue;
		}

		public bool IsEnabled()
		{
			return hasData;
		}
	}
}
