/*
 * Translates the quantity and phase codes of an alarm setting into the types of the PQ model.
 * Quantities go through a fixed lookup table, while phases go through a switch that yields a phase
 * number together with a phase type. Both methods are static and only read shared data. Any code
 * they do not know maps to an Unknown or Undefined result rather than throwing.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Alarms.Enums;

namespace Elsalix.PowerView.V3.Common.Alarms.Helpers
{
    /// <summary>
    /// Turns the quantity and phase codes of an alarm setting into the PQ model's quantity type and
    /// (phase number, phase type). The letters of a code name the quantity; C is the combined
    /// value, F the fundamental and NF the non-fundamental part, p/m the direction, i/c inductive
    /// or capacitive.
    /// </summary>
    public static class TransitionInfoToPQInfo
    {
        /// <summary>
        /// Built once when the class is first used and only read afterwards. The mapping is
        /// many-to-one: the DPFpt codes give the same types as the DPF codes, the Qp codes the same
        /// as the Q codes, and DIe and DVe the same as DI and DV. Sig1 and Sig2 both give
        /// Signaling, and TempC and TempF both give Temperature, so the scale of a temperature code
        /// is lost. A quantity type therefore can't be turned back into a single alarm code.
        /// </summary>
        private static readonly Dictionary<AlarmQuantityEnum, QuantityType> Quantities = new Dictionary<AlarmQuantityEnum, QuantityType>
        {
            { AlarmQuantityEnum.ALARM_QUANTITY_f, QuantityType.Frequency },
            { AlarmQuantityEnum.ALARM_QUANTITY_U, QuantityType.Voltage },
            { AlarmQuantityEnum.ALARM_QUANTITY_I, QuantityType.Current },
            { AlarmQuantityEnum.ALARM_QUANTITY_cfU, QuantityType.VoltageCrestFactor },
            { AlarmQuantityEnum.ALARM_QUANTITY_cfI, QuantityType.CurrentCrestFactor },
            { AlarmQuantityEnum.ALARM_QUANTITY_Uthd, QuantityType.VoltageTHD },
            { AlarmQuantityEnum.ALARM_QUANTITY_Ithd, QuantityType.CurrentTHD },
            { AlarmQuantityEnum.ALARM_QUANTITY_SpwrC, QuantityType.ApparentPower },
            { AlarmQuantityEnum.ALARM_QUANTITY_SepwrC, QuantityType.ApparentPowerEffective },
            { AlarmQuantityEnum.ALARM_QUANTITY_PpC, QuantityType.ActivePowerPositive },
            { AlarmQuantityEnum.ALARM_QUANTITY_PmC, QuantityType.ActivePowerNegative },
            { AlarmQuantityEnum.ALARM_QUANTITY_PFipC, QuantityType.PowerFactorInductivePositive },
            { AlarmQuantityEnum.ALARM_QUANTITY_PFcpC, QuantityType.PowerFactorCapacitivePositive },
            { AlarmQuantityEnum.ALARM_QUANTITY_PFimC, QuantityType.PowerFactorInductiveNegative },
            { AlarmQuantityEnum.ALARM_QUANTITY_PFcmC, QuantityType.PowerFactorCapacitiveNegative },
            { AlarmQuantityEnum.ALARM_QUANTITY_NipC, QuantityType.ReactivePowerInductivePositive },
            { AlarmQuantityEnum.ALARM_QUANTITY_NcpC, QuantityType.ReactivePowerCapacitivePositive },
            { AlarmQuantityEnum.ALARM_QUANTITY_NimC, QuantityType.ReactivePowerInductiveNegative },
            { AlarmQuantityEnum.ALARM_QUANTITY_NcmC, QuantityType.ReactivePowerCapacitiveNegative },
            { AlarmQuantityEnum.ALARM_QUANTITY_SpwrF, QuantityType.FundamentalApparentPower },
            { AlarmQuantityEnum.ALARM_QUANTITY_SppwrF, QuantityType.FundamentalApparentPowerPositive },
            { AlarmQuantityEnum.ALARM_QUANTITY_PpF, QuantityType.FundamentalActivePowerPositive },
            { AlarmQuantityEnum.ALARM_QUANTITY_PmF, QuantityType.FundamentalActivePowerNegative },
            { AlarmQuantityEnum.ALARM_QUANTITY_PppF, QuantityType.FundamentalTotalActivePowerPositive },
            { AlarmQuantityEnum.ALARM_QUANTITY_PpmF, QuantityType.FundamentalTotalActivePowerNegative },
            { AlarmQuantityEnum.ALARM_QUANTITY_DPFipF, QuantityType.DisplacementFactorInductivePositive },
            { AlarmQuantityEnum.ALARM_QUANTITY_DPFcpF, QuantityType.DisplacementFactorCapacitivePositive },
            { AlarmQuantityEnum.ALARM_QUANTITY_DPFimF, QuantityType.DisplacementFactorInductiveNegative },
            { AlarmQuantityEnum.ALARM_QUANTITY_DPFcmF, QuantityType.DisplacementFactorCapacitiveNegative },
            { AlarmQuantityEnum.ALARM_QUANTITY_DPFptipF, QuantityType.DisplacementFactorInductivePositive },
            { AlarmQuantityEnum.ALARM_QUANTITY_DPFptcpF, QuantityType.DisplacementFactorCapacitivePositive },
            { AlarmQuantityEnum.ALARM_QUANTITY_DPFptimF, QuantityType.DisplacementFactorInductiveNegative },
            { AlarmQuantityEnum.ALARM_QUANTITY_DPFptcmF, QuantityType.DisplacementFactorCapacitiveNegative },
            { AlarmQuantityEnum.ALARM_QUANTITY_QipF, QuantityType.FundamentalReactivePowerInductivePositive },
            { AlarmQuantityEnum.ALARM_QUANTITY_QcpF, QuantityType.FundamentalReactivePowerCapacitivePositive },
            { AlarmQuantityEnum.ALARM_QUANTITY_QimF, QuantityType.FundamentalReactivePowerInductiveNegative },
            { AlarmQuantityEnum.ALARM_QUANTITY_QcmF, QuantityType.FundamentalReactivePowerCapacitiveNegative },
            { AlarmQuantityEnum.ALARM_QUANTITY_QpipF, QuantityType.FundamentalReactivePowerInductivePositive },
            { AlarmQuantityEnum.ALARM_QUANTITY_QpcpF, QuantityType.FundamentalReactivePowerCapacitivePositive },
            { AlarmQuantityEnum.ALARM_QUANTITY_QpimF, QuantityType.FundamentalReactivePowerInductiveNegative },
            { AlarmQuantityEnum.ALARM_QUANTITY_QpcmF, QuantityType.FundamentalReactivePowerCapacitiveNegative },
            { AlarmQuantityEnum.ALARM_QUANTITY_SnpwrNF, QuantityType.ApparentReactivePower },
            { AlarmQuantityEnum.ALARM_QUANTITY_SenpwrNF, QuantityType.ApparentHarmonicPower },
            { AlarmQuantityEnum.ALARM_QUANTITY_PhpNF, QuantityType.HarmonicActivePowerPositive },
            { AlarmQuantityEnum.ALARM_QUANTITY_PhmNF, QuantityType.HarmonicActivePowerNegative },
            { AlarmQuantityEnum.ALARM_QUANTITY_DINF, QuantityType.CurrentDistortionReactivePower },
            { AlarmQuantityEnum.ALARM_QUANTITY_DVNF, QuantityType.VoltageDistortionReactivePower },
            { AlarmQuantityEnum.ALARM_QUANTITY_DIeNF, QuantityType.CurrentDistortionReactivePower },
            { AlarmQuantityEnum.ALARM_QUANTITY_DVeNF, QuantityType.VoltageDistortionReactivePower },
            { AlarmQuantityEnum.ALARM_QUANTITY_Pstmin, QuantityType.FlickerPST1min },
            { AlarmQuantityEnum.ALARM_QUANTITY_Pst, QuantityType.FlickerPST },
            { AlarmQuantityEnum.ALARM_QUANTITY_Plt, QuantityType.FlickerPLT },
            { AlarmQuantityEnum.ALARM_QUANTITY_Usymm, QuantityType.VoltageUnsymmetryNegative },
            { AlarmQuantityEnum.ALARM_QUANTITY_Isymm, QuantityType.CurrentUnsymmetryNegative },
            { AlarmQuantityEnum.ALARM_QUANTITY_Usym0, QuantityType.VoltageUnsymmetryZero },
            { AlarmQuantityEnum.ALARM_QUANTITY_Isym0, QuantityType.CurrentUnsymmetryZero },
            { AlarmQuantityEnum.ALARM_QUANTITY_Uh, QuantityType.VoltageHarmonic },
            { AlarmQuantityEnum.ALARM_QUANTITY_Ih, QuantityType.CurrentHarmonic },
            { AlarmQuantityEnum.ALARM_QUANTITY_Uih, QuantityType.VoltageInterHarmonic },
            { AlarmQuantityEnum.ALARM_QUANTITY_Iih, QuantityType.CurrentInterHarmonic },
            { AlarmQuantityEnum.ALARM_QUANTITY_Sig1, QuantityType.Signaling },
            { AlarmQuantityEnum.ALARM_QUANTITY_Sig2, QuantityType.Signaling },
            { AlarmQuantityEnum.ALARM_QUANTITY_TempC, QuantityType.Temperature },
            { AlarmQuantityEnum.ALARM_QUANTITY_TempF, QuantityType.Temperature },
        };

        /// <summary>
        /// Looks the code up in the table: ALARM_QUANTITY_Uthd gives VoltageTHD. A code with no
        /// entry gives QuantityType.Unknown instead of throwing, so callers must check for Unknown.
        /// </summary>
        public static QuantityType AlarmQuantityEnumToQuantityType(AlarmQuantityEnum quantity)
        {
            return Quantities.TryGetValue(quantity, out var quantityType) ? quantityType : QuantityType.Unknown;
        }

        /// <summary>
        /// Phase number and type: phases 1 to 3, neutral as phase 0, line-to-line voltages 12, 23
        /// and 31 as lines 1 to 3, the totals, and all phases.
        /// </summary>
        public static Tuple<int, PhaseType> AlarmPhaseEnumToPhaseInfoRecInfo(AlarmPhaseEnum phase)
        {
            // Item1 is the phase number and Item2 the phase type. The neutral, ALL and TOT all
            // carry number 0, so compare both items, never the number alone: LN gives (0, Phase),
            // ALL gives (0, Abc), TOT gives (0, Totals).
            switch (phase)
            {
                case AlarmPhaseEnum.ALARM_PHASE_L1: return Tuple.Create(1, PhaseType.Phase);
                case AlarmPhaseEnum.ALARM_PHASE_L2: return Tuple.Create(2, PhaseType.Phase);
                case AlarmPhaseEnum.ALARM_PHASE_L3: return Tuple.Create(3, PhaseType.Phase);
                // The neutral stays PhaseType.Phase with number 0 rather than getting a type of
                // its own, so a test for phase numbers 1 to 3 leaves it out.
                case AlarmPhaseEnum.ALARM_PHASE_LN: return Tuple.Create(0, PhaseType.Phase);
                // Line codes reuse numbers 1 to 3 with PhaseType.Line, so (1, Line) and (1, Phase)
                // name different channels.
                case AlarmPhaseEnum.ALARM_PHASE_L12: return Tuple.Create(1, PhaseType.Line);
                case AlarmPhaseEnum.ALARM_PHASE_L23: return Tuple.Create(2, PhaseType.Line);
                case AlarmPhaseEnum.ALARM_PHASE_L31: return Tuple.Create(3, PhaseType.Line);
                case AlarmPhaseEnum.ALARM_PHASE_ALL: return Tuple.Create(0, PhaseType.Abc);
                case AlarmPhaseEnum.ALARM_PHASE_TOT: return Tuple.Create(0, PhaseType.Totals);
                // Any other code gives (0, Undefined) rather than throwing. It shares number 0
                // with the neutral and the totals, so test the type first.
                default: return Tuple.Create(0, PhaseType.Undefined);
            }
        }
    }
}
