/*
 * Builds the time axis for a general record from a sequence of timestamps, storing them as actual
 * UTC date-time values; Create enumerates the sequence twice, once to copy it and once to count
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.PQBuilding.GeneralRecord
{
    public class GeneralRecordAxisBuilder : IPQTimeAxisBuilder
    {
        private readonly IEnumerable<DateTime> _data;

        public GeneralRecordAxisBuilder(IEnumerable<DateTime> data)
        {
            _data = data;
        }

        public PQTimeAxis Create()
        {
            return new PQTimeAxis
            {
                ActualDateTime = _data.ToArray(),
                NumberOfSamples = _data.Count(),
                QuantityType = QuantityType.DateTime,
                Unit = Unit.UTCDateTime,
                Representation = Representation.ActualValues,
            };
        }
    }
}
