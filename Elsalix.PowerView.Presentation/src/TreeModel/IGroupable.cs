/*
 * Extends ISimpleQuantity with grouping checks: whether a GroupCriteria is supported, strict and
 * loose matches against another IGroupable, and a flag for grouping separately.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.NodeGrouping;

namespace Elsalix.PowerView.Presentation.TreeModel
{
	public interface IGroupable : ISimpleQuantity
	{		
		bool SupportsGrouping(GroupCriteria groupBy);
		bool MatchesGroupCriteriaStrict(IGroupable iGroupable, GroupCriteria groupBy);
		bool MatchesGroupCriteriaLoose(IGroupable iGroupable, GroupCriteria groupBy);
		
		bool MustGroupSeparately { get; }
	}
}
