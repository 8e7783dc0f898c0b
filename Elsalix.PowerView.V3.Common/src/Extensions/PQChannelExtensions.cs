using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.Extensions
{
    /// <summary>
    /// Channel filters of the report row generators (Reporting Chinese pages).
    /// </summary>
    public static class PQChannelExtensions
    {
        public static IEnumerable<PQChannel> WhereQuantityType(this IEnumerable<PQChannel> channels, Func<QuantityType, bool> predicate)
        {
            return channels.Where(x => predicate(x.QuantityInfo.QuantityType));
        }

        /// <summary>Both bounds are inclusive: 2 to 25 keeps harmonics 2, 3, ..., 25.</summary>
        public static IEnumerable<PQChannel> WhereHarmonicNumberBetween(this IEnumerable<PQChannel> channels, int from, int to)
        {
            return channels.Where(x => x.QuantityInfo.HarmonicNumber >= from && x.QuantityInfo.HarmonicNumber <= to);
        }

        /// <summary>
        /// The one measurement of the interval type of each channel; a channel without one is
        /// skipped, a channel with two throws.
        /// </summary>
        public static IEnumerable<PQMeasurement> SelectSingleMeasurementOfType(this IEnumerable<PQChannel> channels, IntervalType intervalType)
        {
            return channels.Select(x => x.PQMeasurements.SingleOrDefault(m => m.IntervalType == intervalType)).Where(m => m != null);
        }
    }
}
