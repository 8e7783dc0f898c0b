/*
 * Supplies the candidate record durations in seconds for the duration calculator, listed in
 * ascending order. The Hw5 table runs from 6 hours to 60 days. The V2 table puts 5, 10, 20, 30 and
 * 60 minutes before those same nine values. The calculator depends on this order, because it stops
 * at the first duration that is too large.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    public class AllDurationItemsHw5 : IDurationItems
    {
        public IEnumerable<int> GetDurations()
        {
            return new List<int>() 
            { 
                6 * 60 * 60,
                12 * 60 * 60,
                24 * 60 * 60,
                2 * 24 * 60 * 60,
                3 * 24 * 60 * 60,
                7 * 24 * 60 * 60,
                15 * 24 * 60 * 60,
                30 * 24 * 60 * 60,
                60 * 24 * 60 * 60
            };
        }
    }

    public class AllDurationItemsV2 : IDurationItems
    {
        public IEnumerable<int> GetDurations()
        {
            return new List<int>() 
            { 
                1 * 60 * 5,
                10 * 60,
                20 * 60,
                30 * 60,
                60 * 60,
                6 * 60 * 60,
                12 * 60 * 60,
                24 * 60 * 60,
                2 * 24 * 60 * 60,
                3 * 24 * 60 * 60,
                7 * 24 * 60 * 60,
                15 * 24 * 60 * 60,
                30 * 24 * 60 * 60,
                60 * 24 * 60 * 60
            };
        }
    }
}
