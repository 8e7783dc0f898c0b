/*
 * Carries the results of one pass over the records: the first record, a time stamp and a flag per
 * record, plus measurement and channel totals that stay settable for the caller to fill in. The
 * chained constructors leave TimeData or FlagData null when they are not supplied.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel
{
    public class RecordAnalysisInfo
    {
        public XRecordResultsWrapper FirstElement { get; private set; }

        /// <summary>
        /// The normalizer counts this sequence to size its file, so it needs one entry per record.
        /// </summary>
        public IEnumerable<DateTime> TimeData { get; private set; }

        public IEnumerable<Int32> FlagData { get; private set; }

        public Int32 TotalMeasurements { get; set; }

        public Int32 TotalChannels { get; set; }

        public RecordAnalysisInfo(XRecordResultsWrapper firstElement)
        {
            FirstElement = firstElement;
        }

        public RecordAnalysisInfo(XRecordResultsWrapper firstElement, IEnumerable<DateTime> timeData) : this(firstElement)
        {
            TimeData = timeData;
        }

        public RecordAnalysisInfo(XRecordResultsWrapper firstElement, IEnumerable<DateTime> timeData, IEnumerable<int> flagData) : this(firstElement, timeData)
        {
            FlagData = flagData;
        }
    }
}
