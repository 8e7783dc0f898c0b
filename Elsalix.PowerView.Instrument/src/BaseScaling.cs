/*
 * Converts raw instrument counts into scaled values and decodes range and wiring codes. Interval
 * values flow through AddIpIntervals. For harmonic-percent channels it first remaps interval
 * types, then ProcessIpValue strips and records flicker overflow bits, and ConvertToActualIpValue
 * multiplies by the factor GetRatio picks for the collapsed quantity type. Waveform records go
 * through ConvertToActualWfValue, which scales every sample and appends one RMS value, computed
 * from fixed sample blocks, to a caller-supplied list. Many members are virtual, so derived
 * classes can replace tables, gains, flags and helpers.
 */
using System;

namespace Elsalix.PowerView.Instrument
{
    using Elsalix.PowerView.Common;
    using Elsalix.PowerView.PQ;
    using System.Collections.Generic;

    public class BaseScaling
    {
        /// <summary>
        /// Assigned only through the protected ChannelCodeParser setter, so it stays null unless a
        /// derived class sets it.
        /// </summary>
        private IChannelCodeParser channelCodeParser;
        /// <summary>
        /// Created on the first read of ClampDataCalculator and reused afterwards.
        /// </summary>
        private IClampDataCalculator clampDataCalculator;

        /// <summary>
        /// Sample counts per block for GetRmsValueInCounts: 20 blocks totalling 1024 samples (four
        /// rows of 205 plus one of 204), so a waveform record must hold at least that many values.
        /// </summary>
        protected readonly byte[] unitLen =
        {
            51, 51, 51, 52,
            51, 51, 51, 52,
            51, 51, 51, 52,
            51, 51, 51, 52,
            51, 51, 51, 51
        };

        /// <summary>
        /// Indexed by bits 4 to 7 of meastype; index 0 is the fallback for unknown codes.
        /// </summary>
        private readonly double[] rangeI =
		{
			10, 100
		};

		/// <summary>
		/// Used when meastype bit 0 is 1 (Phase2Wire), indexed by bits 8 to 11.
		/// </summary>
		private readonly double[] rangeU =
		{
			550, 300, 130, 70
		};

		/// <summary>
		/// Used when meastype bit 0 is 0 (Phase1Wire) with the same index, which is bounds-checked
		/// only against RangeU.Length.
		/// </summary>
		private readonly double[] rangeU3W =
		{
			952, 519, 225, 121
		};

        #region constant lookup tables
        /// <summary>
        /// Indexed by the normalising shift in GetNativeSqrtInternal; 32 entries cover every shift
        /// a nonzero uint can need.
        /// </summary>
        protected static readonly ushort[] SQ_NOR =
        {
            0xFFFF, 0xB504, 0x8000, 0x5A82, 0x4000, 0x2D41, 0x2000, 0x16A1,
            0x1000, 0x0B50, 0x0800, 0x05A8, 0x0400, 0x02D4, 0x0200, 0x016A,
            0x0100, 0x00B5, 0x0080, 0x005B, 0x0040, 0x002D, 0x0020, 0x0017,
            0x0010, 0x000B, 0x0008, 0x0006, 0x0004, 0x0003, 0x0002, 0x0001
        };

        /// <summary>
        /// GetNativeSqrtInternal reads entries ind and ind + 1 with ind from 0 to 127, hence 129
        /// entries.
        /// </summary>
        protected static readonly ushort[] SQ_VAL =
        {
            0xB505, 0xB5BA, 0xB66E, 0xB721, 0xB7D3, 0xB885, 0xB937, 0xB9E7,
            0xBA97, 0xBB46, 0xBBF5, 0xBCA3, 0xBD51, 0xBDFD, 0xBEA9, 0xBF55,
            0xC000, 0xC0AA, 0xC154, 0xC1FD, 0xC2A6, 0xC34E, 0xC3F6, 0xC49C,
            0xC543, 0xC5E9, 0xC68E, 0xC733, 0xC7D7, 0xC87B, 0xC91E, 0xC9C1,
            0xCA63, 0xCB04, 0xCBA6, 0xCC46, 0xCCE6, 0xCD86, 0xCE25, 0xCEC4,
            0xCF62, 0xD000, 0xD09D, 0xD13A, 0xD1D7, 0xD272, 0xD30E, 0xD3A9,
            0xD444, 0xD4DE, 0xD577, 0xD611, 0xD6AA, 0xD742, 0xD7DA, 0xD872,
            0xD909, 0xD9A0, 0xDA36, 0xDACC, 0xDB62, 0xDBF7, 0xDC8B, 0xDD20,
            0xDDB4, 0xDE47, 0xDEDB, 0xDF6E, 0xE000, 0xE092, 0xE124, 0xE1B5,
            0xE246, 0xE2D7, 0xE367, 0xE3F7, 0xE487, 0xE516, 0xE5A5, 0xE633,
            0xE6C1, 0xE74F, 0xE7DD, 0xE86A, 0xE8F7, 0xE983, 0xEA0F, 0xEA9B,
            0xEB27, 0xEBB2, 0xEC3D, 0xECC7, 0xED52, 0xEDDB, 0xEE65, 0xEEEE,
            0xEF77, 0xF000, 0xF088, 0xF110, 0xF198, 0xF220, 0xF2A7, 0xF32E,
            0xF3B4, 0xF43B, 0xF4C1, 0xF546, 0xF5CC, 0xF651, 0xF6D6, 0xF75B,
            0xF7DF, 0xF863, 0xF8E7, 0xF96A, 0xF9EE, 0xFA71, 0xFAF3, 0xFB76,
            0xFBF8, 0xFC7A, 0xFCFB, 0xFD7D, 0xFDFE, 0xFE7F, 0xFF00, 0xFF80,
            0xFFFF
        };
        #endregion

		internal virtual float ConvertToAlarmRecordedValue(ushort inputValue, IScalingData scalingData)
		{
			return this.ConvertToActualIpValue(inputValue, scalingData);
		}

		/// <summary>
		/// Counts leading zero bits of a 16-bit value, e.g. 0x0100 gives 7; zero returns early
		/// because the loop would never see the top bit.
		/// </summary>
		protected static byte _prior(ushort inp)
        {
            if (inp == 0)
            {
                return 0;
            }

            byte shift = 0;

            while ((inp & 0x8000) == 0)
            {
                inp <<= 1;
                shift++;
            }

            return shift;
        }

		/// <summary>
		/// Shifts the input left until bit 31 is set and keeps the top 16 bits. The high byte,
		/// always 128 or more, is reduced mod 128 to a table index. The low byte weights a linear
		/// step between SQ_VAL[ind] and SQ_VAL[ind + 1] in 1/256ths. The result is multiplied by
		/// SQ_NOR[shift] and divided by 65536.
		/// </summary>
		protected virtual ushort GetNativeSqrtInternal(uint inp)
        {
            byte ind;
            byte rem;
            byte shift;

            // Zero must return here, since shifting 0 never sets bit 31 and the loop would not
            // end.
            if (inp == 0U)
            {
                return 0;
            }

            uint tmp = inp;

            for (shift = 0; (tmp & 0x80000000) <= 0U; shift++)
            {
                tmp <<= 1;
            }

            tmp >>= 16;

            ind = (byte)(tmp / 256);
            ind %= 128;

            rem = (byte)(tmp % 256);

            return (ushort)((((uint)(SQ_VAL[ind + 1] - SQ_VAL[ind]) * rem) / 256U + SQ_VAL[ind]) * SQ_NOR[shift] / 65536U);
        }

        /// <summary>
        /// Zero and negative input return 0 rather than reaching Math.Sqrt.
        /// </summary>
        public double NativeSqrt(double input)
        {
            if (input <= 0)
            {
                return 0;
            }
            else
            {
                return Math.Sqrt(input);
            }
        }

        /// <summary>
        /// RMS min, max and average become their harmonic-percent counterparts, and every other
        /// type becomes HarmPercentActive.
        /// </summary>
        public virtual IntervalType GetIntervalTypeForTHD(IntervalType intervalType)
        {
            switch (intervalType)
            {
                case IntervalType.RmsMin:
                    return IntervalType.HarmPercentMin;
                case IntervalType.RmsMax:
                    return IntervalType.HarmMaxPerc;
                case IntervalType.RmsAvg:
                    return IntervalType.HarmAvgPerc;
                default:
                    return IntervalType.HarmPercentActive;
            }
        }

        /// <summary>
        /// Keeps the lowest decimal digits, with decimals capped at 5. For example, 1234567 with 3
        /// decimals gives divider 1000, divided 1234000 and rest 567.
        /// </summary>
        static uint GetDecimalRest(uint number, byte decimals)
        {
            if (decimals > 5)
            {
                decimals = 5;
            }

            uint divider = 1;

            while (decimals > 0)
            {
                divider *= 10;
                decimals--;
            }

            uint divided = number;
            divided /= divider;
            divided *= divider;

            uint rest = number - divided;

            return rest;
        }

        /// <summary>
        /// Multiplies input by IntK in two parts: the low five digits times input give a remainder
        /// and a carry, and the upper digits times input add to the carry. E.g. IntK 1234567, input
        /// 3: 34567 × 3 = 103701 gives rest 3701 and carry 1, plus 3 × 12 = 36, so output is 37.
        /// </summary>
        static uint ScaleIntoNaturalDecimal(PQClampData currclampset, ushort input, out uint output)
        {
            uint multiResult = GetDecimalRest((uint)currclampset.NativeConstants.IntK, 5);
            multiResult *= input;
            uint rest = multiResult % 100000;
            uint subRes = multiResult / 100000;

            multiResult = input * ((uint)currclampset.NativeConstants.IntK / 100000);
            subRes += multiResult;
            output = subRes;

            return rest;
        }

        /// <summary>
        /// Collapses a quantity type into the category GetRatio switches on, e.g. PowerRatio counts
        /// as voltage and the power totals as ActivePower.
        /// </summary>
        protected QuantityType GetScalingBaseQuantityType(QuantityInfo qInfo)
        {
            var quantityType = qInfo.QuantityType;

            switch (quantityType)
            {
                case QuantityType.Current:
                case QuantityType.CurrentRmsHalfCycle:
                case QuantityType.DefaultCurrent:
                case QuantityType.EnergyOscCurrentL1:
                case QuantityType.EnergyOscCurrentUnsign:
                case QuantityType.EnergyRawCurrent:
                    return QuantityType.Current;

                case QuantityType.Voltage:
                case QuantityType.VoltageRmsHalfCycle:
                case QuantityType.DefaultVoltage:
                case QuantityType.EnergyOscVoltage:
                case QuantityType.EnergyOscVoltageUnsign:
                case QuantityType.EnergyRawVoltage:
                case QuantityType.PowerRatio:
                    return QuantityType.Voltage;

                case QuantityType.ActivePowerTotalM1:
                case QuantityType.ReactivePowerTotalM1:
                case QuantityType.ApparentPowerTotalM1:
                case QuantityType.UnbalancePower:
                case QuantityType.ActivePowerTotalM2:
                case QuantityType.ReactivePowerTotalM2:
                case QuantityType.ApparentPowerTotalM2:
                case QuantityType.UnbalancePowerM2:
                    return QuantityType.ActivePower;

                case QuantityType.UnbalanceVoltageZero:
                case QuantityType.UnbalanceVoltageNegative:
                case QuantityType.UnbalanceVoltagePositive:
                case QuantityType.UnbalanceCurrentZero:
                case QuantityType.UnbalanceCurrentNegative:
                case QuantityType.UnbalanceCurrentPositive:
                case QuantityType.UnbalanceVoltageZeroToPositive:
                case QuantityType.UnbalanceVoltageNegativeToPositive:
                case QuantityType.UnbalanceCurrentNegativeToPositive:
                case QuantityType.UnbalanceCurrentZeroToPositive:
                case QuantityType.ActiveEnergyImportTotalEnergyM1:
                case QuantityType.ActiveEnergyExportTotalEnergyM1:
                case QuantityType.ReactiveEnergyCapacitiveTotalEnergyM1:
                case QuantityType.ReactiveEnergyInductiveTotalEnergyM1:
                case QuantityType.VoltageCrestFactor:
                case QuantityType.CurrentCrestFactor:
                case QuantityType.VoltageDeviationUnder:
                case QuantityType.VoltageDeviationOver:
                case QuantityType.DisplacementFactor:
                case QuantityType.CosPhi:
                case QuantityType.ActiveEnergyImportTotalEnergyM2:
                case QuantityType.ActiveEnergyExportTotalEnergyM2:
                case QuantityType.ReactiveEnergyInductiveTotalEnergyM2:
                    return QuantityType.Percentage;

                default:
                    // Harmonic and THD types count as voltage or current only outside
                    // harmonic-percent intervals; otherwise, as for every unlisted type, the type
                    // comes back unchanged.
                    if (!qInfo.IntervalType.IsHarmPercentInterval())
                    {
                        switch (quantityType)
                        {
                            case QuantityType.VoltageHarmonic:
                            case QuantityType.DefaultThd:
                            case QuantityType.Thd:
                                return QuantityType.Voltage;
                            case QuantityType.CurrentHarmonic:
                            case QuantityType.DefaultIthd:
                            case QuantityType.Ithd:
                                return QuantityType.Current;
                        }
                    }

                    return quantityType;
            }
        }
        /// <summary>
		/// Returns a constant by which values of a given quantity type should be 
		/// multiplied to get current value units of the quantity type. Used for 
		/// voltage, current, power, and percentage values.
		/// </summary>
        internal virtual double GetRatio(IScalingData scalingData)
        {
            QuantityType quantityType = GetScalingBaseQuantityType(scalingData.QuantityInfo);

            switch (quantityType)
            {
                case QuantityType.Voltage:
                    {
                        return scalingData.VoltageRatio.Ratio;
                    }
                case QuantityType.Current:
                    {
                        return scalingData.ClampData.ClampRatio;
                    }
                case QuantityType.ActivePower:
                    {
                        // E.g. clamp ratio 2, voltage ratio 1 and current range 10 give 2 × 1 ×
                        // 1000 × 0.1 = 200.
                        return scalingData.ClampData.ClampRatio * scalingData.VoltageRatio.Ratio * 1000.0 * GetPowerRatioScaling(scalingData); 
                    }

                case QuantityType.Thd:
                case QuantityType.Ithd:
                    {
                        return 1.0;
                    }

                case QuantityType.Percentage:
                case QuantityType.RsdIpE:
                    {
                        return 0.1F; // Specification scaling
                    }

                case QuantityType.VoltageHarmonic:
                case QuantityType.CurrentHarmonic:
                case QuantityType.DefaultThd:
                case QuantityType.DefaultIthd:
                    {
                        return 1.0;
                    }

                case QuantityType.Frequency:
                case QuantityType.IpFrequency:
                case QuantityType.IpFrequencySlowM1:
                case QuantityType.IpFrequencySlowM2:
                    {
                        return 0.01F;
                    }

                case QuantityType.PowerFactorTotalM1:
                    {
                        return 1.0F;
                    }

                default:
                    {
                        // Unlisted types get the same factor as Percentage.
                        return 0.1F;
                    }
            }
        }

        /// <summary>
        /// Current range divided by 100, kept separate so derived classes can change only the power
        /// factor.
        /// </summary>
        protected virtual double GetPowerRatioScaling(IScalingData scalingData)
        {
            return scalingData.CurrentRatio.Range / 100.0;
        }

        /// <summary>
        /// Returns a constant by which values of a given quantity type should be 
        /// multiplied to get current value units of the quantity type. Used for 
        /// voltage, current, power, and percentage values.
        /// </summary>
        internal virtual double GetRatio(IntermediateData pqIntermediateData, QuantityInfo quantityInfo)
        {
            // Wraps the data in a ScalingData so both overloads share one switch.
            return GetRatio(ScalingData.FromIntermediateData(pqIntermediateData, quantityInfo));
        }

		/// <summary>
		/// 0xFFFF becomes NaN; any other value is divided by 10 and multiplied by GetRatio, e.g.
		/// 2300 at voltage ratio 1 gives 230, and 500 for a Percentage type gives 5.
		/// </summary>
		internal virtual float ConvertToActualIpValue(ushort inputValue, IScalingData scalingData)
		{
			if (inputValue == 0xFFFF)
			{
				return float.NaN;
			}
			return (float)(inputValue / 10f * this.GetRatio(scalingData));
		}

        public ushort RemoveFlickerFlagAndSaveOverflowBit(ushort inputValue, IntermediateData pqIntermediateData, QuantityInfo quantityInfo, IntervalType intervalType, int currentIntervalNo)
        {
            // 0xFFFF has the base overflow bit set; stripping it would lose the marker that
            // ConvertToActualIpValue turns into NaN.
            if (inputValue == 0xFFFF)
            {
                return inputValue;
            }

            // E.g. 0x8123 becomes 0x0123 and the overflow flag is stored for this interval,
            // quantity and interval type.
            if ((inputValue & FlickerOverflowBit) > 0)
            {
                inputValue = RemoveFlickerOverflowFlagInternal(inputValue);
                pqIntermediateData.SetFlickerOverflowFlag(currentIntervalNo, quantityInfo, intervalType);
            }

            return inputValue;
        }

        /// <summary>
        /// A derived class returning false makes ProcessIpValue pass flicker values through
        /// untouched.
        /// </summary>
        protected virtual bool FlickerChannelsContainOverflowBit => true;

        protected virtual int FlickerOverflowBit => 0x8000;

        protected ushort RemoveFlickerOverflowFlagInternal(ushort inputValue)
        {
            return (ushort)(inputValue & (~FlickerOverflowBit));
        }

        /// <summary>
        /// Sample times √32, times gain via GetRmsFromCounts, times the ratio, over 5792 and over
        /// 10; the float cast rounds to single precision.
        /// </summary>
        protected virtual double GetWfValueInternal(double inputValue, double ratioVtCt, double gainConst)
        {
            return (float)(GetRmsFromCounts(inputValue * Math.Sqrt(32), gainConst) * ratioVtCt / 5792 / 10);
        }

		/// <summary>
		/// Identical to the two-wire path here; derived classes override it to differ.
		/// </summary>
		protected virtual double GetWfValueRms3WInternal(double rms, double ratioVtCt, double gainConst, double noiseThreshold)
		{
			return this.GetWfValueRmsInternal(rms, ratioVtCt, gainConst, noiseThreshold);
		}

		/// <summary>
		/// No √32 factor here, and noise correction runs after the division by 5792 but before the
		/// ratio is applied.
		/// </summary>
		protected virtual double GetWfValueRmsInternal(double inputValue, double ratioVtCt, double gainConst, double noiseThreshold)
        {
			double result = this.GetRmsFromCounts(inputValue, gainConst);

            result /= 5792;

            return ((float)(NoiseCorrectionRms(result, noiseThreshold) * ratioVtCt / 10));
        }

        protected virtual double AdjustGainInternal(ScalingData convData, double channelGain)
        {
            return channelGain;
        }

		/// <summary>
		/// Same steps as the per-sample loop of ConvertToActualWfValue, without noise correction or
		/// an RMS entry.
		/// </summary>
		internal virtual double ConvertSingleItemToActualWfValueAnySign(double inputValue, ScalingData scalingData, ConversionConstants convConst)
		{
			double ratioVtCt = this.GetRatio(scalingData);
			double gainConst = this.AdjustGainInternal(scalingData, convConst.Gain);
			return this.GetWfValueInternal(inputValue, ratioVtCt, gainConst);
		}

		internal double ConvertToActualWfValueSigned(short inputValue, ScalingData convData, ConversionConstants convConst)
        {
			return this.ConvertSingleItemToActualWfValueAnySign(inputValue, convData, convConst);
        }

		internal double ConvertToActualWfValueUnsigned(ushort inputValue, ScalingData scalingData, ConversionConstants convConst)
        {
			return this.ConvertSingleItemToActualWfValueAnySign(inputValue, scalingData, convConst);
        }

		/// <summary>
		/// Ratio and gain are resolved once per record. The RMS covers the first 1024 samples and
		/// is appended to rmsListToUpdate, so the list must be non-null.
		/// </summary>
		internal virtual float[] ConvertToActualWfValue(short[] inputValue, ScalingData scalingData, ConversionConstants convConst, List<ScalarValue> rmsListToUpdate)
        {
            int recordLength = inputValue.Length;
            double ratioVtCt = GetRatio(scalingData);
            double gainConst = AdjustGainInternal(scalingData, convConst.Gain);
            double noiseThreshold = convConst.NoiseCorrection;

            float[] result = new float[recordLength];

            for (int i = 0; i < inputValue.Length; ++i)
            {
                result[i] = (float)GetWfValueInternal(inputValue[i], ratioVtCt, gainConst);
            }

            double rms = GetRmsValueInCounts(inputValue, scalingData);
            double rmsScaled = 0;

            // Phase2Wire takes the plain RMS scaling; every other wiring goes through the
            // three-wire hook.
            if (scalingData.WiringConfiguration == WiringConfiguration.Phase2Wire)
            {
                rmsScaled = GetWfValueRmsInternal(rms, ratioVtCt, gainConst, noiseThreshold);
            }
            else
            {
                rmsScaled = GetWfValueRms3WInternal(rms, ratioVtCt, gainConst, noiseThreshold); // in other way third element is missing
            }

            rmsListToUpdate.Add(new ScalarValue(scalingData.QuantityInfo, rmsScaled));

            return result;
        }

        /// <summary>
        /// Squares the absolute value of each sample and sums every block. Each block sum is
        /// divided by 8 with rounding and added to a total, which is divided by 4 before the square
        /// root is taken.
        /// </summary>
        protected virtual double GetRmsValueInCounts(short[] inputValue, ScalingData scalingData)
        {
            int j = 0;
            uint calcSum = 0;
            uint resultSquareSum = 0;

            for (byte i = 0; i < 20; i++)
            {
                calcSum = 0;

                // j runs on across blocks, so the blocks cover samples 0 to 1023 in order.
                for (byte k = unitLen[i]; k > 0; k--)
                {
                    short valueToBeInserted = inputValue[j++];

                    if (valueToBeInserted < 0)
                    {
                        valueToBeInserted = (short)-valueToBeInserted;
                    }

                    calcSum += (uint)valueToBeInserted * (uint)valueToBeInserted;
                }

                // Adding 4 before the shift rounds to nearest, e.g. a block sum of 12 gives 2
                // rather than 1.
                resultSquareSum += (calcSum + 4U) >> 3;
            }

            resultSquareSum >>= 2;
            return NativeSqrt(resultSquareSum);
        }

        /// <summary>
        /// The meastype decoders read these virtual properties, so a derived class can swap whole
        /// tables.
        /// </summary>
        internal virtual double[] RangeI
        {
            get { return this.rangeI; }
        }

        internal virtual double[] RangeU
        {
            get { return this.rangeU; }
        }

        internal virtual double[] RangeU3W
        {
            get { return this.rangeU3W; }
        }

        internal virtual double ProcessorFrequencyKHz
        {
            get { return 20.0; }
        }

        public IChannelCodeParser ChannelCodeParser
        {
            get { return channelCodeParser; }
            protected set { channelCodeParser = value; }
        }

		internal double GetVoltageRatio(ushort vt)
		{
			return vt;
		}

		internal double GetCurrentRatio(ushort ct)
		{
			return ct;
		}

		protected virtual double GetRmsFromCounts(double counts, double channelGainModified)
		{
			return counts * channelGainModified;
		}

        /// <summary>
        /// Called once by the lazy ClampDataCalculator getter; override to supply another
        /// calculator.
        /// </summary>
        protected virtual IClampDataCalculator GetClampDataCalculator()
        {
            return new BaseClampDataCalculator();
        }

        public IClampDataCalculator ClampDataCalculator
        {
            get
            {
                if (clampDataCalculator == null)
                {
                    clampDataCalculator = GetClampDataCalculator();
                }

                return clampDataCalculator;
            }
        }

		/// <summary>
		/// Only flicker-category values change, and only while FlickerChannelsContainOverflowBit is
		/// true.
		/// </summary>
		public ushort ProcessIpValue(ushort value, IntermediateData intermediateData, QuantityInfo qInfo, IntervalType iType, int intervalNumber)
		{
			if (this.FlickerChannelsContainOverflowBit && qInfo.QuantityCategory == QuantityCategory.Flicker)
			{
				return RemoveFlickerFlagAndSaveOverflowBit(value, intermediateData, qInfo, iType, intervalNumber);
			}
			return value;
		}

		/// <summary>
		/// Both values and intervalTypes are rewritten in place, and intervalTypes must be at least
		/// as long as values.
		/// </summary>
		public void AddIpIntervals(PQDataSingleRecord pqDataSingleRecord, int currentChannelNo, int currentIntervalNo, IntermediateData intermediateData, ushort[] values, IntervalType[] intervalTypes)
		{
			int numberOfMeasurements = values.Length;
			PQChannelDefinition definition = intermediateData.ChannelDefinitions[currentChannelNo];

			// Speed optimization. Perform check only once.
			if (definition.QuantityInfo.QuantityCategory == QuantityCategory.HarmonicPercent)
			{
                // This remap must precede the main loop, since the remapped type selects both the
                // scaling data and the measurement index.
                for (int i = 0; i < intervalTypes.Length; i++)
                {
                    intervalTypes[i] = GetIntervalTypeForTHD(intervalTypes[i]);
                }
            }

			for (int i = 0; i < numberOfMeasurements; i++)
			{
				values[i] = ProcessIpValue(values[i], intermediateData, definition.QuantityInfo, intervalTypes[i], currentIntervalNo);

                //specify value type
                IntervalType type = intervalTypes[i];
                ushort maskedIpValue = values[i];

				//scale ip value and insert it into record
				float valueScaled = ConvertToActualIpValue(maskedIpValue, ScalingData.FromIntermediateData(intermediateData, definition.QuantityInfo.SetIntervalType(type)));
				pqDataSingleRecord.AddSingleIpValue(currentChannelNo, definition.GetMeasurementIndex(type), currentIntervalNo, valueScaled);
			}
		}

        /// <summary>
        /// Rounds to five decimal places, with halves going away from zero.
        /// </summary>
        protected double AdjustValue(double value)
        {
            return Math.Round(value, 5, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Tallies voltage sign changes. On a rise above zero, a positive current subtracts 1 and
        /// anything else adds 1; on a fall, the signs swap. uPtr must be non-empty and iPtr at
        /// least as long.
        /// </summary>
        public virtual int GetQsign(float[] uPtr, float[] iPtr)
        {
            int numberOfSamples = uPtr.Length;

            int first;

            // first is 0 while voltage is positive and 1 otherwise, seeded from sample 0 so the
            // start is not a crossing.
            if (uPtr[0] > 0)
            {
                first = 0;
            }
            else
            {
                first = 1;
            }

            int result = 0;
            // A crossing counts only if frameStart - i exceeds 95. Seeding frameStart with n +
            // n/10 lets an early crossing count, e.g. n = 1000 gives 100 at once. Each counted
            // crossing resets frameStart, so the next counted one lies at least 96 samples later.
            uint frameStart = (uint)numberOfSamples + (uint)numberOfSamples / 10;

            int index = 0;

            for (uint i = (uint)numberOfSamples; i > 0; i--)
            {
                double u = uPtr[index];
                // Halving keeps the sign, which is all the comparisons use.
                double im = iPtr[index] / 2F;
                index += 1;

                if (u > 0)
                {
                    if (first > 0)
                    {
                        if (frameStart - i > 95)
                        {
                            frameStart = i;

                            if (im > 0)
                            {
                                result -= 1;
                            }
                            else
                            {
                                result += 1;
                            }
                        }

                        // State flips on every crossing, counted or not.
                        first = 0;
                    }
                }
                else
                {
                    if (first == 0)
                    {
                        if (frameStart - i > 95)
                        {
                            frameStart = i;

                            if (im > 0)
                            {
                                result += 1;
                            }
                            else
                            {
                                result -= 1;
                            }
                        }

                        first = 1;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Removes the noise floor in quadrature, e.g. 5 with threshold 3 gives 4; at or below the
        /// threshold the result is 0, and a threshold of 0 turns correction off.
        /// </summary>
        public virtual double NoiseCorrectionRms(double rms, double noiseCorr)
        {
            if (noiseCorr == 0)
            {
                return rms;
            }

            var threshold = noiseCorr;

            if (rms > threshold)
            {
                return NativeSqrt(Math.Pow(rms, 2) - Math.Pow(threshold, 2));
            }
            else
            {
                return 0.0;
            }
        }

        public virtual double NoiseCorrectionCounts(double counts, double noiseCorrInCounts)
        {
            if (noiseCorrInCounts == 0)
            {
                return counts;
            }

            var threshold = noiseCorrInCounts;

            if (counts > threshold)
            {
                return NativeSqrt(Math.Pow(counts, 2) - Math.Pow(threshold, 2));
            }
            else
            {
                return 0.0;
            }
        }

        /// <summary>
        /// E.g. 0x0010 gives index 1 and 100 from the base table; an index past the table logs a
        /// warning and uses index 0.
        /// </summary>
        public double GetCurrentRangeFromMeastype(ushort meastype)
        {
            int iRange = (meastype >> 4) & 0x0F;

            if (iRange >= this.RangeI.Length)
            {
                iRange = 0;

                Log.WriteLine(this, "WARNING !!! Unrecognized Irange in meastype");
            }

            return this.RangeI[iRange];
        }
        /// <summary>
        /// E.g. 0x0201 gives index 2 with Phase2Wire and 130 from RangeU, while 0x0200 gives 225
        /// from RangeU3W.
        /// </summary>
        public double GetVoltageRangeFromMeastype(ushort meastype)
        {
            int uRange = (meastype >> 8) & 0x0F;

            if (uRange >= this.RangeU.Length)
            {
                uRange = 0;

                Log.WriteLine(this, "WARNING !!! Unrecognized Urange in meastype");
            }

            var wiring = GetWiringConfigurationFromMeastype(meastype);

            switch (wiring)
            {
                case WiringConfiguration.Phase1Wire:
                    return this.RangeU3W[uRange];
                case WiringConfiguration.Phase2Wire:
                    return this.RangeU[uRange];
            }

            throw new NotImplementedException("Unknown voltage range");
        }

        public WiringConfiguration GetWiringConfigurationFromMeastype(ushort meastype)
        {
            var uWiring = meastype & 1;

            switch (uWiring)
            {
                case 0:
                    return WiringConfiguration.Phase1Wire;
                case 1:
                    return WiringConfiguration.Phase2Wire;
            }

            throw new NotImplementedException("Unknown wiring config");
        }

        /// <summary>
        /// E.g. a raw 25000 gives 50.
        /// </summary>
        public double GetFrequency(ushort p)
        {
            return p / 500.0;
        }

        /// <summary>
        /// The base class always throws here; derived classes that need a flags parser must
        /// override.
        /// </summary>
        public virtual IIpFlagsParser GetIpFlagsParser()
        {
            throw new NotImplementedException("Not used in fw9.2");
        }
    }
}
