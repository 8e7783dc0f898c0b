/*
 * Returns an enumerable that walks the tree only when it is enumerated, and walks it again on
 * every enumeration.
 */
using System.Collections.Generic;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.V3.Common.ScalarProcessors.Filters;

namespace Elsalix.PowerView.V3.Common.Mean
{
	public class LoggedDataEnumeratorFactory : ILoggedDataEnumeratorFactory
	{
		public IEnumerable<DataNode> Get(DataNode parentNode, IFilter<DataNode> filter)
		{
			return new LoggedDataEnumerator(parentNode, filter);
		}
	}
}
