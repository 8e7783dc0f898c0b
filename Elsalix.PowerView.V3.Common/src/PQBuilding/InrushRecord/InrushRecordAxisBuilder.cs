/*
 * Derives the time axis for an inrush record from the end times of its result rows. Duplicate
 * times collapse into one sorted sample. Calling Create also records how many type "1" rows exist.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Extensions;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.V3.Common.Xml.InrushRecord;

namespace Elsalix.PowerView.V3.Common.PQBuilding.InrushRecord
{
    public class InrushRecordAxisBuilder : IPQTimeAxisBuilder
    {
        private readonly ProjectRECORDSRECORD_RESULTS[] _recordResults;

        public InrushRecordAxisBuilder(ProjectRECORDSRECORD_RESULTS[] recordResults)
        {
            _recordResults = recordResults;
        }

        public PQTimeAxis Create()
        {
            // Rows for types "1" to "4" at the same instant give one axis entry. For example, 3
            // instants × 4 types = 12 rows gives 3 samples.
            var uniqueSortedData = new SortedSet<System.DateTime>();
            foreach (var recordResult in _recordResults)
            {
                uniqueSortedData.Add(recordResult.timeEnd.ConvertTimeStructure());
            }

            // Only Create sets this value, so it reads 0 until Create has run.
            OriginalInrushNumberOfSamples = _recordResults.Count(x => x.type == "1");

            return new PQTimeAxis
            {
                QuantityType = QuantityType.DateTime,
                Unit = Unit.Seconds,
                Representation = Representation.EquallySpacedArray,
                SnapshotLengthMs = 0,
                NumberOfSamples = uniqueSortedData.Count,
                ActualDateTime = uniqueSortedData.ToArray()
            };
        }

        public int OriginalInrushNumberOfSamples { get; set; }
    }
}
