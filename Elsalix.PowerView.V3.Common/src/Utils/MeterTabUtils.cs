/*
 * Sorts quantity types into meter tab tables. Each of the five predicates is a switch that returns
 * true for its listed QuantityType members and false for every other value, including integers
 * with no named member. No member name appears in more than one list. Adding a type to one switch
 * leaves the others unchanged.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.Utils
{
    public static class MeterTabUtils
    {
        /// <summary>
        /// Covers 20 types: AmperHour, the three energy types, voltage and current harmonic
        /// imbalance, VoltageTHD, CurrentTDD, neutral THD, the four Hi types, the two Ihd types,
        /// current transient and inrush, the two fundamental power types and FineVoltageRms.
        /// </summary>
        public static bool IsTypeInIEEETable(QuantityType type)
        {
            switch (type)
            {
                case QuantityType.AmperHour:
                case QuantityType.EnergyActive:
                case QuantityType.EnergyApparent:
                case QuantityType.EnergyNonActive:
                case QuantityType.VoltageHarmonicImbalance:
                case QuantityType.VoltageTHD:
                case QuantityType.CurrentTDD:
                case QuantityType.CurrentHarmonicImbalance:
                case QuantityType.CurrentThdOfNeutral:
                case QuantityType.VoltageHiThd:
                case QuantityType.CurrentHiThd:
                case QuantityType.VoltageHiHd:
                case QuantityType.CurrentHiHd:
                case QuantityType.VoltageIhd:
                case QuantityType.CurrentIhd:
                case QuantityType.CurrentTransient:
                case QuantityType.CurrentInrush:
                case QuantityType.PowerActiveFundamental:
                case QuantityType.PowerApparentFundamental:
                case QuantityType.FineVoltageRms:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Four types: CurrentNeutralToEarth, the voltage and current vector plots, and
        /// ResidualCurrentVector.
        /// </summary>
        public static bool IsTypeInVectorTable(QuantityType type)
        {
            switch (type)
            {
                case QuantityType.CurrentNeutralToEarth:
                case QuantityType.VoltageVectorPlot:
                case QuantityType.CurrentVectorPlot:
                case QuantityType.ResidualCurrentVector:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Six types, among them ResidualCurrentArithmetic. ResidualCurrentVector is in the vector
        /// table instead.
        /// </summary>
        public static bool IsTypeInArithmeticTable(QuantityType type)
        {
            switch (type)
            {
                case QuantityType.RdsOn:
                case QuantityType.AmperHourInterruption:
                case QuantityType.FrequencyF1:
                case QuantityType.VoltageDeviationsAC:
                case QuantityType.PowerInfluenceFactor:
                case QuantityType.ResidualCurrentArithmetic:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 13 types: InvData1 to InvData9 plus InvPhaseDifference, InvPpPos, InvEnergyMpp and
        /// InvTimeMpp.
        /// </summary>
        public static bool IsTypeInInverterTable(QuantityType type)
        {
            switch (type)
            {
                case QuantityType.InvData1:
                case QuantityType.InvData2:
                case QuantityType.InvData3:
                case QuantityType.InvData4:
                case QuantityType.InvData5:
                case QuantityType.InvData6:
                case QuantityType.InvData7:
                case QuantityType.InvData8:
                case QuantityType.InvData9:
                case QuantityType.InvPhaseDifference:
                case QuantityType.InvPpPos:
                case QuantityType.InvEnergyMpp:
                case QuantityType.InvTimeMpp:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 16 types: the twelve upper-case R, X and Z codes and the four unbalance members U1U2,
        /// U0U1, I1I2 and I0I1.
        /// </summary>
        public static bool IsTypeInUnbalanceTable(QuantityType type)
        {
            switch (type)
            {
                case QuantityType.RPDNEG:
                case QuantityType.RPDPOS:
                case QuantityType.RPDZERO:
                case QuantityType.RUNBALANCE:
                case QuantityType.XPDNEG:
                case QuantityType.XPDPOS:
                case QuantityType.XPDZERO:
                case QuantityType.ZPDNEG:
                case QuantityType.ZPDPOS:
                case QuantityType.ZPDZERO:
                case QuantityType.XUNBALANCE:
                case QuantityType.ZUNBALANCE:
                case QuantityType.U1U2Unbalance:
                case QuantityType.U0U1Unbalance:
                case QuantityType.I1I2Unbalance:
                case QuantityType.I0I1Unbalance:
                    return true;
            }
            return false;
        }
    }
}
