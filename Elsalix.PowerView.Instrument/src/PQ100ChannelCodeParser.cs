/*
 * Decodes the PQ100's 16-bit channel codes into a current range, a voltage range, a wiring type,
 * an alarm kind and a QuantityInfo. The low 11 bits hold the channel number, bits 11 and 12 the
 * voltage range, bit 13 the current range, bit 14 the wiring and bit 15 the system flag. Where
 * wiring matters, it is decoded from the full code first, because it picks the range table and the
 * default phase type before the code is masked. Ranges come from the scaling passed in and
 * quantity types from the lookup tables, both through virtual members.
 */
using System;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    internal class PQ100ChannelCodeParser : IChannelCodeParser
    {
        const ushort MaskChannelCode = 0x07FF;
        const ushort MaskCurrentRange = 0x2000;
        const ushort MaskWiringConfig = 0x4000;
        const ushort MaskVoltageRange = 0x1000 | 0x800;
        const ushort MaskVoltageRange1 = 0x1000;
        const ushort MaskVoltageRange2 = 0x800;
        const ushort MaskSystem = 0x8000;

        private readonly BaseScaling _scaling;

        public PQ100ChannelCodeParser(BaseScaling scaling)
        {
            _scaling = scaling;
        }

        /// <summary>
        /// A code with bit 15 set is a system code, and GetAlarmType maps it to a fixed alarm
        /// instead of UserDefined.
        /// </summary>
        public bool IsChannelCodeSystem(ushort chanNo) => (chanNo & MaskSystem) > 0;

        /// <summary>
        /// Bit 13 clear gives 10.0 and bit 13 set gives 100.0.
        /// </summary>
        public double GetCurrentRangeFromChannelCode(ushort chanNo)
        {
            chanNo &= MaskCurrentRange;

            if (chanNo == 0)
            {
                return 10.0;
            }

            return 100.0;
        }

        protected virtual BaseScaling GetScaling() => _scaling;

        /// <summary>
        /// Both bits clear selects index 0, only bit 12 selects index 1, only bit 11 selects index
        /// 2, and both bits select index 3. For example, a 3-wire code with only bit 12 set reads
        /// RangeU3W[1], which is 520.0 with PQ100Scaling.
        /// </summary>
        public double GetVoltageRangeFromChannelCode(ushort chanNo)
        {
            double[] ranges = GetScaling().RangeU;
            if (this.GetWiringConfigurationFromChannelCode(chanNo) == WiringConfiguration.Phase3wire)
            {
                ranges = GetScaling().RangeU3W;
            }

            chanNo &= MaskVoltageRange;

            if (chanNo == 0)
            {
                return ranges[0];
            }

            if (chanNo == MaskVoltageRange1)
            {
                return ranges[1];
            }

            if (chanNo == MaskVoltageRange2)
            {
                return ranges[2];
            }
            
            return ranges[3];
        }

        /// <summary>
        /// Bit 14 clear means Phase3wire and bit 14 set means Voltage3N.
        /// </summary>
        public WiringConfiguration GetWiringConfigurationFromChannelCode(ushort chanNo)
        {
            chanNo &= MaskWiringConfig;

            if (chanNo == 0)
            {
                return WiringConfiguration.Phase3wire;
            }

            return WiringConfiguration.Voltage3N;
        }

        /// <summary>
        /// Returns the alarm decoding, with the caller's phase type replacing the one derived from
        /// the code.
        /// </summary>
        public QuantityInfo GetQuantityInfo(ushort chanNo, PhaseType phaseType) => GetAlarmQuantityInfo(chanNo).SetPhaseType(phaseType);

        public QuantityInfo GetAlarmQuantityInfo(ushort chanNo)
        {
            // The default phase type follows the wiring: Phase31 for 3-wire and Phase21 otherwise.
            // The per-phase table may replace it.
            var phaseType = PhaseType.Phase21;
            if (this.GetWiringConfigurationFromChannelCode(chanNo) == WiringConfiguration.Phase3wire)
            {
                phaseType = PhaseType.Phase31;
            }
            chanNo &= MaskChannelCode;

            // This is the "empty" channel.
            if (chanNo == 0)
            {
                return QuantityInfo.Empty;
            }

            // first 32 channels are totals so we can calculate them directly
            if (chanNo < 33)
            {
                return new QuantityInfo(LookupTables.Totals[chanNo - 1], PhaseType.Totals);
            }

            // Codes from 33 upward come in blocks of 160 per phase. Code 200 gives 167, so the
            // phase is 1 + 167 / 160 = 2 and the index is 167 % 160 = 7. The fourth block, codes
            // 513 to 672, maps to phase 0.
            int physProgPhase = 1 + (chanNo - 33) / 160;
            if (physProgPhase == 4) physProgPhase = 0;
            
            int quantityIndex = (chanNo - 33) % 160;
            // Indexes 0 to 31 take both quantity and phase type from the tables, except inrush
            // quantities, which keep the wiring-based phase type.
            if (quantityIndex <= 31)
            {
                var qt = LookupTables.PhaseQuantity[quantityIndex];
                // in this case the phase type is determined by the quantity and not by the wiring
                if (PQConversion.GetQuantityCategory(qt) != QuantityCategory.Inrush)
                {
                    phaseType = LookupTables.PhaseType[quantityIndex];
                }

                return new QuantityInfo(qt, phaseType, physProgPhase);
            }

            // Harmonics: No need for LookupTable. Just add the harmonic index in a cycle.
            if (quantityIndex <= 95)
            {
                // Indexes 32 to 95 become UH harmonics 0 to 63; for example, index 40 gives
                // harmonic 8.
                return new QuantityInfo(QuantityType.UH, phaseType, physProgPhase, IntervalType.Undefined, quantityIndex - 32);
            }

            // Inter-harmonics: No need for LookupTable. Just add the inter-harmonic index in a cycle.
            if (quantityIndex <= 159)
            {
                // Inter-harmonics 0 to 63 report Phase21 whatever the wiring.
                return new QuantityInfo(QuantityType.UIH, PhaseType.Phase21, physProgPhase, IntervalType.Undefined, quantityIndex - 96);
            }

            throw new NotImplementedException("Unknown channel number " + chanNo);
        }

        public AlarmType GetAlarmType(ushort chanNo)
        {
            // Only system codes go through the switch. Their low 11 bits pick the alarm, and any
            // value not listed becomes Unknown.
            if (!this.IsChannelCodeSystem(chanNo))
            {
                return AlarmType.UserDefined;
            }

            chanNo &= MaskChannelCode;
            switch (chanNo)
            {
                case 0x0000:
                    return AlarmType.InternalA;
                case 0x0005:
                    return AlarmType.WfStop;
                case 0x0004:
                    return AlarmType.InstrumentTurnedOn;
                case 0x0003:
                    return AlarmType.MaxDuration;
                case 0x0007:
                    return AlarmType.ManualStop;
                case 0x0006:
                    return AlarmType.ErrorFlag;
                case 0x000C:
                    return AlarmType.Silence;
                case 0x000D:
                    return AlarmType.ShowNewStructure;
                case 0x0001:
                    return AlarmType.InstrumentTimeChanged;
                case 0x0002:
                    return AlarmType.TimeAdjustmentEx;
                default:
                    return AlarmType.Unknown;
            }
        }

        protected virtual IQuantityLookupTables LookupTables => PQ100Constants.QuantityLookupTables;
    }
}
