using System;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.PQ.Calculator;
using Elsalix.PowerView.V3.Common.Calculator;

namespace Elsalix.PowerView.V3.Common.Mean
{
	public class IntervalBasedCalculatorProvider : IProcessAlgorithmProvider<ICalculator>
	{
		private readonly AverageIntervalCalculatorProviderFactory _avgCalculatorProvider = 
			new AverageIntervalCalculatorProviderFactory(true);

		/// <summary>
		/// The exception names "pqChannel" although the checked value is the parent channel of the
		/// measurement.
		/// </summary>
		public ICalculator Get(PQMeasurement measurement)
		{
			var parentChannel = measurement.ParentChannel;
			
			if (parentChannel == null) 
				throw new ArgumentNullException("pqChannel");

			var qType = parentChannel.QuantityInfo.QuantityType;
			return GetBy(measurement.IntervalType, qType);
		}

		/// <summary>
		/// Minimum and maximum types ignore the quantity type; only average types use it to choose
		/// a calculator.
		/// </summary>
		private ICalculator GetBy(IntervalType intervalType, QuantityType qType)
		{
			switch (intervalType)
			{
				case IntervalType.RmsMin:
					return new MinCalc();
				
				case IntervalType.RmsMax:
				case IntervalType.HarmMax:
				case IntervalType.Interval10Min:
				case IntervalType.Interval2Hours:
					return new MaxCalc();

				// The 15-minute energy (Evmeno) keeps its mean over the merged records.
				case IntervalType.Interval15Min:
					return new PQ.Calculator.MeanCalc();
				
					return new IndexedItemCalc();
				
				default:
					return _avgCalculatorProvider.Get(intervalType).GetCalculator(qType);
			}
		}
	}
}
