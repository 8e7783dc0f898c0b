/*
 * Gets the DataNode items for a parent node, using an IFilter<DataNode> that the implementation
 * applies.
 */
using System.Collections.Generic;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.V3.Common.ScalarProcessors.Filters;

namespace Elsalix.PowerView.V3.Common.Mean
{
    public interface ILoggedDataEnumeratorFactory
    {
        IEnumerable<DataNode> Get(
            DataNode parentNode,
            IFilter<DataNode> filter);
    }
}
