/*
 * Queries the instrument's operation mode and acts on the result. Mode 1 completes at once with
 * success value 1. Mode 0 enqueues a KeyOffCmd and completes with 0 when that command succeeds.
 * Any other value re-enqueues the query, and a failed query ends the batch with an error.
 */
using System.Collections.Generic;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.V3.Common.Commands.Base;

namespace Elsalix.PowerView.V3.Common.Commands.Batch
{
    public class WakeUpBatch : CommandBatch<int>
    {
        internal enum InstrumentState
        {
            Off=0,
            On=1
        }

        private readonly Queue<ICommand> _commandQueue;

        public WakeUpBatch(Queue<ICommand> commandQueue)
        {
            _commandQueue = commandQueue;
        }

        public override void Start()
        {
            var getOperationModeCmd = new GetOperationModeCmd
            {
                FinishedCallbackSuccess = GetOperationModeSuccess,
                FinishedCallbackError = FinishWithError
            };

            _commandQueue.Enqueue(getOperationModeCmd);

        }

        private void GetOperationModeSuccess(int result)
        {
            Log.DebugWriteLine(this, "Operation mode " + result);

            // The cast does no validation, so a value such as 2 is kept as it is and falls through
            // both checks below.
            var operationMode = (InstrumentState)result;

            if (operationMode == InstrumentState.On)
            {
                FinishedCallbackSuccess(1);
                return;
            }

            if (operationMode == InstrumentState.Off)
            {
                GenerateKeyOff();
                return;
            }

            // Restarting the batch enqueues a fresh GetOperationModeCmd, so an unexpected mode
            // leads to another query rather than to completion.
            Start();
        }

        private void GenerateKeyOff()
        {
            var keyOffCmd = new KeyOffCmd
            {
                FinishedCallbackSuccess = () => FinishedCallbackSuccess(0)
            };

            _commandQueue.Enqueue(keyOffCmd);
        }
    }
}
