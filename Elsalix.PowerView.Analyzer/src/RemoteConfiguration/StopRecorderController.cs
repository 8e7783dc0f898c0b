/*
 * Stops a recorder by reading its status and sending the stop command only if it is ready to stop.
 * After the stop succeeds, it reads the status again and finishes successfully only if the
 * recorder is ready to start. Unlike the start chain, it writes no settings, adds no delay and
 * does not start the queue. Only success callbacks are assigned, so the two state checks are the
 * only error outcomes raised in this class.
 */
using Elsalix.PowerView.V3.Common.Commands;
using Elsalix.PowerView.V3.Common.Commands.Base;
using Elsalix.PowerView.V3.Common.Commands.Batch;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    public class StopRecorderController : CommandBatch<RecorderStatusInfo, StopRecorderControllerErrorParams>
    {
        private readonly IRecorderStatusCommandProvider _recorderStatusCommandProvider;
        private readonly IRecorderStopCommandFactory _stopCommandFactory;
        /// <summary>
        /// This field is used only through Enqueue, and nothing in this class starts it.
        /// </summary>
        private readonly IEnqueueCommand _writeSettingsBatch;
        private readonly IRecorderStatus _recorderStatus;

        public StopRecorderController(IEnqueueCommand writeSettingsBatch, IRecorderStatus recorderStatus, IRecorderStatusCommandProvider recorderStatusCommandProvider, IRecorderStopCommandFactory stopCommandFactory)
        {
            _recorderStatusCommandProvider = recorderStatusCommandProvider;
            _stopCommandFactory = stopCommandFactory;
            _writeSettingsBatch = writeSettingsBatch;
            _recorderStatus = recorderStatus;
        }

        /// <summary>
        /// The chain begins directly with a status read; no settings are written first.
        /// </summary>
        public override void Start()
        {
            var command = _recorderStatusCommandProvider.GetCommand();
            command.FinishedCallbackSuccess = Status_Success;
            _writeSettingsBatch.Enqueue(command);
        }

        private void Status_Success(RecorderStatusInfo recorderStatusInfo)
        {
            var command = _stopCommandFactory.GetCommand();
            command.FinishedCallbackSuccess = StopRecorder_Success;
            // When the recorder is not ready to stop, the chain ends with INVALID_STATE_BEFORE and
            // carries the status that was read.
            if (_recorderStatus.IsReadyToStop(recorderStatusInfo))
            {
                _writeSettingsBatch.Enqueue(command);
            }
            else
            {
                FinishWithError(new StopRecorderControllerErrorParams(StopRecorderControllerErrorParams.ErrorInfoEnum.INVALID_STATE_BEFORE, recorderStatusInfo));
            }
        }

        /// <summary>
        /// The status is read again straight away, with no pause.
        /// </summary>
        private void StopRecorder_Success()
        {
            var command = _recorderStatusCommandProvider.GetCommand();
            command.FinishedCallbackSuccess = StatusAfter_Success;
            _writeSettingsBatch.Enqueue(command);
        }

        private void StatusAfter_Success(RecorderStatusInfo obj)
        {
            // Success requires the recorder to be ready to start again; any other state gives
            // INVALID_STATE_AFTER together with that status.
            if (_recorderStatus.IsReadyToStart(obj))
            {
                FinishWithSuccess(obj);
            }
            else
            {
                FinishWithError(new StopRecorderControllerErrorParams(StopRecorderControllerErrorParams.ErrorInfoEnum.INVALID_STATE_AFTER, obj));
            }
        }
    }
}
