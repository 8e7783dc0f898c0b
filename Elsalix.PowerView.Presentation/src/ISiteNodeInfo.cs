/*
 * Exposes a site's full name, its data-tree node and its PQ type.
 */
using System;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public interface ISiteNodeInfo
    {
        String   FullName { get; }
        DataNode SiteNode { get; }

        PQType SiteType { get;}
    }
}
