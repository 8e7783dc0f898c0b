/*
 * Configures the shared recorder-status logic in PowerMasterRecorderStatus for an energy-meter
 * recorder. It hands the base class a table listing, for each RecorderStatus, the status strings
 * that belong to it, and switches off both hooks the base class offers.
 */
using System.Collections.Generic;
using Elsalix.PowerView.V3.Common.Commands;

namespace Elsalix.PowerView.V3.Common.Base
{
    public class EmeterRecorderStatus : PowerMasterRecorderStatus
    {
        public EmeterRecorderStatus()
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

        /// <summary>
        /// Never asks for a status to be repeated, whatever the string or previous state.
        /// </summary>
        protected override bool ShouldRepeatStatus(string status, RecorderStatus previousState)
        {
            return false;
        }
        protected override bool ShouldCheckStartTimeSynchronization(string status)
        {
            return false;
        }
    }
}
