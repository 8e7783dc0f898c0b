/*
 * Wires a mean-measurement processor for the caller's filter and record-count rule, with a new
 * logged-data enumerator factory and a new algorithm provider on each call, so processors share no
 * instances.
 */
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.V3.Common.ScalarProcessors.Filters;

namespace Elsalix.PowerView.Analyzer.NodeMenus.PV.Mean
{
    public class MeanMeasProcFactory
    {
        public MeanMeasurementProccessor Get(IFilter<DataNode> filter, INumberOfRecordsToAverageProvider numberOfRecordsProvider)
        {
            var loggedDataEnumeratorFactory = new LoggedDataEnumeratorFactory();
            var processorAlgorithmProvider = new ProcessAlgorithmProvider();

            return new MeanMeasurementProccessor(filter, loggedDataEnumeratorFactory, processorAlgorithmProvider, numberOfRecordsProvider);
        }
    }
}
