/*
 * Chooses which running-record checker fits a file, from the instrument id and firmware id in its
 * FileVersion. Some instruments switch to the current checker at a firmware threshold, two always
 * use it, and any other product gets the legacy checker.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.ChainOfResponsibility
{
    public class RunningRecordCheckerProvider
    {
        /// <summary>
        /// Thresholds are strict: on the first Class A recorder, firmware 10 gives the legacy
        /// checker and firmware 11 the current one; the two 5_2 and Class S models switch at 6.
        /// </summary>
        public IRunningRecordChecker Get(FileVersion fileVersion)
        {
            switch ((ProductId)fileVersion.InstrumentId)
            {
                case ProductId.ELSALIX_CLASS_A_POWER_QUALITY_RECORDER_0_2_IEC61000_4_30:
                {
                    return fileVersion.FirmwareId < 11 ? new RunningRecordCheckerLegacy() : new RunningRecordChecker();
                }
                case ProductId.MI3092_POWER_QUALITY_RECORDER_CLASS_S:
                {
                    return fileVersion.FirmwareId < 6 ? new RunningRecordCheckerLegacy() : new RunningRecordChecker();
                }
                case ProductId.ELSALIX_5_2_CLASS_A_RECORDER_IEC_61000_4_30:
                {
                    return fileVersion.FirmwareId < 6 ? new RunningRecordCheckerLegacy() : new RunningRecordChecker();
                }
                case ProductId.ELSALIX_5_2_CLASS_S_RECORDER_IEC_61000_4_30:
                case ProductId.Helios:
                {
                    return new RunningRecordChecker();
                }
                // Any instrument id not listed, including one outside the ProductId range, falls
                // back to the legacy checker.
                default:
                {
                    return new RunningRecordCheckerLegacy();
                }
            }
        }
    }
}
