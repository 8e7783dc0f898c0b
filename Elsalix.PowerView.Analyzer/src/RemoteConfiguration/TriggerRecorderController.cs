/*
 * Runs the trigger of one recorder as a chain of queued commands. Each command is enqueued from
 * the success callback of the one before, so the status read, the trigger and a second status read
 * run strictly in that order on the shared queue. The batch ends through FinishWithSuccess with
 * the second status, or through FinishWithError with the reason.
 */
using Elsalix.PowerView.V3.Common.Commands;
using Elsalix.PowerView.V3.Common.Commands.Base;
using Elsalix.PowerView.V3.Common.Commands.Batch;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    /// <summary>
    /// Reads the status, triggers the recorder only if it can be triggered, then reads the status
    /// again and hands it on.
    /// </summary>
    public class TriggerRecorderController : CommandBatch<RecorderStatusInfo, TriggerRecorderControllerErrorParams>
    {
        /// <summary>
        /// The queue that all three commands of the chain are enqueued on.
        /// </summary>
        private readonly IEnqueueCommand _writeSettingsBatch;
        private readonly IRecorderStatus _recorderStatus;
        private readonly IRecorderStatusCommandProvider _recorderStatusCommandProvider;
        private readonly IRecorderTriggerCommandFactory _triggerCommandFactory;

        public TriggerRecorderController(IEnqueueCommand writeSettingsBatch, IRecorderStatus recorderStatus, IRecorderStatusCommandProvider recorderStatusCommandProvider, IRecorderTriggerCommandFactory triggerCommandFactory)
        {
            _writeSettingsBatch = writeSettingsBatch;
            _recorderStatus = recorderStatus;
            _recorderStatusCommandProvider = recorderStatusCommandProvider;
            _triggerCommandFactory = triggerCommandFactory;
        }

        public override void Start()
        {
            // Only the success callback is set here, so the chain continues only when this first
            // status is read.
            var command = _recorderStatusCommandProvider.GetCommand();
            command.FinishedCallbackSuccess = Status_Success;
            _writeSettingsBatch.Enqueue(command);
        }

        private void Status_Success(RecorderStatusInfo recorderStatusInfo)
        {
            // Checks a freshly read status rather than the last polled one, so the trigger is
            // never sent when the recorder has left the triggerable state in the meantime.
            if (!_recorderStatus.IsReadyToTrigger(recorderStatusInfo))
            {
                FinishWithError(new TriggerRecorderControllerErrorParams(TriggerRecorderControllerErrorParams.ErrorInfoEnum.INVALID_STATE_BEFORE, recorderStatusInfo));
                return;
            }

            var command = _triggerCommandFactory.GetCommand();
            command.FinishedCallbackSuccess = Trigger_Success;
            command.FinishedCallbackError = Trigger_Error;
            _writeSettingsBatch.Enqueue(command);
        }

        private void Trigger_Success(RecorderAnswer recorderAnswer)
        {
            // The second status read shows the state the trigger left behind; FinishWithSuccess
            // receives that status, not the trigger answer.
            var command = _recorderStatusCommandProvider.GetCommand();
            command.FinishedCallbackSuccess = FinishWithSuccess;
            _writeSettingsBatch.Enqueue(command);
        }

        private void Trigger_Error(RecorderAnswer recorderAnswer)
        {
            // The instrument's answer is not kept, and the error carries no status.
            FinishWithError(new TriggerRecorderControllerErrorParams(TriggerRecorderControllerErrorParams.ErrorInfoEnum.TRIGGER_REFUSED, null));
        }
    }

    /// <summary>
    /// RecorderStatusInfo holds the status read before the trigger, or null when the instrument
    /// refused the trigger command.
    /// </summary>
    public class TriggerRecorderControllerErrorParams
    {
        public ErrorInfoEnum ErrorInfo { get; private set; }
        public RecorderStatusInfo RecorderStatusInfo { get; private set; }

        public TriggerRecorderControllerErrorParams(ErrorInfoEnum errorInfoEnum, RecorderStatusInfo recorderStatusInfo)
        {
            ErrorInfo = errorInfoEnum;
            RecorderStatusInfo = recorderStatusInfo;
        }

        /// <summary>
        /// INVALID_STATE_BEFORE means the pre-trigger status did not allow a trigger;
        /// TRIGGER_REFUSED means the trigger command itself failed.
        /// </summary>
        public enum ErrorInfoEnum
        {
            INVALID_STATE_BEFORE,
            TRIGGER_REFUSED
        }
    }
}
