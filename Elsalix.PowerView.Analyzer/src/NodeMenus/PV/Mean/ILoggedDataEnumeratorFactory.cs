using System.Collections.Generic;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.V3.Common.ScalarProcessors.Filters;

namespace Elsalix.PowerView.Analyzer.NodeMenus.PV.Mean
{
    /// <summary>
    /// Gets a LoggedDataEnumerator. Useful for abstracting depednencies and mocking.
    /// </summary>
    public interface ILoggedDataEnumeratorFactory
    {
        /// <summary>
        /// Get a LoggedDataEnumerator instance.
        /// </summary>
        /// <param name="parentNode">The parent node to the measurements to be enumerated.</param>
        /// <param name="filter">The filter to be applied during enumeration.</param>
        /// <returns>A new LoggedDataEnumerator instance.</returns>
        IEnumerable<DataNode> Get(DataNode parentNode, IFilter<DataNode> filter);
    }
}
