/*
 * Assembles a mean processor whose calculator is chosen per measurement. Interval type selects a
 * minimum, maximum or mean calculator; other types get an average calculator matched to the
 * channel's quantity type. Each call creates new collaborators.
 */
using Elsalix.PowerView.PQ.Calculator;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.V3.Common.ScalarProcessors.Filters;

namespace Elsalix.PowerView.V3.Common.Mean
{
	public class MeanMeasurementProcessorFactory
	{
		public MeanMeasurementProcessor<ICalculator> Get(
					IFilter<DataNode> filter, 
					INumberOfRecordsToAverageProvider numberOfRecordsProvider)
		{
			var loggedDataEnumeratorFactory = new LoggedDataEnumeratorFactory();
			var intervalBasedCalculator = new IntervalBasedCalculatorProvider();
			
			return new MeanMeasurementProcessor<ICalculator>(
				filter, 
				loggedDataEnumeratorFactory,
				intervalBasedCalculator,
				numberOfRecordsProvider);
		}
	}
}
