/*
 * Splits a MultipleIntervals into groups of series that share a unit and tags each group with that
 * unit. Each group is a full MultipleIntervals built with the source's quantity info and interval
 * filter, so pairing, priority sorting and the min/max range are worked out again for each group.
 */
using System.Collections.Generic;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.TreeModel
{
    public class SameAxisMultipleIntervals : MultipleIntervals, ISupportQuantityUnit, ISupportQuantityInfo
    {
        public SameAxisMultipleIntervals(MultipleIntervals multipleIntervals,
            IEnumerable<ValueMeasurement.ValueMeasurement> list, UnitInfo unitInfo) : base(multipleIntervals, list)
        {
            UnitInfo = unitInfo;
        }

        public static IEnumerable<SameAxisMultipleIntervals> GetListOfSameAxisMultipleIntervals(
            MultipleIntervals multipleIntervals)
        {
            var allIntervals = multipleIntervals.GetAllIntervals();
            // Groups by comparing UnitInfo with ==, which is reference equality unless UnitInfo
            // overloads that operator.
            var listOfQuData = GroupByCriteria<ValueMeasurement.ValueMeasurement>.GroupItemsIntoLists(allIntervals,
                (a, b) => a.UnitInfo == b.UnitInfo);

            IList<SameAxisMultipleIntervals> result = new List<SameAxisMultipleIntervals>();
            foreach (var quData in listOfQuData)
            {
                // The unit comes from the group's first element. Because the base constructor
                // rebuilds the min/max pairing, a group holding only one of RmsMin and RmsMax
                // moves it into the other intervals.
                result.Add(new SameAxisMultipleIntervals(multipleIntervals, quData, quData[0].UnitInfo));
            }

            return result;
        }

        public UnitInfo UnitInfo { get; }

        public override string ToString()
        {
            return $"{nameof(SameAxisMultipleIntervals)} ({this.QuantityInfo?.ToString()}, {this.UnitInfo?.ToString()})";
        }
    }
}
