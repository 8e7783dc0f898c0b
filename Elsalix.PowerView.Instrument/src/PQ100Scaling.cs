/*
 * Converts raw PQ100 counts into physical values. It supplies the current and voltage range
 * tables, per-quantity gain and ratio corrections, flicker overflow decoding, a table-based
 * fixed-point square root, RMS from waveform samples and the vote of GetQsign. Its
 * PQ100ChannelCodeParser holds a reference back to this object and reads RangeU and RangeU3W
 * through it, so range indexes decoded from channel codes map onto the arrays here.
 */
using System;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    internal class PQ100Scaling : BaseScaling
    {
        private readonly double[] rangeI = { 10.0, 100.0 }; 
        /// <summary>
        /// Indexed 0 to 3 by the voltage-range bits of a channel code; the 3-wire table replaces
        /// this one for Phase3wire.
        /// </summary>
        private readonly double[] rangeU = { 1000.0, 300.0, 150.0, 70.0 };
        private readonly double[] rangeU3W = { 1700.0, 520.0, 260.0, 121.0 };
      
        public PQ100Scaling()
        {
            ChannelCodeParser = new PQ100ChannelCodeParser(this);
        }

        protected override double GetWfValueInternal(double inputValue, double ratioVtCt, double gainConst)
        {
            // A waveform value is the RMS of the counts times ratioVtCt, divided by 10.
            return this.GetRmsFromCounts(inputValue, gainConst) * ratioVtCt / 10.0;
        }

        protected override double GetWfValueRmsInternal(double inputValue, double ratioVtCt, double gainConst, double noiseThreshold)
        {
            inputValue = NoiseCorrectionCounts(inputValue, noiseThreshold);
            return this.GetRmsFromCounts(inputValue, gainConst) * ratioVtCt / 10.0;
        }

        protected override double GetWfValueRms3WInternal(double rms, double ratioVtCt, double gainConst, double noiseThreshold)
        {
            // 3-wire RMS runs the base calculation with half the gain constant.
            return base.GetWfValueRms3WInternal(rms, ratioVtCt, gainConst / 2.0, noiseThreshold);
        }

        internal override float ConvertToAlarmRecordedValue(ushort inputValue, IScalingData scalingData)
        {
            if (scalingData.QuantityInfo.QuantityCategory == QuantityCategory.Frequency)
            {
                return (float) GetFrequency(inputValue);
            }

            return base.ConvertToAlarmRecordedValue(inputValue, scalingData);
        }

        internal override double ConvertSingleItemToActualWfValueAnySign(double inputValue, ScalingData scalingData, ConversionConstants convConst)
        {
            // For flicker, a set overflow bit alongside other bits is cleared and the rest is read
            // as signed, while the all-ones code 0xFFFF becomes NaN. Other quantities pass through
            // unchanged.
            ushort counts = (ushort) inputValue;
            if (scalingData.QuantityInfo.QuantityCategory == QuantityCategory.Flicker)
            {
                if ((counts & FlickerOverflowBit) > 0)
                {
                    if (counts != 0xFFFF)
                    {
                        inputValue = (short)RemoveFlickerOverflowFlagInternal(counts);
                    }
                    else // overflow of Flicker
                    {
                        return double.NaN;
                    }
                }
            }

            return base.ConvertSingleItemToActualWfValueAnySign(inputValue, scalingData, convConst);
        }

        /// <summary>
        /// VdipVswell gains on line phase types are doubled, except for U12 and U23, and then
        /// divided by 2^16; for example, 3.0 on a qualifying line quantity becomes 6.0 / 65536.
        /// Urms3WAveMax gains are divided by 2^15, and all other types are returned unchanged.
        /// </summary>
        protected override double AdjustGainInternal(ScalingData scalingData, double channelGain)
        {
            switch (GetScalingBaseQuantityType(scalingData.QuantityInfo))
            {
                case QuantityType.VdipVswell: //Vdip and Vswell
                    if (scalingData.QuantityInfo.IsPhaseTypeLine && this.ShouldMultiplyLineValuesBy2(scalingData.QuantityInfo))
                    {
                        channelGain *= 2.0;
                    }

                    //Calculate gain constant
                    channelGain /= 65536.0; //2^16
                    break;
                case QuantityType.Urms3WAveMax:
                    channelGain = channelGain / 32768.0; //2^15;
                    break;
            }

            return channelGain;
        }

        protected virtual bool ShouldMultiplyLineValuesBy2(QuantityInfo qInfo)
        {
            return qInfo.QuantityType != QuantityType.U12 && qInfo.QuantityType != QuantityType.U23;
        }

        /// <summary>
        /// UrmsMidPhase at range index 2 (150 or 260) has its voltage ratio divided by 10 before
        /// the base calculation. UrmsLn at range index 0 (1000 or 1700) gets ten times the base
        /// result. Ranges are matched by exact equality with the array values.
        /// </summary>
        internal override double GetRatio(IScalingData scalingData)
        {
            if (GetScalingBaseQuantityType(scalingData.QuantityInfo) == QuantityType.UrmsMidPhase)
            {
                if (scalingData.VoltageRatio.Range == this.RangeU[2] || scalingData.VoltageRatio.Range == this.RangeU3W[2])
                {
                    scalingData = ScalingDataWrapper.SetVoltageRatio(scalingData, scalingData.VoltageRatio.Ratio / 10.0);
                }
            }

            if (GetScalingBaseQuantityType(scalingData.QuantityInfo) == QuantityType.UrmsLn)
            {
                if (scalingData.VoltageRatio.Range == this.RangeU[0] || scalingData.VoltageRatio.Range == this.RangeU3W[0])
                {
                    return base.GetRatio(scalingData) * 10.0;
                }
            }

            return base.GetRatio(scalingData);
        }

        protected override IClampDataCalculator GetClampDataCalculator()
        {
            return new PQ100ClampDataCalculator();
        }

        /// <summary>
        /// Fixed-point square root. The input is shifted by the count n from _prior into a 16-bit
        /// mantissa, SQ_VAL is interpolated linearly between neighbouring entries, and the result
        /// is scaled by SQ_NOR[n] / 65536 with rounding. An input of zero returns 0 at once.
        /// </summary>
        protected override ushort GetNativeSqrtInternal(uint inp)
        {
            if (inp is 0)
                return 0;
            byte n;
            ushort x;
            ulong temp = inp;
            x = (ushort) (inp >> 16);
            if (x != 0)
            {
                n = _prior(x);
                temp = ((temp >> (16 - n)));
            }
            else
            {
                // ush x is SQRT[bits 15..8 : bits 7..0]
                x = (ushort) (inp & 0xFFFF); // clear upper 16 bits of inp, because we skip 16 bit shift to right in sr calculation.
                n = _prior(x);
                temp = ((temp << n));
                // Adding 16 keeps the SQ_NOR index of inputs with an empty upper half apart from
                // the indexes of the other inputs.
                n += 16;
            }
            
            
            x = (ushort) temp;
            byte inxd;
            byte mfrad;
            ulong diff;

            // Determine interpolation index value:  inxd = x[15..8]
            inxd = (byte) (x >> 8);

            // Delete MS bit of inxd (make positive):  inxd &= 0x7f
            inxd &= 0x7f;

            // Determine interpolation fraction:  mfrad = x[7..0]
            mfrad = (byte) x;

            // Determine interpolated value:  (((SQ_VAL[inxd+1] - SQ_VAL[inxd]) * mfrad + 128) >> 8) + SQ_VAL[inxd];
            diff = (ulong) (SQ_VAL[inxd + 1] - SQ_VAL[inxd]) * mfrad;
            // With mfrad at 128, this adds half of the gap between neighbouring table entries,
            // rounded.
            diff += 128;
            diff >>= 8;
            x = (ushort) diff;
            x += SQ_VAL[inxd];

            temp =  x * (ulong)SQ_NOR[n];
            temp +=  32767;
            temp >>= 16;
            
            x = (ushort)temp;
            return x;
        }

        internal override double[] RangeI => rangeI;

        internal override double[] RangeU => rangeU;

        internal override double[] RangeU3W => rangeU3W;

        internal override double ProcessorFrequencyKHz => 40.0;

        /// <summary>
        /// Sums the squares of all samples, divides by 256 for 3-wire or 1024 otherwise, and takes
        /// NativeSqrt. For example, 1024 samples of ±100 give 10240000 / 1024 = 10000, whose square
        /// root is 100.
        /// </summary>
        protected override double GetRmsValueInCounts(short[] inputValue, ScalingData scalingData)
        {
            double inp = 0;

            for (int idx = 0; idx < inputValue.Length; idx++)
            {
                var tmp = inputValue[idx];
                // abs and convert to positive values only
                if (tmp < 0)
                {
                    tmp = (short) -tmp;
                }
                inp +=  (tmp * (double)tmp);
            }

            if (scalingData.WiringConfiguration == WiringConfiguration.Phase3wire)
            {
                inp /= 256.0; 
            }
            else
            {
                inp /= 1024.0; 
            }            

            var output = NativeSqrt(inp); 
            return output;
        }
        
        /// <summary>
        /// Walks the voltage samples, and at each rise from non-positive to positive, votes +1 when
        /// the current is non-positive and -1 when it is positive. A rise counts only if at least
        /// 96 samples have passed since the last counted one. k starts at nrOfU + nrOfU / 10, so
        /// the first rise always counts; for 1024 samples, k - n begins at 102.
        /// </summary>
        public override int GetQsign(float[] uPtr, float[] iPtr)
        {
            int nrOfU = uPtr.Length;
             
            int j = ((uPtr[0] > 0) ? 0 : 1);
            int q = 0;
            
            uint k = (uint)(nrOfU + nrOfU / 10);
            int i = 0;
            
            for (uint n = (uint) nrOfU; n > 0; n--)
            {
                double u = uPtr[i];
                double ii = iPtr[i] / 2;
                i++;
                if (u > 0.0)
                {
                    if (j != 0)
                    {
                        if ((k - n) > 95)
                        {
                            k = n;
                            if (ii > 0.0)
                            {
                                q -= 1;
                            }
                            else
                            {
                                q += 1;
                            }
                        }

                        j = 0;
                    }
                }
                else
                {
                    j = 1;
                }
            }

            return q;
        }

        public override IIpFlagsParser GetIpFlagsParser()
        {
            return new PQ100Structs.PQ100IpFlagsParser();
        }
    }
}
