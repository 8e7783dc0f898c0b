/*
 * Assembles the same kind of mean processor as the calculator-based factory, but with algorithms
 * from ProcessAlgorithmProvider and the IProcessAlgorithm type. Channel discovery, filter and
 * record-count provider are wired the same way, and each call builds new collaborators.
 */
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.V3.Common.Logic;
using Elsalix.PowerView.V3.Common.ScalarProcessors.Filters;

namespace Elsalix.PowerView.V3.Common.Mean
{
	public class MeanMeasurementProcessorSameRecordFactory
	{
		public MeanMeasurementProcessor<IProcessAlgorithm> Get(
					IFilter<DataNode> filter, 
					INumberOfRecordsToAverageProvider numberOfRecordsProvider)
		{
			var loggedDataEnumeratorFactory = new LoggedDataEnumeratorFactory();
			var intervalBasedCalculator = new ProcessAlgorithmProvider();
			
			return new MeanMeasurementProcessor<IProcessAlgorithm>(
				filter, 
				loggedDataEnumeratorFactory,
				intervalBasedCalculator,
				numberOfRecordsProvider);
		}
	}
}
