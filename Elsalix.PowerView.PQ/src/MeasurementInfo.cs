/*
 * Pairs the base quantity, interval and unit description with sample values and their timestamps;
 * both arrays are kept by reference, not copied.
 */
namespace Elsalix.PowerView.PQ
{
    using System;

    public class MeasurementInfo : SimpleMeasurementInfo, IMeasurementInfo
    {
        public MeasurementInfo(float[] data, DateTime[] times, QuantityInfo qInfo, IntervalType iType, UnitInfo uInfo) : base (qInfo, iType, uInfo)
        {
            Data = data;
            Times = times;
        }

        public float[] Data { get; }

        public DateTime[] Times { get; }
    }
}
