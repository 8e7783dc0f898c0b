/*
 * Single-method contract building PQClampData from three UInt16 inputs and a current range.
 */
using System;

namespace Elsalix.PowerView.Instrument
{
    public interface IClampDataCalculator
    {
        PQ.PQClampData GetSingleClampData(UInt16 Iclamp, UInt16 ct, UInt16 hw_version, Double currentRange);
    }
}
