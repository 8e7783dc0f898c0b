/*
 * A simple quantity that can say whether it supports a grouping criterion, whether another
 * groupable matches it strictly or loosely, and whether it must be grouped alone.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public interface IGroupable : ISimpleQuantity
    {
        bool SupportsGrouping(GroupCriteria groupBy);

        bool MatchesGroupCriteriaStrict(IGroupable iGroupable, GroupCriteria groupBy);

        bool MatchesGroupCriteriaLoose(IGroupable iGroupable, GroupCriteria groupBy);

        bool MustGroupSeparately { get; }
    }
}
