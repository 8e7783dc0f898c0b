/*
 * A named, saved measurement selection whose elements each describe one channel, keyed by a Guid
 * made for each new instance.
 */
using System;
using System.Collections.Generic;

namespace Elsalix.PowerView.Analyzer.NodeMenus.PV.Mean
{
    public class TreeNodeFilter
    {
        public string Title { get; set; }
        public IList<TreeNodeFilterElement> Filters { get; set; } = new List<TreeNodeFilterElement>();
        public Guid Id { get; set; } = Guid.NewGuid();
    }
}
