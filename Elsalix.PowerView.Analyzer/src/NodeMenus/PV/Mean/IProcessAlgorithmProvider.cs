using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.V3.Common.Logic;

namespace Elsalix.PowerView.Analyzer.NodeMenus.PV.Mean
{
    /// <summary>
    /// Interface encapsulating the process of generation of correct IProcessAlgorithm instance.
    /// </summary>
    public interface IProcessAlgorithmProvider
    {
        /// <summary>
        /// Get a specific implementation of IProcessAlgorithm.
        /// </summary>
        /// <param name="measurment">The current measurement (cannot be null).</param>
        /// <param name="dataNode">The data node - parent of OutlierCollector.</param>
        /// <returns>An instance of IProcessAlgorithm for current measurement.</returns>
        IProcessAlgorithm Get(PQMeasurement measurment, DataNode dataNode);
    }
}
