/*
 * Extension methods that read a PQ record's stored settings and instrument family to answer
 * questions about its wiring and which analyses it supports. Most answers come from
 * ActualSettingsUsed.PhaseWiring. GetPhaseType also reads the instrument family and a separate
 * WiringConfiguration setting. The availability checks also require a recorded duration of at
 * least 24 hours.
 */
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.PQ
{
    public static class PQDataSingleRecordExtensions
    {
        /// <summary>
        /// PowerPV instruments map PhaseWiring through VoltagePhaseTypeLogic. Other families ignore
        /// PhaseWiring and look only at WiringConfiguration: ThreeWire gives Line, and every other
        /// value gives Phase.
        /// </summary>
        public static PhaseType GetPhaseType(this PQDataSingleRecord rec)
        {
            if(rec.PQRecordProperties.ActualInstrumentUsed.Family == Family.PowerPV)
            {
                return VoltagePhaseTypeLogic.GetPhaseTypeForVoltage(GetPhaseWiring(rec));
            }
            else if (rec.PQRecordProperties.ActualSettingsUsed.WiringConfiguration == WiringConfiguration.ThreeWire)
            {
                return PhaseType.Line;
            }
            return PhaseType.Phase;
        }
        public static bool IsEvmenoAvailable(this PQDataSingleRecord record)
        {
            // Both conditions must hold: for example, 23.5 hours at interval 300 gives false, and
            // 48 hours at interval 600 also gives false.
            if (record.PQRecordProperties.Duration.TotalHours >= 24 && record.PQRecordProperties.ActualSettingsUsed.IntervalDuration == 300)
            {
                return true;
            }
            return false;
        }

        public static bool IsChineseAvailable(this PQDataSingleRecord record)
        {
            if (record.PQRecordProperties.Duration.TotalHours >= 24 )
            {
                // Only the three-phase wirings Aron, FourWire and ThreeWire qualify; OneWire,
                // TwoWire and both inverter wirings return false even when the duration is long
                // enough.
                if (record.PQRecordProperties.ActualSettingsUsed.PhaseWiring == PhaseWiring.Aron || record.PQRecordProperties.ActualSettingsUsed.PhaseWiring == PhaseWiring.FourWire || record.PQRecordProperties.ActualSettingsUsed.PhaseWiring == PhaseWiring.ThreeWire)
                {
                    return true;
                }
            }
            return false;
        }

        public static PhaseWiring GetPhaseWiring(this PQDataSingleRecord record)
        {
            return record.PQRecordProperties.ActualSettingsUsed.PhaseWiring;
        }

        public static double GetNominalVoltage(this PQDataSingleRecord record)
        {
            return record.PQRecordProperties.ActualSettingsUsed.NominalVoltage;
        }

        public static int GetPhaseCount(this PQDataSingleRecord record)
        {
            // Unknown is the only wiring that yields 0 phases.
            switch(record.PQRecordProperties.ActualSettingsUsed.PhaseWiring)
            {
                case PhaseWiring.Unknown:
                    return 0;
                case PhaseWiring.OneWire:
                case PhaseWiring.Inverter1W:
                    return 1;
                case PhaseWiring.TwoWire:
                    return 2;
                case PhaseWiring.ThreeWire:
                case PhaseWiring.FourWire:
                case PhaseWiring.Aron:
                case PhaseWiring.Inverter3W:
                    return 3;
            }

            // Any PhaseWiring value not listed above falls through and is treated as three-phase.
            return 3;
        }

        public static int GetLineCount(this PQDataSingleRecord record)
        {
            // Line counts differ from phase counts: OneWire has 1 phase but 0 lines, and TwoWire
            // has 2 phases but 1 line.
            switch (record.PQRecordProperties.ActualSettingsUsed.PhaseWiring)
            {
                case PhaseWiring.Unknown:
                case PhaseWiring.OneWire:
                case PhaseWiring.Inverter1W:
                    return 0;
                case PhaseWiring.TwoWire:
                    return 1;
                case PhaseWiring.ThreeWire:
                case PhaseWiring.FourWire:
                case PhaseWiring.Aron:
                case PhaseWiring.Inverter3W:
                    return 3;
            }

            // Unlisted wiring values default to 3 lines, matching GetPhaseCount's fallback.
            return 3;
        }
    }
}
