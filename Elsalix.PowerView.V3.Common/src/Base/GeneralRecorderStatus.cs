/*
 * Configures PowerMasterRecorderStatus for the general recorder with the same status-string table
 * as the other recorder classes. It differs only in asking for a repeat of one specific status
 * string after the recorder has finished.
 */
using System.Collections.Generic;
using Elsalix.PowerView.V3.Common.Commands;

namespace Elsalix.PowerView.V3.Common.Base
{
    public class GeneralRecorderStatus : PowerMasterRecorderStatus
    {
        public GeneralRecorderStatus()
            : base(
                 new Dictionary<RecorderStatus, string[]>
                {
                    {RecorderStatus.Started, new[] {"STARTED", "RECORDING"}},
                    {RecorderStatus.Stopped, new[] {"STOPPED"}},
                    {RecorderStatus.Finished, new[] {"FINISHED", "INTEGRATION"}},
                    {RecorderStatus.WaitingForTrigger, new[] {"WFT"}},
                    {RecorderStatus.EraseInProgress, new[] {"ERASE_IN_PROGRESS"}},
                }
            )
        {
        }

        protected override bool ShouldRepeatStatus(string status, RecorderStatus previousState)
        {
            // Both conditions must hold: the exact string "0x0046" after a previous state of
            // Finished gives true, while the same string after any other state gives false.
            if ((status == "0x0046") && (previousState == RecorderStatus.Finished))
            {
                return true;
            }

            return false;
        }


        protected override bool ShouldCheckStartTimeSynchronization(string status)
        {
            return false;
        }
    }
}
