/*
 * Builds the time axis of a snapshot record from the result XML. The sample count is the length of
 * the L1 SCOPE_U array, and the total length comes from the time step.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Xml.SnapshotRecord;

namespace Elsalix.PowerView.V3.Common.PQBuilding.SnapshotRecord
{
    public class SnapShotTimeAxisBuilder : IPQTimeAxisBuilder
    {
        private readonly ProjectUIF_RESULTS _uifResults;

        public SnapShotTimeAxisBuilder(ProjectUIF_RESULTS uifResults)
        {
            _uifResults = uifResults;
        }

        public PQTimeAxis Create()
        {
            double sampleInterval;
            _uifResults.TIME_STEP.TryParseDouble(out sampleInterval);
            // The length is count × TIME_STEP × 1000 with TIME_STEP taken as seconds, so 1024
            // samples at a step of 0.0001 give 102.4 ms.
            ulong count = (ulong)_uifResults.L1.SCOPE_U.Length;

            return new PQTimeAxis
            {
                NumberOfSamples = (int)count,
                SnapshotLengthMs = count * sampleInterval * 1000,
                QuantityType = QuantityType.DateTime,
                Unit = Unit.Seconds,
                UnitPrefix = UnitPrefix.None,
                Representation = Representation.ActualValues
            };
        }
    }
}
