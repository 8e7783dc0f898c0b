/*
 * Two TDD criteria multipliers for harmonics 2 to 50, each throwing NotSupportedException outside
 * that range.
 */
using System;

namespace Elsalix.PowerView.Reporting.IEEE519
{
	public class Ieee519CriteriaModifier : ITddCriteriaModifier
	{
		public double GetMultiplier(int harmonicNumber)
		{
			if (harmonicNumber < 2 || harmonicNumber > 50)
			{
				throw new System.NotSupportedException($"Not supported for harmonic number {harmonicNumber}");
			}

			// Only harmonics 2, 4 and 6 are halved; for example, 8 gives 1.0.
			if (harmonicNumber <= 6 && harmonicNumber % 2 == 0)
			{
				return 0.5;
			}
			return 1.0;
		}
	}

	public class OldVersionTddCriteriaModifier : ITddCriteriaModifier
	{
		public double GetMultiplier(int harmonicNumber)
		{
			if (harmonicNumber < 2 || harmonicNumber > 50)
			{
				throw new NotSupportedException($"Not supported for harmonic number {harmonicNumber}");
			}

			// Every even harmonic gets a quarter (8 gives 0.25), and odd ones get 1.0.
			if (harmonicNumber % 2 == 0)
			{
				return 0.25;
			}
			return 1.0;
		}
	}
}
