/*
 * Gives the percentage of finite samples in a range of values, and returns NaN for a null list or
 * an empty range.
 */
using System.Linq;
using System.Collections.Generic;
using Elsalix.PowerView.PQ.Calculator;
using Elsalix.PowerView.Common;
using System;

namespace Elsalix.PowerView.Reporting.IEEE519
{
	class EffectivePeriodCalculator : ICalculator
	{
		public double Calculate(IList<float> values)
		{
			if (values == null)
			{
				return double.NaN;
			}
			return Calculate(values, 0, values.Count);
		}

		public double Calculate(IList<float> values, int start, int end)
		{
			if (values == null)
			{
				return double.NaN;
			}
			// The end index is exclusive, so length is the number of samples checked.
			int length = end - start;
			if (length == 0)
			{
				return double.NaN;
			}
			int nonFinite = values.Skip(start).Take(length).Count(x => !x.IsFinite());
			// Example: 10 samples with 2 non-finite give 100 - 20 = 80.
			return 100 - ((float)nonFinite / (end - start)) * 100;
		}

		public double Calculate(IList<float> values, int length)
		{
			return Calculate(values, 0, length);
		}
	}
}
