/*
 * Scales PQ120 readings with its own current and voltage range tables and one frequency
 * adjustment. For power-frequency quantities on the lowest voltage range, the voltage ratio is cut
 * to a tenth before the PQ110 ratio logic runs.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Connections;
using System;

namespace Elsalix.PowerView.Instrument
{
    internal class PQ120Scaling : PQ110Scaling
    {
        private readonly double[] rangeI = new double[] { 10f, 100f };
        private readonly double[] rangeU = new double[] { 600.0, 300.0, 130.0, 70.0 };
        private readonly double[] rangeU3W = new double[] { 1000.0, 520.0, 220.0, 120.0 };

        internal override double[] RangeI { get { return rangeI; } }
        internal override double[] RangeU { get { return rangeU; } }
        internal override double[] RangeU3W { get { return rangeU3W; } }


        internal override double GetRatio(IScalingData scalingData)
        {
            if (GetScalingBaseQuantityType(scalingData.QuantityInfo) == QuantityType.POWER_FREQUENCY)
            {
                // Index 3 is the lowest entry in each voltage table, 70 or 120; a voltage ratio of
                // 100 then enters the base calculation as 10.
                if (scalingData.VoltageRatio.Range == RangeU[3] ||
                    scalingData.VoltageRatio.Range == RangeU3W[3])
                {
                    scalingData = ScalingDataWrapper.SetVoltageRatio(scalingData,
                                                                     scalingData.VoltageRatio.Ratio / 10);
                }
            }
            return base.GetRatio(scalingData);
        }
    }
}
