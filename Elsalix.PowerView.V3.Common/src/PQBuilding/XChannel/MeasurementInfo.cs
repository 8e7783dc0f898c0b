/*
 * Immutable value holding one float reading plus the record and measurement positions the
 * normalizer uses to place it in the output file.
 */
using System;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel
{
    public struct MeasurementInfo
    {
        public MeasurementInfo(int recordIndex, int measurementIndex, Single value)
        {
            RecordIndex = recordIndex;
            MeasurementIndex = measurementIndex;
            Value = value;
        }

        public int RecordIndex { get; }

        public int MeasurementIndex { get; }

        public Single Value { get; }
    }
}
