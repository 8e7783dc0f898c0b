/*
 * Gives a site's full name, its DataNode and its PQType.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.TreeModel
{
	public interface ISiteNodeInfo
	{
		string FullName { get; }

		DataNode SiteNode { get; }

		PQType SiteType { get; }
	}
}
