/*
 * Holds the outcome of one energy calculation: the record, the measurement used, the values per
 * report interval, the report interval length and the time line the values came from.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ.Calculator;

namespace Elsalix.PowerView.Reporting.Energy
{
    public class EnergyChannelResultInfo
    {
        public EnergyRecordInfo RecordInfo { get; private set; }

        public PQ.PQMeasurement Measurement { get; private set; }

        /// <summary>
        /// When a measurement was found, this holds the interval sums already scaled to the
        /// report's unit prefix; it is empty when no channel or measurement matched.
        /// </summary>
        public IList<float> Result { get; private set; }

        /// <summary>
        /// Unlike the other properties, this one can be replaced after construction.
        /// </summary>
        public DateTime[] OriginalDateTime { get; set; }

        public TimeSpan Interval { get; private set; }

        public EnergyChannelResultInfo(EnergyRecordInfo recordInfo, PQ.PQMeasurement pqMeasurement, IList<float> result, TimeSpan interval, DateTime[] originalDateTime)
        {
            RecordInfo = recordInfo;
            Measurement = pqMeasurement;
            Result = result;
            Interval = interval;
            OriginalDateTime = originalDateTime;
        }
    }
}
