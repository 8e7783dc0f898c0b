/*
 * Configures PowerMasterRecorderStatus for the transient recorder with a table that maps each
 * RecorderStatus to its status strings; for example, both "FINISHED" and "INTEGRATION" count as
 * Finished.
 */
using System.Collections.Generic;
using Elsalix.PowerView.V3.Common.Commands;

namespace Elsalix.PowerView.V3.Common.Base
{
    public class TransientRecorderStatus : PowerMasterRecorderStatus
    {
        public TransientRecorderStatus()
            : base(
                new Dictionary<RecorderStatus, string[]>()
                {
                    {RecorderStatus.Started, new[] {"STARTED", "RECORDING"}},
                    {RecorderStatus.Stopped, new[] {"STOPPED"}},
                    {RecorderStatus.Finished, new[] {"FINISHED", "INTEGRATION"}},
                    {RecorderStatus.WaitingForTrigger, new[] {"WFT"}},
                    {RecorderStatus.EraseInProgress, new[] {"ERASE_IN_PROGRESS"}},
                })
        {
        }

        /// <summary>
        /// Returns false for every status and previous state, and start-time synchronization
        /// checking below is also off.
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
